/*
 * Holds a second copy of every measurement setting that shapes post-processing, one wrapped field
 * per setting. RLRhoCdma1xevMeasurement copies the live parameter values into these fields in
 * TakePostprocessParamGroupSnapShot and compares them field by field in
 * IsPostprocessParamGroupConsistent. Any difference makes OnProcessResults push the settings to
 * the MAC again and rerun a fast post-process before results are published. The class has no
 * behavior of its own, so a setting that should trigger that rerun needs a field here and a
 * matching line in both of those methods.
 */
using BriroDor.Types;
using BriroDor.Measurements.RLRhoCdma1xev;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// Plain field holder; each field's value is overwritten wholesale by the snapshot method, so
    /// the fields carry no meaning until the first snapshot is taken.
    /// </summary>
    public class PostProcessParameterGroup
    {
        /// <summary>
        /// Channel selection, synchronization and demodulation choices; each mirrors the parameter
        /// of the same meaning fetched in CreateStateFactories and pushed to the MAC in
        /// ResetMacParametersOnSetup.
        /// </summary>
        public EnumParameterWrap<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan> ActiveCodeChan;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> ActiveSetTh;
        public BooleanParameterWrap ActiveSetThState;
        public OnOffParameterWrap PilotRriChan;
        public OnOffParameterWrap DrcChan;
        public OnOffParameterWrap AckChan;
        public OnOffParameterWrap DataChan;
        public OnOffParameterWrap RriChan;
        public OnOffParameterWrap AckdscChan;
        public OnOffParameterWrap AuxPilotChan;
        public EnumParameterWrap<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23> DataChanSt23;
        public EnumParameterWrap<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType> SyncType;
        public EnumParameterWrap<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum> Spectrum;
        public BooleanParameterWrap SyncStartSlotState;
        public RawParameterWrap<int> SyncStartSlot;
        public BooleanParameterWrap EvmResultIqOffset;
        public doubleParameterWrap FilterAlpha;
        public OnOffParameterWrap MultiChannelEstimator;
        public EnumParameterWrap<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation> TimingEstimation;
        public EnumParameterWrap<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange> FreqErrorTolRange;
        public doubleParameterWrap ILongCodeMask;
        public doubleParameterWrap QLongCodeMask;

        /// <summary>
        /// Limit and gain values for the ST0_1 and ST2_3 result sets, followed by their EVM, rho,
        /// frequency error and pilot offset limits; a change to any of them only needs results
        /// recomputed, yet it still breaks the snapshot match.
        /// </summary>
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> AckChanGainSt23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> AckChanGainSt01;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> ActiveCdpToleranceSt01;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> ActiveCdpToleranceSt23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> AuxPilotGainSt23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> DataChanGainSt01;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> DrcChanGainSt01;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> DrcChanGainSt23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> DscChanGainSt23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> InactiveCdpst01;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> InactiveCdpst23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> PeakCdest01;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> PeakCdest23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> RelativeAmplitude;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> RriChanGainSt23;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> RriPltPwrToleranceSt01;
        public RefLevelParameterWrap<BriroDor.Types.RelativeAmplitude> T2PTotalSt23;
        public doubleParameterWrap MeasOffset;
        public doubleParameterWrap PeakEvmSt23;
        public doubleParameterWrap PeakEvmSt01;
        public doubleParameterWrap RhoSt23;
        public doubleParameterWrap RhoSt01;
        public doubleParameterWrap Rmsevmst01;
        public doubleParameterWrap Rmsevmst23;
        public FrequencyParameterWrap FreqErrorSt23;
        public FrequencyParameterWrap FreqErrorSt01;
        public FrequencyParameterWrap ChipRate;
        public TimeParameterWrap PilotOffsetSt23;
        public TimeParameterWrap PilotOffsetSt01;

        /// <summary>
        /// Display settings; they are part of the comparison so that a view change also forces a
        /// fresh post-process pass.
        /// </summary>
        public RawParameterWrap<int> ChipOffset;
        public RawParameterWrap<int> IqChips;
        public OnOffParameterWrap Interpolation;
        public OnOffParameterWrap FortyfiveDegRot;
        public OnOffParameterWrap FullVector;
        public EnumParameterWrap<Enum_RhoCdma1xev_Disp_IQPolarVecConstln> IqPolarVecConstln;
        public OnOffParameterWrap IqCombined;
        public EnumParameterWrap<Enum_RhoCdma1xev_Disp_CodeOrder> CodeOrder;

        /// <summary>
        /// Averaging settings; the consistency check reads their live values back from the data
        /// dictionary by key rather than from base class fields.
        /// </summary>
        public RawParameterWrap<int> AverageNumber;
        public BooleanParameterWrap AverageState;
        public ExpRepeatParameterWrap AverageMode;

        /// <summary>
        /// Slot averaging and capture interval; the capture interval also sizes the sample count
        /// IsResultReady expects.
        /// </summary>
        public EnumParameterWrap<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots> AvgSlots;
        public RawParameterWrap<int> CaptureInterval;

        /// <summary>
        /// IF gain auto and state, copied from the shared IF gain parameters.
        /// </summary>
        public BooleanParameterWrap IfGainAutoMan;
        public BooleanParameterWrap IfGainState;
    }
}
