// Stand-in for Anti-Cheat Toolkit's ObscuredInt: a plain int in a serializable struct.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        /// <summary>
        /// No in-memory encryption, unlike the toolkit's ObscuredInt, which stores the value
        /// encrypted with a key.
        /// </summary>
        private int value;

        public static implicit operator ObscuredInt(int v) { ObscuredInt o; o.value = v; return o; }
        public static implicit operator int(ObscuredInt o) { return o.value; }
        public static ObscuredInt operator ++(ObscuredInt o) { o.value++; return o; }
        public static ObscuredInt operator --(ObscuredInt o) { o.value--; return o; }

        public bool Equals(ObscuredInt other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
