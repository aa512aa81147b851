// Stand-in for the native instrument application's file types, as its loader (LoadFile) takes them.
public enum ELANFILE_TYPE
{
    ELANFILE_METHOD,
    ELANFILE_SAMPLE,
    ELANFILE_CONDITION,
    ELANFILE_MASSCAL
}
