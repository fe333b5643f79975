namespace Vulcan
{
    public partial struct __VOFloat
    {
        /// <summary>Floats are equal when they differ by less than SetFloatDelta.</summary>
        public bool Equals(__VOFloat f)
        {
            return System.Math.Abs(this._value - f._value) < Vulcan.Runtime.State.FloatDelta;
        }
    }
}
