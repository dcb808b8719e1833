using System.Linq;
using BriroDor.Utils;
using BriroDor.MAC.Sequencer;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// For Flexible Capture, we need a QPSK EVM class that derives from the FlexCapLeasedMeasurementBase.  The only really
    /// different part is the setup to mac, since app data and flex cap data differ.
    /// </summary>
    internal class FlexCapEvmQMeasurement : FlexCapLeasedMeasurementBase
    {
        //This block of parameters comes over to the new place
        protected IDoubleParameter m_Alpha;
        protected IFrequencyParameter m_ChipRate;
        protected IEnumParameter m_FilterType;
        protected IEnumParameter m_SpectralInversion;
        protected IIntParameter m_MeasInterval;
        protected IStringParameter m_MeasFilterType;
        protected IStringParameter m_RefFilterType;
        protected IIntParameter pointsPerChip;
        protected IBooleanParameter m_QpskEvmResultIqOffset;
        protected IBooleanParameter m_RRCFilter;

        //These parameters are already in DataDictionary
        protected IFrequencyParameter m_CdmaFreqErrorLimit;
        protected IDoubleParameter m_CdmaRmsEvmLimit;

        /// <summary>
        /// Flag for pre-frequency estimation option of WcdmaQpskEvm mode
        /// </summary>
        private bool m_PreFrequencyEstimationFlag;
        public bool PreFrequencyEstimationFlag
        {
            get { return m_PreFrequencyEstimationFlag; }
            set { m_PreFrequencyEstimationFlag = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="evmQInterface">EvmQ mode interface</param>
        public FlexCapEvmQMeasurement(EvmQInterface evmQInterface, bool preFrequencyEstimationFlag)
            : base("EVMQ", evmQInterface)
        {
            m_PreFrequencyEstimationFlag = preFrequencyEstimationFlag;
        }

        protected override void Initialize()
        {

            //Bind data from the WCDMA QPSK EVM measurement while this Mode is present.
            m_RRCFilter = DicUtil.SafeBind(m_Dict, "RRC Filter", typeof(IBooleanParameter)) as IBooleanParameter;
            // Every lookup below except the RRC filter indexes the dictionary directly, so each
            // key must exist in the measurement dictionary of the leased mode or the field stays
            // null and SetupToMac fails on it.
            m_MeasInterval = m_Dict["MeasInterval"] as IIntParameter;
            m_Alpha = m_Dict["Alpha"] as IDoubleParameter;
            m_FilterType = m_Dict["FilterType"] as IEnumParameter;
            pointsPerChip = m_Dict["Points per Chip"] as IIntParameter;
            m_ChipRate = m_Dict["ChipRate"] as IFrequencyParameter;
            m_SpectralInversion = m_Dict["SpectralInversion"] as IEnumParameter;
            m_MeasFilterType = m_Dict["MeasFilterType"] as IStringParameter;
            m_RefFilterType = m_Dict["RefFilterType"] as IStringParameter;
            m_QpskEvmResultIqOffset = m_Dict["QpskEvmResultIqOffset"] as IBooleanParameter;

            m_CdmaFreqErrorLimit = m_Dict["FreqErrorLimit"] as IFrequencyParameter;
            m_CdmaRmsEvmLimit = m_Dict["RmsEvmLimit"] as IDoubleParameter;
        }

        /// <summary>
        /// This funciton copies the parameters from the default, canned DataDictionary into a 
        /// config for the Mac Interface.
        /// </summary>
        public override void SetupToMac()
        {
            EvmQInterface macEvmQInterface = m_MacInterface as EvmQInterface;

            // Initialize must have run through UpdateMeasurement first; every field read here is
            // set only there.
            macEvmQInterface.QpskFreqErrorLimit = m_CdmaFreqErrorLimit.Value;
            macEvmQInterface.QpskRmsEvmLimit = m_CdmaRmsEvmLimit.Value;

            // Code word length, format, standard setup and sync mode are fixed here and are never
            // read from the mode's dictionary.
            macEvmQInterface.QpskEvmCodeWordLength = 2;
            macEvmQInterface.QpskEvmFlexModulationFormat = "QPSK";
            // Points per chip is passed as samples per symbol, since for this QPSK measurement a
            // chip is treated as a symbol.
            macEvmQInterface.QpskEvmSamplesPerSymbol = pointsPerChip.Value;
            macEvmQInterface.QpskEvmStandardSetup = "NONSTANDARD";
            macEvmQInterface.QpskEvmSyncMode = 0;

            // The casts assume the stored enum values match the numbering of RBWType and
            // SpectralInversionType.
            macEvmQInterface.QpskFilterShape = (RBWType)m_FilterType.Value;
            // For WCDMA this flag can be overwritten from the app dictionary in
            // SetupSequenceSpecificParameters, which runs before this method.
            macEvmQInterface.QpskEvmPreFrequencyEstimationFlag = m_PreFrequencyEstimationFlag;
            macEvmQInterface.QpskEvmResultIQOffset = m_QpskEvmResultIqOffset.Value;
            // The measure interval is passed on as the result length in symbols, for example 864
            // symbols in the TD-SCDMA defaults.
            macEvmQInterface.QpskEvmResultLengthInSymbol = m_MeasInterval.Value;
            macEvmQInterface.QpskEvmAlpha = (float)m_Alpha.Value;
            // The chip rate in Hz becomes the symbol rate, narrowed to float, for example 1.28e6
            // for TD-SCDMA.
            macEvmQInterface.QpskEvmSymbolRate = (float)m_ChipRate.Value;
            macEvmQInterface.QpskEvmSpectralInversionFlag = (QpskEvmEnum.SpectralInversionType)m_SpectralInversion.Value;
            macEvmQInterface.QpskEvmMeasFilterType = m_MeasFilterType.Value;
            macEvmQInterface.QpskEvmRefFilterType = m_RefFilterType.Value;

        }
    }


    /// <summary>
    /// This class uses default parameters for TD-SCDMA Evm Meas. It is allowed that when an WcdmaQpskEvm object is needed 
    /// by a main measurement such as an LBER or Down Link Power, but the WcdmaQpskEvm measurement is not present in current 
    /// application. In this case, this class will be the substitute for the absent WcdmaQpskEvm measurement. Because this 
    /// measurement is not used to directly output, always in disabled mode.
    /// </summary>
    internal class FlexCapTdScdmaDumyEvmQMeasurement : FlexCapEvmQMeasurement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="evmQInterface">EvmQ mode interface</param>
        public FlexCapTdScdmaDumyEvmQMeasurement(EvmQInterface evmQInterface, bool preFrequencyEstimationFlag)
            : base(evmQInterface, preFrequencyEstimationFlag)
        {
        }

        /// <summary>
        /// This override skips the base lookup of a measurement dictionary, so it works when the
        /// application has no such measurement, and it never registers for state recall.
        /// </summary>
        public override void UpdateMeasurement(FlexCapLeasedModeBase parentMode)
        {
            //Perform some standard operations when updating a Leased Measurement object.
            AssertUtil.DebugAssert("Parent application is null.", parentMode.App != null);
            m_ParentMode = parentMode;
            // The dictionary is cleared so that nothing later reads stale application data;
            // Initialize below does not use it.
            m_Dict = null;
            Initialize();
        }

        /// <summary>
        /// These fixed values stand in for the application parameters and match what SetupToMac
        /// reads, so no dictionary is needed.
        /// </summary>
        protected override void Initialize()
        {
            //Use default parameters

            m_RRCFilter = new BooleanParameter() { DefaultValue = true, Value = true };
            m_MeasInterval = new IntParameter() { DefaultValue = 864, Value = 864 };
            m_Alpha = new DoubleParameter() { DefaultValue = 0.22, Value = 0.22 };
            m_FilterType = new EnumParameter<RBWType>(false) { DefaultValue = RBWType.__1_, Value = RBWType.__1_ };
            pointsPerChip = new IntParameter() { DefaultValue = 4, Value = 4 };
            // The chip rate has no default value set, only Value, unlike the other parameters
            // here.
            m_ChipRate = new FrequencyParameter() { Value = 1.28e6 };
            m_SpectralInversion = new EnumParameter<QpskEvmEnum.SpectralInversionType>(false) { DefaultValue = QpskEvmEnum.SpectralInversionType.NOT_INVERTED, Value = QpskEvmEnum.SpectralInversionType.NOT_INVERTED };
            m_MeasFilterType = new StringParameter() { DefaultValue = "ROOT_RAISED_COSINE", Value = "ROOT_RAISED_COSINE" };
            m_RefFilterType = new StringParameter() { DefaultValue = "RAISED_COSINE", Value = "RAISED_COSINE" };
            m_QpskEvmResultIqOffset = new BooleanParameter() { DefaultValue = true, Value = true };
            m_CdmaFreqErrorLimit = new FrequencyParameter() { DefaultValue = 100, Value = 100 };
            m_CdmaRmsEvmLimit = new DoubleParameter() { DefaultValue = 17.5, Value = 17.5 };
        }
    }
}
