namespace QuasaTecFuncs
{
    /// <summary>
    /// Ids of the runtime's string table (__CavoStr); the names are the keys of the texts in
    /// QuasaTec/VOStringResources.restext. SetLiteral counts its entries from RT_MSG_LITERAL.
    /// </summary>
    public enum VOStringResources : uint
    {
        RT_MSG_LITERAL = 100,
        RT_MSG_SHORT_TRUE = 101,
        RT_MSG_SHORT_FALSE = 102,
        RT_MSG_LONG_TRUE = 103,
        RT_MSG_LONG_FALSE = 104,
        RT_MSG_SHORT_YES = 105,
        RT_MSG_SHORT_NO = 106,
        RT_MSG_LONG_YES = 107,
        RT_MSG_LONG_NO = 108,
        __CAVOSTR_REPORT_NOREPORT = 5502,
        __CAVOSTR_REPORT_CANNOTSEND = 5503,
        __CAVOSTR_REPORT_SENDING = 5504,
        __CAVOSTR_REPORT_EXPORT = 5509,
        __CAVOSTR_REPORT_EXPORTFORMAT = 5510,
        __CAVOSTR_REPORT_FORFILE = 5511,
        __CAVOSTR_REPORT_CLOSING = 5512,
        __CAVOSTR_REPORT_ARGERROR = 5521,
        __CAVOSTR_SQLRDD = 5601,
        __CAVOSTR_SQLCONNECT_CONNECTED = 5606,
        __CAVOSTR_SQLCONNECT = 5610,
        __CAVOSTR_INTERNALERROR = 5611
    }
}
