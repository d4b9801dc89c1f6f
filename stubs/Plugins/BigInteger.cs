// Stand-in for the global-namespace BigInteger type of an outside big-number library, handing on to System.Numerics.BigInteger.
using System;
using System.Globalization;

[Serializable]
public struct BigInteger : IComparable<BigInteger>, IEquatable<BigInteger>
{
    private System.Numerics.BigInteger v;

    public BigInteger(int value) { v = value; }
    public BigInteger(long value) { v = value; }
    private BigInteger(System.Numerics.BigInteger value) { v = value; }

    public static implicit operator BigInteger(int value) { return new BigInteger(value); }
    public static implicit operator BigInteger(long value) { return new BigInteger(value); }

    public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.v + b.v); }
    public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.v - b.v); }
    public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.v * b.v); }
    public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.v / b.v); }
    public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a.v % b.v); }
    public static BigInteger operator -(BigInteger a) { return new BigInteger(-a.v); }
    public static bool operator ==(BigInteger a, BigInteger b) { return a.v == b.v; }
    public static bool operator !=(BigInteger a, BigInteger b) { return a.v != b.v; }
    public static bool operator <(BigInteger a, BigInteger b) { return a.v < b.v; }
    public static bool operator >(BigInteger a, BigInteger b) { return a.v > b.v; }
    public static bool operator <=(BigInteger a, BigInteger b) { return a.v <= b.v; }
    public static bool operator >=(BigInteger a, BigInteger b) { return a.v >= b.v; }

    public int CompareTo(BigInteger other) { return v.CompareTo(other.v); }
    public bool Equals(BigInteger other) { return v == other.v; }
    public override bool Equals(object obj) { return obj is BigInteger b && v == b.v; }
    public override int GetHashCode() { return v.GetHashCode(); }
    public override string ToString() { return v.ToString(CultureInfo.InvariantCulture); }

    // The low 32 bits (two's complement), unchecked.
    public int IntValue() { return unchecked((int)(uint)(v & uint.MaxValue)); }

    public string ToStringN0() { return v.ToString("N0", CultureInfo.InvariantCulture); }
}
