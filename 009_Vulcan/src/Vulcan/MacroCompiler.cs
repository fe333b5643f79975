/*
 * Compiles xBase macro text into ICodeblocks in two passes. The constructor lexes the whole text
 * into tokens ending in one End token, and a recursive-descent parser with one method per
 * precedence level turns them into MacroNode closures. Each closure reads the MacroFrame of the
 * running block. While parsing, nested block literals push their parameter names on scopes, so
 * each name is resolved to a depth and an index once; at run time each nested frame links Up to
 * the frame its literal was evaluated in. Function names are found by reflection when the text is
 * compiled, and the overload is chosen by Bind and Fit scores on every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using QuasaTecFuncs;
using Vulcan.Runtime;

namespace Vulcan
{
    /// <summary>
    /// The runtime's macro compiler, loaded by MacroCompilerWrapper: turns the text of an xBase
    /// expression or code block into an ICodeblock. Values are computed with the __Usual operators,
    /// calls go to the static methods of the module's Functions classes and of
    /// QuasaTecFuncs.Functions, other names are block parameters or fields of the current workarea.
    /// </summary>
    public class MacroCompiler
    {
        /// <summary>
        /// Null text is compiled as empty text: Lex then yields only the End token, and Primary's
        /// Expect(K.Ident) throws VN2003 "Ident expected at the end".
        /// </summary>
        public ICodeblock Compile(string macro, bool voCompatibleSyntax, Module module)
        {
            return new MacroParser(macro ?? "", module).Parse();
        }
    }

    /// <summary>
    /// One compiled piece of the expression, run anew on every evaluation of the block with the
    /// frame of that run.
    /// </summary>
    internal delegate __Usual MacroNode(MacroFrame f);

    /// <summary>The arguments of one running block; Up is the block it was written in.</summary>
    internal sealed class MacroFrame
    {
        public readonly __Usual[] Args;
        public readonly MacroFrame Up;
        /// <summary>
        /// Args holds the values the block was called with, which can be fewer than its parameters;
        /// Primary reads a missing one as NIL.
        /// </summary>
        public MacroFrame(object[] args, MacroFrame up) { Args = __Usual.InitializeArray(args); Up = up; }
    }

    /// <summary>
    /// One parser per compile: toks and the cursor p are filled once, and scopes is only used while
    /// parsing.
    /// </summary>
    internal sealed class MacroParser
    {
        // VN numbers of the compile errors: below 2800 Type() reports "UE", above it "U".
        private const int ErrChar = 2001, ErrString = 2002, ErrSyntax = 2003, ErrFunction = 2801;

        /// <summary>
        /// Op tokens include .AND., .OR. and .NOT. as their upper-case text, and End is always the
        /// last token in toks.
        /// </summary>
        private enum K { Value, Ident, Op, End }

        private struct Tok
        {
            /// <summary>
            /// Pos is the token's start index in src, used for error positions and to cut out the
            /// text of block literals.
            /// </summary>
            public K Kind; public string Text; public __Usual Value; public int Pos;
        }

        /// <summary>
        /// Two-character operators are tried before Ops1, so "&lt;=" is one token rather than
        /// "&lt;" followed by "=".
        /// </summary>
        private static readonly string[] Ops2 = { "**", "==", "!=", "<>", "<=", ">=", "->" };
        private const string Ops1 = "+-*/%^=#<>$!(),{}|";
        /// <summary>
        /// "&lt;&gt;" and "#" need no entry here, because Lex rewrites both to "!=".
        /// </summary>
        private static readonly string[] Relations = { "=", "==", "!=", "<", ">", "<=", ">=", "$" };
        /// <summary>
        /// Static and shared by all parsers: for each module, its function names mapped to
        /// overloads. It is only read or written under lock(tables).
        /// </summary>
        private static readonly Dictionary<Module, Dictionary<string, List<MethodInfo>>> tables = new Dictionary<Module, Dictionary<string, List<MethodInfo>>>();
        /// <summary>
        /// Filled once by the static constructor with the __Usual explicit conversions, keyed by
        /// target type. Fit uses it to convert arguments.
        /// </summary>
        private static readonly Dictionary<Type, MethodInfo> explicits = new Dictionary<Type, MethodInfo>();

        private readonly string src;
        private readonly Module module;
        private readonly List<Tok> toks = new List<Tok>();
        private readonly List<string[]> scopes = new List<string[]>();
        private int p;

        static MacroParser()
        {
            foreach (MethodInfo m in typeof(__Usual).GetMethods(BindingFlags.Public | BindingFlags.Static))
                if (m.Name == "op_Explicit" && m.GetParameters()[0].ParameterType == typeof(__Usual))
                    explicits[m.ReturnType] = m;
        }

        public MacroParser(string source, Module module)
        {
            src = source;
            this.module = module;
            // Lexing here means a bad character or an unterminated string throws from the
            // constructor, before Parse runs.
            Lex();
        }

        /// <summary>A text that is one block literal gives that block, anything else a block of PCount -1.</summary>
        public ICodeblock Parse()
        {
            // toks[p + 1] always exists here, because the current token is "{" and End comes after
            // it. "{|a| a*2}" becomes a block of PCount 1. With "{|a| a}, 1", tokens remain after
            // the block, so the parser rewinds and compiles the whole text as a list whose first
            // element builds a nested block.
            if (Is("{") && toks[p + 1].Text == "|")
            {
                int save = p;
                int n;
                MacroNode body = Block(out n);
                if (toks[p].Kind == K.End)
                    return new RuntimeCodeblock(args => __Usual.ToObject(body(new MacroFrame(args, null))), n);
                scopes.Clear();
                p = save;
            }
            MacroNode e = List();
            Expect(K.End, null);
            return new RuntimeCodeblock(args => __Usual.ToObject(e(new MacroFrame(args, null))), -1);
        }

        #region Tokenizer
        private void Lex()
        {
            int i = 0;
            while (true)
            {
                while (i < src.Length && Char.IsWhiteSpace(src[i]))
                    i++;
                Tok t = new Tok { Pos = i, Kind = K.Op };
                if (i >= src.Length)
                {
                    t.Kind = K.End;
                    t.Text = "";
                    toks.Add(t);
                    return;
                }
                char c = src[i];
                int start = i;
                // A number is digits with at most one decimal part, and may start with ".5". For
                // "12.", the digit part stops before the dot, and the lone "." then fails as an
                // unexpected character.
                if (Char.IsDigit(c) || (c == '.' && i + 1 < src.Length && Char.IsDigit(src[i + 1])))
                {
                    while (i < src.Length && Char.IsDigit(src[i]))
                        i++;
                    int dec = -1;
                    if (i + 1 < src.Length && src[i] == '.' && Char.IsDigit(src[i + 1]))
                    {
                        dec = ++i;
                        while (i < src.Length && Char.IsDigit(src[i]))
                            i++;
                    }
                    string num = src.Substring(start, i - start);
                    long l;
                    t.Kind = K.Value;
                    // A number without decimals becomes an int when it fits and a long otherwise:
                    // "3000000000" gives a long. Decimals, or digits beyond Int64, give a
                    // __VOFloat with the count of decimal digits. For "3.25", dec is 2 and i ends
                    // at 4, which gives 2 decimals.
                    if (dec < 0 && Int64.TryParse(num, NumberStyles.None, CultureInfo.InvariantCulture, out l))
                        t.Value = l >= Int32.MinValue && l <= Int32.MaxValue ? (__Usual)(int)l : (__Usual)l;
                    else
                        t.Value = new __VOFloat(Double.Parse(num, CultureInfo.InvariantCulture), dec < 0 ? 0 : i - dec);
                }
                else if (c == '"' || c == '\'' || c == '[')
                {
                    // There is no escape: the string ends at the first closing delimiter, so
                    // "[a]b]" ends after a.
                    int end = src.IndexOf(c == '[' ? ']' : c, i + 1);
                    if (end < 0)
                        throw Fail(ErrString, "unterminated string", start);
                    t.Kind = K.Value;
                    t.Value = src.Substring(i + 1, end - i - 1);
                    i = end + 1;
                }
                else if (Char.IsLetter(c) || c == '_')
                {
                    while (i < src.Length && (Char.IsLetterOrDigit(src[i]) || src[i] == '_'))
                        i++;
                    t.Kind = K.Ident;
                }
                else if (c == '.')
                {
                    // Case is ignored: .T. and .Y. give true, .F. and .N. give false, and .AND.,
                    // .OR. and .NOT. stay Op tokens with their dotted text. When no closing dot
                    // follows, word is empty and the lexer throws.
                    int end = src.IndexOf('.', i + 1);
                    string word = end < 0 ? "" : src.Substring(i + 1, end - i - 1).ToUpperInvariant();
                    if (word == "T" || word == "Y" || word == "F" || word == "N")
                    {
                        t.Kind = K.Value;
                        t.Value = word == "T" || word == "Y";
                    }
                    else if (word != "AND" && word != "OR" && word != "NOT")
                        throw Fail(ErrChar, "unexpected character '.'", start);
                    i = end + 1;
                }
                else
                {
                    string two = i + 1 < src.Length ? src.Substring(i, 2) : "";
                    if (Array.IndexOf(Ops2, two) >= 0)
                        i += 2;
                    else if (Ops1.IndexOf(c) >= 0)
                        i++;
                    else
                        throw Fail(ErrChar, "unexpected character '" + c + "'", start);
                }
                // Upper-casing lets identifiers, function names and NIL match in any case; string
                // literals keep their case in Value.
                t.Text = src.Substring(start, i - start).ToUpperInvariant();
                if (t.Kind == K.Op)
                    t.Text = t.Text == "**" ? "^" : t.Text == "<>" || t.Text == "#" ? "!=" : t.Text == "!" ? ".NOT." : t.Text;
                toks.Add(t);
            }
        }

        private MacroCompilerException Fail(int number, string message, int pos)
        {
            // Positions are shown counted from 1, so a token at index 0 is reported "at position
            // 1".
            return new MacroCompilerException("VN" + number.ToString() + ": " + message + " at position " + (pos + 1).ToString(), src);
        }

        private bool Is(string op)
        {
            return toks[p].Kind == K.Op && toks[p].Text == op;
        }

        private Tok Expect(K kind, string op)
        {
            Tok t = toks[p];
            // A null op checks the kind only. The message quotes the wrong token as it stands in
            // the source, not upper-cased.
            if (t.Kind != kind || (op != null && t.Text != op))
                throw Fail(ErrSyntax, (op ?? kind.ToString()) + " expected" + (t.Kind == K.End ? " at the end" : ", not '" + src.Substring(t.Pos, t.Text.Length) + "'"), t.Pos);
            p++;
            return t;
        }
        #endregion

        #region Parser, from the lowest precedence up
        /// <summary>e1, e2, ...: all are evaluated, the last gives the value.</summary>
        private MacroNode List()
        {
            List<MacroNode> list = new List<MacroNode> { Expr() };
            while (Is(","))
            {
                p++;
                list.Add(Expr());
            }
            // A single expression is returned as is, without a wrapper.
            if (list.Count == 1)
                return list[0];
            MacroNode[] all = list.ToArray();
            return f =>
            {
                __Usual v = __Usual._NIL;
                foreach (MacroNode n in all)
                    v = n(f);
                return v;
            };
        }

        private MacroNode Expr()
        {
            MacroNode l = And();
            while (Is(".OR."))
            {
                p++;
                MacroNode a = l, b = And();
                // Left to right with short-circuit: b runs only when a gives false. Each operand
                // is cast to bool.
                l = f => (bool)a(f) || (bool)b(f);
            }
            return l;
        }

        private MacroNode And()
        {
            MacroNode l = Not();
            while (Is(".AND."))
            {
                p++;
                MacroNode a = l, b = Not();
                l = f => (bool)a(f) && (bool)b(f);
            }
            return l;
        }

        /// <summary>
        /// Recurses on itself so ".NOT. .NOT. x" parses. It binds looser than relations, so ".NOT.
        /// a = b" negates the comparison.
        /// </summary>
        private MacroNode Not()
        {
            if (!Is(".NOT."))
                return Relation();
            p++;
            MacroNode a = Not();
            return f => !a(f);
        }

        private MacroNode Relation()
        {
            MacroNode l = Sum();
            // Relations chain from the left: "a < b < c" compares the result of a < b with c.
            while (toks[p].Kind == K.Op && Array.IndexOf(Relations, toks[p].Text) >= 0)
            {
                string op = toks[p++].Text;
                MacroNode a = l, b = Sum();
                switch (op)
                {
                    // "=" and "!=" use the __Usual inexact comparisons, while "==" uses the exact
                    // operator.
                    case "=": l = f => __Usual.__InexactEquals(a(f), b(f)); break;
                    case "==": l = f => a(f) == b(f); break;
                    case "!=": l = f => __Usual.__InexactNotEquals(a(f), b(f)); break;
                    case "<": l = f => a(f) < b(f); break;
                    case ">": l = f => a(f) > b(f); break;
                    case "<=": l = f => a(f) <= b(f); break;
                    case ">=": l = f => a(f) >= b(f); break;
                    // "$" passes the left operand, then the right one, to InStr as strings.
                    default: l = f => Functions.InStr((string)a(f), (string)b(f)); break;
                }
            }
            return l;
        }

        private MacroNode Sum()
        {
            MacroNode l = Product();
            while (Is("+") || Is("-"))
            {
                bool plus = toks[p++].Text == "+";
                MacroNode a = l, b = Product();
                l = plus ? (MacroNode)(f => a(f) + b(f)) : f => a(f) - b(f);
            }
            return l;
        }

        private MacroNode Product()
        {
            MacroNode l = Power();
            while (Is("*") || Is("/") || Is("%"))
            {
                string op = toks[p++].Text;
                MacroNode a = l, b = Power();
                l = op == "*" ? (MacroNode)(f => a(f) * b(f)) : op == "/" ? (MacroNode)(f => a(f) / b(f)) : f => a(f) % b(f);
            }
            return l;
        }

        /// <summary>
        /// Left-associative and computed in double: "2^3^2" gives (2^3)^2 = 64. Unary binds
        /// tighter, so "-2^2" gives (-2)^2 = 4.
        /// </summary>
        private MacroNode Power()
        {
            MacroNode l = Unary();
            while (Is("^"))
            {
                p++;
                MacroNode a = l, b = Unary();
                l = f => Functions.Pow((double)a(f), (double)b(f));
            }
            return l;
        }

        private MacroNode Unary()
        {
            if (Is("-"))
            {
                p++;
                MacroNode a = Unary();
                return f => -a(f);
            }
            if (Is("+"))
            {
                p++;
                // A unary plus adds no node.
                return Unary();
            }
            return Primary();
        }

        private MacroNode Primary()
        {
            // The order of checks is: literal, parenthesised list, block literal, then an
            // identifier as a call, an alias->field, NIL, a block parameter, and finally a field
            // name.
            Tok t = toks[p];
            if (t.Kind == K.Value)
            {
                p++;
                __Usual v = t.Value;
                return f => v;
            }
            if (Is("("))
            {
                p++;
                MacroNode e = List();
                Expect(K.Op, ")");
                return e;
            }
            if (Is("{"))
            {
                int start = t.Pos;
                int n;
                MacroNode body = Block(out n);
                // The block's text runs from "{" to the one-character "}" just consumed, which is
                // toks[p - 1].
                string text = src.Substring(start, toks[p - 1].Pos + 1 - start);
                // A new block is made each time the literal is evaluated. Its frame's Up is the
                // frame f of that evaluation, so the inner body can read the outer block's
                // parameters.
                return f => new _Codeblock(new RuntimeCodeblock(args => __Usual.ToObject(body(new MacroFrame(args, f))), n), text);
            }
            string name = Expect(K.Ident, null).Text;
            if (Is("("))
                return Call(name, t.Pos);
            if (Is("->"))
            {
                p++;
                string field = Expect(K.Ident, null).Text;
                // FIELD-> and _FIELD-> read the current workarea. Any other alias selects its
                // workarea by name for the one read, and the finally restores the previous one
                // even when the read throws.
                if (name == "FIELD" || name == "_FIELD")
                    return f => Functions.__FieldGet(field);
                return f =>
                {
                    State.PushCurrentWorkarea(Functions.Select(name));
                    try { return Functions.__FieldGet(field); }
                    finally { State.PopCurrentWorkarea(); }
                };
            }
            if (name == "NIL")
                return f => __Usual._NIL;
            // Inner scopes are searched first. In "{|a| {|b| a+b}}", A is found at depth 1 and
            // index 0 inside the inner body, so the node follows one Up link.
            for (int depth = 0; depth < scopes.Count; depth++)
            {
                int i = Array.IndexOf(scopes[scopes.Count - 1 - depth], name);
                if (i >= 0)
                {
                    int up = depth;
                    return f =>
                    {
                        for (int d = 0; d < up; d++)
                            f = f.Up;
                        // A block called with fewer arguments than parameters gives NIL for the
                        // rest.
                        return i < f.Args.Length ? f.Args[i] : __Usual._NIL;
                    };
                }
            }
            // Any other name is read as a field of the current workarea, and only when the block
            // runs.
            return f => Functions.__FieldGet(name);
        }

        /// <summary>{|a, b| e1, e2 }: the body sees a and b as frame arguments 0 and 1.</summary>
        private MacroNode Block(out int paramCount)
        {
            // "{||}" has no parameters and a body that gives NIL.
            Expect(K.Op, "{");
            Expect(K.Op, "|");
            List<string> names = new List<string>();
            while (!Is("|"))
            {
                if (names.Count > 0)
                    Expect(K.Op, ",");
                names.Add(Expect(K.Ident, null).Text);
            }
            p++;
            // The scope exists only while the body is parsed, so names are bound to this block's
            // parameters only inside its braces.
            scopes.Add(names.ToArray());
            MacroNode body = Is("}") ? f => __Usual._NIL : List();
            scopes.RemoveAt(scopes.Count - 1);
            Expect(K.Op, "}");
            paramCount = names.Count;
            return body;
        }

        private MacroNode Call(string name, int pos)
        {
            p++;
            List<MacroNode> args = new List<MacroNode>();
            if (!Is(")"))
            {
                while (true)
                {
                    // a left-out argument is NIL: SubStr(c, , 2)
                    args.Add(Is(",") || Is(")") ? f => __Usual._NIL : Expr());
                    if (!Is(","))
                        break;
                    p++;
                }
            }
            Expect(K.Op, ")");
            MacroNode[] a = args.ToArray();
            // IIF and IF are compiled inline, so only the chosen branch is evaluated. An argument
            // count other than 2 or 3 is rejected when the text is compiled.
            if (name == "IIF" || name == "IF")
            {
                if (a.Length < 2 || a.Length > 3)
                    throw Fail(ErrSyntax, name + " takes 2 or 3 arguments", pos);
                return f => (bool)a[0](f) ? a[1](f) : a.Length > 2 ? a[2](f) : __Usual._NIL;
            }
            // The given module is searched first, then the module of Functions; a name found in
            // neither fails at compile time with VN2801.
            List<MethodInfo> methods = Lookup(module, name);
            if (methods == null && module != typeof(Functions).Module)
                methods = Lookup(typeof(Functions).Module, name);
            if (methods == null)
                throw Fail(ErrFunction, "unknown function " + name, pos);
            return f =>
            {
                __Usual[] values = new __Usual[a.Length];
                // Arguments are evaluated left to right on every call, all of them before the
                // overload is chosen.
                for (int i = 0; i < a.Length; i++)
                    values[i] = a[i](f);
                return Invoke(name, methods, values);
            };
        }
        #endregion

        #region Calls
        /// <summary>The public static methods of the module's classes named Functions, by name ignoring case.</summary>
        private static List<MethodInfo> Lookup(Module m, string name)
        {
            // A null module finds nothing, so Call falls back to the Functions module.
            if (m == null)
                return null;
            Dictionary<string, List<MethodInfo>> table;
            lock (tables)
            {
                // Each module's table is built once under the lock and stored only when complete.
                // After that it is never written, so the read after the lock sees a finished
                // table.
                if (!tables.TryGetValue(m, out table))
                {
                    table = new Dictionary<string, List<MethodInfo>>(StringComparer.OrdinalIgnoreCase);
                    Type[] types;
                    try { types = m.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                    {
                        if (t == null || t.Name != "Functions")
                            continue;
                        foreach (MethodInfo mi in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                        {
                            // Operators, property accessors and open generic methods cannot be
                            // called by name here.
                            if (mi.IsSpecialName || mi.IsGenericMethodDefinition)
                                continue;
                            List<MethodInfo> list;
                            if (!table.TryGetValue(mi.Name, out list))
                                table[mi.Name] = list = new List<MethodInfo>();
                            list.Add(mi);
                        }
                    }
                    tables[m] = table;
                }
            }
            List<MethodInfo> found;
            return table.TryGetValue(name, out found) ? found : null;
        }

        /// <summary>Calls the overload the arguments fit best; exceptions of the callee reach the caller unwrapped.</summary>
        private static __Usual Invoke(string name, List<MethodInfo> methods, __Usual[] values)
        {
            MethodInfo best = null;
            object[] bestArgs = null;
            int bestScore = -1;
            foreach (MethodInfo m in methods)
            {
                int score;
                object[] args = Bind(m.GetParameters(), values, out score);
                // Only a strictly higher score replaces the best, so on a tie the overload met
                // first wins.
                if (args != null && score > bestScore)
                {
                    best = m;
                    bestArgs = args;
                    bestScore = score;
                }
            }
            if (best == null)
                throw Error.ArgumentError(name, "", 1u, "No overload of " + name + " takes these arguments", new __Array(values));
            try
            {
                return new __Usual(best.Invoke(null, bestArgs));
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the callee's exception with its own stack trace. The throw that follows
                // only satisfies the language, since Throw() never returns.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Returns null when the method cannot take the values; otherwise score is the sum of Fit's
        /// scores for each argument. By-ref parameters never bind.
        /// </summary>
        private static object[] Bind(ParameterInfo[] ps, __Usual[] values, out int score)
        {
            score = 0;
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                if (t.IsByRef)
                    return null;
                if (i == ps.Length - 1 && t.IsArray && ps[i].IsDefined(typeof(ParamArrayAttribute), false))
                {
                    // A params array takes all remaining values: with params at index 1 and 4
                    // values it gets 3, and with 1 value it gets none.
                    Array rest = Array.CreateInstance(t.GetElementType(), Math.Max(0, values.Length - i));
                    for (int k = 0; k < rest.Length; k++)
                    {
                        object o;
                        if (!Fit(values[i + k], t.GetElementType(), out o, ref score))
                            return null;
                        rest.SetValue(o, k);
                    }
                    args[i] = rest;
                    return args;
                }
                if (i >= values.Length)
                {
                    // Missing trailing arguments bind only to parameters with a default value.
                    if (!ps[i].HasDefaultValue)
                        return null;
                    args[i] = ps[i].DefaultValue;
                }
                else if (!Fit(values[i], t, out args[i], ref score))
                    return null;
            }
            // More values than parameters, without a params array, means the method does not fit.
            return values.Length <= ps.Length ? args : null;
        }

        /// <summary>A value of the parameter's own type scores 3, one the __Usual converts 2, a __Usual or object parameter 1.</summary>
        private static bool Fit(__Usual u, Type t, out object o, ref int score)
        {
            // With a value of 5, an int parameter scores 3. A double parameter scores 2 only if
            // __Usual declares an explicit conversion to double. A __Usual or object parameter
            // scores 1.
            o = null;
            object v = __Usual.ToObject(u);
            if (t == typeof(__Usual) || t == typeof(object))
            {
                o = t == typeof(object) ? v : u;
                score += 1;
                return true;
            }
            // NIL fits only a reference-type parameter, which gets null and adds nothing to the
            // score.
            if (v == null)
                return !t.IsValueType;
            if (t.IsInstanceOfType(v))
            {
                o = v;
                score += 3;
                return true;
            }
            bool fits;
            if (u.IsNumeric)
                fits = (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr)) || t == typeof(decimal) || t == typeof(__VOFloat) || t.IsEnum;
            else if (u.IsString || u.IsPsz || u.IsSymbol)
                fits = t == typeof(string) || t == typeof(__Symbol) || t == typeof(__Psz);
            else
                fits = (u.IsDate && t == typeof(DateTime)) || (u.IsPtr && t == typeof(IntPtr));
            if (!fits || !(t.IsEnum || explicits.ContainsKey(t)))
                return false;
            // Enums are built from the value as a long. Other types go through the __Usual
            // explicit conversion found in the static constructor.
            o = t.IsEnum ? Enum.ToObject(t, (long)u) : explicits[t].Invoke(null, new object[] { u });
            score += 2;
            return true;
        }
        #endregion
    }
}
