// Stand-in for the host platform's data model: ListSequencerBtPowerResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ListSequencerBtPowerResults
    {
        AcpLo1,
        AcpUp1,
        AveragePowerAverage,
        AveragePowerBurst,
        AveragePowerDwell,
        EDRLowerAdjChannel,
        EDRUpperAdjChannel,
        Failed,
        FrequencyOffset,
        Passed,
        RollRate,
        TxRefIndex,
        TxRefPower,
    }
}
