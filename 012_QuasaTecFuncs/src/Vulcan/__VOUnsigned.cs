namespace Vulcan
{
    /// <summary>
    /// An unsigned 32-bit number as the compiler casts literals to it; it reads as a uint.
    /// </summary>
    public struct __VOUnsigned
    {
        private readonly uint _value;

        private __VOUnsigned(uint value)
        {
            _value = value;
        }

        public static explicit operator __VOUnsigned(int value) { return new __VOUnsigned(unchecked((uint)value)); }
        public static explicit operator __VOUnsigned(uint value) { return new __VOUnsigned(value); }
        public static implicit operator uint(__VOUnsigned value) { return value._value; }
    }
}
