/*
 * Attribute allowed at most once per property; it stores a column name given at construction and
 * exposes it read-only.
 */
using System;

namespace Belrilor.Files.Csv
{
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
  public class CsvColumnAttribute : System.Attribute
  {
    public string ColumnName { get; }
    public CsvColumnAttribute(string columnName)
    {
      ColumnName = columnName;
    }
  }
}
