/*
 * Holds one set of post-processing settings for a measurement as fifty parameter objects. Each
 * object sits in a private field and is exposed through a read-write property typed by its
 * interface. The constructor gives every field a fresh concrete instance, so a new group has no
 * null member until a setter assigns one. Setters do no checking and replace the whole object, so
 * code that kept the old reference still holds the old object afterward. Groups share no state,
 * and nothing here needs calls in any order beyond construction.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// The class only stores objects. Any default, range or link between settings must come from
    /// the parameter objects or from the callers. Being internal, it can only be built or read from
    /// within the same assembly.
    /// </summary>
    internal class PostProcessParameterGroup
    {
        /// <summary>
        /// AverageState, AverageNumber and AverageMode are stored side by side, but nothing here
        /// ties them together. Changing one leaves the other two as they were.
        /// </summary>
        public IBooleanParameter AverageState
        {
            get { return m_AverageState; }
            set { m_AverageState = value; }
        }
        public IIntParameter AverageNumber
        {
            get { return m_AverageNumber; }
            set { m_AverageNumber = value; }
        }
        /// <summary>
        /// The constructor types this one with ExpRepeatParameter.ExpRepeat instead of an
        /// Enum_RhoCdma1xev_ type. It is still exposed as the non-generic IEnumParameter, so
        /// callers cannot tell its enum type from the property.
        /// </summary>
        public IEnumParameter AverageMode
        {
            get { return m_AverageMode; }
            set { m_AverageMode = value; }
        }
        public IEnumParameter MeasSlotType
        {
            get { return m_MeasSlotType; }
            set { m_MeasSlotType = value; }
        }
        public IIntParameter CapInterval
        {
            get { return m_CapInterval; }
            set { m_CapInterval = value; }
        }
        public IIntParameter MeasOffset
        {
            get { return m_MeasOffset; }
            set { m_MeasOffset = value; }
        }
        public IIntParameter PnOffset
        {
            get { return m_PnOffset; }
            set { m_PnOffset = value; }
        }
        /// <summary>
        /// SyncStartSlotFlag is a separate boolean beside this integer. Neither is read or updated
        /// when the other changes, so keeping the two consistent is left to the callers.
        /// </summary>
        public IIntParameter SyncStartSlot
        {
            get { return m_SyncStartSlot; }
            set { m_SyncStartSlot = value; }
        }
        public IBooleanParameter SyncStartSlotFlag
        {
            get { return m_SyncStartSlotFlag; }
            set { m_SyncStartSlotFlag = value; }
        }
        public IEnumParameter MeasType
        {
            get { return m_MeasType; }
            set { m_MeasType = value; }
        }
        public IEnumParameter DataModScheme
        {
            get { return m_DataModScheme; }
            set { m_DataModScheme = value; }
        }
        /// <summary>
        /// PreambleLength has a companion PreambleLengthFlag, kept as an independent boolean. The
        /// class does not check the length against the flag.
        /// </summary>
        public IIntParameter PreambleLength
        {
            get { return m_PreambleLength; }
            set { m_PreambleLength = value; }
        }
        public IBooleanParameter PreambleLengthFlag
        {
            get { return m_PreambleLengthFlag; }
            set { m_PreambleLengthFlag = value; }
        }
        public IEnumParameter ActiveDataChan
        {
            get { return m_ActiveDataChan; }
            set { m_ActiveDataChan = value; }
        }
        public IEnumParameter MacPosition
        {
            get { return m_MacPosition; }
            set { m_MacPosition = value; }
        }
        /// <summary>
        /// The limits from here through PhaseLimit are all double parameters, except TimingLimit,
        /// which is time-typed. Swapping one through its setter changes what every later reader of
        /// this group sees.
        /// </summary>
        public IDoubleParameter RhoPilotLimit
        {
            get { return m_RhoPilotLimit; }
            set { m_RhoPilotLimit = value; }
        }
        public IDoubleParameter RhoMacLimit
        {
            get { return m_RhoMacLimit; }
            set { m_RhoMacLimit = value; }
        }
        public IDoubleParameter RhoDataLimit
        {
            get { return m_RhoDataLimit; }
            set { m_RhoDataLimit = value; }
        }
        public IDoubleParameter FreqErrorLimit
        {
            get { return m_FreqErrorLimit; }
            set { m_FreqErrorLimit = value; }
        }
        public IDoubleParameter PilotOffsetLimit
        {
            get { return m_PilotOffsetLimit; }
            set { m_PilotOffsetLimit = value; }
        }
        public IDoubleParameter MaxMacInactivePwrLimit
        {
            get { return m_MaxMacInactivePwrLimit; }
            set { m_MaxMacInactivePwrLimit = value; }
        }
        public IDoubleParameter MaxDataActivePwrLimit
        {
            get { return m_MaxDataActivePwrLimit; }
            set { m_MaxDataActivePwrLimit = value; }
        }
        public IDoubleParameter MinDataActivePwrLimit
        {
            get { return m_MinDataActivePwrLimit; }
            set { m_MinDataActivePwrLimit = value; }
        }
        public IDoubleParameter RhoOverallLimit
        {
            get { return m_RhoOverallLimit; }
            set { m_RhoOverallLimit = value; }
        }
        public IDoubleParameter RhoPreambleLimit
        {
            get { return m_RhoPreambleLimit; }
            set { m_RhoPreambleLimit = value; }
        }
        public IDoubleParameter RmsEvmLimit
        {
            get { return m_RmsEvmLimit; }
            set { m_RmsEvmLimit = value; }
        }
        public IDoubleParameter PeakEvmLimit
        {
            get { return m_PeakEvmLimit; }
            set { m_PeakEvmLimit = value; }
        }
        /// <summary>
        /// TimingLimit is the only time-typed member and is built as a TimeParameter. Code that
        /// expects an IDoubleParameter for a limit cannot take this one.
        /// </summary>
        public ITimeParameter TimingLimit
        {
            get { return m_TimingLimit; }
            set { m_TimingLimit = value; }
        }
        public IDoubleParameter PhaseLimit
        {
            get { return m_PhaseLimit; }
            set { m_PhaseLimit = value; }
        }
        public IEnumParameter Spectrum
        {
            get { return m_Spectrum; }
            set { m_Spectrum = value; }
        }
        public IBooleanParameter EvmResultIqOffset
        {
            get { return m_EvmResultIqOffset; }
            set { m_EvmResultIqOffset = value; }
        }
        public IBooleanParameter ResultPreamble
        {
            get { return m_ResultPreamble; }
            set { m_ResultPreamble = value; }
        }
        public IDoubleParameter FilterAlpha
        {
            get { return m_FilterAlpha; }
            set { m_FilterAlpha = value; }
        }
        public IDoubleParameter ChipRate
        {
            get { return m_ChipRate; }
            set { m_ChipRate = value; }
        }
        /// <summary>
        /// On/off settings use IOnOffParameter, while states and flags such as AverageState use
        /// IBooleanParameter. The property types keep the two apart, so a setter will not accept
        /// the other kind.
        /// </summary>
        public IOnOffParameter RhoOverall
        {
            get { return m_RhoOverall; }
            set { m_RhoOverall = value; }
        }
        public IOnOffParameter MultiChannelEstimator
        {
            get { return m_MultiChannelEstimator; }
            set { m_MultiChannelEstimator = value; }
        }
        /// <summary>
        /// TimingEstination is built from Enum_RhoCdma1xev_Meas_TimingEstination, so its allowed
        /// values are those of that enum type.
        /// </summary>
        public IEnumParameter TimingEstination
        {
            get { return m_TimingEstination; }
            set { m_TimingEstination = value; }
        }
        /// <summary>
        /// ActiveSetThresold is the only relative-amplitude member and is built as a
        /// RelativeAmplitudeParameter. ActiveSetThresoldFlag sits beside it as an unlinked boolean.
        /// IdleSlotThresold, by contrast, is a plain double.
        /// </summary>
        public IRelativeAmplitudeParameter ActiveSetThresold
        {
            get { return m_ActiveSetThresold; }
            set { m_ActiveSetThresold = value; }
        }
        public IBooleanParameter ActiveSetThresoldFlag
        {
            get { return m_ActiveSetThresoldFlag; }
            set { m_ActiveSetThresoldFlag = value; }
        }
        public IDoubleParameter IdleSlotThresold
        {
            get { return m_IdleSlotThresold; }
            set { m_IdleSlotThresold = value; }
        }
        /// <summary>
        /// DisplayChannelType and IqPolarVecConstln are built from Enum_RhoCdma1xev_Disp_ types,
        /// not the _Meas_ types used by the measurement settings above. The class treats them no
        /// differently.
        /// </summary>
        public IEnumParameter DisplayChannelType
        {
            get { return m_DisplayChannelType; }
            set { m_DisplayChannelType = value; }
        }
        public IEnumParameter IqPolarVecConstln
        {
            get { return m_IqPolarVecConstln; }
            set { m_IqPolarVecConstln = value; }
        }
        /// <summary>
        /// ChipOffset and IqChips are plain integers. Nothing here bounds them against each other
        /// or against any other setting.
        /// </summary>
        public IIntParameter ChipOffset
        {
            get { return m_ChipOffset; }
            set { m_ChipOffset = value; }
        }
        public IIntParameter IqChips
        {
            get { return m_IqChips; }
            set { m_IqChips = value; }
        }
        public IOnOffParameter FortyfiveDegRot
        {
            get { return m_FortyfiveDegRot; }
            set { m_FortyfiveDegRot = value; }
        }
        public IOnOffParameter FullVector
        {
            get { return m_FullVector; }
            set { m_FullVector = value; }
        }
        public IOnOffParameter Interpolation
        {
            get { return m_Interpolation; }
            set { m_Interpolation = value; }
        }
        public IOnOffParameter ChipDescrambling
        {
            get { return m_ChipDescrambling; }
            set { m_ChipDescrambling = value; }
        }
        /// <summary>
        /// IfGainAuto is spelled with a lowercase f, while its field is m_IFGainAuto. Its fields
        /// are declared and constructed in a different place from where the property sits. That
        /// changes nothing, because each member is set on its own.
        /// </summary>
        public IBooleanParameter IfGainAuto
        {
            get { return m_IFGainAuto; }
            set { m_IFGainAuto = value; }
        }
        public IBooleanParameter IfGainState
        {
            get { return m_IFGainState; }
            set { m_IFGainState = value; }
        }

        #region Private Member Variables
        /// <summary>
        /// Each field backs exactly one property of the same name with an m_ prefix. Apart from
        /// those setters, the constructor is the only code shown that writes them.
        /// </summary>
        private IBooleanParameter m_AverageState;
        private IIntParameter m_AverageNumber;
        private IEnumParameter m_AverageMode;
        private IEnumParameter m_MeasSlotType;
        private IIntParameter m_CapInterval;
        private IIntParameter m_MeasOffset;
        private IIntParameter m_PnOffset;
        private IIntParameter m_SyncStartSlot;
        private IBooleanParameter m_SyncStartSlotFlag;
        private IEnumParameter m_MeasType;
        private IEnumParameter m_DataModScheme;
        private IIntParameter m_PreambleLength;
        private IBooleanParameter m_PreambleLengthFlag;
        private IEnumParameter m_ActiveDataChan;
        private IEnumParameter m_MacPosition;
        private IDoubleParameter m_RhoPilotLimit;
        private IDoubleParameter m_RhoMacLimit;
        private IDoubleParameter m_RhoDataLimit;
        private IDoubleParameter m_FreqErrorLimit;
        private IDoubleParameter m_PilotOffsetLimit;
        private IDoubleParameter m_MaxMacInactivePwrLimit;
        private IDoubleParameter m_MaxDataActivePwrLimit;
        private IDoubleParameter m_MinDataActivePwrLimit;
        private IDoubleParameter m_RhoOverallLimit;
        private IDoubleParameter m_RhoPreambleLimit;
        private IDoubleParameter m_RmsEvmLimit;
        private IDoubleParameter m_PeakEvmLimit;
        private ITimeParameter m_TimingLimit;
        private IDoubleParameter m_PhaseLimit;
        private IEnumParameter m_Spectrum;
        private IBooleanParameter m_EvmResultIqOffset;
        private IBooleanParameter m_ResultPreamble;
        private IDoubleParameter m_FilterAlpha;
        private IDoubleParameter m_ChipRate;
        private IOnOffParameter m_RhoOverall;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGainState;
        private IOnOffParameter m_MultiChannelEstimator;
        private IEnumParameter m_TimingEstination;
        private IRelativeAmplitudeParameter m_ActiveSetThresold;
        private IBooleanParameter m_ActiveSetThresoldFlag;
        private IDoubleParameter m_IdleSlotThresold;
        private IEnumParameter m_DisplayChannelType;
        private IEnumParameter m_IqPolarVecConstln;
        private IIntParameter m_ChipOffset;
        private IIntParameter m_IqChips;
        private IOnOffParameter m_FortyfiveDegRot;
        private IOnOffParameter m_FullVector;
        private IOnOffParameter m_Interpolation;
        private IOnOffParameter m_ChipDescrambling;
        #endregion

        /// <summary>
        /// Every member is default-constructed, so starting values and enum choices come from those
        /// types, not from this class. Each call creates a separate instance, so no two properties
        /// share an object until a setter makes them.
        /// </summary>
        public PostProcessParameterGroup()
        {
            m_AverageState = new BooleanParameter();
            m_AverageNumber = new IntParameter();
            // The generic argument fixes which enum values this parameter accepts. The same holds
            // for each EnumParameter below.
            m_AverageMode = new EnumParameter<ExpRepeatParameter.ExpRepeat>();
            m_MeasSlotType = new EnumParameter<Enum_RhoCdma1xev_Meas_MeasSlotType>();
            m_CapInterval = new IntParameter();
            m_MeasOffset = new IntParameter();
            m_PnOffset = new IntParameter();
            m_SyncStartSlot = new IntParameter();
            m_SyncStartSlotFlag = new BooleanParameter();
            m_MeasType = new EnumParameter<Enum_RhoCdma1xev_Meas_MeasType>();
            m_DataModScheme = new EnumParameter<Enum_RhoCdma1xev_Meas_DataModScheme>();
            m_PreambleLength = new IntParameter();
            m_PreambleLengthFlag = new BooleanParameter();
            m_ActiveDataChan = new EnumParameter<Enum_RhoCdma1xev_Meas_ActiveDataChan>();
            m_MacPosition = new EnumParameter<Enum_RhoCdma1xev_Meas_MacPosition>();
            m_RhoPilotLimit = new DoubleParameter();
            m_RhoMacLimit = new DoubleParameter();
            m_RhoDataLimit = new DoubleParameter();
            m_FreqErrorLimit = new DoubleParameter();            
            m_PilotOffsetLimit = new DoubleParameter();
            m_MaxMacInactivePwrLimit = new DoubleParameter();            
            m_MaxDataActivePwrLimit = new DoubleParameter();
            m_MinDataActivePwrLimit = new DoubleParameter();
            m_RhoOverallLimit = new DoubleParameter();
            m_RhoPreambleLimit = new DoubleParameter();
            m_RmsEvmLimit = new DoubleParameter();
            m_PeakEvmLimit = new DoubleParameter();
            // TimeParameter backs the ITimeParameter property TimingLimit. It is the only concrete
            // type of its kind created here.
            m_TimingLimit = new TimeParameter();
            m_PhaseLimit = new DoubleParameter();
            m_Spectrum = new EnumParameter<Enum_RhoCdma1xev_Meas_Spectrum>();
            m_EvmResultIqOffset = new BooleanParameter();
            m_ResultPreamble = new BooleanParameter();
            m_FilterAlpha = new DoubleParameter();
            m_ChipRate = new DoubleParameter();
            m_RhoOverall = new OnOffParameter();
            
            // The IF gain pair is created before the remaining settings, in a different order from
            // its declaration. Each assignment is independent, so the order has no effect.
            m_IFGainState = new BooleanParameter();
            m_IFGainAuto = new BooleanParameter();
            m_MultiChannelEstimator = new OnOffParameter();
            m_TimingEstination = new EnumParameter<Enum_RhoCdma1xev_Meas_TimingEstination>();
            // RelativeAmplitudeParameter is the only one of its kind built here, matching the
            // single IRelativeAmplitudeParameter property.
            m_ActiveSetThresold = new RelativeAmplitudeParameter();
            m_ActiveSetThresoldFlag = new BooleanParameter();
            m_IdleSlotThresold = new DoubleParameter();
            // The enum type name keeps its spelling as DiaplayChannelType. It must match the
            // declared type exactly for the constructor to compile.
            m_DisplayChannelType = new EnumParameter<Enum_RhoCdma1xev_Disp_DiaplayChannelType>();
            m_IqPolarVecConstln = new EnumParameter<Enum_RhoCdma1xev_Disp_IQPolarVecConstln>();
            m_ChipOffset = new IntParameter();
            m_IqChips = new IntParameter();
            m_FortyfiveDegRot = new OnOffParameter();
            m_FullVector = new OnOffParameter();
            m_Interpolation = new OnOffParameter();
            // This is the last of the fifty assignments. A field added without a matching line
            // here would start null, and its property would return null until set.
            m_ChipDescrambling = new OnOffParameter();
        }


    }
}
