using System;
using System.Globalization;
using System.Resources;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// Class, definining a translator for codes.
	/// </summary>
	public class CodeTranslator : ICodeTranslator
	{
		/// <summary>
		/// Resource manager.
		/// </summary>
		private readonly ResourceManager resourceManager;

		/// <summary>
		/// Key in the resource file.
		/// </summary>
		private readonly string mapKey;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="resourceManager">Resource manager to use.</param>
		/// <param name="mapKey">Key in the resource file.</param>
		public CodeTranslator(ResourceManager resourceManager, string mapKey)
		{
			if (resourceManager == null)
			{
				throw new ArgumentNullException("resourceManager");
			}
			if (string.IsNullOrEmpty(mapKey))
			{
				throw new ArgumentException("mapKey");
			}
			this.resourceManager = resourceManager;
			this.mapKey = mapKey;
		}

		/// <summary>
		/// Translates the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>
		/// Translated value.
		/// </returns>
		public string Translate(ushort value)
		{
			// Numeric codes become four uppercase hex digits, e.g. 26 gives "001A", so the
			// resource key is mapKey_001A.
			return this.Translate(value.ToString("X4", CultureInfo.CurrentCulture.NumberFormat));
		}

		/// <summary>
		/// Translates the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>
		/// Translated value.
		/// </returns>
		public string Translate(string value)
		{
			// Keys take the form mapKey_value; when that entry is absent, mapKey_default is looked
			// up, and null is returned if that is absent as well.
			string text = string.Format("{0}_{1}", this.mapKey, value);
			string str;
			try
			{
				str = this.resourceManager.GetString(text);
				if (str == null)
				{
					text = string.Format("{0}_default", this.mapKey);
					str = this.resourceManager.GetString(text);
				}
			}
			catch (MissingManifestResourceException)
			{
				str = null;
			}
			catch (InvalidOperationException)
			{
				str = null;
			}
			return str;
		}
	}
}
