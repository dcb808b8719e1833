/*
 * Registers the list-sequencer SCPI commands and queries of the flexible capture measurement into
 * one ScpiTree. Each public Add method builds data elements that hold the parsed values, wraps
 * them in SCPI parameters, binds the caller's command and query delegates through CommandUIAction
 * and QueryUIAction, and attaches the result at a header path. Two numeric-suffix elements, one
 * for the acquisition index and one for the analysis step index, are shared by all methods and are
 * attached to the ACQuire and ASTep nodes, so the indices in headers such as ACQuire2:ASTep3 are
 * carried by those two objects. CreateDataElement turns a DataElementType plus boxed default and
 * limits into a matching element and parameter. The Individual methods find their parent with
 * FindNode, so AddAcquisitionSetupCommand and AddAnalysisStepSetupCommand must run before them.
 */
using System;
using System.Collections;
using Keysight.SA.Data.CdfExtensions;
using Keysight.Ccl.Api.ApplicationFramework;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.SA.Data.ListParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Holds the tree and the platform database for the lifetime of the builder; every Add method
    /// writes into the same m_ScpiTree, so registration order decides which nodes exist when
    /// FindNode is used.
    /// </summary>
    class FlexCapScpiBuilder : FeatureScpiBuilder
    {
        /// <summary>
        /// The data dictionary is used only to fetch the PlatformDatabase entry; the base class
        /// receives null in its place, so base members cannot reach the dictionary.
        /// </summary>
        public FlexCapScpiBuilder(ScpiTree tree, IDataDictionary dd)
            : base(tree, null)
        {
            // The "as" cast yields null instead of throwing when the entry is missing or is not a
            // Hashtable; the assert below only reports that case, so construction still completes
            // with a null database.
            m_PlatformDatabase = dd["PlatformDatabase"] as Hashtable;
            // A failed check does not stop execution; AddAcquisitionSetupCommand and
            // AddWcdmaILPCSetupCommand index m_PlatformDatabase, so they need the entry to be
            // present.
            AssertUtil.DebugAssert("SequenceAnalyzer",
                m_PlatformDatabase != null,
                "Couldn't get Platform Database");
            
            // Kept separately from whatever the base class stores, because the base received the
            // tree but every node lookup here goes through this field.
            m_ScpiTree = tree;
        }

        /// <summary>
        /// Read for the boxed "FreqMin" and "FreqMax" values; they are cast straight to double, so
        /// they must be stored as boxed doubles or the cast throws InvalidCastException.
        /// </summary>
        private Hashtable m_PlatformDatabase;
        ScpiTree m_ScpiTree;


        /// <summary>
        /// One shared suffix element for the acquisition index, bounded by MAX_NUM_OF_ACQUISITIONS;
        /// the same instance is attached to every ACQuire node and placed first in each action's
        /// settings array, so all acquisition commands share the suffix value this object holds.
        /// </summary>
        private SANumericSuffixDataElement m_AcquisitionNumericSuffix = new SANumericSuffixDataElement(false, FlexCapConstants.MAX_NUM_OF_ACQUISITIONS, false);
        /// <summary>
        /// Shared suffix element for the analysis step index, bounded by MAX_NUM_OF_ANALYSIS_STEPS;
        /// attached to ASTep nodes and listed right after the acquisition suffix in step-level
        /// settings arrays.
        /// </summary>
        private SANumericSuffixDataElement m_AnalysisStepNumericSuffix = new SANumericSuffixDataElement(false, FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS, false);

        /// <summary>
        /// Adds FETCh:LSEQuencer:ASYNc:ACQuire&lt;n&gt;? returning a block of doubles for one
        /// acquisition; the only input is the acquisition suffix, and the output goes through the
        /// shared list query parameter.
        /// </summary>
        public void AddAsynchFetchAcquisitionResultsQuery(System.Delegate qryDelegate)
        {
            // The query takes no parameters, so the acquisition suffix is its only setting.
            DataElement[] suffixsAndParam = { m_AcquisitionNumericSuffix };

            // These writes change ScpiListQuery.ListQueryParameter, which is reached through the
            // type and so is shared by every query built from it; the three fetch methods set
            // identical values each time so their formats stay consistent.
            ScpiListQuery.ListQueryParameter.OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader;
            // Each list entry is formatted through a DoubleDataElement, so the block carries
            // doubles; the 0.0 default only seeds the element.
            ScpiListQuery.ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            // False selects big-endian byte order for the binary block.
            ScpiListQuery.ListQueryParameter.DoLittleEndian = false;

            // A null parameter array means the query accepts no arguments after the header; the
            // result is taken from the shared list parameter's data element.
            ScpiQuery query = new ScpiQuery(null,
                                    new QueryUIAction(
                                    qryDelegate,
                                    ScpiListQuery.ListQueryParameter.DataElement,
                                    suffixsAndParam),
                                    ScpiListQuery.ListQueryParameter);
            
            // The query is not put on ASYNc itself; it goes on an ACQuire child created below it.
            var newNode = ScpiUtil.FindOrCreateChildNode(m_ScpiTree, "FETCh:LSEQuencer:ASYNc");
            var acquisitionNode = ScpiUtil.CreateOrUpdateNode(newNode, "ACQuire", null, query);
            // Attaching the suffix after creation ties the <n> in ACQuire<n> to
            // m_AcquisitionNumericSuffix.
            acquisitionNode.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds the per-step fetch FETCh:LSEQuencer:ASYNc:ACQuire&lt;n&gt;:ASTep&lt;m&gt;,
        /// optionally with a further mnemonic below ASTep; both indices arrive through the shared
        /// suffix elements.
        /// </summary>
        public void AddAsynchFetchAcqAndStepResultsQuery(System.Delegate qryDelegate, string mnemonic = null)
        {
            // Acquisition index first, then step index; the query has no other inputs.
            DataElement[] suffixsAndParam = { m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix };

            ScpiListQuery.ListQueryParameter.OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader;
            ScpiListQuery.ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            ScpiListQuery.ListQueryParameter.DoLittleEndian = false;

            ScpiQuery query = new ScpiQuery(null,
                                    new QueryUIAction(
                                    qryDelegate,
                                    ScpiListQuery.ListQueryParameter.DataElement,
                                    suffixsAndParam),
                                    ScpiListQuery.ListQueryParameter);
            
            var newNode = ScpiUtil.FindOrCreateChildNode(m_ScpiTree, "FETCh:LSEQuencer:ASYNc");
            // ACQuire:ASTep is resolved as a two-level path below ASYNc, so the returned node is
            // ASTep and its Parent is ACQuire; the next two lines rely on that shape.
            var astepNode = ScpiUtil.FindOrCreateChildNode(newNode, "ACQuire:ASTep");
            astepNode.NumericSuffix = m_AnalysisStepNumericSuffix;
            astepNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            // With a mnemonic, for example "IQ", the query sits at ...:ASTep<m>:IQ; without one it
            // is put on the ASTep node itself.
            if (mnemonic != null)
            {
                ScpiUtil.CreateOrUpdateNode(astepNode, mnemonic, null, query);
            }
            else
            {
                // Passing the combined path again from ASYNc updates the ASTep node found above
                // rather than creating a child, assuming CreateOrUpdateNode resolves an existing
                // path to the same node.
                ScpiUtil.CreateOrUpdateNode(newNode, "ACQuire:ASTep", null, query);
            }
        }

        /// <summary>
        /// Like the per-step fetch, but the query also takes a measurement enum and an optional
        /// result name, so the caller can choose one result out of a step.
        /// </summary>
        public void AddAsynchFetchAcqAndStepSpecifiedResultsQuery(System.Delegate qryDelegate, string mnemonic = null)
        {
            // The enum element's type, ListSequencerMeasBitMap, sets which names the first query
            // argument accepts; SpecifiedMeas is only the starting value.
            EnumDataElement measElement = new EnumDataElement((BriroDor.Types.ListSequencerMeasBitMap)ListSequencerMeasBitMap.SpecifiedMeas);
            // When the optional second argument is left out, this element keeps the default from
            // FlexCapConstants.
            StringDataElement specifiedResult = new StringDataElement(FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_DEFAULT);
            ScpiParameter measParam = new EnumParameter(measElement);
            // Only the result name is optional; the measurement enum must always be supplied.
            ScpiParameter resultParam = new StringParameter(specifiedResult){IsOptional = true};

            // Settings order is suffixes first, then the two query arguments in the same order as
            // the parameter array below.
            DataElement[] suffixsAndParam = { m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix, measElement, specifiedResult };

            ScpiListQuery.ListQueryParameter.OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader;
            ScpiListQuery.ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            ScpiListQuery.ListQueryParameter.DoLittleEndian = false;

            ScpiQuery query = new ScpiQuery(new ScpiParameter[] { measParam, resultParam },
                                    new QueryUIAction(
                                    qryDelegate,
                                    ScpiListQuery.ListQueryParameter.DataElement,
                                    suffixsAndParam),
                                    ScpiListQuery.ListQueryParameter);

            // Find the node of FETCh:LSEQuencer:ASYNc header
            var newNode = ScpiUtil.FindOrCreateChildNode(m_ScpiTree, "FETCh:LSEQuencer:ASYNc");
            // Same tree shaping as AddAsynchFetchAcqAndStepResultsQuery: ASTep gets the step
            // suffix and its parent ACQuire the acquisition suffix, and both methods share these
            // nodes.
            var astepNode = ScpiUtil.FindOrCreateChildNode(newNode, "ACQuire:ASTep");
            astepNode.NumericSuffix = m_AnalysisStepNumericSuffix;
            astepNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            if (mnemonic != null)
            {
                ScpiUtil.CreateOrUpdateNode(astepNode, mnemonic, null, query);
            }
            else
            {
                ScpiUtil.CreateOrUpdateNode(newNode, "ACQuire:ASTep", null, query);
            }

        }

        /// <summary>
        /// Adds FETCh:LSEQuencer:ASYNc:ACQuire&lt;n&gt;:STATe?, a boolean query for one
        /// acquisition.
        /// </summary>
        public void AddAsynchFetchAcquisitionResultsAvailableQuery(System.Delegate qryDelegate)
        {
            // Starts false; the delegate is expected to write the answer into this element, which
            // is also the value the query returns.
            DataElement resultsAvailable = new BooleanDataElement(false);
            DataElement[] suffixsAndParam = { m_AcquisitionNumericSuffix, resultsAvailable };

            // A null output element means the reply comes from the data elements given to
            // AddSimpleCommandQueryNode, not from a list parameter.
            var q = new QueryUIAction(
                        qryDelegate,                       
                        null, suffixsAndParam);
          
            // The returned node is STATe, so its Parent is ACQuire, which is where the acquisition
            // suffix must sit.
            var newNode = AddSimpleCommandQueryNode("FETCh:LSEQuencer:ASYNc:ACQuire:STATe", null, q, new DataElement[] { resultsAvailable });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Selects the element class and the SCPI parameter type that CreateDataElement builds; it
        /// is the only choice the generic setup methods leave to the caller.
        /// </summary>
        internal enum DataElementType
        {
            ENUM,
            FREQUENCY,
            INTEGER,
            DBM,
            TIME,
            BOOLEAN
        }

        /// <summary>
        /// Sets both out values together so the parameter always wraps the element just made. Each
        /// numeric case unboxes defaultValue, minValue and maxValue to one exact type: FREQUENCY,
        /// DBM and TIME need boxed doubles and INTEGER needs boxed ints, so passing 5 instead of
        /// 5.0 for a double type, or leaving a limit null, throws when unboxing. ENUM and BOOLEAN
        /// read only defaultValue. The mnemonic argument is not read.
        /// </summary>
        private void CreateDataElement(ref DataElement dataElement , ref ScpiParameter scpiParameter, DataElementType dataElmentType , object defaultValue, string mnemonic, FixedAccuracy accuracy = null, object minValue = null, object maxValue = null)
        {
            switch (dataElmentType)
            {
                // The enum type of defaultValue fixes which names the parameter accepts; any
                // System.Enum value works.
                case DataElementType.ENUM:
                    dataElement = new EnumDataElement((System.Enum)defaultValue );
                    scpiParameter = new EnumParameter((EnumDataElement)dataElement);
                    break;
                case DataElementType.FREQUENCY:
                    // The double is converted to NumericConstraint for the limits; for example min
                    // 0.0 and max 3.6e9 bound the element from 0 Hz to 3.6 GHz.
                    dataElement = new FrequencyDataElement((double)defaultValue, accuracy, false, (NumericConstraint)(double)minValue, (NumericConstraint)(double)maxValue);
                    scpiParameter = new DecimalNumericParameter((FrequencyDataElement)dataElement);
                    break;
                case DataElementType.INTEGER:
                    // Same shape as the double cases, but the default and limits must be boxed
                    // Int32 and the parameter is the generic int form.
                    dataElement = new IntDataElement((int)defaultValue, accuracy, (NumericConstraint)(int)minValue, (NumericConstraint)(int)maxValue);
                    scpiParameter = new DecimalNumericParameter<int>((IntDataElement)dataElement);
                    break;
                case DataElementType.DBM:
                    dataElement = new DbmDataElement((double)defaultValue, accuracy, (NumericConstraint)(double)minValue, (NumericConstraint)(double)maxValue);
                    scpiParameter = new DecimalNumericParameter((DbmDataElement)dataElement);
                    break;
                case DataElementType.TIME:
                    dataElement = new TimeDataElement((double)defaultValue, accuracy, false, (NumericConstraint)(double)minValue, (NumericConstraint)(double)maxValue);
                    scpiParameter = new DecimalNumericParameter((TimeDataElement)dataElement);
                    break;
                case DataElementType.BOOLEAN:
                    dataElement = new BooleanDataElement((bool)defaultValue);
                    scpiParameter = new BoolParameter((BooleanDataElement)dataElement);
                    break;
                // An unrecognised value only fires a debug assert; dataElement and scpiParameter
                // keep the values they came in with, which are null from every caller here.
                default:
                    AssertUtil.DebugAssert("unknown data element type", false);
                    break;

            }
        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:LIST:SETup:&lt;mnemonic&gt; as a list command and query with no
        /// acquisition suffix, so one list call sets a value for many entries at once.
        /// </summary>
        public void AddAcquisitionSetupListCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate, DataElementType dataElmentType , object defaultValue, string mnemonic, FixedAccuracy accuracy = null, object minValue = null, object maxValue = null)
        {
            // Start as null and are filled by CreateDataElement; with an unknown type they stay
            // null and the list parameter below gets no element format.
            DataElement element = null;
            ScpiParameter param = null;
            

            // The single-value element is used only to parse and format list entries; the command
            // and query operate on listData.
            CreateDataElement(ref element, ref param, dataElmentType, defaultValue, mnemonic, accuracy, minValue, maxValue);

            // The empty starting array takes the runtime type of defaultValue; for example a boxed
            // 1.0 gives double[0] and a ListSequencerRadioStandard default gives an empty array of
            // that enum, so entries are stored with the same type as the default.
            var listData = new ListDataElement(new ListValue(Array.CreateInstance(defaultValue.GetType(), 0)));
            // Accepts both an ASCII comma list and a binary block on input, while replies are
            // always big-endian IEEE blocks with a double header, formatted through the same
            // element param.
            var listParam = new ListParameter(listData)
            {
                EnableAsciiListInput = true,
                InputParameter = param,
                OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader,
                OutputParameter = param,
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true
            };

            // The list element is the command's only setting, so the delegate sees the whole
            // parsed list.
            var cmdAction = new CommandUIAction(
                                cmdDelegate,
                                null,
                                listData);

            ScpiCommand cmd = new ScpiCommand(
                            new ScpiParameter[] {
                            listParam},
                            cmdAction);
            
            // The query reads listData back as its output and needs no settings.
            var queryAction = new QueryUIAction(
                                qryDelegate,
                                listData,
                                null);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            listParam);

            // The LIST:SETup node is shared with AddAnalysisStepBatchSetupListCommand, so a
            // mnemonic used by both methods names one node.
            var newNode = ScpiUtil.FindOrCreateChildNode(m_ScpiTree, "[:SENSe]:LSEQuencer:LIST:SETup");   
            ScpiUtil.CreateOrUpdateNode(newNode, mnemonic, cmd, query);
        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:ACQuire&lt;n&gt;:SETup, the full per-acquisition setup taking
        /// 18 arguments, the last five optional, with a query returning the same values.
        /// </summary>
        public void AddAcquisitionSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            EnumDataElement radioStandard = new EnumDataElement(ListSequencerRadioStandard.None);
            EnumDataElement radioBand = new EnumDataElement(ListSequencerRadioBand.None);
            EnumDataElement radioDevice = new EnumDataElement(RadioDevice.Auto);
            // The lower frequency limit is Math.Min(0, FreqMin), so it never lies above 0 Hz: a
            // FreqMin of 10 gives 0, a FreqMin of -5 gives -5; the upper limit is FreqMax
            // unchanged. Both entries must be boxed doubles.
            FrequencyDataElement frequency = new FrequencyDataElement(1e9f, AccuracyFactory.Fixed(10), false, Math.Min(0d, (double)m_PlatformDatabase["FreqMin"]), (double)m_PlatformDatabase["FreqMax"]);
            IntDataElement option = new IntDataElement(1);
            DbmDataElement refLevel = new DbmDataElement(0, AccuracyFactory.Fixed(5), -100, 100);
            EnumDataElement instrumentGain = new EnumDataElement(ListSequencerInstrumentGain.AutoLow);
            // Accepts 0 to 4000 seconds.
            TimeDataElement timeout = new TimeDataElement(0, AccuracyFactory.Fixed(9), false, 0, 4000);
            // Trigger delay is limited to 0 through 1 second.
            TimeDataElement triggerDelay = new TimeDataElement(0, AccuracyFactory.Fixed(9), false, 0, 1);
            EnumDataElement triggerInput = new EnumDataElement(ListSequencerTriggerInput.ExternalFront);
            DbmDataElement triggerLevel = new DbmDataElement(-20, AccuracyFactory.Fixed(5), -100, 100);
            // Although held as a time element, its range is -0.15 to 0.5.
            TimeDataElement triggerSlope = new TimeDataElement(0, AccuracyFactory.Fixed(9), false, -0.15d, 0.5d);
            EnumDataElement triggerOutput = new EnumDataElement(ListSequencerTriggerOutput.None);
            // Range -24 to 0 with a -20 default and zero-digit accuracy.
            DbmDataElement outputLoss = new DbmDataElement(-20d, AccuracyFactory.Fixed(0), -24d, 0d);
            EnumDataElement multiportInputPort = new EnumDataElement(MultiportAdapterInputPort.RFInput);
            BooleanDataElement overrideCoop = new BooleanDataElement(false);
            EnumDataElement coopType = new EnumDataElement(ListSequencerCooperationType.None);
            EnumDataElement instrumentInput = new EnumDataElement(RfInputPort.SeriesInternal);

            // After the acquisition suffix, the 18 values appear in the same order as the SCPI
            // parameters below; inserting a parameter means inserting its element at the matching
            // place here.
            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix, 
                radioStandard,
                radioBand,
                radioDevice,
                frequency,
                option,
                refLevel,
                instrumentGain,
                timeout,
                triggerDelay,
                triggerInput,
                triggerLevel,
                triggerSlope,
                triggerOutput,
                outputLoss,
                multiportInputPort,
                overrideCoop,
                coopType,
                instrumentInput
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            // The same elements back both the parameters and the settings, so values parsed from
            // the command are the ones the delegates see, and the query reports the current
            // element values in argument order.
            var newNode = AddSimpleCommandQueryNode(
                "[:SENSe]:LSEQuencer:ACQuire:SETup",
                cmdAction,
                queryAction,
                new ScpiParameter[18]
                {
                     new EnumParameter(radioStandard),
                     new EnumParameter(radioBand),
                     new EnumParameter(radioDevice),
                     new DecimalNumericParameter(frequency),
                     new DecimalNumericParameter<int>(option),
                     new DecimalNumericParameter(refLevel),
                     new EnumParameter(instrumentGain),
                     new DecimalNumericParameter(timeout),
                     new DecimalNumericParameter(triggerDelay),
                     new EnumParameter(triggerInput),
                     new DecimalNumericParameter(triggerLevel),
                     new DecimalNumericParameter(triggerSlope),
                     new EnumParameter(triggerOutput),
                     new DecimalNumericParameter(outputLoss){IsOptional = true},
                     new EnumParameter(multiportInputPort){IsOptional = true},
                     new BoolParameter(overrideCoop){IsOptional = true},
                     new EnumParameter(coopType){IsOptional = true},
                     new EnumParameter(instrumentInput){IsOptional = true}
                });
            // The returned node is SETup; its parent ACQuire receives the acquisition suffix.
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds one field of the acquisition setup as its own node,
        /// [:SENSe]:LSEQuencer:ACQuire&lt;n&gt;:SETup:&lt;mnemonic&gt;, with the element built from
        /// the given type, default and limits.
        /// </summary>
        public void AddAcquisitionSetupIndividualCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate, DataElementType dataElmentType, object defaultValue, string mnemonic, FixedAccuracy accuracy = null, object minValue = null, object maxValue = null)
        {
            DataElement element = null;
            ScpiParameter param = null;
            

            CreateDataElement(ref element, ref param,dataElmentType, defaultValue, mnemonic, accuracy, minValue, maxValue);

            // Suffix first, then the single value, matching the order the full setup command uses.
            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                element
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            param},
                            cmdAction);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            param);

            // FindNode does not create the path, so AddAcquisitionSetupCommand must have run
            // first; otherwise parentNode is null and the next line throws NullReferenceException.
            var parentNode = m_ScpiTree.FindNode("[:SENSe]:LSEQuencer:ACQuire:SETup");
            // Re-attaching the same suffix object to ACQuire leaves it as it was after
            // AddAcquisitionSetupCommand.
            parentNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            ScpiUtil.CreateOrUpdateNode(parentNode, mnemonic, cmd, query);
        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:ACQuire:NUMBer:ASTeps taking one integer, default 1, with no
        /// range set on the element.
        /// </summary>
        public void AddNumberAnalysisStepsCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            DataElement numOfStep = new IntDataElement(1);
            

            // The acquisition suffix is in the settings, but this method does not attach it to any
            // node.
            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                numOfStep,
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode("[:SENSe]:LSEQuencer:ACQuire:NUMBer:ASTeps", cmdAction, queryAction, new DataElement[] { numOfStep });

        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:ACQuire&lt;n&gt;:LIST:SETup:&lt;mnemonic&gt;, a list setting
        /// for all analysis steps of one acquisition, built the same way as
        /// AddAcquisitionSetupListCommand.
        /// </summary>
        public void AddAnalysisStepSetupListCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate, DataElementType dataElmentType, object defaultValue, string mnemonic, FixedAccuracy accuracy = null, object minValue = null, object maxValue = null)
        {
         
            DataElement element = null;
            ScpiParameter param = null;
            

            CreateDataElement(ref element, ref param,dataElmentType, defaultValue, mnemonic, accuracy, minValue, maxValue);

            // The empty array takes the runtime type of defaultValue, so entries are stored with
            // the default's type.
            ListDataElement listData = new ListDataElement(new ListValue(Array.CreateInstance(defaultValue.GetType(), 0)));
            var scpiParam = new ListParameter(listData);
            scpiParam.EnableAsciiListInput = true;
            scpiParam.InputParameter = param;
            scpiParam.OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader;
            scpiParam.OutputParameter = param;
            scpiParam.DoLittleEndian = false;
            scpiParam.UseSadSingleDoublePatch = true;
            ListParameter listParam = scpiParam;

            // The command sees the acquisition index and the list, in that order.
            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix, 
                listData
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            listParam},
                            cmdAction);

            // The query gets only the acquisition suffix as a setting, so the delegate knows which
            // acquisition's list to report.
            var queryAction = new QueryUIAction(
                qryDelegate,
                listData,
                new IScpiSetting[]{m_AcquisitionNumericSuffix});

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            listParam);

            var parentNode = ScpiUtil.FindOrCreateChildNode(m_ScpiTree, "[:SENSe]:LSEQuencer:ACQuire:LIST:SETup");
            // The returned node is SETup; Parent is LIST and Parent.Parent is ACQuire, which
            // receives the acquisition suffix.
            parentNode.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            ScpiUtil.CreateOrUpdateNode(parentNode, mnemonic, cmd, query);
        }
        
        /// <summary>
        /// Adds a list setting under [:SENSe]:LSEQuencer:LIST:SETup without any index, so one list
        /// covers entries across acquisitions and steps.
        /// </summary>
        public void AddAnalysisStepBatchSetupListCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate, DataElementType dataElmentType, object defaultValue, string mnemonic, FixedAccuracy accuracy = null, object minValue = null, object maxValue = null)
        {

            DataElement element = null;
            ScpiParameter param = null;

            CreateDataElement(ref element, ref param, dataElmentType, defaultValue, mnemonic, accuracy, minValue, maxValue);

            ListDataElement listData = new ListDataElement(new ListValue(Array.CreateInstance(defaultValue.GetType(), 0)));
            var scpiParam = new ListParameter(listData);
            scpiParam.EnableAsciiListInput = true;
            scpiParam.InputParameter = param;
            scpiParam.OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader;
            scpiParam.OutputParameter = param;
            scpiParam.DoLittleEndian = false;
            scpiParam.UseSadSingleDoublePatch = true;
            ListParameter listParam = scpiParam;

            // No suffix is involved: the list is the only setting of the command.
            DataElement[] suffixsAndParam =
            {
                listData
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            listParam},
                            cmdAction);

            // An empty settings array instead of null; the query still needs no inputs.
            var queryAction = new QueryUIAction(
                qryDelegate,
                listData,
                new IScpiSetting[]{});

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            listParam);

            var parentNode = ScpiUtil.FindOrCreateChildNode(m_ScpiTree, "[:SENSe]:LSEQuencer:LIST:SETup");
            ScpiUtil.CreateOrUpdateNode(parentNode, mnemonic, cmd, query);
        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:ACQuire&lt;n&gt;:ASTep&lt;m&gt;:SETup with four values for one
        /// analysis step.
        /// </summary>
        public void AddAnalysisStepSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            // The first two values are time elements limited to 0 through 4000.
            DataElement measDescription = new TimeDataElement(0, AccuracyFactory.Fixed(9), false, 0, 4000);
            DataElement measDuration = new TimeDataElement(0, AccuracyFactory.Fixed(9), false, 0, 4000);
            DataElement option = new IntDataElement(0);
            DataElement measRefLevel = new DbmDataElement(0, AccuracyFactory.Fixed(5), -100, 100);

            // Both suffixes come first, acquisition before step, then the four values in argument
            // order.
            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                m_AnalysisStepNumericSuffix,
                measDescription,
                measDuration,
                option,
                measRefLevel
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(
                "[:SENSe]:LSEQuencer:ACQuire:ASTep:SETup",
                cmdAction,
                queryAction,
                new DataElement[] { measDescription, measDuration, option, measRefLevel});
          
            // SETup's parent is ASTep and its grandparent is ACQuire; each gets its own suffix so
            // both indices are carried by the shared elements.
            newNode.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            newNode.Parent.NumericSuffix = m_AnalysisStepNumericSuffix;
        }
       
        /// <summary>
        /// Adds one analysis-step field as
        /// [:SENSe]:LSEQuencer:ACQuire&lt;n&gt;:ASTep&lt;m&gt;:SETup:&lt;mnemonic&gt;, using the
        /// generic element factory.
        /// </summary>
        public void AddAnalysisStepSetupIndividualCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate, DataElementType dataElmentType, object defaultValue, string mnemonic, FixedAccuracy accuracy = null, object minValue = null, object maxValue = null)
        {
            DataElement element = null;
            ScpiParameter param = null;
            
            CreateDataElement(ref element, ref param,dataElmentType, defaultValue, mnemonic, accuracy, minValue, maxValue);

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                m_AnalysisStepNumericSuffix,
                element
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            param},
                            cmdAction);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            param);

            // FindNode requires AddAnalysisStepSetupCommand to have created this path; otherwise
            // the result is null and the next line throws.
            var parentNode = m_ScpiTree.FindNode("[:SENSe]:LSEQuencer:ACQuire:ASTep:SETup");
            parentNode.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            parentNode.Parent.NumericSuffix = m_AnalysisStepNumericSuffix;
            ScpiUtil.CreateOrUpdateNode(parentNode, mnemonic, cmd, query);
        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:PCALibration:STEP:CENTer, a list of times with no suffix.
        /// </summary>
        public void AddPhaseCalibrationCenterTimeSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            // The list starts as an empty double[], so entries are stored as doubles.
            var listData = new ListDataElement(new ListValue(new double[] { }));
            // Separate time elements are used for input parsing and output formatting; they only
            // describe the entry format and are not settings of the command.
            var listParam = new ListParameter(listData)
            {
                EnableAsciiListInput = true,
                InputParameter = new DecimalNumericParameter(new TimeDataElement(0, AccuracyFactory.Relative(6))),
                OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader,
                OutputParameter = new DecimalNumericParameter(new TimeDataElement(0, AccuracyFactory.Relative(6))),
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true
            };

            var cmdAction = new CommandUIAction(cmdDelegate,
                null,
                listData);

            ScpiCommand cmd = new ScpiCommand(
                            new ScpiParameter[] {
                            listParam},
                            cmdAction);

            var queryAction = new QueryUIAction(
                qryDelegate,
                listData,
                null);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            listParam);

            // The whole path is resolved from the tree root.
            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:LSEQuencer:PCALibration:STEP:CENTer", cmd, query);
        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:PCALibration:STEP:WIDTh, a list of times with the same input
        /// and output format as the center-time list.
        /// </summary>
        public void AddPhaseCalibrationIntervalWidthSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            
            var listData = new ListDataElement(new ListValue(new double[] { }));
            var listParam = new ListParameter(listData)
            {
                EnableAsciiListInput = true,
                InputParameter = new DecimalNumericParameter(new TimeDataElement(0, AccuracyFactory.Relative(6))),
                OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader,
                OutputParameter = new DecimalNumericParameter(new TimeDataElement(0, AccuracyFactory.Relative(6))),
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true
            };

            var cmdAction = new CommandUIAction(cmdDelegate,
                null,
                listData);

            ScpiCommand cmd = new ScpiCommand(
                            new ScpiParameter[] {
                            listParam},
                            cmdAction);

            var queryAction = new QueryUIAction(
                qryDelegate,
                listData,
                null);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            listParam);

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:LSEQuencer:PCALibration:STEP:WIDTh", cmd, query);
        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:ASETup:GSM:PVT:TIME[:OFFSet], a list of times built like the
        /// phase-calibration lists.
        /// </summary>
        public void AddPvtTimeOffsetsSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            
            var listData = new ListDataElement(new ListValue(new double[] { }));
            var listParam = new ListParameter(listData)
            {
                EnableAsciiListInput = true,
                InputParameter = new DecimalNumericParameter(new TimeDataElement(0, AccuracyFactory.Relative(6))),
                OutputFormat = ListResponseFormat.IeeeBlockWithDoubleHeader,
                OutputParameter = new DecimalNumericParameter(new TimeDataElement(0, AccuracyFactory.Relative(6))),
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true
            };

            var cmdAction = new CommandUIAction(cmdDelegate,
                null,
                listData);

            ScpiCommand cmd = new ScpiCommand(
                            new ScpiParameter[] {
                            listParam},
                            cmdAction);

            var queryAction = new QueryUIAction(
                qryDelegate,
                listData,
                null);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            listParam);

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:LSEQuencer:ASETup:GSM:PVT:TIME[:OFFSet]", cmd, query);
        }

        /// <summary>
        /// Adds a command-only GSM LBER pattern node taking one string; with no query object it has
        /// no query form.
        /// </summary>
        public void AddLoadGsmLBerPatternCommand(System.Delegate cmdDelegate)
        {
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                pattern
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            new StringParameter(pattern)},
                            cmdAction);

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:GSM:LBER:PATTern", cmd, null);

          }

        /// <summary>
        /// Adds the GSM pattern LOAD node, where a pattern id from 1 to 4 picks which pattern is
        /// written or read.
        /// </summary>
        public void AddLoadGsmLBerPatternStringCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            IntDataElement patternId = new IntDataElement(1, (NumericConstraint)1, (NumericConstraint)4);
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                patternId,
                pattern
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            // The id is the query's only setting, so the delegate knows which pattern to return in
            // the pattern element.
            var queryAction = new QueryUIAction(
                qryDelegate,
                pattern,
                new IScpiSetting[]{patternId});

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] { 
                            new DecimalNumericParameter<int>(patternId),
                            new StringParameter(pattern)},
                            cmdAction);

            // The query takes the id as its argument and replies with the string.
            ScpiQuery query = new ScpiQuery(
                            new ScpiParameter[] { 
                            new DecimalNumericParameter<int>(patternId)},
                            queryAction,
                            new ScpiParameter[] { 
                             new StringParameter(pattern)});

           ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:GSM:LBER:PATTern:LOAD", cmd, query);

        }

        /// <summary>
        /// Adds a command-only EDGE LBER pattern node taking one string.
        /// </summary>
        public void AddLoadEdgeLBerPatternCommand(System.Delegate cmdDelegate)
        {
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                pattern
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            new StringParameter(pattern)},
                            cmdAction);

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:EDGE:LBER:PATTern", cmd, null); 
        }

        /// <summary>
        /// Adds the EDGE pattern LOAD node with the same id range of 1 to 4 and the same command
        /// and query layout as the GSM version.
        /// </summary>
        public void AddLoadEdgeLBerPatternStringCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            IntDataElement patternId = new IntDataElement(1, (NumericConstraint)1, (NumericConstraint)4);
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                patternId,
                pattern
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                pattern,
                new IScpiSetting[]{patternId});

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] { 
                            new DecimalNumericParameter<int>(patternId),
                            new StringParameter(pattern)},
                            cmdAction);

            ScpiQuery query = new ScpiQuery(
                            new ScpiParameter[] { 
                            new DecimalNumericParameter<int>(patternId)},
                            queryAction,
                            new ScpiParameter[] { 
                             new StringParameter(pattern)});

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:EDGE:LBER:PATTern:LOAD", cmd, query);

        }

        /// <summary>
        /// Adds a command-only WCDMA LBER pattern node taking one string.
        /// </summary>
        public void AddLoadWcdmaLBerPatternCommand(System.Delegate cmdDelegate)
        {
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                pattern
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            new StringParameter(pattern)},
                            cmdAction);

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:WCDMa:LBER:PATTern", cmd, null);

         }

        /// <summary>
        /// Unlike the GSM and EDGE LOAD nodes, this one takes no pattern id: the command sets one
        /// string and the query returns it with no argument.
        /// </summary>
        public void AddLoadWcdmaLBerPatternStringCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                pattern
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                pattern,
                null);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] { 
                            new StringParameter(pattern)},
                            cmdAction);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            new ScpiParameter[] { 
                             new StringParameter(pattern)});

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:WCDMA:LBER:PATTern:LOAD", cmd, query);

        }

        /// <summary>
        /// Adds a command-only TD-SCDMA LBER pattern node taking one string.
        /// </summary>
        public void AddLoadTdscdmaLBerPatternCommand(System.Delegate cmdDelegate)
        {
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                pattern
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] {
                            new StringParameter(pattern)},
                            cmdAction);

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:TDSCdma:LBER:PATTern", cmd, null);

        }

        /// <summary>
        /// Same single-string command and query as the WCDMA LOAD node, with no pattern id.
        /// </summary>
        public void AddLoadTdscdmaLBerPatternStringCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            StringDataElement pattern = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                pattern
            };
            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                pattern,
                null);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] { 
                            new StringParameter(pattern)},
                            cmdAction);

            ScpiQuery query = new ScpiQuery(
                            null,
                            queryAction,
                            new ScpiParameter[] { 
                             new StringParameter(pattern)});
            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":SERVice[:PRODuction]:LSEQuencer:ADVanced:TDSCdma:LBER:PATTern:LOAD", cmd, query);

        }

        /// <summary>
        /// Adds a per-acquisition query for the slow IQ sample rate; the element starts at 5e5 and
        /// the delegate supplies the value returned.
        /// </summary>
        public void AddSlowIQActualSampleRateQuery(System.Delegate qryDelegate)
        {
            DataElement sampleRate = new DoubleDataElement(5e5, AccuracyFactory.Fixed(1));

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                sampleRate,
            };

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            // The returned node is SRATe, whose parent ACQuire takes the acquisition suffix.
            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ACQuire:SRATe", null, queryAction, new DataElement[] { sampleRate });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds a per-acquisition integer query for the slow IQ point count.
        /// </summary>
        public void AddSlowIQAcqPointsrQuery(System.Delegate qryDelegate)
        {
            DataElement slowIqPoints = new IntDataElement(0);

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                slowIqPoints,
            };

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ACQuire:IQPNumber", null, queryAction, new DataElement[] { slowIqPoints });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds a per-acquisition IF bandwidth command and query; the element starts at 1e6 Hz with
        /// no range set.
        /// </summary>
        public void AddSlowIQAcqIFBwSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            DataElement bandwidth = new FrequencyDataElement(1e6, AccuracyFactory.Fixed(1));

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                bandwidth,
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ACQuire:IFBWidth", cmdAction, queryAction, new DataElement[] { bandwidth });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds the ALL form of the IF bandwidth: command only and no suffix, so the delegate sees
        /// just the bandwidth.
        /// </summary>
        public void AddSlowIQAllIFBwSetupCommand(System.Delegate cmdDelegate)
        {
            DataElement bandwidth = new FrequencyDataElement(1e6, AccuracyFactory.Fixed(1));

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                new DataElement[] { bandwidth });

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ALL:IFBWidth", cmdAction, null, new DataElement[] { bandwidth });
        }

        /// <summary>
        /// Adds a per-acquisition sample interval command and query; the element starts at 0.8e-6
        /// s.
        /// </summary>
        public void AddSlowIQAcqSampleIntervalSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            DataElement sampleInteval = new TimeDataElement(0.8e-6, AccuracyFactory.Fixed(9));

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                sampleInteval,
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ACQuire:SINTerval", cmdAction, queryAction, new DataElement[] { sampleInteval });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Command-only ALL form of the sample interval, with no suffix.
        /// </summary>
        public void AddSlowIQAllSampleIntervalSetupCommand(System.Delegate cmdDelegate)
        {
            DataElement sampleInteval = new TimeDataElement(0.8e-6, AccuracyFactory.Fixed(9));
    

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                new DataElement[]{sampleInteval});

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ALL:SINTerval", cmdAction, null, new DataElement[] { sampleInteval });
        }

        /// <summary>
        /// Adds a per-acquisition integer command and query starting at 1 for DFACtor.
        /// </summary>
        public void AddSlowIQAcqDFactorSetupCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            DataElement samples = new IntDataElement(1);

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                samples,
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ACQuire:DFACtor", cmdAction, queryAction, new DataElement[] { samples });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Command-only ALL form of DFACtor, with no suffix.
        /// </summary>
        public void AddSlowIQAllDFACtorSetupCommand(System.Delegate cmdDelegate)
        {
            DataElement samples = new IntDataElement(1);

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                new DataElement[]{samples});

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:SIQData:ALL:DFACtor", cmdAction, null, new DataElement[] { samples });
        }

        /// <summary>
        /// Adds the diagnostic time-stamp command and query, an integer limited to 0 through 2.
        /// </summary>
        public void AddDiagnosticTimeStampStateCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            DataElement timestamp = new IntDataElement(0, (NumericConstraint)0, (NumericConstraint)2);

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                new DataElement[]{timestamp});

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                new DataElement[]{timestamp});
            var newNode = AddSimpleCommandQueryNode(":DIAGnostic:ACQ:LSEQuencer:TSTamp", cmdAction, queryAction, new DataElement[] { timestamp });

        }

        /// <summary>
        /// Adds a per-acquisition diagnostic query that returns an integer channel number.
        /// </summary>
        public void AddDiagnosticAcqChannelNumberQuery(System.Delegate qryDelegate)
        {
            DataElement number = new IntDataElement(0);

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                number,
            };

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":DIAGnostic:ACQ:LSEQuencer:ACQuire:CHANnel", null, queryAction, new DataElement[] { number });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds a per-acquisition diagnostic query that returns a frequency.
        /// </summary>
        public void AddDiagnosticAcqFrequencyQuery(System.Delegate qryDelegate)
        {
            DataElement frequency = new FrequencyDataElement(0, AccuracyFactory.Fixed(1));

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                frequency,
            };

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":DIAGnostic:ACQ:LSEQuencer:ACQuire:FREQuency", null, queryAction, new DataElement[] { frequency });
            newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds a per-acquisition query returning a double for the actual instrument gain.
        /// </summary>
        public void AddActualAcqInstrumentGainSetupQuery(System.Delegate qryDelegate)
        {
            DataElement gain = new DoubleDataElement(0, AccuracyFactory.Fixed(0));

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                gain,
            };

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:ACQuire:INSTrument:GAIN:ACTual", null, queryAction, new DataElement[] { gain });
            // The returned node is ACTual; three parents up is ACQuire (ACTual, GAIN, INSTrument,
            // ACQuire), where the suffix belongs.
            newNode.Parent.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds the matching per-acquisition query for the actual front-end gain.
        /// </summary>
        public void AddActualAcqFrontEndGainSetupQuery(System.Delegate qryDelegate)
        {
            DataElement gain = new DoubleDataElement(0, AccuracyFactory.Fixed(0));

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                gain,
            };

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:ACQuire:FEND:GAIN:ACTual", null, queryAction, new DataElement[] { gain });
            // Same three-level climb as the instrument gain: ACTual, GAIN, FEND, ACQuire.
            newNode.Parent.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds a per-acquisition query that reports the multiport adapter preamplifier state as a
        /// string.
        /// </summary>
        public void AddActualAcqMPAdapterPreampSetupQuery(System.Delegate qryDelegate)
        {
            DataElement state = new StringDataElement(string.Empty);

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                state,
            };

            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                suffixsAndParam);

            var newNode = AddSimpleCommandQueryNode(":SERVice[:PRODuction]:LSEQuencer:ACQuire:MPADapter:PAMPlifier:STATe:ACTual", null, queryAction, new DataElement[] { state });
            // Four parents up from ACTual (STATe, PAMPlifier, MPADapter, ACQuire) reaches the node
            // that takes the suffix.
            newNode.Parent.Parent.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        /// <summary>
        /// Adds :INITiate:LSEQuencer:RESume, a command with no parameters and no settings.
        /// </summary>
        public void AddInitResumeCommand(System.Delegate cmdDelegate)
        {
            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                null);

            // A null parameter array means the header alone triggers the delegate.
            var cmd = new ScpiCommand(null, cmdAction);

            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, ":INITiate:LSEQuencer:RESume", cmd, null);
        }

        /// <summary>
        /// Adds the query-only :INITiate:LSEQuencer:ARMed? returning a boolean that starts true.
        /// </summary>
        public void AddInitArmedCommand(System.Delegate qryDelegate)
        {
            DataElement armed = new BooleanDataElement(true);
            var queryAction = new QueryUIAction(
                qryDelegate,
                null,
                new DataElement[] { armed });
            AddSimpleCommandQueryNode(":INITiate:LSEQuencer:ARMed", null, queryAction, new DataElement[] { armed });
        }

        /// <summary>
        /// Adds a command and query for the trigger glitch-mask type; the element starts at
        /// AbsoluteTime.
        /// </summary>
        public void AddServiceTrigGlitchMaskTypeCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            DataElement glitchType = new EnumDataElement(ListSequencerTrigGlitchMaskType.AbsoluteTime);

            AddSimpleCommandQueryNode(":SERVice[:PRODuction]:TRIGger:LSEQuencer:GMASk:TYPe", new CommandUIAction(cmdDelegate, null, new DataElement[] { glitchType }), new QueryUIAction(qryDelegate, null, new DataElement[] { glitchType }), new DataElement[] { glitchType });
        }

        /// <summary>
        /// Adds a command and query for the glitch-mask time, limited to 0 through 4e-3 s.
        /// </summary>
        public void AddServiceTrigGlitchMaskTimeCommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            DataElement time = new TimeDataElement(0, AccuracyFactory.Fixed(9), false, 0, 4e-3);

            AddSimpleCommandQueryNode(":SERVice[:PRODuction]:TRIGger:LSEQuencer:GMASk:TIMe", new CommandUIAction(cmdDelegate, null, new DataElement[] { time }), new QueryUIAction(qryDelegate, null, new DataElement[] { time }), new DataElement[] { time });
        }

        /// <summary>
        /// Adds the ILPC setup command, registered under two headers; it takes seven required
        /// values and an optional eighth, and has no query.
        /// </summary>
        public void AddWcdmaILPCSetupCommand(System.Delegate cmdDelegate)
        {
            // The frequency runs from FreqMin to FreqMax of the platform database with no clamp to
            // 0, unlike the acquisition setup; both entries must be boxed doubles.
            FrequencyDataElement frequency = new FrequencyDataElement(2.14e9, AccuracyFactory.Fixed(10), false, (double)m_PlatformDatabase["FreqMin"], (double)m_PlatformDatabase["FreqMax"]);
            DbmDataElement level = new DbmDataElement(25, AccuracyFactory.Fixed(10), -10, 30);
            // Integer from 10 to 300 with a default of 80.
            IntDataElement dwell = new IntDataElement(80, (NumericConstraint)10, (NumericConstraint)300);
            DoubleDataElement slope = new DoubleDataElement(1, AccuracyFactory.Fixed(10), (NumericConstraint)0, (NumericConstraint)3);
            // Range 0 to 0.61667e-3 with a 0.6e-3 default.
            TimeDataElement spacing = new TimeDataElement(0.6e-3, AccuracyFactory.Fixed(10), (NumericConstraint)0, (NumericConstraint)0.61667e-3);
            EnumDataElement pattern = new EnumDataElement(FlexCapEnums.FlexCapILPCPattern.DOWN_THEN_UP);
            BooleanDataElement recordCurve = new BooleanDataElement(true);
            BooleanDataElement addBackBaseLevel = new BooleanDataElement(false);

            // No acquisition suffix here: the settings are just the eight values, in the same
            // order as the parameters.
            DataElement[] suffixsAndParam =
            {
                frequency,
                level,
                dwell,
                slope,
                spacing,
                pattern,
                recordCurve,
                addBackBaseLevel,
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] { 
                    new DecimalNumericParameter<double>(frequency),
                    new DecimalNumericParameter<double>(level),
                    new DecimalNumericParameter<int>(dwell),
                    new DecimalNumericParameter<double>(slope),
                    new DecimalNumericParameter<double>(spacing),
                    new EnumParameter(pattern),
                    new BoolParameter(recordCurve),
                    new BoolParameter(addBackBaseLevel){IsOptional = true}},
                    cmdAction);


            // The same ScpiCommand object is placed at both headers, so WCDMa:ILPControl:SETup and
            // ILPControl:SETup parse into the same elements and run the same delegate.
            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:LSEQuencer:WCDMa:ILPControl:SETup", cmd, null);
            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:LSEQuencer:ILPControl:SETup", cmd, null);

        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:ACQuire&lt;n&gt;:MASTeps:SETup, a command-only node that sets
        /// up several analysis steps of one acquisition in one call.
        /// </summary>
        public void AddMultipleStepsSetupCommand(System.Delegate cmdDelegate)
        {
            // The step count is limited to 1 through MAX_NUM_OF_ANALYSIS_STEPS, the same upper
            // bound as the step suffix.
            DataElement numberOfSteps = new IntDataElement(10, (NumericConstraint)1, (NumericConstraint)FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS);
            DataElement measDescription = new TimeDataElement(50e-6, AccuracyFactory.Fixed(9), false, 0, 4000);
            DataElement measDuration = new TimeDataElement(300e-6, AccuracyFactory.Fixed(9), false, 0, 4000);
            DataElement spacing = new TimeDataElement(1e-3, AccuracyFactory.Fixed(9), false, 0, 4000);
            DataElement measRefLevel = new DbmDataElement(-25, AccuracyFactory.Fixed(5), -100, 100);
            DataElement offset = new DoubleDataElement(-1, AccuracyFactory.Fixed(5), -100, 100);
            DataElement option = new IntDataElement(0);
            DataElement recordCurve = new BooleanDataElement(true);

            // The acquisition suffix comes first, then the eight values in the order given to
            // AddSimpleCommandQueryNode below.
            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                numberOfSteps,
                measDescription,
                measDuration,
                spacing,
                measRefLevel,
                offset,
                option,
                recordCurve,
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);
            
            var newNode = AddSimpleCommandQueryNode("[:SENSe]:LSEQuencer:ACQuire:MASTeps:SETup", cmdAction, null, new DataElement[] { numberOfSteps, measDescription, measDuration, spacing, measRefLevel, offset, option, recordCurve});
            // The returned node is SETup; its parent is MASTeps and its grandparent is ACQuire,
            // which takes the suffix.
            newNode.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;

        }

        /// <summary>
        /// Adds [:SENSe]:LSEQuencer:ACQuire&lt;n&gt;:CONFigure, a string setting per acquisition
        /// with a command and query.
        /// </summary>
        public void AddConfigurationSetupcommand(System.Delegate cmdDelegate, System.Delegate qryDelegate)
        {
            StringDataElement configName = new StringDataElement(string.Empty);

            DataElement[] suffixsAndParam =
            {
                m_AcquisitionNumericSuffix,
                configName,
            };

            var cmdAction = new CommandUIAction(
                cmdDelegate,
                null,
                suffixsAndParam);

            var queryAction = new QueryUIAction(
               qryDelegate,
               null,
               suffixsAndParam);

             ScpiCommand cmd = new ScpiCommand(
                new ScpiParameter[] { 
                    new StringParameter(configName)},
                    cmdAction);

             ScpiQuery query = new ScpiQuery(
                null,
                queryAction,
                 new ScpiParameter[] { 
                    new StringParameter(configName)});

             // The node is built from the actions and the string element; the cmd and query
             // objects above are not passed to it.
             var newNode = AddSimpleCommandQueryNode("[:SENSe]:LSEQuencer:ACQuire:CONFigure", cmdAction, queryAction, new DataElement[] { configName });
             // CONFigure's parent is ACQuire, which receives the acquisition suffix.
             newNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;

        }

        /// <summary>
        /// Adds the command-only CONFigure:ADD, taking a radio-standard enum and a name string in
        /// that order.
        /// </summary>
        public void AddConfigurationSaveCommand(System.Delegate cmdDelegate)
        {
            EnumDataElement Band = new EnumDataElement(ListSequencerRadioStandard.None);
            StringDataElement name = new StringDataElement(string.Empty);
            DataElement[] suffixsAndParam =
            {
                Band,
                name,
            };
            var cmdAction = new CommandUIAction(
               cmdDelegate,
               null,
               suffixsAndParam);
            // This call passes ScpiParameter objects rather than data elements, so the parameters
            // wrap the same Band and name elements that the command's settings hold.
            AddSimpleCommandQueryNode("[:SENSe]:LSEQuencer:CONFigure:ADD", cmdAction, null, new ScpiParameter[] { new EnumParameter(Band), new StringParameter(name) });
        }

        /// <summary>
        /// Adds CONFigure:CLEar, taking no arguments; an empty parameter array and null settings
        /// leave the delegate with no inputs.
        /// </summary>
        public void AddConfigurationClearCommand(System.Delegate cmdDelegate)
        {
            var cmdAction = new CommandUIAction(
               cmdDelegate,
               null,
               null);
            var newNode = AddSimpleCommandQueryNode("[:SENSe]:LSEQuencer:CONFigure:CLEar", cmdAction, null, new ScpiParameter[] { });
        }        
    }
   
}
