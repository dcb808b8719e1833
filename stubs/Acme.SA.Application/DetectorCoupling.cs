// Stand-in for the host platform's services: DetectorCoupling (Acme.SA.Application).
namespace Acme.SA.Application
{
    public class DetectorCoupling
    {
        public static void ChangeMetersToMeasureDetectors(global::BriroDor.InstInterfaces.IDataDictionary a0, int a1) { }
        public static void CoupleEmcStandard(global::BriroDor.InstInterfaces.IDataDictionary a0, global::Keysight.SA.Data.IEnumParameterArray<global::BriroDor.Types.Detector> a1, int a2) { }
        public static void CoupleMeasureDetector(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public static void CoupleMeterDetector(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public static void ModifyEnableState(global::Keysight.SA.Data.IEnumParameterArray<global::BriroDor.Types.Detector> a0, bool a1, string a2) { }
    }
}
