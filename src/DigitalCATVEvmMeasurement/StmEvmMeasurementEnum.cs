namespace BriroDor.Measurements.DigitalCATVEvmMeasurement;

/// <summary>
/// The result vectors of the digital cable EVM measurement, in the order of the results state
/// factory's vector arrays (the invalid-result array holds one entry per member).
/// </summary>
public enum StmEvmMeasurementEnum
{
    IqRawDataV,
    IqRefMeasDataV,
    IqMeasDataV,
    EvmV,
    MagErrV,
    PhaseErrV,
    AmpVsFreqV,
    PhaseVsFreqV,
    GroupDelayVsFreqV,
    CIRAmpVsTimeV,
    MerV,
}
