// Stand-in for the host platform's data model: DataDictionaryKeyName (BriroDor.Data), keys of entries that
// the platform puts into every data dictionary.
namespace BriroDor.Data
{
    public static class DataDictionaryKeyName
    {
        public const string PlatformDatabase = "PlatformDatabase";
        public const string RFEnvelopeTrace = "RFEnvelopeTrace";
        public const string ResultTraceArray = "ResultTraceArray";
    }
}
