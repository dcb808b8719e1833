// Stand-in for the host platform's services: WlanEvmMeasReadFetch (BriroDor.GPSA), the result sets of the WLAN EVM MEASure/READ/FETCh queries. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum WlanEvmMeasReadFetch
    {
        BfAngles,
        BfGain,
        BfPhases,
        BurstHeader,
        BurstInfo,
        BurstInfoSummary,
        DemodBits,
        ErrorVectorMagnitudeInCarrier,
        ErrorVectorMagnitudeInChip,
        ErrorVectorMagnitudeInSymbol,
        FFTSEMNumericResults,
        FFTSEMTraceResults,
        FftSemFailedPointsTrace,
        FftSemMeasurementInfo,
        FftSemRelLimitTrace,
        FlatnessNumericResultsTable,
        FlatnessTrace1,
        FlatnessTrace2,
        FlatnessTrace3,
        IQCaptureRawData,
        IQMeasuredPolarGraph,
        IqGainImbalance,
        IqQuadratureError,
        MagnitudeError,
        NumericResultsTable,
        OFDM_Meas_Val,
        PhaseError,
        PreambleFrequencyError,
        SpectrumView,
        StatePosition,
        UnusedToneErrorResultsTable,
        UserInformationSummaryInfo,
        _11axSigbCommonField1,
        _11axSigbCommonField2,
        _11axUserSpecific,
    }
}
