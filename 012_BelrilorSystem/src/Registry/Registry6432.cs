/*
 * Reads the Windows registry through Advapi32 in an explicitly chosen 32- or 64-bit view. Each
 * public query maps the RegistryPart to a WOW64 access flag and uses the hive's numeric value as
 * the predefined key handle. It then delegates to a static helper that opens the key, either
 * enumerates subkey names or reads one string value, and closes the handle in a finally block. A
 * key that cannot be opened yields an empty array or null rather than an exception.
 */
namespace Belrilor.System.Registry
{
    using Belrilor.System.Contract.Registry;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Runtime.InteropServices;
    using global::System.Text;
    using global::System.Runtime.CompilerServices;

    public class Registry6432 : IRegistry6432
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] QuerySubKeyNames(RegistryPart registryPart, RegistryHive hive, string keyName)
        {
            // The hive value is passed directly as the handle, so it must equal the Win32
            // predefined key value. Any part other than Registry32 selects the 64-bit view.
            return EnumerateSubKeysImpl(
                new UIntPtr((uint)(int)hive),
                keyName,
                registryPart == RegistryPart.Registry32 ? Rights.Wow6432Key : Rights.Wow6464Key);
        }

        [DllImport("Advapi32.dll")]
        private static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, uint ulOptions, int samDesired, out UIntPtr hkResult);

        [DllImport("Advapi32.dll")]
        private static extern int RegCloseKey(UIntPtr hKey);

        [DllImport("Advapi32.dll")]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, ref ValueType lpType, StringBuilder lpData, ref uint lpcbData);

        [DllImport("Advapi32.dll")]
        private static extern int RegEnumKeyEx(UIntPtr hKey, uint dwIndex, StringBuilder lpName, ref uint lpcName, IntPtr _, IntPtr __, IntPtr ___, out long ____);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string[] EnumerateSubKeysImpl(UIntPtr hiveKey, object subKeyName, Rights access)
        {
            List<string> names = default;
            UIntPtr key = default;
            int status = default;
            uint index = default;
            StringBuilder buffer = default;
            uint size = default;
            string name = default;
            names = new List<string>();
            try
            {
                // Only enumerate rights plus the view flag are requested; on failure the key stays
                // zero and an empty array is returned.
                int openStatus = RegOpenKeyEx(hiveKey, (string)subKeyName, 0, (int)Rights.EnumerateSubKeys | (int)access, out key);
                if (WinError.Success != (WinError)openStatus) { return names.ToArray(); }
                // The loop has no condition, so it ends only through one of the breaks below.
                for (index = 0; ; ++index)
                {
                    // The size is reset on each pass because RegEnumKeyEx overwrites it with the
                    // length of the name it returned.
                    size = 1024;
                    buffer = new StringBuilder((int)size);
                    status = RegEnumKeyEx(key, index, buffer, ref size, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out _);
                    if (0 != status)
                    {
                        // ERROR_NO_MORE_ITEMS is the normal end, reached once the index passes the
                        // last subkey.
                        if ((int)WinError.ErrorNoMoreItems == status)
                        {
                            break;
                        }

                        // A name too long for the buffer returns ERROR_MORE_DATA and is skipped
                        // while enumeration continues. Any other error stops the loop, and the
                        // names collected so far are returned.
                        if ((int)WinError.ErrorMoreData != status)
                        {
                            break;
                        }
                    }
                    else
                    {
                        name = buffer.ToString();
                        // Empty names are not added to the result.
                        if (!string.IsNullOrEmpty(name))
                        {
                            names.Add(name);
                        }
                    }
                }
            }
            finally
            {
                // The handle is closed only if the open succeeded, since a failed open leaves it
                // zero.
                if (UIntPtr.Zero != key)
                {
                    RegCloseKey(key);
                }
            }

            return names.ToArray();
        }

        /// <summary>
        /// Win32 key access masks; the Wow6432Key and Wow6464Key bits pick which registry view the
        /// opened key sees.
        /// </summary>
        [Flags]
        private enum Rights : int
        {
            QueryValue = 0x0001,
            SetValue = 0x0002,
            CreateSubKey = 0x0004,
            EnumerateSubKeys = 0x0008,
            Notify = 0x0010,
            CreateLink = 0x0020,
            Wow6432Key = 0x0200,
            Wow6464Key = 0x0100,
            Wow64Res = 0x0300,

            Read = 0x00020019,
            Write = 0x00020006,
            Execute = Read,
            AllAccess = 0x000F003F
        }

        private enum ValueType : uint
        {
            None = 0,
            Sz = 1,
            ExpandSz = 2,
            Binary = 3,
            DWord = 4,
            DWordLittleEndian = 4,
            DwordBigEndian = 5,
            Link = 6,
            MultiSz = 7,
            ResourceList = 8,
            FullResourceDescription = 9,
            ResourceRequirementesList = 10,
            QWord = 11,
            QWordLittleEndian = 11
        }

        /// <summary>
        /// Win32 status codes compared against the raw int results of the Advapi32 calls.
        /// </summary>
        private enum WinError : int
        {
            Success = 0,
            ErrorMoreData = 234,
            ErrorNoMoreItems = 259
        }

        /// <inheritdoc/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string QueryStringValue(RegistryPart registryPart, RegistryHive hive, string keyName, string valueName)
        {
            // Uses the same hive and view mapping as QuerySubKeyNames.
            return QueryValueImpl(
                new UIntPtr((uint)(int)hive),
                keyName,
                registryPart == RegistryPart.Registry32 ? Rights.Wow6432Key : Rights.Wow6464Key,
                valueName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string QueryValueImpl(UIntPtr hiveKey, object subKeyName, Rights access, object valueName)
        {
            string value = default;
            UIntPtr key = default;
            ValueType type = default;
            uint size = default;
            StringBuilder buffer = default;
            int status = default;
            try
            {
                int openStatus = RegOpenKeyEx(hiveKey, (string)subKeyName, 0, (int)Rights.QueryValue | (int)access, out key);
                // A null result means the key itself could not be opened.
                if (WinError.Success != (WinError)openStatus) { return value; }
                // From this point on, any failure returns an empty string instead of null, so
                // callers can tell a missing key from a missing value.
                value = string.Empty;
                type = ValueType.Sz;
                // If the data exceeds 1024 bytes the call fails, and the empty string is returned.
                size = 1024;
                buffer = new StringBuilder(1024);
                status = RegQueryValueEx(key, (string)valueName, 0, ref type, buffer, ref size);
                if (0 != status) { return value; }
                // Only REG_SZ data is accepted; expandable, multi-string and other value types
                // yield an empty string.
                if (ValueType.Sz != type) { return value; }
                value = buffer.ToString();
            }
            finally
            {
                if (UIntPtr.Zero != key)
                {
                    RegCloseKey(key);
                }
            }

            return value;
        }
    }
}
