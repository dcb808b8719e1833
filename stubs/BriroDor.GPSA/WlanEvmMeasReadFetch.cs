// Stand-in for the host platform's services: WlanEvmMeasReadFetch (BriroDor.GPSA), the result sets of the WLAN EVM MEASure/READ/FETCh queries. The members are the
// names the measurements use, numbered as the queries' indices (1 the IQ capture's results, 9 the numeric results, 16 the flatness's and 18 the FFT SEM's
// numeric results, 34 and 35 the last ones).
namespace BriroDor.GPSA
{
    public enum WlanEvmMeasReadFetch
    {
        IQCaptureRawData = 1,
        ErrorVectorMagnitudeInSymbol,
        ErrorVectorMagnitudeInCarrier,
        ErrorVectorMagnitudeInChip,
        MagnitudeError,
        PhaseError,
        IQMeasuredPolarGraph,
        DemodBits,
        NumericResultsTable,
        BurstInfo,
        BurstHeader,
        PreambleFrequencyError,
        SpectrumView,
        BurstInfoSummary,
        FlatnessTrace1,
        FlatnessNumericResultsTable,
        FFTSEMTraceResults,
        FFTSEMNumericResults,
        IqGainImbalance,
        IqQuadratureError,
        BfAngles,
        BfGain,
        BfPhases,
        FlatnessTrace2,
        FlatnessTrace3,
        FftSemRelLimitTrace,
        FftSemFailedPointsTrace,
        FftSemMeasurementInfo,
        UserInformationSummaryInfo,
        StatePosition,
        UnusedToneErrorResultsTable,
        _11axSigbCommonField1,
        _11axSigbCommonField2,
        _11axUserSpecific,
        OFDM_Meas_Val,
    }
}
