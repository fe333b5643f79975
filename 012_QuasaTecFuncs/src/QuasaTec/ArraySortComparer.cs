using System;
using System.Collections;
using Vulcan;

namespace QuasaTec
{
    /// <summary>
    ///   Compares array elements by evaluating a code block that returns TRUE when the first element sorts before the second.
    /// </summary>
    internal struct ArraySortComparer : IComparer
    {
        private ICodeblock _cb;

        public ArraySortComparer(ICodeblock cb)
        {
            _cb = cb;
        }

        /// <summary>
        /// Equal elements give 0 without evaluating the block. The block must return a bool, and
        /// TRUE orders x first.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (Equals(x, y))
                return 0;
            return (bool)_cb.EvalBlock(x, y) ? -1 : 1;
        }
    }
}
