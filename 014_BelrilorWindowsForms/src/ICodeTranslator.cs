namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an entity that translates an error code into readable help text.
    /// </summary>
    /// <remarks>
    /// Used by the <see cref="ToolTipProvider"/> class.
    /// </remarks>
    public interface ICodeTranslator
    {
        /// <summary>
        /// Translates the specified code into readable distinct helpful information.
        /// </summary>
        /// <param name="value">The code that need to be translated.</param>
        /// <returns>Appropriate translation of the <paramref name="value"/> or an empty string,
        /// if the <paramref name="value"/> can't be translated.</returns>
        string Translate(string value);

        /// <summary>
        /// Translates the specified code into readable distinct helpful information.
        /// </summary>
        /// <param name="value">The code that need to be translated.</param>
        /// <returns>Appropriate translation of the <paramref name="value"/> or an empty string,
        /// if the <paramref name="value"/> can't be translated.</returns>
        string Translate(ushort value);
    }
}
