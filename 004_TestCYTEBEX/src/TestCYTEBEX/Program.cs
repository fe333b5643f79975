namespace TestCYTEBEX
{
    internal static class Program
    {
        /// <summary>The program's start: its Start() function.</summary>
        [System.STAThread]
        private static void Main()
        {
            Functions.Start();
        }
    }
}
