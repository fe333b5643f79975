/*
 * Holds a growable list of __Usual values in an ArrayList and offers two indexing conventions.
 * Insert, RemoveAt and Sort take 1-based positions and subtract one, while __GetElement,
 * __SetElement and the indexer pass 0-based positions straight to the list. Nested arrays are
 * __Usual elements that wrap another __Array: __ArrayNew builds them level by level, and the
 * multi-index getter and setter walk down through them. Setting the flag through Lock makes every
 * mutating call that goes through CheckLock raise Error(50u). ArraySortComparer turns a
 * two-argument codeblock into an IComparer that Sort can use.
 */
#pragma warning disable 1591
/// <summary>
/// Turns a codeblock taking two values into an IComparer. The block returns true when its first
/// argument belongs before the second, and its result must be a bool for the cast in Compare.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal struct ArraySortComparer : System.Collections.IComparer
{
    Vulcan.Runtime.ICodeblock _cb;

    public ArraySortComparer(Vulcan.Runtime.ICodeblock cb)
    {
        this._cb = cb;
    }

    public int Compare(object x, object y)
    {
        // Equal values give 0 without calling the block. Otherwise a true result gives -1 (x
        // first) and false gives 1, so a block that returns true for x = 1, y = 2 places 1 before
        // 2.
        return x.Equals(y) ? 0 : (bool)this._cb.EvalBlock(x, y) ? -1 : 1;
    }
}

