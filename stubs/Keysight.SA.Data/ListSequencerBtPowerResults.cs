// Stand-in for the host platform's data model: ListSequencerBtPowerResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSequencerBtPowerResults
    {
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults AcpLo1 { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults AcpUp1 { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults AveragePowerAverage { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults AveragePowerBurst { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults AveragePowerDwell { get; set; }
        public static object EDRLowerAdjChannel { get; set; }
        public static object EDRUpperAdjChannel { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults Failed { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults FrequencyOffset { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults Passed { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBtPowerResults RollRate { get; set; }
        public static object TxRefIndex { get; set; }
        public static object TxRefPower { get; set; }
    }
}
