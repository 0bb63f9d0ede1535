using System;
using Belrilor.System.Contract.Registry;
using Belrilor.System.Registry;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        static partial void AddSystemJobs()
        {
            Add("registry", "32|64 HIVE KEY [VALUE]: prints the sub-keys of KEY, or its string VALUE, in the 32-bit or 64-bit view (HIVE such as LocalMachine)", args =>
            {
                var part = args[0] == "32" ? RegistryPart.Registry32 : RegistryPart.Registry64;
                var hive = (RegistryHive)Enum.Parse(typeof(RegistryHive), args[1], true);
                var registry = new Registry6432();
                if (args.Length > 3)
                {
                    Console.WriteLine(registry.QueryStringValue(part, hive, args[2], args[3]) ?? "(no such key)");
                    return;
                }
                foreach (string name in registry.QuerySubKeyNames(part, hive, args[2]))
                {
                    Console.WriteLine(name);
                }
            });
        }
    }
}
