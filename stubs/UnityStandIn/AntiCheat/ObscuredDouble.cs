// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredDouble: holds the double in plain memory (no memory-hack guard).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Unlike the toolkit's ObscuredDouble, this struct defines no ++ or -- operator.
    /// </summary>
    public struct ObscuredDouble : IEquatable<ObscuredDouble>, IFormattable
    {
        private readonly double value;

        private ObscuredDouble(double value) { this.value = value; }

        public static implicit operator ObscuredDouble(double value) => new ObscuredDouble(value);
        public static implicit operator double(ObscuredDouble value) => value.value;

        public bool Equals(ObscuredDouble other) => value.Equals(other.value);
        public override bool Equals(object obj) => obj is ObscuredDouble o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
        public string ToString(string format) => value.ToString(format);
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }
}
