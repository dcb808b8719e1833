// Stand-in for the host platform's data model: ModFormatId_Type (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ModFormatId_Type
    {
        MOD_FORMAT_ID_AUTO,
        MOD_FORMAT_USER_ENTRY,
    }
}
