/*
 * A dictionary from string keys to string values that adds no members of its own.
 */
using System.Collections.Generic;

namespace Belrilor.Files.Csv
{
  public class CsvLine : Dictionary<string, string>
  {
  }
}
