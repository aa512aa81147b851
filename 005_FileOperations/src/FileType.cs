/*
 * Names firmware file kinds; FirmwareFileLogic matches some member names as upper-case file name
 * prefixes.
 */
namespace FileOperations
{
    public enum FileType
    {
        FW,
        ORE,
        ORB,
        ORF01,
        ORF02,
        FRE,
        FRP,
        FRF,
        FRB,
        OREDL
    }
}
