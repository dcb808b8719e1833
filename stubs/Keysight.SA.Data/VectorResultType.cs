// Stand-in for the host platform's data model: VectorResultType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum VectorResultType
    {
        AmptdVsFreq,
        DemodBits,
        EqImpulseResp,
        Evm,
        EvmSpectrum,
        GroupDelayVsFreq,
        IMeasData,
        INormalizedMeasData,
        INormalizedRefData,
        IRefData,
        MagError,
        MeasData,
        MeasDataSpectrum,
        PhaseError,
        PhaseVsFreq,
        QMeasData,
        QNormalizedMeasData,
        QNormalizedRefData,
        QRefData,
        RawData,
        RawDataEnvelope,
        RawDataSpectrum,
        RefDataSpectrum,
        SearchTimeData,
        SearchTimeDataEnvelope,
        TimeDataEnvelope,
    }
}
