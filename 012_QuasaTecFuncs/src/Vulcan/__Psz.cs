/*
 * Gives the partial __Psz struct equality and ordering: two pszs are equal when they share an
 * address or, both being non-null, hold the same text, and they order by the runtime's string
 * compare of their texts.
 */
namespace Vulcan
{
    public partial struct __Psz
    {
        /// <summary>Two pszs are equal when they hold the same text.</summary>
        public bool Equals(__Psz p)
        {
            return this.Address == p.Address || (!this.IsNull && !p.IsNull && this.ToString() == p.ToString());
        }

        public bool LessThan(__Psz p)
        {
            return QuasaTecFuncs.Functions.__StringCompare(this.ToString(), p.ToString()) < 0;
        }

        public bool GreaterThan(__Psz p)
        {
            return QuasaTecFuncs.Functions.__StringCompare(this.ToString(), p.ToString()) > 0;
        }
    }
}
