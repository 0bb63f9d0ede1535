using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Belrilor.Can.Localization;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal class CanBitTimingRawCtrl_user
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static ResourceManager ResourceManager
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager("Belrilor.Can.Localization.CanBitTimingRawCtrl.user", typeof(CanBitTimingRawCtrl_user).Assembly);
			}
			return resourceMan;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static CultureInfo Culture
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return resourceCulture;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			resourceCulture = value;
		}
	}

	internal static string TooltipClockFrequency
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("TooltipClockFrequency", resourceCulture);
		}
	}

	internal static string TooltipPrescaler
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("TooltipPrescaler", resourceCulture);
		}
	}

	internal static string TooltipSychronizationJumpWidth
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("TooltipSychronizationJumpWidth", resourceCulture);
		}
	}

	internal static string TooltipTimeSegment1
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("TooltipTimeSegment1", resourceCulture);
		}
	}

	internal static string TooltipTimeSegment2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("TooltipTimeSegment2", resourceCulture);
		}
	}

	internal static string TooltipTransceiverDelayCompensationOffset
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("TooltipTransceiverDelayCompensationOffset", resourceCulture);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CanBitTimingRawCtrl_user()
	{
	}
}
