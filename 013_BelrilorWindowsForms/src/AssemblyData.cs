/*
 * Gives assembly records value identity from the concatenated name, version and location, so
 * equality, hashing and ordering agree.
 */
using System;

namespace Belrilor.Windows.Forms
{
    internal class AssemblyData : IComparable
    {
        public int CompareTo(object obj)
        {
            var other = obj as AssemblyData;
            // Null or any non-AssemblyData makes this instance compare greater.
            if (other == null)
                return int.MaxValue;
            // Null fields concatenate as empty strings, so unset fields are allowed.
            var xx = this.Name + this.Version + this.Location;
            var yy = other.Name + other.Version + other.Location;
            return xx.CompareTo(yy);
        }

        public override bool Equals(object obj)
        {
            var tt = obj as AssemblyData;
            if (tt == null)
                return false;
            return (this.Name + this.Version + this.Location).Equals(
                tt.Name + tt.Version + tt.Location); ;
        }

        public override int GetHashCode()
        {
            // Hashes the same concatenation Equals compares, so equal records hash alike.
            return (this.Name + this.Version + this.Location).GetHashCode();
        }

        public string Name;
        public string Version;
        public string Location;
    }
}