namespace Vulcan
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    using Vulcan.Runtime;

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("Count = {Count}", Type = "ARRAY")]
    public sealed class __Array
    {
        #region Fields
        /// <summary>
        /// This is the backing store, and every item is expected to be a __Usual because the
        /// getters cast each item back to __Usual.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        private ArrayList _array;
        /// <summary>
        /// When true, CheckLock throws, so Add, Insert, RemoveAt, Resize and __SetElement fail,
        /// while __ArrayNew and Sort don't consult it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isLocked;
        #endregion

        #region Constructors
        public __Array()
        {
            this._array = new ArrayList();
        }

        public __Array(int capacity)
        {
            this._array = new ArrayList(capacity);
        }

        public __Array(params __Usual[] elements)
        {
            this._array = new ArrayList(elements);
        }

        /// <summary>
        /// Each object is wrapped in a new __Usual, unlike the __Usual[] overload, which hands the
        /// given values to the ArrayList as they are.
        /// </summary>
        public __Array(object[] elements)
        {
            int dim = elements.Length;
            this._array = new ArrayList(dim);
            for (int i = 1; i <= dim; i++)
                this._array.Add(new __Usual(elements[i - 1]));
        }
        #endregion

        #region Properties

        public int Count
        {
            get
            {
                return this._array.Count;
            }
        }

        public override string ToString()
        {
            string retValue;

            // Shows only the element count, for example "{[3]}" for three elements.
            retValue = "{[" + this._array.Count.ToString() + "]}";
            return retValue;
        }

        public bool IsEmpty
        {
            get
            {
                return this._array.Count == 0;
            }
        }

        public int Length
        {
            get
            {
                return this._array.Count;
            }
        }

        public bool Locked
        {

            get
            {
                return this._isLocked;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Either throws Error(50u) or returns true, so the if (CheckLock()) bodies in callers run
        /// only on an unlocked array.
        /// </summary>
        private bool CheckLock()
        {
            if (this._isLocked)
                throw new Error(50u);
            return !this._isLocked;
        }

        /// <summary>
        /// Returns the previous state, so passing that value back to Lock later restores it.
        /// </summary>
        public bool Lock(bool _lock)
        {
            bool retValue;
            retValue = this._isLocked;
            this._isLocked = _lock;
            return retValue;
        }
        #endregion

        #region AddMethods
        public void Add(__Usual u)
        {
            if (this.CheckLock())
                this._array.Add(u);
        }

        public void Add(__Array a)
        {
            if (this.CheckLock())
            {
                // n is read before the loop, so adding an array to itself appends each of its
                // original elements once instead of chasing the growing list.
                for (int i = 0, n = a.Count; i <= n - 1; i++)
                {
                    this._array.Add(a._array[i]);
                }
            }
        }
        #endregion

        #region InsertMethods
        /// <summary>
        /// In both Insert overloads the index is 1-based: 1 inserts at the front and Count + 1
        /// appends. Values outside 1..Count + 1 make ArrayList.Insert throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, __Usual u)
        {
            if (this.CheckLock())
                this._array.Insert(index - 1, u);
        }

        public void Insert(int index, object o)
        {
            if (this.CheckLock())
                this._array.Insert(index - 1, new __Usual(o));
        }
        #endregion

        #region RemoveMethods
        /// <summary>
        /// The index is 1-based, so RemoveAt(1) drops the first element.
        /// </summary>
        public void RemoveAt(int index)
        {

            if (this.CheckLock())
                this._array.RemoveAt(index - 1);
        }

        /// <summary>
        /// Removes count elements starting at the 1-based index, so (2, 3) removes the second
        /// through fourth elements.
        /// </summary>
        public void RemoveAt(int index, int count)
        {

            if (this.CheckLock())
                this._array.RemoveRange(index - 1, count);
        }
        #endregion

        /// <summary>
        /// Grows by appending default(__Usual) values and shrinks by dropping the tail. From 5
        /// elements, Resize(3) calls RemoveRange(3, 2) and keeps the first three, and Resize(0)
        /// clears the list.
        /// </summary>
        public void Resize(int newSize)
        {
            int SizeOld = this._array.Count;
            if (this.CheckLock())
            {
                if (newSize == 0)
                    this._array.Clear();
                else if (newSize > SizeOld)
                {
                    for (int i = SizeOld + 1; i <= newSize; i++)
                    {
                        this._array.Add(default(__Usual));
                    }
                }
                else
                {
                    // A negative newSize reaches this branch and makes RemoveRange throw
                    // ArgumentOutOfRangeException.
                    this._array.RemoveRange(newSize, SizeOld - newSize);
                }
            }
        }
        /// <summary>
        /// startIndex is 1-based, so Sort(1, Count, comparer) sorts the whole array.
        /// </summary>
        public void Sort(int startIndex, int count, IComparer comparer)
        {
            this._array.Sort(startIndex - 1, count, comparer);
        }
        #region ArrayNew
        /// <summary>
        /// Builds a one-level array of `elements` default(__Usual) values. A call with a single int
        /// binds here rather than to the params int[] overload.
        /// </summary>
        public static __Array __ArrayNew(int elements)
        {
            __Array retValue;
            __Array result = new __Array(elements);

            for (int i = 1; i <= elements; i++)
            {
                result.Add(default(__Usual));
            }
            retValue = result;
            return retValue;
        }

        public static __Array __ArrayNew(params int[] ranks)
        {
            __Array retValue;
            // With no ranks the result is an empty array; otherwise building starts at rank 1.
            retValue = ranks.Length > 0 ? __ArrayNewHelper(ranks, 1) : new __Array();
            return retValue;
        }

        /// <summary>
        /// currentRank is a 1-based position in ranks. The last rank fills its level with
        /// default(__Usual), and every earlier rank fills each slot with a fresh sub-array built
        /// for the next rank. So ranks {2, 3} gives two elements, each wrapping its own
        /// three-element array.
        /// </summary>
        private static __Array __ArrayNewHelper(int[] ranks, int currentRank)
        {
            __Array retValue;

            int currentDim = ranks[currentRank - 1];
            __Array rectArray = new __Array(currentDim);

            if (currentRank == ranks.Length)
            {
                for (int i = 1; i <= currentDim; i++)
                {
                    rectArray.Add(default(__Usual));
                }
            }
            else
            {
                int nextRank = currentRank + 1;

                for (int i = 1; i <= currentDim; i++)
                {
                    rectArray.Add(new __Usual(__ArrayNewHelper(ranks, nextRank)));
                }
            }
            retValue = rectArray;
            return retValue;
        }
        #endregion

        #region Setter/Getter
        /// <summary>
        /// index is 0-based and goes straight to the ArrayList indexer, so it must lie in 0..Count
        /// - 1. The u that was passed in is returned even when a null u was stored as new
        /// __Usual(null).
        /// </summary>
        public __Usual __SetElement(__Usual u, int index)
        {
            if (this.CheckLock())
            {
                if ((object)u == null)
                    this._array[index] = new __Usual(null);
                else
                    this._array[index] = u;
            }
            return u;
        }

        /// <summary>
        /// Every index except the last selects a nested array by 0-based position. For (u, 1, 2),
        /// element 1 of this array must hold an array, and u is stored at position 2 of that inner
        /// array. There is no NIL pass-through here, so any non-array element on the path raises
        /// Error(1u).
        /// </summary>
        public __Usual __SetElement(__Usual u, params int[] index)
        {
            __Usual retValue;

            int upperBound = index.Length;

            __Array localarray = this;

            for (int i = 1; i <= upperBound - 1; i++)
            {
                __Usual elem = (__Usual)localarray._array[index[i - 1]];
                if (elem.UsualType != UsualType.ARRAY)
                    throw new Error(1u);
                localarray = (__Array)elem;
            }

            // The lock that counts is the innermost array's, not that of this outer array.
            if (localarray.CheckLock())
            {
                localarray.__SetElement(u, index[upperBound - 1]);
            }

            retValue = u;
            return retValue;
        }

        public __Usual __GetElement(int index)
        {
            return (__Usual)this._array[index];
        }

        /// <summary>The element at the 0-based index, as __GetElement and __SetElement take it.</summary>
        public __Usual this[int index]
        {
            get { return this.__GetElement(index); }
            set { this.__SetElement(value, index); }
        }

        /// <summary>
        /// Walks nested arrays with 0-based positions, like the multi-index __SetElement. A missing
        /// intermediate level that holds NIL comes back to the caller instead of raising Error(1u).
        /// </summary>
        public __Usual __GetElement(params int[] index)
        {
            // With one index the loop is skipped and the element comes from this array. An empty
            // index list fails on index[-1] with IndexOutOfRangeException.
            int upperBound = index.Length;

            __Array localarray = this;

            for (int i = 1; i <= upperBound - 1; i++)
            {
                __Usual elem = (__Usual)localarray._array[index[i - 1]];
                if (QuasaTecFuncs.Functions.IsNil(elem))
                {
                    // a NIL element on the path ends the lookup
                    return elem;
                }
                else if (elem.UsualType != UsualType.ARRAY)
                {
                    throw new Error(1u);
                }
                localarray = (__Array)elem;
            }

            return (__Usual)localarray._array[index[upperBound - 1]];
        }

        #endregion
    }
}
#pragma warning restore 1591
