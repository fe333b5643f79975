namespace QuasaTecFuncs
{
    /// <summary>
    /// The runtime's message texts by name, from the string table that SR_VOSDK loads.
    /// </summary>
    internal class SR
    {
        public static string GetString(string name, params object[] args)
        {
            return QuasaTec.SR_VOSDK.GetString(name, args);
        }
    }
}

/// <summary>The same texts for callers outside the QuasaTecFuncs namespace.</summary>
internal class SR : QuasaTecFuncs.SR
{
}
