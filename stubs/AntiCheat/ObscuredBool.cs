// Stand-in for Anti-Cheat Toolkit's ObscuredBool: a plain bool in a serializable struct.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        /// <summary>
        /// Memory holds the bool as is, where the toolkit keeps it encrypted.
        /// </summary>
        private bool value;

        public static implicit operator ObscuredBool(bool v) { ObscuredBool o; o.value = v; return o; }
        public static implicit operator bool(ObscuredBool o) { return o.value; }

        public bool Equals(ObscuredBool other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
