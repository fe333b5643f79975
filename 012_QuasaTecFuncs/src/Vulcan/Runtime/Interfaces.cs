#pragma warning disable 1591
namespace Vulcan.Runtime
{
    using System;

    /// <summary>
    /// A block of code that can be evaluated with object arguments.
    /// </summary>
    public interface ICodeblock
    {
        object EvalBlock(params object[] args);
        int PCount();
    }

    /// <summary>
    /// Compiles macro text at run time (State.MacroCompiler).
    /// </summary>
    public interface IMacroCompiler
    {
        ICodeblock Compile(string macro, bool voCompatibleSyntax, System.Reflection.Module module, ref bool isCodeblock);
    }

    public delegate object RuntimeCodeblockDelegate(params object[] args);

    /// <summary>
    /// A number that keeps its display length and decimals.
    /// </summary>
    public interface IFloat
    {
        double Value { get; }
        int Digits { get; }
        int Decimals { get; }
    }

    public interface IDate
    {
        int Year { get; }
        int Month { get; }
        int Day { get; }
    }
}
#pragma warning restore 1591
