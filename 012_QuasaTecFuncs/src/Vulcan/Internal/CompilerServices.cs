#pragma warning disable 1591
namespace Vulcan.Internal
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Helpers that compiled code calls: psz conversion with a release list, and the BEGIN
    /// SEQUENCE bracket.
    /// </summary>
    public static class CompilerServices
    {

        /// <summary>
        /// Copies the string into memory from MemAlloc and keeps the address in the list, so
        /// String2PszRelease can free it.
        /// </summary>
        public static unsafe IntPtr String2Psz(string s, List<IntPtr> list)
        {
            IntPtr p = (IntPtr)QuasaTecFuncs.Functions.String2Mem(s);
            if (list != null)
                list.Add(p);
            return p;
        }

        public static unsafe void String2PszRelease(List<IntPtr> list)
        {
            if (list == null)
                return;
            foreach (IntPtr p in list)
                if (p != IntPtr.Zero)
                    QuasaTecFuncs.Functions.MemFree((void*)p);
            list.Clear();
        }

        /// <summary>
        /// Brackets a BEGIN SEQUENCE; errors travel as exceptions here, so the bracket keeps no
        /// state.
        /// </summary>
        public static void EnterBeginSequence()
        {
        }

        public static void ExitBeginSequence()
        {
        }
    }

    /// <summary>
    /// Marks a method that takes its arguments as a params array of usuals, and names them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ClipperCallingConventionAttribute : Attribute
    {
        public readonly string[] ParameterNames;

        public ClipperCallingConventionAttribute(params string[] parameterNames)
        {
            ParameterNames = parameterNames;
        }
    }

    /// <summary>
    /// Marks a function that cannot be used as a function pointer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class CFUnavailableAttribute : Attribute
    {
    }

    /// <summary>
    /// Size and alignment of a structure as the native code lays it out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false)]
    public sealed class VOStructAttribute : Attribute
    {
        public readonly int Size;
        public readonly int LargestMemberSize;

        public VOStructAttribute(int size, int largestMemberSize)
        {
            Size = size;
            LargestMemberSize = largestMemberSize;
        }
    }

    /// <summary>
    /// The type a parameter stands for when it is declared as another one (a PSZ passed as IntPtr).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false)]
    public sealed class ActualTypeAttribute : Attribute
    {
        public readonly Type Type;

        public ActualTypeAttribute(Type type)
        {
            Type = type;
        }
    }
}
#pragma warning restore 1591

namespace Vulcan.Internal
{
    /// <summary>
    /// Thrown when a static local is read again while its first initialisation is still running.
    /// </summary>
    public class StaticLocalInitException : System.Exception
    {
        public StaticLocalInitException() : base("A static local variable was used while it was being initialized.")
        {
        }
    }

    /// <summary>Marks the compiler version that built an assembly.</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly | System.AttributeTargets.Class | System.AttributeTargets.Method)]
    public sealed class VulcanCompilerVersionAttribute : System.Attribute
    {
        public readonly string Version;

        public VulcanCompilerVersionAttribute(string version)
        {
            Version = version;
        }
    }
}
