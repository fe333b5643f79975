/*
 * The constructor does all the work in one pass and fills public fields. It moves the 0x10000 mode
 * flag into lWild and strips it, then derives the attributes, access, creation and share values
 * from separate mode bits.
 */
namespace QuasaTec
{
    /// <summary>
    ///   Translates a file open mode and attributes into the flags used to open a file.
    /// </summary>
    internal class VulcanFileMode
    {
        public bool lWild;
        public uint dwAttributes;
        public uint dwAccess;
        public uint dwCreate;
        public uint dwShare;

        public VulcanFileMode(uint dwInMode, uint dwInAttributes)
        {
            if ((dwInMode & 0x10000u) == 0x10000u)
            {
                lWild = true;
                dwInMode -= 0x10000u;
            }
            else
            {
                lWild = false;
            }

            if (dwInAttributes != 0u)
                dwAttributes = dwInAttributes;
            else
                dwAttributes = 0x10000080u;

            // Access starts at 0x80000000; bit 2 adds 0x40000000, while bit 1 alone replaces it,
            // so mode 3 yields 0xC0000000.
            dwAccess = 0x80000000u;
            if ((dwInMode & 2u) == 2u)
                dwAccess += 0x40000000u;
            else if ((dwInMode & 1u) == 1u)
                dwAccess = 0x40000000u;

            dwCreate = 3u;
            // Flag 0x1000 overrides both creation and access, whatever bits 1 and 2 chose.
            if ((dwInMode & 0x1000u) == 0x1000u)
            {
                dwCreate = 2u;
                dwAccess = 0xC0000000u;
            }

            dwShare = 0u;
            // Masked values 0x50, 0x60 and 0x70 match no case and keep share 0.
            switch (dwInMode & 0x70u)
            {
                case 0x40u:
                    dwShare = 3u;
                    break;
                case 0x20u:
                    dwShare = 1u;
                    break;
                case 0x30u:
                    dwShare = 2u;
                    break;
                case 0x10u:
                case 0x00u:
                    dwShare = 0u;
                    break;
            }
        }
    }
}
