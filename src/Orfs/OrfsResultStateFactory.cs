/*
 * Builds and configures the parameter objects that hold Orfs measurement results when the factory
 * is constructed. The constructor first runs CreateDataObjects to allocate every field, then
 * InitializeDataObjects to give each parameter its Key, default value, save/recall type and, for
 * arrays, a Size, with display formats on some amplitude arrays. The parameters fall into parallel
 * groups: Mod and Trans multi-offset results and limits, single-offset values, worst-case
 * readings, lower and upper exception point lists, adaptive data and carrier reference powers. All
 * state lives in private fields, and nothing in this class writes measured values into them.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.FWCfw;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.FWCfw.UI;

namespace BriroDor.Measurements.Orfs
{
    /// <summary>
    /// An empty DesignerCategory stops Visual Studio from opening this class in the designer view,
    /// so it opens as plain code even though it derives from a framework base class.
    /// </summary>
    [DesignerCategory("")]
    public class OrfsResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Passes the factory's own name as the identifying string to StateFactoryBase; take care
        /// if it changes, since code outside this class may look the factory up by that string.
        /// </summary>
        public OrfsResultStateFactory()
            : base("OrfsResultStateFactory")
        {
            // Order matters: InitializeDataObjects dereferences every field, so running it before
            // CreateDataObjects would hit null references on the first assignment.
            CreateDataObjects();
            InitializeDataObjects();
        }

        /// <summary>
        /// Only allocates objects; keys, defaults, sizes and formats are set afterwards in
        /// InitializeDataObjects. A field added here also needs a matching block there, or it keeps
        /// the framework's defaults and has no Key.
        /// </summary>
        void CreateDataObjects()
        {
            // The trace array is the one field built as the concrete generic list type rather than
            // behind an interface, and its field is typed that way too.
            m_traceArray = new SAListParameterArray<double>();

            // Scalar amplitude holder; its Key and a default of -999.0 are assigned in
            // InitializeDataObjects, which also copies that default into Value.
            m_transmitPowerResult = new AmplitudeParameter();

            // Internal
            m_txPowerForPcl = new AmplitudeParameter();
            // Three pass/fail holders: one boolean array each for the Mod and Trans sides and a
            // single boolean for the overall total.
            m_passFailStatusMod = new BooleanParameterArray();
            m_passFailStatusTrans = new BooleanParameterArray();
            m_passFailTotal = new BooleanParameter();

            // Mod multi-offset group: lower and upper sides each get relative, absolute and delta
            // result arrays plus two boolean arrays for the Abs and Rel flags, followed by four
            // limit arrays. Relative values use RelativeAmplitude types and absolute ones
            // Amplitude types, so each field's type follows its Rel or Abs role.
            m_multiOffsetModLowerRelResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetModLowerAbsResults = new AmplitudeParameterArray();
            m_multiOffsetModLowerDeltaResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetModLowerIsAbsAppliedResults = new BooleanParameterArray();
            m_multiOffsetModLowerIsRelAppliedResults = new BooleanParameterArray();
            m_multiOffsetModUpperRelResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetModUpperAbsResults = new AmplitudeParameterArray();
            m_multiOffsetModUpperDeltaResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetModUpperIsAbsAppliedResults = new BooleanParameterArray();
            m_multiOffsetModUpperIsRelAppliedResults = new BooleanParameterArray();
            m_multiOffsetModRelLimits = new RelativeAmplitudeParameterArray();
            m_multiOffsetModAbsLimits = new AmplitudeParameterArray();
            m_multiOffsetModLowerRelLimits = new RelativeAmplitudeParameterArray();
            m_multiOffsetModLowerAbsLimits = new AmplitudeParameterArray();

            // The Trans group mirrors the Mod group for lower and upper results but has only two
            // limit arrays, with no separate lower-side limits.
            m_multiOffsetTransLowerRelResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetTransLowerAbsResults = new AmplitudeParameterArray();
            m_multiOffsetTransLowerDeltaResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetTransLowerIsAbsAppliedResults = new BooleanParameterArray();
            m_multiOffsetTransLowerIsRelAppliedResults = new BooleanParameterArray();
            m_multiOffsetTransUpperRelResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetTransUpperAbsResults = new AmplitudeParameterArray();
            m_multiOffsetTransUpperDeltaResults = new RelativeAmplitudeParameterArray();
            m_multiOffsetTransUpperIsAbsAppliedResults = new BooleanParameterArray();
            m_multiOffsetTransUpperIsRelAppliedResults = new BooleanParameterArray();
            m_multiOffsetTransRelLimits = new RelativeAmplitudeParameterArray();
            m_multiOffsetTransAbsLimits = new AmplitudeParameterArray();

            // Single-offset and swept values: a double array of results, sweep time, a time array
            // sized from an enum, reference and peak powers, and three 16-element swept reference
            // power arrays.
            m_singleOffsetResults = new DoubleParameterArray();
            m_actualSweepTime = new TimeParameter();
            m_modulationSection = new TimeParameterArray();
            m_singleOffsetReferencePower = new AmplitudeParameter();
            m_singleOffsetIsException = new BooleanParameter();
            m_singleOffsetExceptionMode = new IntParameter();
            m_sweptReferencePower = new AmplitudeParameter();
            m_sweptReferencePowerArray = new AmplitudeParameterArray();
            m_sweptReferencePowerFor100kRbwArray = new AmplitudeParameterArray();
            m_sweptReferencePowerFor300kRbwArray = new AmplitudeParameterArray();
            m_sweptPeakPower = new AmplitudeParameter();

            // Scalar worst-case readings in frequency, amplitude and relative-amplitude types,
            // followed by two parallel sets of exception data, lower and upper, each with a count
            // and start, stop and mode arrays.
            m_worstFrequency = new FrequencyParameter();
            m_worstOffsetFrequency = new FrequencyParameter();
            m_worstPower = new AmplitudeParameter();
            m_worstPowerRelativeToLimit = new RelativeAmplitudeParameter();
            m_worstPowerRelativeToReference = new RelativeAmplitudeParameter();
            m_carrRbwForWorst = new FrequencyParameter();
            m_carrPwrForWorst = new AmplitudeParameter();
            m_numOfLowerExceptionPoints = new IntParameter();
            m_exceptionLowerStartPoint = new IntParameterArray();
            m_exceptionLowerStopPoint = new IntParameterArray();
            m_exceptionLowerPointModeList = new IntParameterArray();
            m_numOfUpperExceptionPoints = new IntParameter();
            m_exceptionUpperStartPoint = new IntParameterArray();
            m_exceptionUpperStopPoint = new IntParameterArray();
            m_exceptionUpperPointModeList = new IntParameterArray();

            // Adaptive group: two counts, before and after delta arrays, a boolean limit-test
            // array and per-band frequency, type and flag arrays, all sized 41 in
            // InitializeDataObjects.
            m_numOfExceptionPointsForAdaptive = new IntParameter();
            m_numOfIm3RdOrderPointsForAdaptive = new IntParameter();
            m_deltaBeforeArray = new RelativeAmplitudeParameterArray();
            m_deltaAfterArray = new RelativeAmplitudeParameterArray();
            m_limitTestResultsForAdaptive = new BooleanParameterArray();
            m_bandAbsCenterFreqArray = new FrequencyParameterArray();
            m_bandOfstCenterFreqArray = new FrequencyParameterArray();
            m_bandExceptionTypeArray = new IntParameterArray();
            m_isInnerArray = new BooleanParameterArray();

            // Reference carrier center frequencies and carrier powers; the first array is sized 41
            // and the second 16 in InitializeDataObjects.
            m_refCarrCenterFreqArray = new FrequencyParameterArray();
            m_carrPowerArray = new AmplitudeParameterArray();
          
            
            // Mod and Trans carrier reference powers: per-entry arrays, the 100k and 300k RBW
            // variants on the Mod side, scalar maxima, and a carrier index, validity flag and
            // frequency for each side.
            m_modCarrRefPowerArray = new AmplitudeParameterArray();
            m_modCarrRefPowerFor100kRbwArray = new AmplitudeParameterArray();
            m_modCarrRefPowerFor300kRbwArray = new AmplitudeParameterArray();
            m_transCarrRefPowerArray = new AmplitudeParameterArray();
            m_modCarrRefPowerMax = new AmplitudeParameter();
            m_transCarrRefPowerMax = new AmplitudeParameter();
            m_actualRefCarrier = new IntParameter();
            m_actualTransRefCarrier = new IntParameter();
            m_isActualRefCarrierValid = new BooleanParameter();
            m_isActualTransRefCarrierValid = new BooleanParameter();
            m_actualRefCarrFrequency = new FrequencyParameter();
            m_actualTransRefCarrFrequency = new FrequencyParameter();

            // RBW values for the single-offset case, kept separately for the Mod and Trans
            // carriers with defaults of 30 kHz and 300 kHz.
            m_modCarrRbwForSingleOffset = new FrequencyParameter();
            m_transCarrRbwForSingleOffset = new FrequencyParameter();

            m_totalPower = new AmplitudeParameter();
            // Created as the generic EnumParameter over GsmMultiCarrierBtsClass but stored in a
            // non-generic IEnumParameter field, so code reading it through the field sees the
            // interface only.
            m_actualMCBtsClass = new EnumParameter<GsmMultiCarrierBtsClass>(false, null);
        }

        /// <summary>
        /// Each block follows the same pattern: Key, then DefaultValue, then SaveRecallType, then
        /// Size for arrays. Some blocks also copy DefaultValue into Value; where a block does not,
        /// this method sets only the default and leaves Value to the framework. Apart from the
        /// trace array, which is set to None, every parameter is given RecallSettingType.UserFile.
        /// </summary>
        void InitializeDataObjects()
        {
            // Four elements, and RecallSettingType.None keeps the trace array out of save/recall,
            // unlike the other parameters configured below.
            m_traceArray.Key = "ResultTraceArray";
            m_traceArray.Size = 4;
            m_traceArray.SaveRecallType = RecallSettingType.None;

            // For this amplitude and the next, Value is set from DefaultValue, so both read -999.0
            // straight after construction rather than whatever the framework would start them at.
            m_transmitPowerResult.Key = "TxPowerForPcl";
            m_transmitPowerResult.DefaultValue = -999.0;
            m_transmitPowerResult.Value = m_transmitPowerResult.DefaultValue;
            m_transmitPowerResult.SaveRecallType = RecallSettingType.UserFile;

            //Internal
            m_txPowerForPcl.Key = "TransmitPowerResult";
            m_txPowerForPcl.DefaultValue = -999.0;
            m_txPowerForPcl.Value = m_txPowerForPcl.DefaultValue;
            m_txPowerForPcl.SaveRecallType = RecallSettingType.UserFile;

            // Both pass/fail arrays default every element to true and have Size 41, the same size
            // as the multi-offset result arrays, so an entry stays true unless other code writes
            // false.
            m_passFailStatusMod.Key = "PassFailStatusMode";
            m_passFailStatusMod.DefaultValue = true;
            m_passFailStatusMod.SaveRecallType = RecallSettingType.UserFile;
            m_passFailStatusMod.Size = 41;

            m_passFailStatusTrans.Key = "PassFailStatusTrans";
            m_passFailStatusTrans.DefaultValue = true;
            m_passFailStatusTrans.SaveRecallType = RecallSettingType.UserFile;
            m_passFailStatusTrans.Size = 41;
            
            // The total pass/fail flag also defaults to true; this method sets no Value on it.
            m_passFailTotal.Key = "PassFailTotal";
            m_passFailTotal.DefaultValue = true;
            m_passFailTotal.SaveRecallType = RecallSettingType.UserFile;

            // Every Mod and Trans result and limit array below shares this shape: a -999.0 default
            // for numeric arrays, true for the boolean flag arrays, UserFile recall and Size 41.
            // Changing the size of one array means changing the matching arrays too if they are
            // indexed together.
            m_multiOffsetModLowerRelResults.Key = "MultiOffsetModLowerRelResults";
            m_multiOffsetModLowerRelResults.DefaultValue = -999.0;
            m_multiOffsetModLowerRelResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModLowerRelResults.Size = 41;

            m_multiOffsetModLowerAbsResults.Key = "MultiOffsetModLowerAbsResults";
            m_multiOffsetModLowerAbsResults.DefaultValue = -999.0;
            m_multiOffsetModLowerAbsResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModLowerAbsResults.Size = 41;

            m_multiOffsetModLowerDeltaResults.Key = "MultiOffsetModLowerDeltaResults";
            m_multiOffsetModLowerDeltaResults.DefaultValue = -999.0;
            m_multiOffsetModLowerDeltaResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModLowerDeltaResults.Size = 41;

            // The IsAbsApplied and IsRelApplied arrays default to true, so every element starts
            // with both flags set.
            m_multiOffsetModLowerIsAbsAppliedResults.Key = "MultiOffsetModLowerIsAbsAppliedResults";
            m_multiOffsetModLowerIsAbsAppliedResults.DefaultValue = true;
            m_multiOffsetModLowerIsAbsAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModLowerIsAbsAppliedResults.Size = 41;

            m_multiOffsetModLowerIsRelAppliedResults.Key = "MultiOffsetModLowerIsRelAppliedResults";
            m_multiOffsetModLowerIsRelAppliedResults.DefaultValue = true;
            m_multiOffsetModLowerIsRelAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModLowerIsRelAppliedResults.Size = 41;

            m_multiOffsetModUpperRelResults.Key = "MultiOffsetModUpperRelResults";
            m_multiOffsetModUpperRelResults.DefaultValue = -999.0;
            m_multiOffsetModUpperRelResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModUpperRelResults.Size = 41;

            m_multiOffsetModUpperAbsResults.Key = "MultiOffsetModUpperAbsResults";
            m_multiOffsetModUpperAbsResults.DefaultValue = -999.0;
            m_multiOffsetModUpperAbsResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModUpperAbsResults.Size = 41;

            m_multiOffsetModUpperDeltaResults.Key = "MultiOffsetModUpperDeltaResults";
            m_multiOffsetModUpperDeltaResults.DefaultValue = -999.0;
            m_multiOffsetModUpperDeltaResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModUpperDeltaResults.Size = 41;

            m_multiOffsetModUpperIsAbsAppliedResults.Key = "MultiOffsetModUpperIsAbsAppliedResults";
            m_multiOffsetModUpperIsAbsAppliedResults.DefaultValue = true;
            m_multiOffsetModUpperIsAbsAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModUpperIsAbsAppliedResults.Size = 41;

            m_multiOffsetModUpperIsRelAppliedResults.Key = "MultiOffsetModUpperIsRelAppliedResults";
            m_multiOffsetModUpperIsRelAppliedResults.DefaultValue = true;
            m_multiOffsetModUpperIsRelAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModUpperIsRelAppliedResults.Size = 41;

            // Mod limits come as combined Rel and Abs arrays plus separate lower-side Rel and Abs
            // arrays, four in all, each with the -999.0 default and Size 41.
            m_multiOffsetModRelLimits.Key = "MultiOffsetModRelLimits";
            m_multiOffsetModRelLimits.DefaultValue = -999.0;
            m_multiOffsetModRelLimits.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModRelLimits.Size = 41;

            m_multiOffsetModAbsLimits.Key = "MultiOffsetModAbsLimits";
            m_multiOffsetModAbsLimits.DefaultValue = -999.0;
            m_multiOffsetModAbsLimits.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModAbsLimits.Size = 41;

            m_multiOffsetModLowerRelLimits.Key = "MultiOffsetModLowerRelLimits";
            m_multiOffsetModLowerRelLimits.DefaultValue = -999.0;
            m_multiOffsetModLowerRelLimits.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModLowerRelLimits.Size = 41;

            m_multiOffsetModLowerAbsLimits.Key = "MultiOffsetModLowerAbsLimits";
            m_multiOffsetModLowerAbsLimits.DefaultValue = -999.0;
            m_multiOffsetModLowerAbsLimits.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetModLowerAbsLimits.Size = 41;


            // Trans arrays repeat the Mod settings exactly (defaults, UserFile recall, Size 41),
            // with the Trans limits limited to one Rel and one Abs array.
            m_multiOffsetTransLowerRelResults.Key = "MultiOffsetTransLowerRelResults";
            m_multiOffsetTransLowerRelResults.DefaultValue = -999.0;
            m_multiOffsetTransLowerRelResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransLowerRelResults.Size = 41;

            m_multiOffsetTransLowerAbsResults.Key = "MultiOffsetTransLowerAbsResults";
            m_multiOffsetTransLowerAbsResults.DefaultValue = -999.0;
            m_multiOffsetTransLowerAbsResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransLowerAbsResults.Size = 41;

            m_multiOffsetTransLowerDeltaResults.Key = "MultiOffsetTransLowerDeltaResults";
            m_multiOffsetTransLowerDeltaResults.DefaultValue = -999.0;
            m_multiOffsetTransLowerDeltaResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransLowerDeltaResults.Size = 41;

            m_multiOffsetTransLowerIsAbsAppliedResults.Key = "MultiOffsetTransLowerIsAbsAppliedResults";
            m_multiOffsetTransLowerIsAbsAppliedResults.DefaultValue = true;
            m_multiOffsetTransLowerIsAbsAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransLowerIsAbsAppliedResults.Size = 41;

            m_multiOffsetTransLowerIsRelAppliedResults.Key = "MultiOffsetTransLowerIsRelAppliedResults";
            m_multiOffsetTransLowerIsRelAppliedResults.DefaultValue = true;
            m_multiOffsetTransLowerIsRelAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransLowerIsRelAppliedResults.Size = 41;

            m_multiOffsetTransUpperRelResults.Key = "MultiOffsetTransUpperRelResults";
            m_multiOffsetTransUpperRelResults.DefaultValue = -999.0;
            m_multiOffsetTransUpperRelResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransUpperRelResults.Size = 41;

            m_multiOffsetTransUpperAbsResults.Key = "MultiOffsetTransUpperAbsResults";
            m_multiOffsetTransUpperAbsResults.DefaultValue = -999.0;
            m_multiOffsetTransUpperAbsResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransUpperAbsResults.Size = 41;

            m_multiOffsetTransUpperDeltaResults.Key = "MultiOffsetTransUpperDeltaResults";
            m_multiOffsetTransUpperDeltaResults.DefaultValue = -999.0;
            m_multiOffsetTransUpperDeltaResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransUpperDeltaResults.Size = 41;

            m_multiOffsetTransUpperIsAbsAppliedResults.Key = "MultiOffsetTransUpperIsAbsAppliedResults";
            m_multiOffsetTransUpperIsAbsAppliedResults.DefaultValue = true;
            m_multiOffsetTransUpperIsAbsAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransUpperIsAbsAppliedResults.Size = 41;

            m_multiOffsetTransUpperIsRelAppliedResults.Key = "MultiOffsetTransUpperIsRelAppliedResults";
            m_multiOffsetTransUpperIsRelAppliedResults.DefaultValue = true;
            m_multiOffsetTransUpperIsRelAppliedResults.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransUpperIsRelAppliedResults.Size = 41;

            m_multiOffsetTransRelLimits.Key = "MultiOffsetTransRelLimits";
            m_multiOffsetTransRelLimits.DefaultValue = -999.0;
            m_multiOffsetTransRelLimits.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransRelLimits.Size = 41;

            m_multiOffsetTransAbsLimits.Key = "MultiOffsetTransAbsLimits";
            m_multiOffsetTransAbsLimits.DefaultValue = -999.0;
            m_multiOffsetTransAbsLimits.SaveRecallType = RecallSettingType.UserFile;
            m_multiOffsetTransAbsLimits.Size = 41;


            // The single-offset results array has Size 4 and a -999.0 default; it is a plain
            // double array, so no amplitude units apply to its elements.
            m_singleOffsetResults.Key = "SingleOffsetResults";
            m_singleOffsetResults.DefaultValue = -999.0;
            m_singleOffsetResults.SaveRecallType = RecallSettingType.UserFile;
            m_singleOffsetResults.Size = 4;

            // The exception flag starts false, and its Value is set here explicitly, so it reads
            // false after construction.
            m_singleOffsetIsException.Key = "SingleOffsetIsException";
            m_singleOffsetIsException.DefaultValue = false;
            m_singleOffsetIsException.SaveRecallType = RecallSettingType.UserFile;
            m_singleOffsetIsException.Value = m_singleOffsetIsException.DefaultValue;

            m_singleOffsetExceptionMode.Key = "SingleOffsetExceptionMode";
            // The mode is held as an int, so the enum member is cast both for the default and for
            // the Value copied from it.
            m_singleOffsetExceptionMode.DefaultValue = (int)OrfsExceptionMethod.None;
            m_singleOffsetExceptionMode.SaveRecallType = RecallSettingType.UserFile;
            m_singleOffsetExceptionMode.Value = m_singleOffsetExceptionMode.DefaultValue;

            // Sweep time defaults to 0.0 in the parameter's time unit; no Value is set here.
            m_actualSweepTime.Key = "ActualSweepTime";
            m_actualSweepTime.DefaultValue = 0.0;
            m_actualSweepTime.SaveRecallType = RecallSettingType.UserFile;

            m_modulationSection.Key = "ModulationSection";
            m_modulationSection.DefaultValue = 0.0;
            m_modulationSection.SaveRecallType = RecallSettingType.UserFile;
            // The array's Size follows the integer value of OrfsResultSections.TotalSection, so
            // adding or removing members before TotalSection in that enum changes this array's
            // length.
            m_modulationSection.Size = (int)OrfsResultSections.TotalSection;

            m_singleOffsetReferencePower.Key = "SingleOffsetReferencePower";
            // Unlike most amplitude results here, this reference power defaults to -10.0 rather
            // than -999.0, and Value is set to match.
            m_singleOffsetReferencePower.DefaultValue = -10.0;
            m_singleOffsetReferencePower.SaveRecallType = RecallSettingType.UserFile;
            m_singleOffsetReferencePower.Value = m_singleOffsetReferencePower.DefaultValue;


            m_sweptReferencePower.Key = "SweptReferencePower";
            m_sweptReferencePower.DefaultValue = -999.0;
            // NanAllowed is set on only two parameters in this class, this one and
            // WorstPowerRelativeToReference; the others leave the flag at the framework's setting.
            m_sweptReferencePower.NanAllowed = true;
            m_sweptReferencePower.SaveRecallType = RecallSettingType.UserFile;

            m_sweptReferencePowerArray.Key = "SweptReferencePowerArray";
            m_sweptReferencePowerArray.DefaultValue = -999.0;
            m_sweptReferencePowerArray.SaveRecallType = RecallSettingType.UserFile;
            // Size is assigned before the loop, and the loop bound reads Size, so the loop visits
            // indices 0 to 15 and each element gets its format.
            m_sweptReferencePowerArray.Size = 16; // Offset
            for (int count = 0; count < m_sweptReferencePowerArray.Size; count++)
            {
                // The format shows two decimals with a dBm suffix, for example -23.456 displays as
                // "-23.46dBm"; FormattedValue then seeds each element's shown text with "0.00".
                m_sweptReferencePowerArray[count].FormatString = "{0:F2}dBm";
                m_sweptReferencePowerArray[count].FormattedValue = "0.00";
            }

            // Same 16 elements and dBm formatting as the array above, kept separately for the 100k
            // RBW case.
            m_sweptReferencePowerFor100kRbwArray.Key = "SweptReferencePowerFor100kRbwArray";
            m_sweptReferencePowerFor100kRbwArray.DefaultValue = -999.0;
            m_sweptReferencePowerFor100kRbwArray.SaveRecallType = RecallSettingType.UserFile;
            m_sweptReferencePowerFor100kRbwArray.Size = 16; // Offset
            for (int count = 0; count < m_sweptReferencePowerFor100kRbwArray.Size; count++)
            {
                m_sweptReferencePowerFor100kRbwArray[count].FormatString = "{0:F2}dBm";
                m_sweptReferencePowerFor100kRbwArray[count].FormattedValue = "0.00";
            }

            // Third parallel swept reference array, for the 300k RBW case, configured identically
            // to the two before it.
            m_sweptReferencePowerFor300kRbwArray.Key = "SweptReferencePowerFor300kRbwArray";
            m_sweptReferencePowerFor300kRbwArray.DefaultValue = -999.0;
            m_sweptReferencePowerFor300kRbwArray.SaveRecallType = RecallSettingType.UserFile;
            m_sweptReferencePowerFor300kRbwArray.Size = 16; // Offset
            for (int count = 0; count < m_sweptReferencePowerFor300kRbwArray.Size; count++)
            {
                m_sweptReferencePowerFor300kRbwArray[count].FormatString = "{0:F2}dBm";
                m_sweptReferencePowerFor300kRbwArray[count].FormattedValue = "0.00";
            }

            // Peak power uses the common -999.0 default and, unlike the arrays above, gets no
            // format string here.
            m_sweptPeakPower.Key = "SweptPeakPower";
            m_sweptPeakPower.DefaultValue = -999.0;
            m_sweptPeakPower.SaveRecallType = RecallSettingType.UserFile;

            // The frequency and offset frequency of the worst reading also default to -999.0, the
            // same number the amplitude parameters use, here in the frequency parameter's unit.
            m_worstFrequency.Key = "WorstFrequency";
            m_worstFrequency.DefaultValue = -999.0;
            m_worstFrequency.SaveRecallType = RecallSettingType.UserFile;

            m_worstOffsetFrequency.Key = "WorstOffsetFrequency";
            m_worstOffsetFrequency.DefaultValue = -999.0;
            m_worstOffsetFrequency.SaveRecallType = RecallSettingType.UserFile;

            m_worstPower.Key = "WorstPower";
            m_worstPower.DefaultValue = -999.0;
            m_worstPower.SaveRecallType = RecallSettingType.UserFile;

            m_worstPowerRelativeToLimit.Key = "WorstPowerRelativeToLimit";
            m_worstPowerRelativeToLimit.DefaultValue = -999.0;
            m_worstPowerRelativeToLimit.SaveRecallType = RecallSettingType.UserFile;

            m_worstPowerRelativeToReference.Key = "WorstPowerRelativeToReference";
            m_worstPowerRelativeToReference.DefaultValue = -999.0;
            // The second parameter with NanAllowed set; the worst power relative to the limit just
            // above does not set it.
            m_worstPowerRelativeToReference.NanAllowed = true;
            m_worstPowerRelativeToReference.SaveRecallType = RecallSettingType.UserFile;

            m_carrRbwForWorst.Key = "CarrRbwForWorst";
            m_carrRbwForWorst.DefaultValue = -999.0;
            m_carrRbwForWorst.SaveRecallType = RecallSettingType.UserFile;

            m_carrPwrForWorst.Key = "CarrPwrForWorst";
            m_carrPwrForWorst.DefaultValue = -999.0;
            m_carrPwrForWorst.SaveRecallType = RecallSettingType.UserFile;

            // The lower exception count is its own int parameter, separate from the arrays below,
            // whose Size stays 40 whatever the count holds.
            m_numOfLowerExceptionPoints.Key = "NumOfLowerExceptionPoints";
            m_numOfLowerExceptionPoints.DefaultValue = 0;
            m_numOfLowerExceptionPoints.SaveRecallType = RecallSettingType.UserFile;

            m_exceptionLowerStartPoint = new IntParameterArray();
            m_exceptionLowerStartPoint.Key = "ExceptionLowerStartPoint";
            // The start and stop index arrays are bounded by MinimumValue 0 and MaximumValue
            // 10001, with Size 40 (one less than the 41 used by the result arrays).
            m_exceptionLowerStartPoint.MaximumValue = 10001;
            m_exceptionLowerStartPoint.MinimumValue = 0;
            m_exceptionLowerStartPoint.DefaultValue = 0;
            m_exceptionLowerStartPoint.Size = 40;
            m_exceptionLowerStartPoint.SaveRecallType = RecallSettingType.UserFile;

            m_exceptionLowerStopPoint = new IntParameterArray();
            m_exceptionLowerStopPoint.Key = "ExceptionLowerStopPoint";
            m_exceptionLowerStopPoint.MaximumValue = 10001;
            m_exceptionLowerStopPoint.MinimumValue = 0;
            m_exceptionLowerStopPoint.DefaultValue = 0;
            m_exceptionLowerStopPoint.Size = 40;
            m_exceptionLowerStopPoint.SaveRecallType = RecallSettingType.UserFile;

            m_exceptionLowerPointModeList = new IntParameterArray();
            m_exceptionLowerPointModeList.Key = "ExceptionLowerPointModeList";
            // The range comes from the OrfsExceptionMethodPoint enum, Method0 to Method3, so the
            // allowed range shifts if those members' values change.
            m_exceptionLowerPointModeList.MaximumValue = (int)OrfsExceptionMethodPoint.Method3;
            m_exceptionLowerPointModeList.MinimumValue = (int)OrfsExceptionMethodPoint.Method0;
            m_exceptionLowerPointModeList.DefaultValue = 0;
            m_exceptionLowerPointModeList.Size = 40;
            m_exceptionLowerPointModeList.SaveRecallType = RecallSettingType.UserFile;

            // Upper exception data repeats the lower settings: a count defaulting to 0 and three
            // 40-element arrays with the same bounds.
            m_numOfUpperExceptionPoints.Key = "NumOfUpperExceptionPoints";
            m_numOfUpperExceptionPoints.DefaultValue = 0;
            m_numOfUpperExceptionPoints.SaveRecallType = RecallSettingType.UserFile;              

            m_exceptionUpperStartPoint = new IntParameterArray();
            m_exceptionUpperStartPoint.Key = "ExceptionUpperStartPoint";
            m_exceptionUpperStartPoint.MaximumValue = 10001;
            m_exceptionUpperStartPoint.MinimumValue = 0;
            m_exceptionUpperStartPoint.DefaultValue = 0;
            m_exceptionUpperStartPoint.Size = 40;
            m_exceptionUpperStartPoint.SaveRecallType = RecallSettingType.UserFile;

            m_exceptionUpperStopPoint = new IntParameterArray();
            m_exceptionUpperStopPoint.Key = "ExceptionUpperStopPoint";
            m_exceptionUpperStopPoint.MaximumValue = 10001;
            m_exceptionUpperStopPoint.MinimumValue = 0;
            m_exceptionUpperStopPoint.DefaultValue = 0;
            m_exceptionUpperStopPoint.Size = 40;
            m_exceptionUpperStopPoint.SaveRecallType = RecallSettingType.UserFile;

            m_exceptionUpperPointModeList = new IntParameterArray();
            m_exceptionUpperPointModeList.Key = "ExceptionUpperPointModeList";
            m_exceptionUpperPointModeList.MaximumValue = (int)OrfsExceptionMethodPoint.Method3;
            m_exceptionUpperPointModeList.MinimumValue = (int)OrfsExceptionMethodPoint.Method0;
            m_exceptionUpperPointModeList.DefaultValue = (int)OrfsExceptionMethodPoint.Method0;
            m_exceptionUpperPointModeList.Size = 40;
            m_exceptionUpperPointModeList.SaveRecallType = RecallSettingType.UserFile;                     

            // Both adaptive counts default to 0 and have no Value assigned here.
            m_numOfExceptionPointsForAdaptive.Key = "NumOfExceptionPointsForAdaptive";
            m_numOfExceptionPointsForAdaptive.DefaultValue = 0;
            m_numOfExceptionPointsForAdaptive.SaveRecallType = RecallSettingType.UserFile;

            m_numOfIm3RdOrderPointsForAdaptive.Key = "NumOfIm3RdOrderPointsForAdaptive";
            m_numOfIm3RdOrderPointsForAdaptive.DefaultValue = 0;
            m_numOfIm3RdOrderPointsForAdaptive.SaveRecallType = RecallSettingType.UserFile;

            // The delta arrays format with a plain dB suffix, not dBm, since they hold relative
            // values; for example 3.2 displays as "3.20dB".
            m_deltaBeforeArray.Key = "DeltaBeforeList";
            m_deltaBeforeArray.DefaultValue = -999.0;
            m_deltaBeforeArray.SaveRecallType = RecallSettingType.UserFile;
            m_deltaBeforeArray.Size = 41;
            for (int count = 0; count < m_deltaBeforeArray.Size; count++)
            {
                m_deltaBeforeArray[count].FormatString = "{0:F2}dB";
                m_deltaBeforeArray[count].FormattedValue = "0.00";
            }

            m_deltaAfterArray.Key = "DeltaAfterList";
            m_deltaAfterArray.DefaultValue = -999.0;
            m_deltaAfterArray.SaveRecallType = RecallSettingType.UserFile;
            m_deltaAfterArray.Size = 41;
            for (int count = 0; count < m_deltaAfterArray.Size; count++)
            {
                m_deltaAfterArray[count].FormatString = "{0:F2}dB";
                m_deltaAfterArray[count].FormattedValue = "0.00";
            }

            // Unlike the pass/fail arrays, which default to true, the adaptive limit-test array
            // defaults every element to false.
            m_limitTestResultsForAdaptive.Key = "LimitTestResultsForAdaptive";
            m_limitTestResultsForAdaptive.DefaultValue = false;
            m_limitTestResultsForAdaptive.SaveRecallType = RecallSettingType.UserFile;
            m_limitTestResultsForAdaptive.Size = 41;

            m_bandAbsCenterFreqArray.Key = "BandAbsCenterFreq";
            // The default of 935.2e6 is 935,200,000 Hz, that is 935.2 MHz; the two actual
            // reference carrier frequencies further down use the same number.
            m_bandAbsCenterFreqArray.DefaultValue = 935.2e6;
            m_bandAbsCenterFreqArray.SaveRecallType = RecallSettingType.UserFile;
            m_bandAbsCenterFreqArray.Size = 41;

            m_bandOfstCenterFreqArray.Key = "BandOfstCenterFreq";
            // The offset center frequencies default to 0.0 and share Size 41 with the absolute
            // center frequencies, so the two arrays line up element for element.
            m_bandOfstCenterFreqArray.DefaultValue = 0.0;
            m_bandOfstCenterFreqArray.SaveRecallType = RecallSettingType.UserFile;
            m_bandOfstCenterFreqArray.Size = 41;

            m_bandExceptionTypeArray.Key = "BandExceptionType";
            // The band type is stored as an int, with the default cast from
            // OrfsBandExceptionType.Tx; the array has no Min or Max bound.
            m_bandExceptionTypeArray.DefaultValue = (int)OrfsBandExceptionType.Tx;
            m_bandExceptionTypeArray.SaveRecallType = RecallSettingType.UserFile;
            m_bandExceptionTypeArray.Size = 41;

            m_isInnerArray.Key = "IsInnerArray";
            m_isInnerArray.DefaultValue = false;
            m_isInnerArray.SaveRecallType = RecallSettingType.UserFile;
            m_isInnerArray.Size = 41;

            // Reference carrier center frequencies default to 0.0 and have Size 41, unlike the
            // 16-element carrier power arrays below.
            m_refCarrCenterFreqArray.Key = "RefCarrCenterFreq";
            m_refCarrCenterFreqArray.DefaultValue = 0.0;
            m_refCarrCenterFreqArray.SaveRecallType = RecallSettingType.UserFile;
            m_refCarrCenterFreqArray.Size = 41;

         
            // Carrier power uses the same 16 elements and "{0:F2}dBm" display as the swept
            // reference arrays, with each element's text seeded as "0.00".
            m_carrPowerArray.Key = "CarrPowerArray";
            m_carrPowerArray.DefaultValue = -999.0;
            m_carrPowerArray.SaveRecallType = RecallSettingType.UserFile;
            m_carrPowerArray.Size = 16; // Offset
            for (int count = 0; count < m_carrPowerArray.Size; count++)
            {
                m_carrPowerArray[count].FormatString = "{0:F2}dBm";
                m_carrPowerArray[count].FormattedValue = "0.00";
            }    

            // The three Mod carrier reference arrays (base, 100k RBW, 300k RBW) and the Trans one
            // all repeat this 16-element dBm setup.
            m_modCarrRefPowerArray.Key = "ModCarrRefPowerArray";
            m_modCarrRefPowerArray.DefaultValue = -999.0;
            m_modCarrRefPowerArray.SaveRecallType = RecallSettingType.UserFile;
            m_modCarrRefPowerArray.Size = 16; // Offset
            for (int count = 0; count < m_modCarrRefPowerArray.Size; count++)
            {
                m_modCarrRefPowerArray[count].FormatString = "{0:F2}dBm";
                m_modCarrRefPowerArray[count].FormattedValue = "0.00";
            }

            m_modCarrRefPowerFor100kRbwArray.Key = "ModCarrRefPowerFor100kRbwArray";
            m_modCarrRefPowerFor100kRbwArray.DefaultValue = -999.0;
            m_modCarrRefPowerFor100kRbwArray.SaveRecallType = RecallSettingType.UserFile;
            m_modCarrRefPowerFor100kRbwArray.Size = 16; // Offset
            for (int count = 0; count < m_modCarrRefPowerFor100kRbwArray.Size; count++)
            {
                m_modCarrRefPowerFor100kRbwArray[count].FormatString = "{0:F2}dBm";
                m_modCarrRefPowerFor100kRbwArray[count].FormattedValue = "0.00";
            }

            m_modCarrRefPowerFor300kRbwArray.Key = "ModCarrRefPowerFor300kRbwArray";
            m_modCarrRefPowerFor300kRbwArray.DefaultValue = -999.0;
            m_modCarrRefPowerFor300kRbwArray.SaveRecallType = RecallSettingType.UserFile;
            m_modCarrRefPowerFor300kRbwArray.Size = 16; // Offset
            for (int count = 0; count < m_modCarrRefPowerFor300kRbwArray.Size; count++)
            {
                m_modCarrRefPowerFor300kRbwArray[count].FormatString = "{0:F2}dBm";
                m_modCarrRefPowerFor300kRbwArray[count].FormattedValue = "0.00";
            }

            m_transCarrRefPowerArray.Key = "TransCarrRefPowerArray";
            m_transCarrRefPowerArray.DefaultValue = -999.0;
            m_transCarrRefPowerArray.SaveRecallType = RecallSettingType.UserFile;
            m_transCarrRefPowerArray.Size = 16; // Offset
            for (int count = 0; count < m_transCarrRefPowerArray.Size; count++)
            {
                m_transCarrRefPowerArray[count].FormatString = "{0:F2}dBm";
                m_transCarrRefPowerArray[count].FormattedValue = "0.00";
            }

            // The Mod and Trans maxima are scalars with the -999.0 default and no format string.
            m_modCarrRefPowerMax.Key = "ModCarrRefPowerMax";
            m_modCarrRefPowerMax.DefaultValue = -999.0;
            m_modCarrRefPowerMax.SaveRecallType = RecallSettingType.UserFile;

            m_transCarrRefPowerMax.Key = "TransCarrRefPowerMax";
            m_transCarrRefPowerMax.DefaultValue = -999.0;
            m_transCarrRefPowerMax.SaveRecallType = RecallSettingType.UserFile;


            // The reference carrier index defaults to 1, not 0, and Value is set to match; the
            // Trans index below does the same.
            m_actualRefCarrier.Key = "ActualRefCarrier";
            m_actualRefCarrier.DefaultValue = 1;
            m_actualRefCarrier.Value = m_actualRefCarrier.DefaultValue;
            m_actualRefCarrier.SaveRecallType = RecallSettingType.UserFile;

            m_actualRefCarrFrequency.Key = "ActualRefCarrFrequency";
            // This block and the validity, Trans index and Trans frequency blocks below all copy
            // their defaults into Value, so they hold defined values straight after construction.
            m_actualRefCarrFrequency.DefaultValue = 935.2e6;
            m_actualRefCarrFrequency.Value = m_actualRefCarrFrequency.DefaultValue;
            m_actualRefCarrFrequency.SaveRecallType = RecallSettingType.UserFile;

            // Both validity flags start false, so the carrier index and frequency next to them are
            // flagged as not valid until other code sets the flag.
            m_isActualRefCarrierValid.Key = "IsActualRefCarrierValid";
            m_isActualRefCarrierValid.DefaultValue = false;
            m_isActualRefCarrierValid.Value = m_isActualRefCarrierValid.DefaultValue;
            m_isActualRefCarrierValid.SaveRecallType = RecallSettingType.UserFile;

            m_isActualTransRefCarrierValid.Key = "IsActualTransRefCarrierValid";
            m_isActualTransRefCarrierValid.DefaultValue = false;
            m_isActualTransRefCarrierValid.Value = m_isActualTransRefCarrierValid.DefaultValue;
            m_isActualTransRefCarrierValid.SaveRecallType = RecallSettingType.UserFile;

            // The Trans reference carrier index mirrors the Mod one: default 1, Value set,
            // UserFile recall.
            m_actualTransRefCarrier.Key = "ActualTransRefCarrier";
            m_actualTransRefCarrier.DefaultValue = 1;
            m_actualTransRefCarrier.Value = m_actualTransRefCarrier.DefaultValue;
            m_actualTransRefCarrier.SaveRecallType = RecallSettingType.UserFile;

            m_actualTransRefCarrFrequency.Key = "ActualTransRefCarrFrequency";
            m_actualTransRefCarrFrequency.DefaultValue = 935.2e6;
            m_actualTransRefCarrFrequency.Value = m_actualRefCarrFrequency.DefaultValue;
            m_actualTransRefCarrFrequency.SaveRecallType = RecallSettingType.UserFile;


            m_modCarrRbwForSingleOffset.Key = "ModCarrRbwForSingleOffset";
            // 30000.0 Hz is 30 kHz, the single-offset RBW default for the Mod carrier.
            m_modCarrRbwForSingleOffset.DefaultValue = 30000.0;
            m_modCarrRbwForSingleOffset.Value = m_modCarrRbwForSingleOffset.DefaultValue;
            m_modCarrRbwForSingleOffset.SaveRecallType = RecallSettingType.UserFile;

            m_transCarrRbwForSingleOffset.Key = "TransCarrRbwForSingleOffset";
            // 300000.0 Hz is 300 kHz, ten times the Mod value, used for the Trans carrier.
            m_transCarrRbwForSingleOffset.DefaultValue = 300000.0;
            m_transCarrRbwForSingleOffset.Value = m_transCarrRbwForSingleOffset.DefaultValue;
            m_transCarrRbwForSingleOffset.SaveRecallType = RecallSettingType.UserFile;


            // Total power is the only scalar given a FormatString here; with "{0:F2}dBm" its
            // -999.0 default would show as "-999.00dBm".
            m_totalPower.Key = "Total Power";
            m_totalPower.DefaultValue = -999.0;
            m_totalPower.Value = m_totalPower.DefaultValue;
            m_totalPower.SaveRecallType = RecallSettingType.UserFile;
            m_totalPower.FormatString = "{0:F2}dBm";

            m_actualMCBtsClass.Key = "ActualMCBtsClass";
            // The class defaults to GsmMultiCarrierBtsClass.Bts0, with Value set to match, and is
            // saved with the user file like the other parameters.
            m_actualMCBtsClass.DefaultValue = GsmMultiCarrierBtsClass.Bts0;
            m_actualMCBtsClass.Value = m_actualMCBtsClass.DefaultValue;         
            m_actualMCBtsClass.SaveRecallType = RecallSettingType.UserFile;
        }

        #region ParameterArrayType

        /// <summary>
        /// Typed as the concrete generic list array, while every other field is held through an
        /// interface.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        #endregion

        #region AmplitudeParameterType

        /// <summary>
        /// The fields are declared as parameter interfaces and filled with concrete types in
        /// CreateDataObjects, so code here sees only the interface members such as Key,
        /// DefaultValue and Size.
        /// </summary>
        private IAmplitudeParameter m_transmitPowerResult;
        private IAmplitudeParameter m_txPowerForPcl;
        private IBooleanParameterArray m_passFailStatusMod;
        private IBooleanParameterArray m_passFailStatusTrans;
        private IBooleanParameter m_passFailTotal;

        /// <summary>
        /// Mod fields in the same order as their creation: lower results, upper results, then
        /// limits.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelResults;
        private IAmplitudeParameterArray m_multiOffsetModLowerAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerDeltaResults;
        private IBooleanParameterArray m_multiOffsetModLowerIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetModLowerIsRelAppliedResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperRelResults;
        private IAmplitudeParameterArray m_multiOffsetModUpperAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperDeltaResults;
        private IBooleanParameterArray m_multiOffsetModUpperIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetModUpperIsRelAppliedResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetModRelLimits;
        private IAmplitudeParameterArray m_multiOffsetModAbsLimits;
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelLimits;
        private IAmplitudeParameterArray m_multiOffsetModLowerAbsLimits;

        /// <summary>
        /// Trans fields match the Mod layout apart from the two lower-side limit arrays.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerRelResults;
        private IAmplitudeParameterArray m_multiOffsetTransLowerAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerDeltaResults;
        private IBooleanParameterArray m_multiOffsetTransLowerIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetTransLowerIsRelAppliedResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperRelResults;
        private IAmplitudeParameterArray m_multiOffsetTransUpperAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperDeltaResults;
        private IBooleanParameterArray m_multiOffsetTransUpperIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetTransUpperIsRelAppliedResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransRelLimits;
        private IAmplitudeParameterArray m_multiOffsetTransAbsLimits;

        /// <summary>
        /// Single-offset, swept and worst-case fields; each is replaced by a new object in
        /// CreateDataObjects, so no initializer is needed here.
        /// </summary>
        private IDoubleParameterArray m_singleOffsetResults;
        private ITimeParameter m_actualSweepTime;
        private ITimeParameterArray m_modulationSection;
        private IAmplitudeParameter m_singleOffsetReferencePower;
        private IBooleanParameter m_singleOffsetIsException;
        private IIntParameter m_singleOffsetExceptionMode;
        private IAmplitudeParameter m_sweptReferencePower;
        private IAmplitudeParameterArray m_sweptReferencePowerArray;
        private IAmplitudeParameterArray m_sweptReferencePowerFor100kRbwArray;
        private IAmplitudeParameterArray m_sweptReferencePowerFor300kRbwArray;
        private IAmplitudeParameter m_sweptPeakPower;
        private IFrequencyParameter m_worstFrequency;
        private IFrequencyParameter m_worstOffsetFrequency;
        private IAmplitudeParameter m_worstPower;
        private IRelativeAmplitudeParameter m_worstPowerRelativeToLimit;
        private IRelativeAmplitudeParameter m_worstPowerRelativeToReference;
        private IFrequencyParameter m_carrRbwForWorst;
        private IAmplitudeParameter m_carrPwrForWorst;
        /// <summary>
        /// Each count parameter is separate from its start, stop and mode arrays.
        /// </summary>
        private IIntParameter m_numOfLowerExceptionPoints;
        private IIntParameter m_numOfUpperExceptionPoints;
        private IIntParameterArray m_exceptionLowerStartPoint;
        private IIntParameterArray m_exceptionLowerStopPoint;
        private IIntParameterArray m_exceptionLowerPointModeList;
        private IIntParameterArray m_exceptionUpperStartPoint;
        private IIntParameterArray m_exceptionUpperStopPoint;
        private IIntParameterArray m_exceptionUpperPointModeList;
        private IIntParameter m_numOfExceptionPointsForAdaptive;
        private IIntParameter m_numOfIm3RdOrderPointsForAdaptive;
        /// <summary>
        /// Adaptive-mode fields, all sized 41 in InitializeDataObjects.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_deltaBeforeArray;
        private IRelativeAmplitudeParameterArray m_deltaAfterArray;
        private IBooleanParameterArray m_limitTestResultsForAdaptive;
        private IFrequencyParameterArray m_bandAbsCenterFreqArray;
        private IFrequencyParameterArray m_bandOfstCenterFreqArray;
        private IIntParameterArray m_bandExceptionTypeArray;
        private IBooleanParameterArray m_isInnerArray;

        private IFrequencyParameterArray m_refCarrCenterFreqArray;
        private IAmplitudeParameterArray m_carrPowerArray;
    

        /// <summary>
        /// Carrier reference fields; the arrays hold 16 elements each, and the index, validity and
        /// frequency fields come in Mod and Trans pairs.
        /// </summary>
        private IAmplitudeParameterArray m_modCarrRefPowerArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor100kRbwArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor300kRbwArray;
        private IAmplitudeParameterArray m_transCarrRefPowerArray;
        private IAmplitudeParameter m_modCarrRefPowerMax;
        private IAmplitudeParameter m_transCarrRefPowerMax;
        private IIntParameter m_actualRefCarrier;
        private IIntParameter m_actualTransRefCarrier;
        private IBooleanParameter m_isActualRefCarrierValid;
        private IBooleanParameter m_isActualTransRefCarrierValid;
        private IFrequencyParameter m_actualRefCarrFrequency;
        private IFrequencyParameter m_actualTransRefCarrFrequency;
        private IFrequencyParameter m_modCarrRbwForSingleOffset;
        private IFrequencyParameter m_transCarrRbwForSingleOffset;

        private IAmplitudeParameter m_totalPower;
        /// <summary>
        /// Held through the non-generic interface even though a generic EnumParameter is stored in
        /// it.
        /// </summary>
        private IEnumParameter m_actualMCBtsClass;

        #endregion
    }
}
