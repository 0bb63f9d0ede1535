using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Belrilor.Can.Properties;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal class Resources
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
				resourceMan = new ResourceManager("Belrilor.Can.Properties.Resources", typeof(Resources).Assembly);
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

	internal static Bitmap AddCommand
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("AddCommand", resourceCulture);
		}
	}

	internal static Bitmap Cancel_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Cancel_16x", resourceCulture);
		}
	}

	internal static Bitmap Create_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Create_16x", resourceCulture);
		}
	}

	internal static Bitmap Download_grey_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Download_grey_16x", resourceCulture);
		}
	}

	internal static Bitmap Edit_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Edit_16x", resourceCulture);
		}
	}

	internal static Bitmap Property_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Property_16x", resourceCulture);
		}
	}

	internal static Bitmap RemoveCommand_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("RemoveCommand_16x", resourceCulture);
		}
	}

	internal static Bitmap StatusInformation_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("StatusInformation_16x", resourceCulture);
		}
	}

	internal static Bitmap StatusWarning_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("StatusWarning_16x", resourceCulture);
		}
	}

	internal static Bitmap Upload_gray_16x
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Upload_gray_16x", resourceCulture);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal Resources()
	{
	}
}
