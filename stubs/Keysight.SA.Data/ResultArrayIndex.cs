// Stand-in for the host platform's data model: ResultArrayIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ResultArrayIndex
    {
        // The slots of a multi-carrier channel power's FETCh results after the total (1) and the trace (2): each
        // carrier's power (3) and power spectral density (4).
        public static int CarrierPowerIndex { get; set; } = 3;
        public static int PsdIndex { get; set; } = 4;
    }
}
