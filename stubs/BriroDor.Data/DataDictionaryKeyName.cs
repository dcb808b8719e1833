// Stand-in for the host platform's data model: DataDictionaryKeyName (BriroDor.Data).
namespace BriroDor.Data
{
    public enum DataDictionaryKeyName
    {
        PlatformDatabase,
        RFEnvelopeTrace,
        ResultTraceArray,
    }
}
