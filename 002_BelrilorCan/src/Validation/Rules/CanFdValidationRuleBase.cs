/*
 * Base for CAN FD settings rules: a subclass supplies IsValid, and Validate turns a failure into
 * the Resolution text named by the class's CanFdValidationRuleAttribute. Success yields an empty
 * string. Rule and Resolution are read by reflection on every access, so a class without the
 * attribute gets empty strings for both.
 */
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Contract.Validation;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Belrilor.Can.Validation.Rules;

internal abstract class CanFdValidationRuleBase : ICanFdSettingsRule
{
	/// <summary>
	/// Used by GetAsRawTiming so subclasses can check any timing in raw form.
	/// </summary>
	private readonly CanBitTimingGenericConverter _canBitTimingGenericConverter;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CanFdValidationRuleBase()
	{
		_canBitTimingGenericConverter = new CanBitTimingGenericConverter();
	}

    public string Rule => (from CanFdValidationRuleAttribute attribute in GetType().GetCustomAttributes(typeof(CanFdValidationRuleAttribute), inherit: true)
						   select attribute).FirstOrDefault()?.Rule ?? string.Empty;

    private string Resolution => (from CanFdValidationRuleAttribute attribute in GetType().GetCustomAttributes(typeof(CanFdValidationRuleAttribute), inherit: true)
								  select attribute).FirstOrDefault()?.Resolution ?? string.Empty;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string Validate(ICanFdSettings settings)
	{
		// A failing rule whose Resolution is empty also returns an empty string, which callers
		// cannot tell apart from success.
		if (!IsValid(settings))
		{
			return Resolution;
		}
		return string.Empty;
	}

	protected abstract bool IsValid(ICanFdSettings settings);

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected ICanBitTimingRaw GetAsRawTiming(ICanBitTiming timing, ICanControllerProperties controllerProperties, bool asFastTiming)
	{
		// Raw timing is returned unchanged; anything else goes to the converter cast as
		// ICanBitTimingGeneric, which is null if timing implements neither interface.
		if (timing is ICanBitTimingRaw result)
		{
			return result;
		}
		return (ICanBitTimingRaw)_canBitTimingGenericConverter.ConvertToRaw(timing as ICanBitTimingGeneric, controllerProperties, asFastTiming);
	}
}
