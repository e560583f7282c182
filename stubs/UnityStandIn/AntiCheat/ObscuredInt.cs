// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: holds the int in plain memory (no memory-hack guard).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// The toolkit's RandomizeCryptoKey, GetEncrypted and SetEncrypted members are absent here, as
    /// there is no key.
    /// </summary>
    public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
    {
        private readonly int value;

        private ObscuredInt(int value) { this.value = value; }

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.value;
        public static ObscuredInt operator ++(ObscuredInt a) => new ObscuredInt(a.value + 1);
        public static ObscuredInt operator --(ObscuredInt a) => new ObscuredInt(a.value - 1);

        public bool Equals(ObscuredInt other) => value == other.value;
        public override bool Equals(object obj) => obj is ObscuredInt o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
        public string ToString(string format) => value.ToString(format);
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }
}
