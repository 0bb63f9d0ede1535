using System.Collections.Generic;

namespace Belrilor.Can.Contract.Controllers
{
    /// <summary>
    /// A set of CAN controllers by their name.
    /// </summary>
    public interface ICanControllerDictionary : IReadOnlyDictionary<string, ICanControllerProperties>
    {
    }
}
