// Stand-in for the host platform's services: WlanModAccuracyMeasurementResult (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public class WlanModAccuracyMeasurementResult
    {
        public static int PsdFlatness { get; set; }
    }
}
