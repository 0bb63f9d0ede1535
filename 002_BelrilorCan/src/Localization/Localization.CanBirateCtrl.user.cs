using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Belrilor.Can.Localization;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal class CanBirateCtrl_user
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
				resourceMan = new ResourceManager("Belrilor.Can.Localization.CanBirateCtrl.user", typeof(CanBirateCtrl_user).Assembly);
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

	internal static string NoValidBtrRegisterValue
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("NoValidBtrRegisterValue", resourceCulture);
		}
	}

	internal static string UpDown_AutoDetect_ToolTip
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("UpDown_AutoDetect_ToolTip", resourceCulture);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CanBirateCtrl_user()
	{
	}
}
