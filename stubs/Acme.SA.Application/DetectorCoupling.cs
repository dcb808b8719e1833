// Stand-in for the host platform's services: DetectorCoupling (Acme.SA.Application).
namespace Acme.SA.Application
{
    public class DetectorCoupling
    {
        public static void ChangeMetersToMeasureDetectors(global::BriroDor.InstInterfaces.IDataDictionary data, int index) { }
        public static void CoupleEmcStandard(global::BriroDor.InstInterfaces.IDataDictionary data, global::Keysight.SA.Data.IEnumParameterArray<global::BriroDor.Types.Detector> detectors, int index) { }
        public static void CoupleMeasureDetector(global::BriroDor.InstInterfaces.IDataDictionary data) { }
        public static void CoupleMeterDetector(global::BriroDor.InstInterfaces.IDataDictionary data) { }
        public static void ModifyEnableState(global::Keysight.SA.Data.IEnumParameterArray<global::BriroDor.Types.Detector> a0, bool a1, string a2) { }
    }
}
