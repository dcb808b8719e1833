// Stand-in for the host platform's data model: DataType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DataType
    {
        CcdfAllTrace,
        CcdfNumber,
        CcdfRefTrace,
        GaussianAllTrace,
        Iq,
        adtBOOL,
        adtINT16,
        adtREAL32,
        adtREAL64,
    }
}
