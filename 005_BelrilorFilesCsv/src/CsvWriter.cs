using System;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Belrilor.Files.Csv
{
    /// <summary>
    /// Class for writing Csv files.
    /// </summary>
    /// <seealso cref="CsvReader"/>
    public partial class CsvWriter
        : IDisposable
    {
        #region Fields

        private StreamWriter m_streamw;
        private string m_strColSeparator;
        private List<string> m_lstColumns;

        private Hashtable m_columnsToIndexMap;
        private int m_nLinesWritten = 0;

        private Encoding m_Encoding;

        #endregion
        #region Properties

        /// <summary>
        /// Gets the encoding type used to write the file
        /// </summary>
        public Encoding Encoding
        {
            get { return m_Encoding; }
            private set { m_Encoding = value; }
        }

        /// <summary>
        /// This property stores the separator string that is is put between the 
        /// columns.
        /// </summary>
        /// <remarks>
        /// Default is the separator defined in the global language settings of the 
        /// operting system <see cref="System.Globalization.TextInfo.ListSeparator"/>
        /// </remarks>
        public string ColumnSeparator
        {
            get { return m_strColSeparator; }
            set
            {
                // Changes are silently ignored once the header or any row has been written, so
                // every line in a file shares one separator.
                if (0 == m_nLinesWritten)
                {
                    m_strColSeparator = value;
                }
            }
        }

        #endregion
        #region Constructors

        private CsvWriter(Encoding encoding)
        {
            // The separator is taken from the culture current at construction time. The
            // ColumnSeparator property can override it until the first line is written.
            ResetColumnSeparator();
            m_nLinesWritten = 0;

            Encoding = encoding;
        }

        /// <inheritdoc cref="CsvWriter(IList&lt;string&gt;, Stream)"/>
        public CsvWriter(Type columnsClassType, Stream stream)
            : this(columnsClassType, stream, Encoding.Default)
        {
        }

        /// <inheritdoc cref="CsvWriter(IList&lt;string&gt;, Stream, Encoding)"/>
        public CsvWriter(IList<string> columnNames, Stream stream)
            : this(columnNames, stream, Encoding.Default)
        {
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="columnNames">list of of columns names in the order in which they shall
        /// appear in the csv file</param>
        /// <param name="stream">Steam on which the csv file shall be written</param>
        public CsvWriter(IList<string> columnNames, Stream stream, Encoding encoding)
            : this(encoding)
        {
            initFromColNames(columnNames);
            initStreamWriter(stream);
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="columnsClassType">class whose public static string fields name the columns</param>
        /// <param name="stream">Steam on which the csv file shall be written</param>
        public CsvWriter(Type columnsClassType, Stream stream, Encoding encoding)
            : this(encoding)
        {
            initFromColClass(columnsClassType);
            initStreamWriter(stream);
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="columnsClassType">class whose public static string fields name the columns</param>
        /// <param name="path">Pth of the csv file</param>
        public CsvWriter(Type columnsClassType, string path, Encoding encoding)
            : this(encoding)
        {
            initFromColClass(columnsClassType);
            initStreamWriter(path);
        }

        /// <inheritdoc cref="CsvWriter(IList&lt;string&gt;, string)"/>
        public CsvWriter(Type columnsClassType, string path)
            : this(columnsClassType, path, Encoding.Default)
        {
        }

        /// <inheritdoc cref="CsvWriter(IList&lt;string&gt;, string, Encoding)"/>
        public CsvWriter(IList<string> columnNames, string path)
            : this(columnNames, path, Encoding.Default)
        {
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="columnNames">list of of columns names in the order in which they shall
        ///  appear in the csv file</param>
        /// <param name="path">Pth of the csv file</param>
        public CsvWriter(IList<string> columnNames, string path, Encoding encoding)
            : this(encoding)
        {
            initFromColNames(columnNames);
            initStreamWriter(path);
        }

        #endregion
        #region Methods

        /// <summary>
        /// The header is only written when no line has been written yet; writeLine raises the
        /// count, so later calls do nothing.
        /// </summary>
        void OnLineWritten()
        {
            // The header row comes from the configured column names and is written lazily, just
            // before the first data row, so a writer that never gets Write called leaves the
            // output empty.
            if (0 == m_nLinesWritten)
            {
                writeLine(m_lstColumns);
            }
        }

        /// <summary>
        /// Closes the underlying stream writer n via <see cref="StreamWriter.Close()"/>.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Writes a line to the csv file.
        /// </summary>
        /// <remarks>Converts all values to string by calling <see cref="object.ToString()"/>!
        /// </remarks>
        /// <param name="obj">the object to write in csv format</param>
        public void Write(object obj)
        {
            OnLineWritten();

            // Each slot holds the text for the column at that index. Slots that no tagged property
            // fills stay null and come out as empty fields.
            var strNameToIndexMap = new string[m_lstColumns.Count];
            var fields = obj.GetType().GetProperties();

            foreach (PropertyInfo pi in fields)
            {
                // Only the first CsvColumnAttribute counts. Inherited attributes are included
                // because inherit is true.
                var attrs = (object[])pi.GetCustomAttributes(typeof(CsvColumnAttribute), true);
                if (0 >= attrs.Length)
                {
                    continue;
                }

                var att = attrs[0] as CsvColumnAttribute;
                if (null == att)
                {
                    continue;
                }
                // A property whose column name is not one of the configured columns is skipped
                // rather than raising an error.
                object objIndx = m_columnsToIndexMap[att.ColumnName];
                if (null == objIndx)
                {
                    continue;
                }

                int nIndx = (int)objIndx;
                if (nIndx >= strNameToIndexMap.Length)
                {
                    continue;
                }

                object val = pi.GetValue(obj, null);
                // A null property value gives an empty field, the same as a missing property.
                if (null == val)
                {
                    continue;
                }
                // If two properties map to the same column, whichever comes later in the
                // reflection order wins.
                strNameToIndexMap[nIndx] = val.ToString();
            }
            writeLine(strNameToIndexMap);
        }

        #endregion
        #region Init Methods

        void initStreamWriter(Stream stream)
        {
            m_streamw = new StreamWriter(stream, Encoding);
        }

        void initStreamWriter(string path)
        {
            // The value false means an existing file at the path is overwritten, not appended to.
            m_streamw = new StreamWriter(path, false, Encoding);
        }

        void initFromColClass(Type type)
        {
            m_columnsToIndexMap = new Hashtable();
            m_lstColumns = new List<string>();

            fillColumnsFromColClass(type);
        }

        void fillColumnsFromColClass(Type type)
        {
            // The base class is handled first, so base-class columns come before derived-class
            // columns in the header and in each row.
            if (null != type.BaseType)
            {
                fillColumnsFromColClass(type.BaseType);
            }

            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            for (int nIndx = 0; nIndx < fields.Length; ++nIndx)
            {
                FieldInfo fi = fields[nIndx];
                // Only public static string fields become columns. Each field's value, not its
                // name, is the column name.
                if (typeof(string) != fi.FieldType)
                {
                    continue;
                }

                var str = fi.GetValue(null) as string;

                m_lstColumns.Add(str);
                // Hashtable.Add throws on a duplicate name, including one repeated between base
                // and derived class, and on a null field value.
                m_columnsToIndexMap.Add(str, m_lstColumns.Count - 1);
            }
        }

        void initFromColNames(IList<string> columnNames)
        {
            m_columnsToIndexMap = new Hashtable();
            // The names are copied, so changing the caller's list afterwards does not affect this
            // writer.
            m_lstColumns = new List<string>(columnNames);
            int nIndx = 0;
            foreach (string strName in m_lstColumns)
            {
                // Duplicate column names throw ArgumentException here, because Hashtable.Add
                // rejects an existing key.
                m_columnsToIndexMap.Add(strName, nIndx);
                nIndx++;
            }
        }

        #endregion
        #region Csv write methods

        /// <summary>
        /// Re-Evaluate the column separator character according to the operating system
        /// internationalization settings <see cref="System.Globalization.TextInfo.ListSeparator"/>
        /// </summary>       
        public void ResetColumnSeparator()
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            m_strColSeparator = ci.TextInfo.ListSeparator;
        }

        void writeLine(IList<string> columns)
        {
            // The capacity is a rough guess of 20 characters per column, for example 100 for 5
            // columns. The builder still grows if the line is longer.
            var sb = new StringBuilder(m_lstColumns.Count * 20);

            // The configured column count sets the field count, so a short list gets trailing
            // empty fields and entries past the column count are dropped.
            for (int nIndx = 0; nIndx < m_lstColumns.Count; ++nIndx)
            {
                if (0 < nIndx)
                {
                    sb.Append(m_strColSeparator);
                }
                if (nIndx < columns.Count && null != columns[nIndx])
                {
                    string strVal = columns[nIndx];
                    if ((!string.IsNullOrEmpty(m_strColSeparator) && strVal.Contains(m_strColSeparator))
                        || strVal.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0)
                    {
                        strVal = "\"" + strVal.Replace("\"", "\"\"") + "\"";
                    }
                    sb.Append(strVal);
                }
            }
            m_streamw.WriteLine(sb);
            ++m_nLinesWritten;
        }

        #endregion
        #region IDisposable impl

        /// <summary>
        /// Methods that disposes all unmanged ressources in the object.
        /// </summary>
        public void Dispose()
        {
            // Because the writer is set to null after closing, Close and Dispose can be called
            // more than once.
            if (null != m_streamw)
            {
                m_streamw.Close();
                m_streamw = null;
            }
        }

        #endregion
    }
}
