/*
 * Opens tables into workareas, empties the current table, turns structure arrays into field
 * descriptors, and maps fields between two RDDs for a transfer. It also defines the error helpers
 * that fill State.ErrInfo and many small codeblock classes. The string overload of VODBUseArea
 * resolves an RDD type and passes it to the Type overload. That overload validates the name, picks
 * the workarea, creates the RDD, checks the alias, registers the area and opens it, and undoes the
 * registration if that fails. Each error helper clears State.ErrInfo before filling it, so a later
 * error replaces an earlier one. Every codeblock class forwards the arguments taken by Eval to one
 * private method.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.Runtime;
using Vulcan.RDD;

namespace QuasaTecFuncs
{
    public sealed partial class Functions {
        /// <summary>
        /// Returns false and records error 1015, with rddName as its argument, when the name does
        /// not resolve to a type. In that case no workarea is touched.
        /// </summary>
        public static bool VODBUseArea(bool lNew , string rddName , string cName , string cAlias , bool lShare , bool lReadOnly){
            System.Type rddType ;
            bool RETURN=false;
            // A null result is treated as an unknown RDD name.
            rddType = RDDFindType(rddName) ;
            if ((rddType == null))
            {
                _ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBUSEAREA", 1015, "rddName", 3, new __Array(new __Usual[]{(__Usual)(object)rddName}) ) ;
            }
            else
            {
                RETURN = VODBUseArea(lNew, rddType, cName, cAlias, lShare, lReadOnly) ;
            }
            return RETURN;
        }
        
        /// <summary>
        /// Returns false with error 1005 for a null or empty name, and with error 1030 or 1011 when
        /// RDD creation or the alias check fails. It also returns false, with no error recorded,
        /// when no free area exists or SetArea or Open fails. Otherwise it returns the result of
        /// Open.
        /// </summary>
        public static bool VODBUseArea(bool lNew , System.Type rddType , string cName , string cAlias , bool lShare , bool lReadOnly){
            bool RETURN=false;
            if (string.IsNullOrEmpty(cName))
            {
                _ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBUSEAREA", 1005, "cName", 3) ;
                return RETURN ;
            }
            // From here the later steps can only clear RETURN, and the check before opening tests
            // it once.
            RETURN = true ;
            // NetErr is called with false before any workarea is changed.
            NetErr(false);
            // Trimming comes first so that the spaces never reach the alias or the path. For
            // example, " c:\data\cust.dbf " becomes "c:\data\cust.dbf", which gives the alias
            // "cust".
            cName = cName.Trim() ;
            // An alias is derived only when the caller passes null or an empty string. A
            // caller-supplied alias is kept as given until it is uppercased below.
            if (string.IsNullOrEmpty(cAlias))
            {
                try
                {
                    // This catch only clears RETURN and does not return. The lNew block below
                    // still runs, so the current workarea can change even though nothing is
                    // opened.
                    cAlias = Path.GetFileNameWithoutExtension(cName);
                }
                catch(ArgumentException)
                {
                    // Invalid characters in the file name
                    _ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBUSEAREA", 1005, "cName", 3) ;
                    RETURN = false ;
                }
            }
            if (lNew)
            {
                uint nFirstFree ;
                // A value above RDDBase.MaxWorkareas is treated as "no free area". That path fails
                // without recording any error info.
                nFirstFree = RDDBase.FindEmptyArea(true) ;
                if ((nFirstFree > RDDBase.MaxWorkareas))
                {
                    RETURN = false ;
                }
                else
                {
                    // The new area becomes current, and every later step works on
                    // State.CurrentWorkarea. When lNew is false, the area that is already current
                    // is reused.
                    State.CurrentWorkarea = nFirstFree ;
                }
            }
            if (RETURN)
            {
                uint nArea ;
                RDDBase pNew ;
                DBOPENINFO dboi ;
                // The target area is closed before the new RDD is created. Any failure after this
                // point therefore leaves the area empty instead of keeping its previous table.
                RDDBase.CloseArea(State.CurrentWorkarea);
                pNew = CreateRdd(rddType) ;
                if ((pNew == null))
                {
                    _ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBUSEAREA", 1030, "rddType", 3, new __Array(new __Usual[]{(__Usual)(object)rddType}) ) ;
                    RETURN = false ;
                    return RETURN ;
                }
                // The alias is checked only after the area was closed and the RDD created, so a
                // bad alias still leaves the area closed.
                if (!_IsValidAlias(cAlias))
                {
                    _ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBUSEAREA", 1011, "cAlias", 4, new __Array(new __Usual[]{(__Usual)cAlias}) ) ;
                    RETURN = false ;
                    return RETURN ;
                }
                // Aliases are stored in upper case, so "cust" is registered as "CUST".
                cAlias = cAlias.ToUpperInvariant() ;
                dboi = new DBOPENINFO();
                nArea = State.CurrentWorkarea ;
                // ChangeExtension with null drops only the extension and keeps the directory.
                // "c:\data\cust.dbf" gives sName "c:\data\cust" and sExt ".dbf". A name without an
                // extension gives an empty sExt.
                dboi.sName = System.IO.Path.ChangeExtension(cName, null);
                dboi.sExt = System.IO.Path.GetExtension(cName);
                dboi.fShared = lShare ;
                dboi.fReadOnly = lReadOnly ;
                dboi.sAlias = cAlias ;
                dboi.uiArea = nArea ;
                // The RDD is registered under the area and alias before Open is called. Open is
                // attempted only if the registration succeeded.
                RETURN = RDDBase.SetArea(nArea, cAlias, pNew) ;
                if ( RETURN )
                {
                    RETURN = pNew.Open( dboi ) ;
                }
                // On any failure of SetArea or Open, the RDD is disposed and the slot is cleared.
                // This keeps the area from holding a half-opened RDD.
                if ( ! RETURN )
                {
                    pNew.Dispose();
                    RDDBase.SetArea( nArea, (string)null, (RDDBase)null ) ;
                }
            }
            return RETURN;
        }
        
        /// <summary>
        /// Returns false when there is no current workarea; otherwise it returns the result of Zap.
        /// </summary>
        public static bool VODBZap(){
            bool RETURN=false;
            RDDBase pRDD ;
            pRDD = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBZAP") ;
            if ((pRDD != null))
            {
                // Locking the RDD instance serializes the zap with other code that locks the same
                // object.
                lock (pRDD)
RETURN = pRDD.Zap() ;
            }
            return RETURN;
        }
        
        /// <summary>
        /// Each row of aStru is read as four columns, which are passed in order to the DBFFIELD
        /// constructor: name, type, length and decimals. The loop is 1-based and writes to slot
        /// i-1, so a one-row array {{"NAME","C",20,0}} yields a single descriptor at index 0. An
        /// empty array yields an empty result.
        /// </summary>
        internal static DBFFIELD[] _A2DStruct(__Array aStru){
            DBFFIELD[] aDbaseField;
            int i;
            int cnt;
            
            cnt = aStru.Length ;
            aDbaseField = new DBFFIELD[cnt];
            for (i = 1; i <= cnt; i++)
            {

                aDbaseField[i - 1] = new DBFFIELD( (string)aStru.__GetElement( i-1, 0 ), (string)aStru.__GetElement( i-1, 1 ) , (uint)aStru.__GetElement( i-1, 2 ), (uint)aStru.__GetElement( i-1, 3 )) ;
            }
            
            return aDbaseField;
        }
        
        /// <summary>
        /// Fills dbti.lpTransItems with 0-based source and destination positions for each name in
        /// lpfn that exists in both RDDs, and rewrites uiItemCount to the number of pairs. It
        /// returns true only if the original item count equals both field counts and every name is
        /// found in both RDDs at the same position with the same type.
        /// </summary>
        internal static bool _CheckTransItems(DBTRANSINFO dbti, _FIELDNAMES lpfn, RDDBase src, RDDBase dst){
            object o = null;
            uint j;
            uint i;
            uint k = 0;
            bool ok;
            i = 1;
            // The same object o receives both field counts. They are converted to uint immediately
            // because the next Info call overwrites it.
            src.Info( Vulcan.RDD.DBInfo.DBI_FCOUNT, ref o); 
            uint u = Convert.ToUInt32(o);
            dst.Info( Vulcan.RDD.DBInfo.DBI_FCOUNT, ref o); 
            uint v = Convert.ToUInt32(o);

            // The starting condition requires the caller's item count to equal the field count of
            // each RDD.
            ok = dbti.uiItemCount == u && u == v ;

            for (j = 1; j <= lpfn.uiFieldCount; j++)
            {
                src.FieldIndex( lpfn.lpbName[(int)(j-1)], ref k ) ;
                // The variable u, which held the destination field count, is reused here for the
                // destination position. The count is no longer needed after the line above.
                dst.FieldIndex( lpfn.lpbName[(int)(j-1)], ref u ) ;
                // A position of 0 is treated as "not found". The name is left out of the map, i
                // does not advance, and the overall result becomes false.
                if ((k == 0 || u == 0))
                {
                    ok = false ;
                }
                else
                {
                    dbti.lpTransItems[(int)(i-1)].uiSource = k - 1 ;
                    dbti.lpTransItems[(int)(i-1)].uiDest = u - 1 ;
                    i++ ;
                    // Once ok is false, the structure comparison is skipped, but matching names
                    // are still added to the map.
                    if ( ok )
                    {
                        src.FieldInfo(k-1, DBFieldInfo.DBS_DBSTRUCT, ref o ) ;
                        DBFFIELD sd = (DBFFIELD)o;
                        dst.FieldInfo(u-1, DBFieldInfo.DBS_DBSTRUCT, ref o ) ;
                        DBFFIELD dd = (DBFFIELD)o;
                        // Both the position and the type must match. For example, "AMOUNT" at
                        // position 3 in both RDDs with the same type keeps ok true. If it sits at
                        // 3 in the source and 4 in the destination, ok becomes false, yet the map
                        // still records 2 to 3.
                        ok = (k == u) && sd.SameTypeAs(dd) ;
                    }
                }
            }
            // Because i started at 1, i-1 is the number of mapped pairs. For example, five names
            // with one missing gives 4.
            dbti.uiItemCount = i - 1 ;
            return ok;
        }
        
        /// <summary>
        /// Records a DBCMD error with severity 2 and generic code 1 in the shared State.ErrInfo. It
        /// also copies each element of args as a plain object into Args, in the same order.
        /// </summary>
        internal static void _ErrInfo(string funcName, uint subcode, string argName, uint argNum, __Array args){

            ErrorInfo ei;
            uint i;
            ei = State.ErrInfo;
            ei.Clear();
            ei.SubSystem = "DBCMD" ;
            ei.Severity = 2;
            ei.GenCode = 1;
            ei.SubCode = subcode;
            ei.Arg = argName;
            ei.ArgNum = argNum;
            ei.FuncSym = funcName;
            ei.Args = new object[ALen(args)];
            for (i = 1; i <= ALen(args); i++)
            {
                ei.Args[(int)(i-1)] = __Usual.ToObject(args.__GetElement((int)(i-1))) ;
            }
            
        }

        /// <summary>
        /// Passes an empty array so that Args becomes a zero-length array for errors that carry no
        /// arguments.
        /// </summary>
        internal static void _ErrInfo(string funcName, uint subcode, string argName, uint argNum)
        {
            _ErrInfo(funcName, subcode, argName, argNum, new __Array(new __Usual[0]));
        }

        /// <summary>
        /// Reads State.ErrInfo, the same property that the error helpers in this class fill.
        /// </summary>
        public static ErrorInfo _VODBErrInfoPtr(){
            ErrorInfo oErr;
            oErr = State.ErrInfo;
            return oErr;
        }
        
        /// <summary>
        /// Uses fixed codes (generic 35, subcode 1050) and sets no argument fields, so only the
        /// function name varies.
        /// </summary>
        internal static void _DbError(string funcName){
            ErrorInfo ei;
            ei = State.ErrInfo;
            ei.Clear();
            ei.SubSystem = "DBCMD" ;
            ei.Severity = 2;
            ei.GenCode = 35;
            ei.SubCode = 1050;

            ei.FuncSym = funcName;
        }

        /// <summary>
        /// Records the error under the BASE subsystem with generic code 7, instead of DBCMD, and
        /// takes the subcode from the caller.
        /// </summary>
        internal static void _BaseError(string funcName, uint subcode){
            ErrorInfo ei;
            ei = State.ErrInfo;
            ei.Clear();
            ei.SubSystem = "BASE" ;
            ei.Severity = 2;
            ei.GenCode = 7;
            ei.SubCode = subcode;
            ei.FuncSym = funcName;
        }
        
        /// <summary>
        /// Behaves like the argument-taking _ErrInfo, but the caller picks the generic code and no
        /// argument fields are set.
        /// </summary>
        internal static void _ErrInfo(string funcName, uint gencode, uint subcode){
            ErrorInfo ei;
            ei = State.ErrInfo;
            ei.Clear();
            ei.SubSystem = "DBCMD" ;
            ei.Severity = 2;
            ei.GenCode = gencode;
            ei.SubCode = subcode;
            ei.FuncSym = funcName;
        }

        [SpecialName]
        public static void Initialize(){
            InitSettings();
        }

        /// <summary>
        /// Holds the name that FieldNameBlock compares against. The block reads cName on every
        /// Eval, so changing cName after the block is built changes what it matches.
        /// </summary>
        private sealed class FieldNameHolder {
            public string cName ;
        }

        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class FieldNameBlock : Codeblock {
            private FieldNameHolder _holder;

            [DebuggerNonUserCode]
            internal FieldNameBlock( FieldNameHolder holder ) : base(1) {
                this._holder = holder;
            }
            
            private __Usual __CBAssignField( __Usual aFld ) {
                return (__Usual)( ( (__Array)aFld ).__GetElement( 0 ) == (__Usual)_holder.cName ) ;
            }
            /// <summary>
            /// Takes the first argument through Codeblock._BlockArg and returns the comparison as a
            /// __Usual.
            /// </summary>
            public override __Usual Eval( params __Usual[] a ) {
                FieldNameBlock _cb = this ; 
                __Usual R = _cb.__CBAssignField( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }

        /// <summary>
        /// Holds the name shared by NameBlock, ElementNameBlock and ArrayNameBlock. Each of them
        /// reads cName when evaluated, not when built.
        /// </summary>
        private sealed class NameHolder {
            public string cName ;
        }

        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class NameBlock : Codeblock {
            private NameHolder _holder;

            [DebuggerNonUserCode]
            internal NameBlock( NameHolder holder ) : base(1) {
                this._holder = holder;
            }
            
            private __Usual __CBNoDefault( __Usual c ) {
                return (__Usual)( c == (__Usual)_holder.cName ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                NameBlock _cb = this ; 
                __Usual R = _cb.__CBNoDefault( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class ElementNameBlock : Codeblock {
            private NameHolder _holder;

            [DebuggerNonUserCode]
            internal ElementNameBlock( NameHolder holder ) : base(1) {
                this._holder = holder;
            }
            
            private __Usual __CBAssignField( __Usual a ) {
                return (__Usual)( ( (__Array)a ).__GetElement( 0 ) == (__Usual)_holder.cName ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                ElementNameBlock _cb = this ; 
                __Usual R = _cb.__CBAssignField( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class ArrayNameBlock : Codeblock {
            private NameHolder _holder;
            
            [DebuggerNonUserCode]
            internal ArrayNameBlock( NameHolder holder ) : base(1) {
                this._holder = holder;
            }
            
            private __Usual __CBAssignField( __Usual c ) {
                return (__Usual)( ( (__Array)c ).__GetElement( 0 ) == (__Usual)_holder.cName ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                ArrayNameBlock _cb = this ; 
                __Usual R = _cb.__CBAssignField( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class DefErrorBlock : Codeblock {
            
            [DebuggerNonUserCode]
            internal DefErrorBlock(  ) : base(1) {
            }
            
            private __Usual __CBError( __Usual e ) {
                return DefError( (Error)__Usual.ToObject(e) ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                DefErrorBlock _cb = this ; 
                __Usual R = _cb.__CBError( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class DefErrorBlock2 : Codeblock {
            
            [DebuggerNonUserCode]
            internal DefErrorBlock2(  ) : base(1) {
            }
            
            private __Usual __CBError( __Usual e ) {
                return DefError( (Error)__Usual.ToObject(e) ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                DefErrorBlock2 _cb = this ; 
                __Usual R = _cb.__CBError( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class FirstElementLessBlock : Codeblock {
            
            [DebuggerNonUserCode]
            internal FirstElementLessBlock(  ) : base(2) {
            }
            
            private __Usual __CBReturnLess( __Usual x , __Usual y ) {
                return (__Usual)( ( (__Array)x ).__GetElement( 0 ) < ( (__Array)y ).__GetElement( 0 ) ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                FirstElementLessBlock _cb = this ; 
                __Usual R = _cb.__CBReturnLess( Codeblock._BlockArg(a, 0), Codeblock._BlockArg(a, 1) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock1 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock1(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock1 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock2 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock2(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock2 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock3 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock3(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock3 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock4 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock4(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock4 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock5 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock5(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock5 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock6 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock6(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock6 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock7 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock7(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock7 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class TrueBlock1 : Codeblock {
            
            [DebuggerNonUserCode]
            internal TrueBlock1(  ) : base(0) {
            }
            
            private __Usual __CBReturnTrue(  ) {
                return (__Usual)true ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                TrueBlock1 _cb = this ; 
                __Usual R = _cb.__CBReturnTrue(  ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock8 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock8(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock8 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class TrueBlock2 : Codeblock {
            
            [DebuggerNonUserCode]
            internal TrueBlock2(  ) : base(0) {
            }
            
            private __Usual __CBReturnTrue(  ) {
                return (__Usual)true ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                TrueBlock2 _cb = this ; 
                __Usual R = _cb.__CBReturnTrue(  ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock9 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock9(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock9 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class TrueBlock3 : Codeblock {
            
            [DebuggerNonUserCode]
            internal TrueBlock3(  ) : base(0) {
            }
            
            private __Usual __CBReturnTrue(  ) {
                return (__Usual)true ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                TrueBlock3 _cb = this ; 
                __Usual R = _cb.__CBReturnTrue(  ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class TrueBlock4 : Codeblock {
            
            [DebuggerNonUserCode]
            internal TrueBlock4(  ) : base(0) {
            }
            
            private __Usual __CBReturnTrue(  ) {
                return (__Usual)true ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                TrueBlock4 _cb = this ; 
                __Usual R = _cb.__CBReturnTrue(  ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock10 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock10(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock10 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock11 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock11(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock11 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
        
        [StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
        private sealed class BreakBlock12 : Codeblock {
            
            [DebuggerNonUserCode]
            internal BreakBlock12(  ) : base(1) {
            }
            
            private __Usual __CBBreak( __Usual o ) {
                return _Break( o ) ;
            }
            public override __Usual Eval( params __Usual[] a ) {
                BreakBlock12 _cb = this ; 
                __Usual R = _cb.__CBBreak( Codeblock._BlockArg(a, 0) ) ;
                return R;
            }
        }
    }
}
