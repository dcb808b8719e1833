namespace BriroDor.Measurements
{
    /// <summary>
    /// The result vectors of the CMMB EVM measurement: the index of each in the results state
    /// factory's result and invalid-result arrays.
    /// </summary>
    public enum Results
    {
        ChannelPower,
        EVM,
        IqMeas,
        MERvsCarrier,
        AmpvsCarrier,
        PhasevsCarrier,
        GDvsCarrier,
        AmpvsTime,
        MERvsSlot,
        EVMvsCarrier,
    }
}
