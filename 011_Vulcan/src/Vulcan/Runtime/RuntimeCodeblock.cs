/*
 * Wraps a delegate as an ICodeblock. EvalBlock hands its argument array straight to the delegate,
 * PCount returns the count fixed at construction, and ToString shows that count, for example "{|2|
 * ... }".
 */
using System;

namespace Vulcan.Runtime
{
    public class RuntimeCodeblock : ICodeblock
    {
        private RuntimeCodeblockDelegate del;
        private int paramCount;

        public RuntimeCodeblock(RuntimeCodeblockDelegate d, int parameterCount)
        {
            del = d;
            paramCount = parameterCount;
        }

        #region ICodeblock Members

        public Object EvalBlock(params Object[] args)
        {
            return del(args);
        }

        public Int32 PCount()
        {
            return paramCount;
        }

        #endregion

        public override string ToString()
        {
            return "{|" + paramCount.ToString() + "| ... }";
        }

    }
}
