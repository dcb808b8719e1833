// Stand-in for the host platform's VSA engine: FormatType (TallalorVsaDataLib).
namespace TallalorVsaDataLib
{
    public enum FormatType
    {
        dataFormatIntArray,
        dataFormatSingle,
    }
}
