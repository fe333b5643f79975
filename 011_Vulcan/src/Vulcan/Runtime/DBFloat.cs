/*
 * Holds a double together with a length (Digits) and a decimal count, as an IFloat. Each property
 * reads or writes its own field with no rounding or range check, so Value can carry more decimals
 * than Decimals states.
 */
namespace Vulcan.Runtime
{
    // a double type that also stores the length and number of decimals in addition to a double value
    public class DBFloat : IFloat
    {
        private double _value;
        private int _length;
        private int _decimals;

        public DBFloat(double val, int len, int dec)
        {
            _value = val;
            _length = len;
            _decimals = dec;
        }

        public virtual double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public virtual int Digits
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }

        public virtual int Decimals
        {
            get
            {
                return _decimals;
            }
            set
            {
                _decimals = value;
            }
        }
    }
}
