/*
 * Bundles the post-processing parameters of the code-domain measurement into one group. It holds
 * 32 of them: 10 enums, 10 integers, 10 booleans, one double and one relative amplitude. Each is
 * created once with its type's default constructor and exposed through a getter-only property.
 * Callers can change values but cannot swap out the parameter objects. No ranges, defaults or
 * links between parameters are set here.
 */
using Keysight.SAPhysics.Interfaces30;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Measurements.TestModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Post process param group
    /// </summary>
    /// 
    #region ParamGroup
    public class PostProcessParameterGroup
    {
        /// <summary>
        /// The ten enum fields are declared as non-generic IEnumParameter, though each is built as
        /// an EnumParameter of a specific enum type.
        /// </summary>
        private IEnumParameter m_measType;
        private IIntParameter m_symbolRate;
        private IIntParameter m_codeNumber;
        private IEnumParameter m_modScheme;
        private IEnumParameter m_iqBranch;
        private IIntParameter m_measInterval;
        private IIntParameter m_measOffset;
        private IEnumParameter m_spectrum;
        private IEnumParameter m_symbolBoundaryBs;
        private IEnumParameter m_symbolBoundaryMs;
        /// <summary>
        /// Several values come with a separate boolean companion: threshold and ThresholdAuto,
        /// MichCodeNumber and its Enable flag, TDpch and TDpchAuto, SyncStartSlot and its Enable
        /// flag. Nothing in this class ties a value to its flag.
        /// </summary>
        private IRelativeAmplitudeParameter m_activeSetThreshold;
        private IBooleanParameter m_activeSetThresholdAuto;
        private IBooleanParameter m_dtxBurstDetect;
        private IDoubleParameter m_txDiversityIqAxisRotationScpi;
        private IIntParameter m_pichCodeNumber;
        private IIntParameter m_michCodeNumber;
        private IBooleanParameter m_michCodeNumberEnable;
        private IBooleanParameter m_frequencyCompensation;
        private IBooleanParameter m_phaseCompensation;
        private IEnumParameter m_frequencyErrorToleranceRange;
        private IBooleanParameter m_schSuppression;
        private IBooleanParameter m_multiChannelEstimator;
        private IEnumParameter m_timingEstimation;
        private IIntParameter m_tDpch;
        private IBooleanParameter m_tDpchAuto;
        private IEnumParameter m_packedMode;
        private IBooleanParameter m_codeDomainComposite;
        private IIntParameter m_codeDomainCompositeSymbolRate;
        private IIntParameter m_syncStartSlot;
        private IBooleanParameter m_syncStartSlotEnable;
        private IIntParameter m_tHsDpcch;
        private IEnumParameter m_uplinkDpchConfig;
        

        /// <summary>
        /// Only plain construction happens here. Initial values, limits and units come from each
        /// parameter type's own defaults, and any coupling between parameters is left to code that
        /// uses the group.
        /// </summary>
        public PostProcessParameterGroup()
        {
            // Every enum here passes true with a null display-name delegate, unlike the device
            // selection in ModeParameterGroup, which passes false.
            m_measType = new EnumParameter<MeasResultsType>(true, (EnumDisplayNameDelegate)null);
            m_symbolRate = new IntParameter();
            m_codeNumber = new IntParameter();
            m_modScheme = new EnumParameter<DemodModSchemeType>(true, (EnumDisplayNameDelegate)null);
            m_iqBranch = new EnumParameter<DemodIqBranchType>(true, (EnumDisplayNameDelegate)null);
            m_measInterval = new IntParameter();
            m_measOffset = new IntParameter();
            m_spectrum = new EnumParameter<SpectrumType>(true, (EnumDisplayNameDelegate)null);
            // Base-station and mobile symbol boundaries use different enum types, so a value of
            // one cannot be assigned to the other without a cast.
            m_symbolBoundaryBs = new EnumParameter<TestModelWcdmaBsType>(true, (EnumDisplayNameDelegate)null);
            m_symbolBoundaryMs = new EnumParameter<TestModelWcdmaMsType>(true, (EnumDisplayNameDelegate)null);
            m_activeSetThreshold = new RelativeAmplitudeParameter();
            m_activeSetThresholdAuto = new BooleanParameter();
            m_dtxBurstDetect = new BooleanParameter();
            m_txDiversityIqAxisRotationScpi = new DoubleParameter();
            m_pichCodeNumber = new IntParameter();
            m_michCodeNumber = new IntParameter();
            m_michCodeNumberEnable = new BooleanParameter();
            m_frequencyCompensation = new BooleanParameter();
            m_phaseCompensation = new BooleanParameter();
            // The tolerance range is an enum choice rather than a numeric frequency.
            m_frequencyErrorToleranceRange = new EnumParameter<FrequencyToleranceRangeType>(true, (EnumDisplayNameDelegate)null);
            m_schSuppression = new BooleanParameter();
            m_multiChannelEstimator = new BooleanParameter();
            m_timingEstimation = new EnumParameter<TimingEstimationType>(true, (EnumDisplayNameDelegate)null);
            m_tDpch = new IntParameter();
            m_tDpchAuto = new BooleanParameter();
            m_packedMode = new EnumParameter<DemodBitsPackModeType>(true, (EnumDisplayNameDelegate)null);
            m_codeDomainComposite = new BooleanParameter();
            m_codeDomainCompositeSymbolRate = new IntParameter();
            m_syncStartSlot = new IntParameter();
            m_syncStartSlotEnable = new BooleanParameter();
            m_tHsDpcch = new IntParameter();
            m_uplinkDpchConfig = new EnumParameter<UplinkDpchConfigType>(true, (EnumDisplayNameDelegate)null);
        }

        /// <summary>
        /// Getter-only properties return the fields as built. Enum properties hide the specific
        /// enum type, so callers must cast Value to the matching type, such as MeasResultsType for
        /// MeasType.
        /// </summary>
        public IEnumParameter MeasType { get { return m_measType; } }
        public IIntParameter SymbolRate { get { return m_symbolRate; } }
        public IIntParameter CodeNumber { get { return m_codeNumber; } }
        public IEnumParameter ModScheme { get { return m_modScheme; } }
        public IEnumParameter IqBranch { get { return m_iqBranch; } }
        public IIntParameter MeasInterval { get { return m_measInterval; } }
        public IIntParameter MeasOffset { get { return m_measOffset; } }
        public IEnumParameter Spectrum { get { return m_spectrum; } }
        public IEnumParameter SymbolBoundaryBs { get { return m_symbolBoundaryBs; } }
        public IEnumParameter SymbolBoundaryMs { get { return m_symbolBoundaryMs; } }
        public IRelativeAmplitudeParameter ActiveSetThreshold { get { return m_activeSetThreshold; } }
        public IBooleanParameter ActiveSetThresholdAuto { get { return m_activeSetThresholdAuto; } }
        public IBooleanParameter DtxBurstDetect { get { return m_dtxBurstDetect; } }
        public IDoubleParameter TxDiversityIqAxisRotationScpi { get { return m_txDiversityIqAxisRotationScpi; } }
        public IIntParameter PichCodeNumber { get { return m_pichCodeNumber; } }
        public IIntParameter MichCodeNumber { get { return m_michCodeNumber; } }
        public IBooleanParameter MichCodeNumberEnable { get { return m_michCodeNumberEnable; } }
        public IBooleanParameter FrequencyCompensation { get { return m_frequencyCompensation; } }
        public IBooleanParameter PhaseCompensation { get { return m_phaseCompensation; } }
        public IEnumParameter FrequencyErrorToleranceRange { get { return m_frequencyErrorToleranceRange; } }
        public IBooleanParameter SchSuppression { get { return m_schSuppression; } }
        public IBooleanParameter MultiChannelEstimator { get { return m_multiChannelEstimator; } }
        public IEnumParameter TimingEstimation { get { return m_timingEstimation; } }
        public IIntParameter TDpch { get { return m_tDpch; } }
        public IBooleanParameter TDpchAuto { get { return m_tDpchAuto; } }
        public IEnumParameter PackedMode { get { return m_packedMode; } }
        public IBooleanParameter CodeDomainComposite { get { return m_codeDomainComposite; } }
        public IIntParameter CodeDomainCompositeSymbolRate { get { return m_codeDomainCompositeSymbolRate; } }
        public IIntParameter SyncStartSlot { get { return m_syncStartSlot; } }
        public IBooleanParameter SyncStartSlotEnable { get { return m_syncStartSlotEnable; } }
        public IIntParameter THsDpcch { get { return m_tHsDpcch; } }
        public IEnumParameter UplinkDpchConfig { get { return m_uplinkDpchConfig; } }
    }
    #endregion
}
