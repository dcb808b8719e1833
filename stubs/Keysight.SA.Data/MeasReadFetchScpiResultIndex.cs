// Stand-in for the host platform's data model: MeasReadFetchScpiResultIndex (Keysight.SA.Data), the SCPI result
// indices of a read/fetch query (1 to 7).
namespace Keysight.SA.Data
{
    public enum MeasReadFetchScpiResultIndex
    {
        Self = 1,
        Results = 2,
        DVBTHAtten = 3,
        DVBTHLeftAtten = 4,
        DVBTHRightAtten = 5,
        DVBTHSpecMask = 6,
        DVBTHFailedPoints = 7,
    }
}
