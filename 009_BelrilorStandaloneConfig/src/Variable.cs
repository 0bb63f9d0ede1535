/*
 * A configuration variable that keeps its type name, name, value and optional bounds as strings,
 * and checks candidate strings against them. The static constructor maps each member of a private
 * enum to a runtime Type, read from that member's Description attribute. TryParse picks the member
 * named by DataType, converts the input under the invariant culture, and compares the result with
 * MinValue and MaxValue converted the same way. Any failures are written as text into Error.
 * Equality compares the five string properties, while the hash uses only Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;

namespace Belrilor.StandaloneConfig
{
    public class Variable : DataObject, ICloneable
    {
        public string DataType
        {
            get
            {
                return _dataType; 
            }
            set
            {
                // Null becomes empty here and in the constructor, so these strings are never null
                // and Equals can call Equals on them directly.
                _dataType = value ?? string.Empty;
                OnPropertyChanged("DataType");
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value ?? string.Empty;
                OnPropertyChanged("Name");
            }
        }
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value ?? string.Empty;
                OnPropertyChanged("Value");
            }
        }
        public string MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value ?? string.Empty;
                OnPropertyChanged("MinValue");
            }
        }
        public string MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value ?? string.Empty;
                OnPropertyChanged("MaxValue");
            }
        }
        public string Error
        {
            get
            {
                return _error;
            }
            // Written by the constructor and by every TryParse call; it holds an empty string
            // after a successful parse.
            private set
            {
                _error = value;
            }
        }

        /// <summary>
        /// The member names are the strings DataType must match, and each Description holds the
        /// full type name that the static constructor passes to Type.GetType.
        /// </summary>
        private enum VariableType
        {
            [Description("System.SByte")]
            Int8,
            [Description("System.Int16")]
            Int16,
            [Description("System.Int32")]
            Int32,
            [Description("System.Int64")]
            Int64,
            [Description("System.Byte")]
            UInt8,
            [Description("System.UInt16")]
            UInt16,
            [Description("System.UInt32")]
            UInt32,
            [Description("System.UInt64")]
            UInt64,
            [Description("System.Double")]
            Double,
            [Description("System.String")]
            String,
            [Description("System.Net.IPAddress")]
            IPV4Address
        }
        /// <summary>
        /// Filled once by the static constructor before any instance exists, with one entry per
        /// enum member that has a Description.
        /// </summary>
        private static readonly Dictionary<VariableType, Type> _variableTypes = new Dictionary<VariableType, Type>();
        static Variable()
        {
            foreach (VariableType varType in typeof(VariableType).GetEnumValues().Cast<VariableType>())
            {
                // The type of an enum value is the enum type itself, so GetField(name) finds that
                // member's field and its attributes.
                Type dataType = varType.GetType();
                string name = Enum.GetName(dataType, varType);
                DescriptionAttribute att = dataType.GetField(name).GetCustomAttributes(false).OfType<DescriptionAttribute>().SingleOrDefault();
                if(att == null)
                {
                    continue;
                }
                _variableTypes[varType] = Type.GetType(att.Description);
            }
        }

        public Variable()
        {
            _dataType = String.Empty;
            _name = String.Empty;
            _value = String.Empty;
            _minValue = String.Empty;
            _maxValue = String.Empty;
            Error = "";
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive on all five properties; Error takes no part
        /// in it.
        /// </summary>
        public override bool Equals(object obj)
        {
            Variable compare = obj as Variable;
            bool result = compare != null;
            if (result)
            {
                result &= DataType.Equals(compare.DataType);
                result &= Name.Equals(compare.Name);
                result &= Value.Equals(compare.Value);
                result &= MinValue.Equals(compare.MinValue);
                result &= MaxValue.Equals(compare.MaxValue);
            }
            return result;
        }

        /// <summary>
        /// Hashing Name alone stays consistent with Equals, because equal variables always share a
        /// Name.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <summary>
        /// For example, Name "Port", Value "8080" and DataType "UInt16" give "Port = 8080
        /// [UInt16]".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} = {1} [{2}]", Name, Value, DataType);
        }

        /// <summary>
        /// These are bit flags, so several failures can combine; for example Type plus Conversion
        /// gives 12.
        /// </summary>
        [Flags]
        private enum ConversionError
        {
            None = 0,
            Minimum = 1,
            Maximum = 2,
            Type = 4,
            Conversion = 8,
        }

        /// <summary>
        /// The result starts as a boxed false and stays that way when the conversion fails. The
        /// method returns true only when no flag is set.
        /// </summary>
        public bool TryParse(string value, out object result)
        {
            result = false;
            ConversionError error = ConversionError.None;
            VariableType modType;
            // Enum.TryParse also accepts numeric strings, so "3" selects Int64. IsDefined rejects
            // numbers outside the members, such as "42".
            if (!Enum.TryParse(DataType, out modType) || !Enum.IsDefined(typeof(VariableType), modType))
            {
                error |= ConversionError.Type;
                modType = default(VariableType);
            }
            // If DataType names no VariableType member, modType falls back to its default, Int8, so
            // the value is still parsed as a signed byte even though the Type flag is already set.
            Type dataType = _variableTypes[modType];
            if (modType == VariableType.IPV4Address)
            {
                IPAddress address;
                // IP addresses skip the bound checks, and the result is the address's normalized
                // text, not an IPAddress object.
                if (IPAddress.TryParse(value, out address))
                {
                    result = address.ToString();
                }
                else
                {
                    error |= ConversionError.Conversion;
                }
            }
            else
            {
                TypeConverter converter = TypeDescriptor.GetConverter(dataType);
                // The thread culture is saved so finally can restore it. Switching to the
                // invariant culture makes "1.5" parse with a dot separator whatever the caller's
                // culture is.
                CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    // Format or overflow failures throw here and set the Conversion flag in the
                    // catch; for example, "300" as UInt8 overflows.
                    result = converter.ConvertFromString(value);
                    if (!string.IsNullOrEmpty(MinValue))
                    {
                        IComparable modResult = result as IComparable;
                        IComparable modMin = converter.ConvertFromString(MinValue) as IComparable;
                        // A positive CompareTo means the minimum is above the value. With MinValue
                        // "10", the value "5" sets Minimum, while a value equal to the bound
                        // passes.
                        if (modMin != null && modMin.CompareTo(modResult) > 0)
                        { error |= ConversionError.Minimum; }
                    }
                    if(!string.IsNullOrEmpty(MaxValue))
                    {
                        IComparable modMax = converter.ConvertFromString(MaxValue) as IComparable;
                        IComparable modResult = result as IComparable;

                        if (modMax != null)
                        {
                            // With MaxValue "100", the value "150" makes 100.CompareTo(150)
                            // negative and sets Maximum.
                            if (modMax.CompareTo(modResult) < 0)
                            { error |= ConversionError.Maximum; }
                        }
                    }
                }
                catch (Exception)
                {
                    // Failures in converting the bounds also end up here, so a malformed MinValue
                    // or MaxValue is reported as a conversion failure.
                    error |= ConversionError.Conversion;
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }
            // The message built here names the stored Value property, not the value argument that
            // was parsed.
            Error = ConversionErrorToString(error);
            return error == ConversionError.None;
        }

        /// <summary>
        /// Flags are listed in a fixed order and joined by a comma without a space. For example,
        /// Type with Conversion ends in "failed: wrong datatype,conversion failure".
        /// </summary>
        private string ConversionErrorToString(ConversionError e)
        {
            string result = "";
            if (e != ConversionError.None)
            {
                result = String.Format("Converting variable {0} with value {1} failed: ", Name, Value);
                List<string> errors = new List<string>();
                if ((e & ConversionError.Maximum) != 0)
                {
                    errors.Add("maximum overrun");
                }
                if ((e & ConversionError.Minimum) != 0)
                {
                    errors.Add("minimum overrun");
                }
                if ((e & ConversionError.Type) != 0)
                {
                    errors.Add("wrong datatype");
                }
                if ((e & ConversionError.Conversion) != 0)
                {
                    errors.Add("conversion failure");
                }
                result += String.Join(",", errors.ToArray());
            }
            return result;
        }

        /// <summary>
        /// Copying through the setters raises property-change notifications on the new object.
        /// Error is not copied and starts empty there.
        /// </summary>
        public virtual object Clone()
        {
            Variable variable = new Variable();
            variable.DataType = DataType;
            variable.Name = Name;
            variable.Value = Value;
            variable.MinValue = MinValue;
            variable.MaxValue = MaxValue;
            return variable;
        }

        private string _dataType;
        private string _name;
        private string _value;
        private string _minValue;
        private string _maxValue;
        private string _error;
    }
}
