/*
 * Holds the runtime's error object and a wrapper for thrown non-exception values. Constructors set
 * the general code and a description, and the static factories go through Build to fill the
 * subsystem, function symbol, argument name and number, and argument array. Message puts these
 * fields into one line, and _WrapRawException turns any exception into an Error so callers handle
 * a single type. VulcanWrappedException lets a throw carry any object, including null.
 */
#pragma warning disable 1591
namespace Vulcan
{
    using System;
    using Vulcan.RDD;
    using System.Runtime.InteropServices;

    using Vulcan.Runtime;

    /// <summary>
    /// The runtime's error object: what went wrong (GenCode, SubCode, Description), where
    /// (SubSystem, FuncSym) and with which arguments. It is an exception, so it can be thrown.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public class Error : Exception
    {
        public string SubSystem = "";
        public uint GenCode;
        public uint SubCode;
        public uint OsCode;
        public uint Severity = 2u;
        public bool CanDefault;
        public bool CanRetry;
        public bool CanSubstitute;
        public string Operation = "";
        public string Description = "";
        public string FileName = "";
        public __Array Args;
        public uint Tries;
        public __Symbol FuncSym;
        public uint FileHandle;
        public uint ArgNum;
        public string SubCodeText = "";
        public string Arg = "";
        public uint ArgType;
        public uint ArgTypeReq;
        public uint MaxSize;
        public uint SubstituteType;
        public object MethodSelf;
        public __Usual Cargo;

        public Error()
        {
        }

        public Error(uint genCode)
        {
            GenCode = genCode;
            // With no text given, the description falls back to the GenCodes member's name, or
            // stays empty when the code matches no member.
            Description = DescriptionOf(genCode);
        }

        public Error(uint genCode, string description)
        {
            GenCode = genCode;
            Description = description;
        }

        public Error(uint genCode, string argName, string description)
        {
            GenCode = genCode;
            Arg = argName;
            Description = description;
        }

        /// <summary>
        /// A null inner exception gives a null base message and an empty Description; the code is
        /// always EG_UNKNOWN.
        /// </summary>
        public Error(Exception inner) : base(inner == null ? null : inner.Message, inner)
        {
            GenCode = (uint)GenCodes.EG_UNKNOWN;
            Description = inner == null ? "" : inner.Message;
        }

        public override string Message
        {
            get
            {
                // Builds "SubSystem/GenCode", adds "/SubCode" only when it is nonzero, then two
                // spaces and the description; for example SubSystem "BASE", GenCode 5, SubCode 0
                // gives "BASE/5  text".
                string text = (SubSystem ?? "") + "/" + GenCode.ToString() + (SubCode != 0 ? "/" + SubCode.ToString() : "") + "  " + Description;
                // The function name and the argument are added only when they are not empty.
                if (!String.IsNullOrEmpty(FuncSym.ToString()))
                    text += " (" + FuncSym.ToString() + ")";
                if (!String.IsNullOrEmpty(Arg))
                    text += " Arg: " + Arg;
                return text;
            }
        }

        public __Usual Throw(params __Usual[] args)
        {
            // The call never returns normally; the __Usual return type only lets it stand where an
            // expression is expected.
            throw this;
        }

        private static string DescriptionOf(uint genCode)
        {
            return Enum.IsDefined(typeof(GenCodes), (int)genCode) ? ((GenCodes)genCode).ToString() : "";
        }

        /// <summary>
        /// A null description keeps the text from DescriptionOf, a null function or argument name
        /// becomes empty, and null args become an empty array, so these errors never hold a null
        /// Args.
        /// </summary>
        private static Error Build(GenCodes gen, string funcName, string argName, uint argNum, string description, __Array args)
        {
            Error e = new Error((uint)gen);
            e.SubSystem = "BASE";
            e.FuncSym = new __Symbol(funcName ?? "", true);
            e.Arg = argName ?? "";
            e.ArgNum = argNum;
            if (description != null)
                e.Description = description;
            e.Args = args ?? new __Array();
            return e;
        }

        public static Error ArgumentError(string funcName, string argName, uint argNum, __Array args)
        {
            return Build(GenCodes.EG_ARG, funcName, argName, argNum, global::SR.GetString("InvalidArgValue"), args);
        }

        public static Error ArgumentError(string funcName, string argName, uint argNum, string description, __Array args)
        {
            return Build(GenCodes.EG_ARG, funcName, argName, argNum, description, args);
        }

        public static Error DataTypeError(string funcName, string argName, uint argNum, __Array args)
        {
            return Build(GenCodes.EG_DATATYPE, funcName, argName, argNum, global::SR.GetString("InvalidArgType"), args);
        }

        public static Error NullArgumentError(string funcName, string argName, uint argNum)
        {
            return Build(GenCodes.EG_ARG, funcName, argName, argNum, global::SR.GetString("ArgCannotBeNull"), null);
        }

        public static Error UsualBinaryOpError(string op, bool leftIsUsual, string description, __Usual left, __Usual right)
        {
            // The failing side becomes the argument: "left" as number 1 or "right" as number 2,
            // and both operands go into Args in that order.
            Error e = Build(GenCodes.EG_ARG, op, leftIsUsual ? "left" : "right", leftIsUsual ? 1u : 2u, description, new __Array(new __Usual[] { left, right }));
            e.Operation = op;
            return e;
        }

        public static Error VODBError(uint genCode, uint subCode, __Array args)
        {
            // Unlike Build, this keeps args as passed, so Args can be null, and it sets no
            // function symbol.
            Error e = new Error(genCode);
            e.SubSystem = "DBCMD";
            e.SubCode = subCode;
            e.Args = args;
            return e;
        }

        /// <summary>
        /// An exception that is not an Error becomes one that carries it.
        /// </summary>
        public static Error _WrapRawException(Exception e)
        {
            Error err = e as Error;
            // An Error is returned as it is, so wrapping an already wrapped exception adds no
            // second layer.
            return err ?? new Error(e);
        }
    }
}

namespace Vulcan.Internal
{
    using System;

    /// <summary>
    /// Carries a value that is not an exception through a throw (BREAK with any value).
    /// </summary>
    public class VulcanWrappedException : Exception
    {
        public object value;

        /// <summary>
        /// The message is the value's text, or "NIL" for null, and value keeps the object itself
        /// for whoever catches it.
        /// </summary>
        public VulcanWrappedException(object o) : base(o == null ? "NIL" : o.ToString())
        {
            value = o;
        }
    }
}
#pragma warning restore 1591
