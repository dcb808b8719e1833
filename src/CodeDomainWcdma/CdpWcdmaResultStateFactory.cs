/*
 * Creates and configures the result parameters of a WCDMA code-domain measurement: a small set of
 * trace lists and a long set of scalar results, each held in a private field. The constructor runs
 * two steps in a fixed order. CreateDataObjects allocates every parameter object.
 * InitializeDataObjects then gives each one a key from NameStrings, a starting value and a
 * save/recall mode. The second step dereferences every field, so it can only run after the first.
 * Double results accept NaN and default to 0, except the scramble code, which ends up with a NaN
 * default; integer, string, enum and boolean results get typed defaults instead.
 */
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.SA.Data.Persistence;
using BriroDor.MAC.WcdmaCodeSearch;
using BriroDor.Measurements.WcdmaEnums;

using BriroDor.Application;
//----------------------------------------------------

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// The empty designer category is a design-time attribute from System.ComponentModel; nothing
    /// in this class reads it, and it does not change how the parameters are built.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class CdpWcdmaResultStateFactory : StateFactoryBase
    {
        #region Data members   

        /// <summary>
        /// A single parameter that holds an array of double lists under the TraceArray key;
        /// InitializeDataObjects fixes its Size at 17 and gives it the Auto save/recall mode,
        /// unlike the scalar results.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// Float list stored under the Trace11 key; apart from the key, it keeps whatever defaults
        /// SAListParameter has, since InitializeDataObjects sets nothing else on it.
        /// </summary>
        private SAListParameter<float> m_trace11;
        /// <summary>
        /// Float list under the Trace12 key; like m_trace11, only its key is assigned here, so its
        /// save/recall behaviour is the list type's default.
        /// </summary>
        private SAListParameter<float> m_trace12;
        /// <summary>
        /// Double list rather than float, unlike the neighbouring traces; only its key is set in
        /// InitializeDataObjects.
        /// </summary>
        private SAListParameter<double> m_traceSymbolWidth;
        /// <summary>
        /// Float list for demodulated bits; only the TraceDemodBits key is configured, so its
        /// length and contents are left entirely to whoever writes to it.
        /// </summary>
        private SAListParameter<float> m_traceDemodBits;
        /// <summary>
        /// Double list keyed TraceSlotHArqCqi; as with the other single lists, no save/recall mode
        /// is assigned in this class.
        /// </summary>
        private SAListParameter<double> m_traceSlotHArqCqi;

        /// <summary>
        /// Scalar results are typed through the parameter interfaces, while CreateDataObjects picks
        /// the concrete classes. Every double-valued result here is later marked NanAllowed with a
        /// default of 0, so a NaN value can be stored rather than rejected.
        /// </summary>
        private IDoubleParameter m_sresSymbolEvmRms;
        private IDoubleParameter m_sresSymbolEvmPeak;
        private IDoubleParameter m_sresSymbolMagError;
        private IDoubleParameter m_sresSymbolPhaseError;
        private IDoubleParameter m_sresTotalPowerByChip;
        private IDoubleParameter m_sresAvgChannelPower;
        /// <summary>
        /// Integer result; integer parameters get no NanAllowed setting in InitializeDataObjects,
        /// only a default of 0 and the Cfg save/recall mode.
        /// </summary>
        private IIntParameter m_sresTDpch;
        private IDoubleParameter m_sresTotalPowerByCdp;
        private IDoubleParameter m_sresTotalActivePower;
        private IDoubleParameter m_sresPilotPower;
        private IDoubleParameter m_sresMaxActivePower;
        private IDoubleParameter m_sresAvgActivePower;
        private IDoubleParameter m_sresMaxInactivePower;
        private IDoubleParameter m_sresAvgInactivePower;
        private IIntParameter m_sresNumOfActiveChannel;
        private IDoubleParameter m_sresPSchPower;
        private IDoubleParameter m_sresSSchPower;
        private IDoubleParameter m_sresDpcchPower;
        /// <summary>
        /// Nominal and measured beta pairs follow: one nominal value for DPCCH and one for DPDCH,
        /// then six separate measured DPDCH betas numbered 1 to 6. Each is configured identically,
        /// so adding a seventh needs a field, an allocation and an initialization block.
        /// </summary>
        private IDoubleParameter m_sresDpcchBetaNominal;
        private IDoubleParameter m_sresDpcchBetaMeasured;
        private IDoubleParameter m_sresDpdchBetaNominal;
        private IDoubleParameter m_sresDpdchBeta1Measured;
        private IDoubleParameter m_sresDpdchBeta2Measured;
        private IDoubleParameter m_sresDpdchBeta3Measured;
        private IDoubleParameter m_sresDpdchBeta4Measured;
        private IDoubleParameter m_sresDpdchBeta5Measured;
        private IDoubleParameter m_sresDpdchBeta6Measured;
        private IDoubleParameter m_sresIChanAvgActivePower;
        private IDoubleParameter m_sresIChanMaxInactivePower;
        private IDoubleParameter m_sresQChanAvgActivePower;
        private IDoubleParameter m_sresQChanMaxInactivePower;
        private IDoubleParameter m_sresHsDpcchBetaNominal;
        private IDoubleParameter m_sresHsDpcchBetaMeasured;
        private IIntParameter m_sresModScheme;
        private IIntParameter m_sresFirstSlotNumber;
        /// <summary>
        /// Double despite being a single channel figure, so it shares the NanAllowed and
        /// zero-default setup of the other double results.
        /// </summary>
        private IDoubleParameter m_sresChannelCde;
        private IIntParameter m_sresDpcchSlotFormat;
        private IIntParameter m_sresPrachPreambleSignature;
        private IDoubleParameter m_sresEDpcchBetaNominal;
        private IDoubleParameter m_sresEDpcchBetaMeasured;
        private IDoubleParameter m_sresEDpdch1IBetaMeasured;
        private IDoubleParameter m_sresEDpdch1QBetaMeasured;
        private IDoubleParameter m_sresEDpdch2IBetaMeasured;
        private IDoubleParameter m_sresEDpdch2QBetaMeasured;
        /// <summary>
        /// Held as a double, not an integer, and the only double result whose final default is NaN
        /// rather than 0, so it reads NaN until a value is written.
        /// </summary>
        private IDoubleParameter m_sresDetectedPScrambleCode;

        /// <summary>
        /// Second group of results: code level and code index pairs per channel, two string
        /// results, and per-branch inactive powers. It is configured after the beta results in
        /// InitializeDataObjects, and order between these blocks has no effect since each block
        /// touches only its own object.
        /// </summary>
        private IIntParameter m_sresHsDpcchCodeLevel;
        private IIntParameter m_sresHsDpcchCodeIndex;
        /// <summary>
        /// String result; InitializeDataObjects sets both its default and its current Value, so it
        /// starts at the default text rather than whatever StringParameter starts with.
        /// </summary>
        private IStringParameter m_sresHsDpcchCodeIqPhase;
        private IIntParameter m_sresMeasOffsetSlotIndex;
        /// <summary>
        /// Second string result, set up the same way as the HS-DPCCH IQ phase string, with default
        /// and Value both assigned.
        /// </summary>
        private IStringParameter m_sresUplinkDpcchSlotFormatStr;
        private IDoubleParameter m_sresIChanAvgInactivePower;
        private IDoubleParameter m_sresQChanAvgInactivePower;
        /// <summary>
        /// DPDCH code level and code index come in pairs for channels 1 to 6, each an integer
        /// defaulting to 0; a level and its matching index are separate parameters with no link
        /// enforced here.
        /// </summary>
        private IIntParameter m_sresDpdch1CodeLevel;
        private IIntParameter m_sresDpdch1CodeIndex;
        private IIntParameter m_sresDpdch2CodeLevel;
        private IIntParameter m_sresDpdch2CodeIndex;
        private IIntParameter m_sresDpdch3CodeLevel;
        private IIntParameter m_sresDpdch3CodeIndex;
        private IIntParameter m_sresDpdch4CodeLevel;
        private IIntParameter m_sresDpdch4CodeIndex;
        private IIntParameter m_sresDpdch5CodeLevel;
        private IIntParameter m_sresDpdch5CodeIndex;
        private IIntParameter m_sresDpdch6CodeLevel;
        private IIntParameter m_sresDpdch6CodeIndex;
        private IIntParameter m_sresEDpdch1ICodeLevel;
        private IIntParameter m_sresEDpdch1ICodeIndex;
        private IIntParameter m_sresEDpdch1QCodeLevel;
        private IIntParameter m_sresEDpdch1QCodeIndex;
        private IIntParameter m_sresEDpdch2ICodeLevel;
        private IIntParameter m_sresEDpdch2ICodeIndex;
        private IIntParameter m_sresEDpdch2QCodeLevel;
        private IIntParameter m_sresEDpdch2QCodeIndex;
        private IIntParameter m_sresFirstSlotNumberCh;
        private IIntParameter m_sresNumPilotBits;
        /// <summary>
        /// Declared through the non-generic IEnumParameter, but created as EnumParameter of
        /// WcdmaChannelType, so its values come from that enum and it defaults to DPCH.
        /// </summary>
        private IEnumParameter m_sresChannelType;
        private IDoubleParameter m_sresSampleRate;
        private IIntParameter m_sresCodeLevel;
        private IIntParameter m_sresCodeNumber;
        /// <summary>
        /// Also an IEnumParameter, created over DemodIqBranchType and defaulting to Q_PHASE, not to
        /// the enum's first member.
        /// </summary>
        private IEnumParameter m_sresIqPart;
        private IIntParameter m_sresMeasOffset;
        private IIntParameter m_sresMeasInterval;
        /// <summary>
        /// Boolean result that defaults to true, the only result in this class whose default is not
        /// zero, empty or the first enum choice.
        /// </summary>
        private IBooleanParameter m_sresCodeDomainComposite;
        private IIntParameter m_sresCodeDomainCompositeSymbolRate;
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// The base constructor receives the class name as a string; the body then allocates and
        /// configures every parameter, so a finished instance never has a null parameter field.
        /// </summary>
        public CdpWcdmaResultStateFactory() : base("CdpWcdmaResultStateFactory")
        {
            // Must precede InitializeDataObjects: that method sets properties on each field, and a
            // field still null at that point would throw NullReferenceException.
            CreateDataObjects();
            InitializeDataObjects();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Create all parameter objects.
        /// </summary>
        private void CreateDataObjects()
        {
            // The array container is created without an initializer; its Size and key are assigned
            // later rather than at construction.
            m_traceArray = new SAListParameterArray<double>();
            // The empty object initializers do nothing beyond the constructor call; each list gets
            // its key in InitializeDataObjects.
            m_trace11 = new SAListParameter<float>() { };
            m_trace12 = new SAListParameter<float>() { };
            m_traceSymbolWidth = new SAListParameter<double>() { };
            m_traceDemodBits = new SAListParameter<float>() { };
            m_traceSlotHArqCqi = new SAListParameter<double>() { };

            // Result parameters
           
            m_sresSymbolEvmRms = new DoubleParameter() { };
            // Result parameters are allocated in the same order as their field declarations, with
            // the detected scramble code allocated among the first group, although it is
            // configured last.
            m_sresSymbolEvmPeak = new DoubleParameter() { };
            m_sresSymbolMagError = new DoubleParameter() { };
            m_sresSymbolPhaseError = new DoubleParameter() { };
            m_sresTotalPowerByChip = new DoubleParameter() { };
            m_sresAvgChannelPower = new DoubleParameter() { };
            m_sresTDpch = new IntParameter() { };
            m_sresTotalPowerByCdp = new DoubleParameter() { };
            m_sresTotalActivePower = new DoubleParameter() { };
            m_sresPilotPower = new DoubleParameter() { };
            m_sresMaxActivePower = new DoubleParameter() { };
            m_sresAvgActivePower = new DoubleParameter() { };
            m_sresMaxInactivePower = new DoubleParameter() { };
            m_sresAvgInactivePower = new DoubleParameter() { };
            m_sresNumOfActiveChannel = new IntParameter() { };
            m_sresPSchPower = new DoubleParameter() { };
            m_sresSSchPower = new DoubleParameter() { };
            m_sresDpcchPower = new DoubleParameter() { };
            m_sresDpcchBetaNominal = new DoubleParameter() { };
            m_sresDpcchBetaMeasured = new DoubleParameter() { };
            m_sresDpdchBetaNominal = new DoubleParameter() { };
            m_sresDpdchBeta1Measured = new DoubleParameter() { };
            m_sresDpdchBeta2Measured = new DoubleParameter() { };
            m_sresDpdchBeta3Measured = new DoubleParameter() { };
            m_sresDpdchBeta4Measured = new DoubleParameter() { };
            m_sresDpdchBeta5Measured = new DoubleParameter() { };
            m_sresDpdchBeta6Measured = new DoubleParameter() { };
            m_sresIChanAvgActivePower = new DoubleParameter() { };
            m_sresIChanMaxInactivePower = new DoubleParameter() { };
            m_sresQChanAvgActivePower = new DoubleParameter() { };
            m_sresQChanMaxInactivePower = new DoubleParameter() { };
            m_sresHsDpcchBetaNominal = new DoubleParameter() { };
            m_sresHsDpcchBetaMeasured = new DoubleParameter() { };
            m_sresModScheme = new IntParameter() { };
            m_sresFirstSlotNumber = new IntParameter() { };
            m_sresChannelCde = new DoubleParameter() { };
            m_sresDpcchSlotFormat = new IntParameter() { };
            m_sresPrachPreambleSignature = new IntParameter() { };
            m_sresEDpcchBetaNominal = new DoubleParameter() { };
            m_sresEDpcchBetaMeasured = new DoubleParameter() { };
            m_sresEDpdch1IBetaMeasured = new DoubleParameter() { };
            m_sresEDpdch1QBetaMeasured = new DoubleParameter() { };
            m_sresEDpdch2IBetaMeasured = new DoubleParameter() { };
            m_sresEDpdch2QBetaMeasured = new DoubleParameter() { };
            m_sresDetectedPScrambleCode = new DoubleParameter() { };

            // Second group of allocations, matching the second field group; every field declared
            // in the class is allocated in this method, so a new field left out here would stay
            // null.
            m_sresHsDpcchCodeLevel = new IntParameter() { };
            m_sresHsDpcchCodeIndex = new IntParameter() { };
            m_sresHsDpcchCodeIqPhase = new StringParameter() { };
            m_sresMeasOffsetSlotIndex = new IntParameter() { };
            m_sresUplinkDpcchSlotFormatStr = new StringParameter() { };
            m_sresIChanAvgInactivePower = new DoubleParameter() { };
            m_sresQChanAvgInactivePower = new DoubleParameter() { };
            m_sresDpdch1CodeLevel = new IntParameter() { };
            m_sresDpdch1CodeIndex = new IntParameter() { };
            m_sresDpdch2CodeLevel = new IntParameter() { };
            m_sresDpdch2CodeIndex = new IntParameter() { };
            m_sresDpdch3CodeLevel = new IntParameter() { };
            m_sresDpdch3CodeIndex = new IntParameter() { };
            m_sresDpdch4CodeLevel = new IntParameter() { };
            m_sresDpdch4CodeIndex = new IntParameter() { };
            m_sresDpdch5CodeLevel = new IntParameter() { };
            m_sresDpdch5CodeIndex = new IntParameter() { };
            m_sresDpdch6CodeLevel = new IntParameter() { };
            m_sresDpdch6CodeIndex = new IntParameter() { };
            m_sresEDpdch1ICodeLevel = new IntParameter() { };
            m_sresEDpdch1ICodeIndex = new IntParameter() { };
            m_sresEDpdch1QCodeLevel = new IntParameter() { };
            m_sresEDpdch1QCodeIndex = new IntParameter() { };
            m_sresEDpdch2ICodeLevel = new IntParameter() { };
            m_sresEDpdch2ICodeIndex = new IntParameter() { };
            m_sresEDpdch2QCodeLevel = new IntParameter() { };
            m_sresEDpdch2QCodeIndex = new IntParameter() { };
            m_sresFirstSlotNumberCh = new IntParameter() { };
            m_sresNumPilotBits = new IntParameter() { };
            // The generic type argument chosen here fixes which enum values the channel type
            // parameter can hold; the field's interface type does not show it.
            m_sresChannelType = new EnumParameter<WcdmaChannelType>() { };
            m_sresSampleRate = new DoubleParameter() { };
            m_sresCodeLevel = new IntParameter() { };
            m_sresCodeNumber = new IntParameter() { };
            // Created over DemodIqBranchType; InitializeDataObjects relies on this by assigning
            // DemodIqBranchType.Q_PHASE as the default.
            m_sresIqPart = new EnumParameter<DemodIqBranchType>() { };
            m_sresMeasOffset = new IntParameter() { };
            m_sresMeasInterval = new IntParameter() { };
            // Concrete BooleanParameter behind the IBooleanParameter field; its default of true is
            // set in InitializeDataObjects.
            m_sresCodeDomainComposite = new BooleanParameter() { };
            m_sresCodeDomainCompositeSymbolRate = new IntParameter() { };
        }
        /// <summary>
        /// Gives every object built by CreateDataObjects its identity and starting state: a key
        /// from NameStrings, and for scalar results a default value and the Cfg save/recall mode.
        /// Double results are also marked NanAllowed. Nothing here reads a value, so the method
        /// only prepares the parameters and fills in no measurement data.
        /// </summary>
        private void InitializeDataObjects()
        {
            // The key ties this container to the TraceArray name; every other parameter in the
            // method is keyed the same way from NameStrings.
            m_traceArray.Key = NameStrings.TraceArray;
            // The container is sized to 17 entries here, before its save/recall mode is set;
            // changing the number changes how many lists the array holds.
            m_traceArray.Size = 17;

            //  Set Recall/Save range for SAList objects.
            m_traceArray.SaveRecallType = ParameterSaveRecallMode.Auto;

            // Set Results name
            m_trace11.Key = NameStrings.Trace11;

            // Set Results name
            m_trace12.Key = NameStrings.Trace12;

            // Set sample (symbol) width in chips
            m_traceSymbolWidth.Key = NameStrings.TraceSymbolWidth;

            // Set Results name
            m_traceDemodBits.Key = NameStrings.TraceDemodBits;

            // Set Results name
            m_traceSlotHArqCqi.Key = NameStrings.TraceSlotHArqCqi;

            // Each double result follows the same four steps: key, NanAllowed set to true,
            // DefaultValue of 0, and the Cfg save/recall mode. With NaN allowed, a result can hold
            // NaN, while the default stays 0.
            m_sresSymbolEvmRms.Key = NameStrings.SresSymbolEvmRms;
            m_sresSymbolEvmRms.NanAllowed = true;
            m_sresSymbolEvmRms.DefaultValue = 0;
            m_sresSymbolEvmRms.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresSymbolEvmPeak.Key = NameStrings.SresSymbolEvmPeak;
            m_sresSymbolEvmPeak.NanAllowed = true;
            m_sresSymbolEvmPeak.DefaultValue = 0;
            m_sresSymbolEvmPeak.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresSymbolMagError.Key = NameStrings.SresSymbolMagError;
            m_sresSymbolMagError.NanAllowed = true;
            m_sresSymbolMagError.DefaultValue = 0;
            m_sresSymbolMagError.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresSymbolPhaseError.Key = NameStrings.SresSymbolPhaseError;
            m_sresSymbolPhaseError.NanAllowed = true;
            m_sresSymbolPhaseError.DefaultValue = 0;
            m_sresSymbolPhaseError.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresTotalPowerByChip.Key = NameStrings.SresTotalPowerByChip;
            m_sresTotalPowerByChip.NanAllowed = true;
            m_sresTotalPowerByChip.DefaultValue = 0;
            m_sresTotalPowerByChip.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresAvgChannelPower.Key = NameStrings.SresAvgChannelPower;
            m_sresAvgChannelPower.NanAllowed = true;
            m_sresAvgChannelPower.DefaultValue = 0;
            m_sresAvgChannelPower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // Integer results skip the NanAllowed step, since that flag is set only on doubles
            // here; they get just a key, a default of 0 and the Cfg mode.
            m_sresTDpch.Key = NameStrings.SresTDpch;
            m_sresTDpch.DefaultValue = 0;
            m_sresTDpch.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresTotalPowerByCdp.Key = NameStrings.SresTotalPowerByCdp;
            m_sresTotalPowerByCdp.NanAllowed = true;
            m_sresTotalPowerByCdp.DefaultValue = 0;
            m_sresTotalPowerByCdp.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresTotalActivePower.Key = NameStrings.SresTotalActivePower;
            m_sresTotalActivePower.NanAllowed = true;
            m_sresTotalActivePower.DefaultValue = 0;
            m_sresTotalActivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresPilotPower.Key = NameStrings.SresPilotPower;
            m_sresPilotPower.NanAllowed = true;
            m_sresPilotPower.DefaultValue = 0;
            m_sresPilotPower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresMaxActivePower.Key = NameStrings.SresMaxActivePower;
            m_sresMaxActivePower.NanAllowed = true;
            m_sresMaxActivePower.DefaultValue = 0;
            m_sresMaxActivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresAvgActivePower.Key = NameStrings.SresAvgActivePower;
            m_sresAvgActivePower.NanAllowed = true;
            m_sresAvgActivePower.DefaultValue = 0;
            m_sresAvgActivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresMaxInactivePower.Key = NameStrings.SresMaxInactivePower;
            m_sresMaxInactivePower.NanAllowed = true;
            m_sresMaxInactivePower.DefaultValue = 0;
            m_sresMaxInactivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresAvgInactivePower.Key = NameStrings.SresAvgInactivePower;
            m_sresAvgInactivePower.NanAllowed = true;
            m_sresAvgInactivePower.DefaultValue = 0;
            m_sresAvgInactivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // The active channel count is an integer result, so it starts at 0 and has no NaN
            // setting.
            m_sresNumOfActiveChannel.Key = NameStrings.SresNumOfActiveChannel;
            m_sresNumOfActiveChannel.DefaultValue = 0;
            m_sresNumOfActiveChannel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresPSchPower.Key = NameStrings.SresPSchPower;
            m_sresPSchPower.NanAllowed = true;
            m_sresPSchPower.DefaultValue = 0;
            m_sresPSchPower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresSSchPower.Key = NameStrings.SresSSchPower;
            m_sresSSchPower.NanAllowed = true;
            m_sresSSchPower.DefaultValue = 0;
            m_sresSSchPower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpcchPower.Key = NameStrings.SresDpcchPower;
            m_sresDpcchPower.NanAllowed = true;
            m_sresDpcchPower.DefaultValue = 0;
            m_sresDpcchPower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpcchBetaNominal.Key = NameStrings.SresDpcchBetaNominal;
            m_sresDpcchBetaNominal.NanAllowed = true;
            m_sresDpcchBetaNominal.DefaultValue = 0;
            m_sresDpcchBetaNominal.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpcchBetaMeasured.Key = NameStrings.SresDpcchBetaMeasured;
            m_sresDpcchBetaMeasured.NanAllowed = true;
            m_sresDpcchBetaMeasured.DefaultValue = 0;
            m_sresDpcchBetaMeasured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdchBetaNominal.Key = NameStrings.SresDpdchBetaNominal;
            m_sresDpdchBetaNominal.NanAllowed = true;
            m_sresDpdchBetaNominal.DefaultValue = 0;
            m_sresDpdchBetaNominal.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // The six measured DPDCH betas share one pattern; only the NameStrings key differs, so
            // a copied block with the wrong key would silently reuse another result's name.
            m_sresDpdchBeta1Measured.Key = NameStrings.SresDpdchBeta1Measured;
            m_sresDpdchBeta1Measured.NanAllowed = true;
            m_sresDpdchBeta1Measured.DefaultValue = 0;
            m_sresDpdchBeta1Measured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdchBeta2Measured.Key = NameStrings.SresDpdchBeta2Measured;
            m_sresDpdchBeta2Measured.NanAllowed = true;
            m_sresDpdchBeta2Measured.DefaultValue = 0;
            m_sresDpdchBeta2Measured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdchBeta3Measured.Key = NameStrings.SresDpdchBeta3Measured;
            m_sresDpdchBeta3Measured.NanAllowed = true;
            m_sresDpdchBeta3Measured.DefaultValue = 0;
            m_sresDpdchBeta3Measured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdchBeta4Measured.Key = NameStrings.SresDpdchBeta4Measured;
            m_sresDpdchBeta4Measured.NanAllowed = true;
            m_sresDpdchBeta4Measured.DefaultValue = 0;
            m_sresDpdchBeta4Measured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdchBeta5Measured.Key = NameStrings.SresDpdchBeta5Measured;
            m_sresDpdchBeta5Measured.NanAllowed = true;
            m_sresDpdchBeta5Measured.DefaultValue = 0;
            m_sresDpdchBeta5Measured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdchBeta6Measured.Key = NameStrings.SresDpdchBeta6Measured;
            m_sresDpdchBeta6Measured.NanAllowed = true;
            m_sresDpdchBeta6Measured.DefaultValue = 0;
            m_sresDpdchBeta6Measured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresIChanAvgActivePower.Key = NameStrings.SresIChanAvgActivePower;
            m_sresIChanAvgActivePower.NanAllowed = true;
            m_sresIChanAvgActivePower.DefaultValue = 0;
            m_sresIChanAvgActivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresIChanMaxInactivePower.Key = NameStrings.SresIChanMaxInactivePower;
            m_sresIChanMaxInactivePower.NanAllowed = true;
            m_sresIChanMaxInactivePower.DefaultValue = 0;
            m_sresIChanMaxInactivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresQChanAvgActivePower.Key = NameStrings.SresQChanAvgActivePower;
            m_sresQChanAvgActivePower.NanAllowed = true;
            m_sresQChanAvgActivePower.DefaultValue = 0;
            m_sresQChanAvgActivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresQChanMaxInactivePower.Key = NameStrings.SresQChanMaxInactivePower;
            m_sresQChanMaxInactivePower.NanAllowed = true;
            m_sresQChanMaxInactivePower.DefaultValue = 0;
            m_sresQChanMaxInactivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresHsDpcchBetaNominal.Key = NameStrings.SresHsDpcchBetaNominal;
            m_sresHsDpcchBetaNominal.NanAllowed = true;
            m_sresHsDpcchBetaNominal.DefaultValue = 0;
            m_sresHsDpcchBetaNominal.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresHsDpcchBetaMeasured.Key = NameStrings.SresHsDpcchBetaMeasured;
            m_sresHsDpcchBetaMeasured.NanAllowed = true;
            m_sresHsDpcchBetaMeasured.DefaultValue = 0;
            m_sresHsDpcchBetaMeasured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // Modulation scheme is kept as a plain integer with default 0 rather than as an enum
            // parameter, so any integer value is accepted by its type.
            m_sresModScheme.Key = NameStrings.SresModScheme;
            m_sresModScheme.DefaultValue = 0;
            m_sresModScheme.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresFirstSlotNumber.Key = NameStrings.SresFirstSlotNumber;
            m_sresFirstSlotNumber.DefaultValue = 0;
            m_sresFirstSlotNumber.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresChannelCde.Key = NameStrings.SresChannelCde;
            m_sresChannelCde.NanAllowed = true;
            m_sresChannelCde.DefaultValue = 0;
            m_sresChannelCde.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpcchSlotFormat.Key = NameStrings.SresDpcchSlotFormat;
            m_sresDpcchSlotFormat.DefaultValue = 0;
            m_sresDpcchSlotFormat.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresPrachPreambleSignature.Key = NameStrings.SresPrachPreambleSignature;
            m_sresPrachPreambleSignature.DefaultValue = 0;
            m_sresPrachPreambleSignature.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpcchBetaNominal.Key = NameStrings.SresEDpcchBetaNominal;
            m_sresEDpcchBetaNominal.NanAllowed = true;
            m_sresEDpcchBetaNominal.DefaultValue = 0;
            m_sresEDpcchBetaNominal.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpcchBetaMeasured.Key = NameStrings.SresEDpcchBetaMeasured;
            m_sresEDpcchBetaMeasured.NanAllowed = true;
            m_sresEDpcchBetaMeasured.DefaultValue = 0;
            m_sresEDpcchBetaMeasured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch1IBetaMeasured.Key = NameStrings.SresEDpdch1IBetaMeasured;
            m_sresEDpdch1IBetaMeasured.NanAllowed = true;
            m_sresEDpdch1IBetaMeasured.DefaultValue = 0;
            m_sresEDpdch1IBetaMeasured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch1QBetaMeasured.Key = NameStrings.SresEDpdch1QBetaMeasured;
            m_sresEDpdch1QBetaMeasured.NanAllowed = true;
            m_sresEDpdch1QBetaMeasured.DefaultValue = 0;
            m_sresEDpdch1QBetaMeasured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch2IBetaMeasured.Key = NameStrings.SresEDpdch2IBetaMeasured;
            m_sresEDpdch2IBetaMeasured.NanAllowed = true;
            m_sresEDpdch2IBetaMeasured.DefaultValue = 0;
            m_sresEDpdch2IBetaMeasured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch2QBetaMeasured.Key = NameStrings.SresEDpdch2QBetaMeasured;
            m_sresEDpdch2QBetaMeasured.NanAllowed = true;
            m_sresEDpdch2QBetaMeasured.DefaultValue = 0;
            m_sresEDpdch2QBetaMeasured.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // From here the second field group is configured; integer code levels and indexes all
            // start at 0.
            m_sresHsDpcchCodeLevel.Key = NameStrings.SresHsDpcchCodeLevel;
            m_sresHsDpcchCodeLevel.DefaultValue = 0;
            m_sresHsDpcchCodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresHsDpcchCodeIndex.Key = NameStrings.SresHsDpcchCodeIndex;
            m_sresHsDpcchCodeIndex.DefaultValue = 0;
            m_sresHsDpcchCodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresHsDpcchCodeIqPhase.Key = NameStrings.SresHsDpcchCodeIqPhase;
            // Both DefaultValue and Value are assigned, so the current text matches the default
            // from construction onward instead of keeping StringParameter's own initial value.
            m_sresHsDpcchCodeIqPhase.DefaultValue = "";
            m_sresHsDpcchCodeIqPhase.Value = "";
            m_sresHsDpcchCodeIqPhase.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresMeasOffsetSlotIndex.Key = NameStrings.SresMeasOffsetSlotIndex;
            m_sresMeasOffsetSlotIndex.DefaultValue = 0;
            m_sresMeasOffsetSlotIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // Same pattern as the IQ phase string: the default and the current Value are set to
            // the same text.
            m_sresUplinkDpcchSlotFormatStr.Key = NameStrings.SresUplinkDpcchSlotFormatStr;
            m_sresUplinkDpcchSlotFormatStr.DefaultValue = "";
            m_sresUplinkDpcchSlotFormatStr.Value = "";
            m_sresUplinkDpcchSlotFormatStr.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresIChanAvgInactivePower.Key = NameStrings.SresIChanAvgInactivePower;
            m_sresIChanAvgInactivePower.NanAllowed = true;
            m_sresIChanAvgInactivePower.DefaultValue = 0;
            m_sresIChanAvgInactivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresQChanAvgInactivePower.Key = NameStrings.SresQChanAvgInactivePower;
            m_sresQChanAvgInactivePower.NanAllowed = true;
            m_sresQChanAvgInactivePower.DefaultValue = 0;
            m_sresQChanAvgInactivePower.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // DPDCH code level and index blocks alternate for channels 1 to 6; each is an
            // independent integer with default 0, and no range is placed on them here.
            m_sresDpdch1CodeLevel.Key = NameStrings.SresDpdch1CodeLevel;
            m_sresDpdch1CodeLevel.DefaultValue = 0;
            m_sresDpdch1CodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch1CodeIndex.Key = NameStrings.SresDpdch1CodeIndex;
            m_sresDpdch1CodeIndex.DefaultValue = 0;
            m_sresDpdch1CodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch2CodeLevel.Key = NameStrings.SresDpdch2CodeLevel;
            m_sresDpdch2CodeLevel.DefaultValue = 0;
            m_sresDpdch2CodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch2CodeIndex.Key = NameStrings.SresDpdch2CodeIndex;
            m_sresDpdch2CodeIndex.DefaultValue = 0;
            m_sresDpdch2CodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch3CodeLevel.Key = NameStrings.SresDpdch3CodeLevel;
            m_sresDpdch3CodeLevel.DefaultValue = 0;
            m_sresDpdch3CodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch3CodeIndex.Key = NameStrings.SresDpdch3CodeIndex;
            m_sresDpdch3CodeIndex.DefaultValue = 0;
            m_sresDpdch3CodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch4CodeLevel.Key = NameStrings.SresDpdch4CodeLevel;
            m_sresDpdch4CodeLevel.DefaultValue = 0;
            m_sresDpdch4CodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch4CodeIndex.Key = NameStrings.SresDpdch4CodeIndex;
            m_sresDpdch4CodeIndex.DefaultValue = 0;
            m_sresDpdch4CodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch5CodeLevel.Key = NameStrings.SresDpdch5CodeLevel;
            m_sresDpdch5CodeLevel.DefaultValue = 0;
            m_sresDpdch5CodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch5CodeIndex.Key = NameStrings.SresDpdch5CodeIndex;
            m_sresDpdch5CodeIndex.DefaultValue = 0;
            m_sresDpdch5CodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch6CodeLevel.Key = NameStrings.SresDpdch6CodeLevel;
            m_sresDpdch6CodeLevel.DefaultValue = 0;
            m_sresDpdch6CodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresDpdch6CodeIndex.Key = NameStrings.SresDpdch6CodeIndex;
            m_sresDpdch6CodeIndex.DefaultValue = 0;
            m_sresDpdch6CodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // E-DPDCH code blocks run through 1I, 1Q, 2I and 2Q, a level then an index for each,
            // all with default 0 and the Cfg mode.
            m_sresEDpdch1ICodeLevel.Key = NameStrings.SresEDpdch1ICodeLevel;
            m_sresEDpdch1ICodeLevel.DefaultValue = 0;
            m_sresEDpdch1ICodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch1ICodeIndex.Key = NameStrings.SresEDpdch1ICodeIndex;
            m_sresEDpdch1ICodeIndex.DefaultValue = 0;
            m_sresEDpdch1ICodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch1QCodeLevel.Key = NameStrings.SresEDpdch1QCodeLevel;
            m_sresEDpdch1QCodeLevel.DefaultValue = 0;
            m_sresEDpdch1QCodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch1QCodeIndex.Key = NameStrings.SresEDpdch1QCodeIndex;
            m_sresEDpdch1QCodeIndex.DefaultValue = 0;
            m_sresEDpdch1QCodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch2ICodeLevel.Key = NameStrings.SresEDpdch2ICodeLevel;
            m_sresEDpdch2ICodeLevel.DefaultValue = 0;
            m_sresEDpdch2ICodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch2ICodeIndex.Key = NameStrings.SresEDpdch2ICodeIndex;
            m_sresEDpdch2ICodeIndex.DefaultValue = 0;
            m_sresEDpdch2ICodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch2QCodeLevel.Key = NameStrings.SresEDpdch2QCodeLevel;
            m_sresEDpdch2QCodeLevel.DefaultValue = 0;
            m_sresEDpdch2QCodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresEDpdch2QCodeIndex.Key = NameStrings.SresEDpdch2QCodeIndex;
            m_sresEDpdch2QCodeIndex.DefaultValue = 0;
            m_sresEDpdch2QCodeIndex.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresFirstSlotNumberCh.Key = NameStrings.SresFirstSlotNumberCh;
            m_sresFirstSlotNumberCh.DefaultValue = 0;
            m_sresFirstSlotNumberCh.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresNumPilotBits.Key = NameStrings.SresNumPilotBits;
            m_sresNumPilotBits.DefaultValue = 0;
            m_sresNumPilotBits.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // The enum default is given as a WcdmaChannelType member, matching the generic type
            // chosen in CreateDataObjects.
            m_sresChannelType.Key = NameStrings.SresChannelType;
            m_sresChannelType.DefaultValue = WcdmaChannelType.DPCH;
            m_sresChannelType.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // Sample rate is a double, so it gets the NaN-allowing setup with a default of 0 like
            // the power and beta results.
            m_sresSampleRate.Key = NameStrings.SresSampleRate;
            m_sresSampleRate.NanAllowed = true;
            m_sresSampleRate.DefaultValue = 0;
            m_sresSampleRate.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresCodeLevel.Key = NameStrings.SresCodeLevel;
            m_sresCodeLevel.DefaultValue = 0;
            m_sresCodeLevel.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresCodeNumber.Key = NameStrings.SresCodeNumber;
            m_sresCodeNumber.DefaultValue = 0;
            m_sresCodeNumber.SaveRecallType = ParameterSaveRecallMode.Cfg;


            // Defaults to Q_PHASE; the value must be a DemodIqBranchType member to match how the
            // parameter was created.
            m_sresIqPart.Key = NameStrings.SresIqPart;
            m_sresIqPart.DefaultValue = DemodIqBranchType.Q_PHASE;
            m_sresIqPart.SaveRecallType = ParameterSaveRecallMode.Cfg;


            // Measurement offset and interval are integers with default 0, configured like the
            // other integer results.
            m_sresMeasOffset.Key = NameStrings.SresMeasOffset;
            m_sresMeasOffset.DefaultValue = 0;
            m_sresMeasOffset.SaveRecallType = ParameterSaveRecallMode.Cfg;

            m_sresMeasInterval.Key = NameStrings.SresMeasInterval;
            m_sresMeasInterval.DefaultValue = 0;
            m_sresMeasInterval.SaveRecallType = ParameterSaveRecallMode.Cfg;

            // The composite flag starts true, so unless it is changed the parameter reports the
            // composite case.
            m_sresCodeDomainComposite.Key = NameStrings.SresCodeDomainComposite;
            m_sresCodeDomainComposite.DefaultValue = true;
            m_sresCodeDomainComposite.SaveRecallType = ParameterSaveRecallMode.Cfg;


            // Symbol rate for the composite case is an integer defaulting to 0, independent of the
            // composite flag above it.
            m_sresCodeDomainCompositeSymbolRate.Key = NameStrings.SresCodeDomainCompositeSymbolRate;
            m_sresCodeDomainCompositeSymbolRate.DefaultValue = 0;
            m_sresCodeDomainCompositeSymbolRate.SaveRecallType = ParameterSaveRecallMode.Cfg;

			// The detected scramble code is configured last, after all other results. DefaultValue
			// is assigned twice: first 0, then NaN after NanAllowed is set, and the later NaN
			// assignment is the one that stays.
			m_sresDetectedPScrambleCode.Key = NameStrings.SresDetectedPscrambleCode;
			m_sresDetectedPScrambleCode.DefaultValue = 0;
			// The format string uses the D specifier, unlike the other results, which keep
			// DoubleParameter's own formatting.
			m_sresDetectedPScrambleCode.FormatString = "{0:D}";
			m_sresDetectedPScrambleCode.NanAllowed = true;
			m_sresDetectedPScrambleCode.DefaultValue = double.NaN;
			// Like every scalar result in this class, it uses the Cfg save/recall mode, while only
			// the trace array uses Auto.
			m_sresDetectedPScrambleCode.SaveRecallType = ParameterSaveRecallMode.Cfg;
		}
        #endregion

    }
}
