/*
 * Builds, once, a read-only dictionary of controller descriptions keyed by Name. It fills it by
 * scanning this assembly for concrete types implementing ICanControllerProperties and reading each
 * one's public static Instance property. Building the singleton therefore runs every matching
 * controller's own type initializer. A matching type that lacks that property, or returns null
 * from it, makes the build fail.
 */
namespace Belrilor.Can.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using Contract.Controllers;

    /// <summary>
    /// Pre-defined set of CAN controllers. See <see cref="ICanControllerDictionary"/>.
    /// </summary>
    /// <remarks>See <see cref="ICanControllerProperties"/>.</remarks>
    public class PredefinedCanControllers :
        ReadOnlyDictionary<string, ICanControllerProperties>,
        ICanControllerDictionary
    {
        /// <summary>
        /// Because this is a static initializer, a failed lookup or a duplicate Name (ToDictionary
        /// throws on repeated keys) surfaces as a TypeInitializationException on first access.
        /// </summary>
        private static readonly PredefinedCanControllers Singleton = new PredefinedCanControllers();

        /// <summary>
        /// Gets the singleton instance of well-known, default, CAN controllers.
        /// </summary>
        public static PredefinedCanControllers Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Singleton;
            }
        }

        private static IList<ICanControllerProperties> KnownCanControllers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Abstract types such as CanControllerPropertiesBase are skipped. ToList runs the
                // query at once, so GetInstance is called here for each match.
                return (from t in Assembly.GetExecutingAssembly().GetTypes()
                        where
                            !t.IsAbstract &&
                            typeof(ICanControllerProperties) == t.GetInterface("ICanControllerProperties")
                        select GetInstance(t)).ToList();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCanControllers"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private PredefinedCanControllers()
            : base(KnownCanControllers.ToDictionary(cc => cc.Name, cc => cc))
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ICanControllerProperties GetInstance(Type t)
        {
            // Only a public static property named Instance is found.
            PropertyInfo pi = t.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public);
            if (null != pi)
            {
                // The static property is read with a null target. The as cast yields null both for
                // a null value and for a value of another type.
                var instance = pi.GetValue(null) as ICanControllerProperties;
                if (null != instance)
                {
                    return instance;
                }

                throw new NullReferenceException(String.Format("Missing singleton {0} instance.", t.FullName));
            }

            throw new NullReferenceException(String.Format("{0} does not provide an Instance property.", t.FullName));
        }
    }
}
