// Stand-in for the host platform's data model: InstrumentData (Keysight.SA.Data), with the keys of
// the platform database entries.
namespace Keysight.SA.Data
{
    public class InstrumentData
    {
        public static class KeyNames
        {
            // The same entry is read elsewhere under its literal key.
            public const string HSDPA_LICENSE_PDV_KEY = "HSDPALicense";
        }
    }
}
