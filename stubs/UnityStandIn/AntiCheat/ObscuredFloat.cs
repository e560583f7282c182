// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredFloat: holds the float in plain memory (no memory-hack guard).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Unlike the toolkit's ObscuredFloat, this struct defines no ++ or -- operator.
    /// </summary>
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
    {
        private readonly float value;

        private ObscuredFloat(float value) { this.value = value; }

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => value.value;

        public bool Equals(ObscuredFloat other) => value.Equals(other.value);
        public override bool Equals(object obj) => obj is ObscuredFloat o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
        public string ToString(string format) => value.ToString(format);
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }
}
