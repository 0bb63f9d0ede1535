namespace Belrilor.Files.Csv
{
    /// <summary>
    /// Delegate to typify a csv line
    /// </summary>
    /// <param name="line">the line that shall be typified</param>
    /// <returns>the typified line. Must not be null.</returns>
    public delegate System.Type TypifyCsvLineHandler(CsvLine line);
}
