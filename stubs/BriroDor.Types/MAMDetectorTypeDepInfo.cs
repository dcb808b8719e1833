// Stand-in for the host platform's data model: MAMDetectorTypeDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class MAMDetectorTypeDepInfo
    {
        public MAMDetectorTypeDepInfo(global::Keysight.SA.Data.DataDictionary p0, global::BriroDor.Application.MeasurementBase p1) { }
        public MAMDetectorTypeDepInfo() { }
    }
}
