// Stand-in for the host platform's data model: MeasurementOperationResult (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MeasurementOperationResult
    {
        public static global::BriroDor.Vsa.VsaOpStatus AnalysisLimitLineFail { get; set; }
    }
}
