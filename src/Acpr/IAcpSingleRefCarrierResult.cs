namespace BriroDor.Measurements
{
    /// <summary>
    /// One reference carrier result of a multi-carrier ACP measurement, as the SCPI results read
    /// it: the reference carrier's power in dBm and its PSD.
    /// </summary>
    public interface IAcpSingleRefCarrierResult
    {
        double RefPowerInDBm { get; }

        double RefPsd { get; }
    }
}
