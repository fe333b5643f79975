/*
 * Bit flags combined by OR into one transform value; ParenLeft is an alias of Paren's bit.
 */
namespace QuasaTec
{
    internal enum TransformFunc
    {
        None = 0,
        Left = 1,
        Credit = 2,
        Date = 4,
        British = 8,
        NonTemplate = 16,
        Debit = 32,
        ZeroBlank = 64,
        Paren = 128,
        Upper = 256,
        ParenLeft = Paren,
        ParenRight = 512,
        YesNo = 1024
    }
}
