using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.MacUtilities;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement
    {
        private object m_lock;
        private int m_SEMAnalysisStepIndex;
        private int m_EVMAnalysisStepIndex;

        private bool m_HasCriticalError;
        private bool m_HasGeneralError;

        private bool m_SequenceParameterChanged;
        private bool m_SequenceOpModeChanged;
        private bool m_SequenceVerifyRequired;
        private bool m_TimeStampEnabled;

        private int m_TxpAnalysisStepIndex;

        private int[] m_FirstFailErrorInfo;

        private FlexCapWLAN11AG m_WLAN11AG;
        private FlexCapWLAN11BG m_WLAN11BG;
        private FlexCapWLANDSSSOFDM m_WLANDSSSOFDM;
        private FlexCapWLAN11N20M m_WLAN11N20M;
        private FlexCapWLAN11N40M m_WLAN11N40M;
        private FlexCapWLAN11AC20M m_WLAN11AC20M;
        private FlexCapWLAN11AC40M m_WLAN11AC40M;
        private List<WLANCombinedSEMMeasurementDescriptor> m_WLANCombinedSEMMeasList;

        private SequenceDescriptor m_Sequence;
        private System.Resources.ResourceManager m_ResourceManager;
        private IMessageService m_messageService;
        private IInternalSourceCtrl m_IntSrcCtrl;

        private Hashtable m_platformDB;

        private WLANListSequencerMac m_macMeas;
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        private FlexCapArraySegment<float> m_MeasReadFetchAllResults;
        private ArraySegmentEx<double> m_SlowIQActualSampleRate;
        private ArraySegmentEx<double> m_SlowIQAcqPoints;

        private IDoubleParameter m_SeqPassFail;
        private SAMManager m_manager;
        private volatile bool m_statusForUpdate;
        private IListParameter m_TxPowerFail;
        private IListParameter m_TXOutputFail;
        private IListParameter m_EVMFail;
        private IRelativeAmplitudeParameter m_ActualMechAtten;
        private IEnumParameter m_ActualIfGain;
        private IRelativeAmplitudeParameterArray m_ActualAcqElectronicAtten;
        private IEnumParameterArray m_ActualPreampMode;
        private IIntParameter m_NumberOfAcq;
        private IIntParameter m_NumberOfBursts;
        private IIntParameterArray m_AnalysisStepsReference;
        private IEnumParameterArray m_AcqRadioStandard;
        private IFrequencyParameterArray m_AcqFrequency;
        private IAmplitudeParameterArray m_AcqPeakPower;
        private IDoubleParameterArray m_AcqExpectedPower;
        private IRelativeAmplitudeParameterArray m_AcqElectronicAtten;
        private IEnumParameterArray m_AcqInstrumentGainEnum;
        private ITimeParameterArray m_AcqDuration;
        private ITimeParameterArray m_AcqPrefixTime;
        private ITimeParameterArray m_AcqTransitionTime;
        private IEnumParameterArray m_AcqInputTrigger;
        private IAmplitudeParameterArray m_AcqTriggerLevel;
        private ITimeParameterArray m_AcqTriggerDelay;
        private IEnumParameterArray m_AcqRadioStandardShadow;
        private IFrequencyParameterArray m_AcqFrequencyShadow;
        private IDoubleParameterArray m_AcqPeakPowerShadow;
        private IDoubleParameterArray m_AcqExpectedPowerShadow;
        private ITimeParameterArray m_AcqDurationShadow;
        private ITimeParameterArray m_AcqPrefixTimeShadow;
        private ITimeParameterArray m_AcqTransitionTimeShadow;
        private IEnumParameterArray m_AcqInputTriggerShadow;
        private IAmplitudeParameterArray m_AcqTriggerLevelShadow;
        private ITimeParameterArray m_AcqTriggerDelayShadow;
        private IIntParameterArray m_NumberOfAnalysisSteps;
        private ITimeParameterArray m_AnalysisStepOffset;
        private ITimeParameterArray m_AnalysisStepInterval;
        private IIntParameterArray m_AnalysisStepMeasBitMap;
        private IAmplitudeParameterArray m_AnalysisStepExpPower;
        private IBooleanParameter m_UpdateDisplayResult;
        private IBooleanParameter m_DisplayResults;
        private IBooleanParameter m_TrueParameter;
        private IBooleanParameter m_FalseParameter;
        private IBooleanParameter m_PassFailResultParamter;
        private FlexCapRemoteResultManager m_RemoteResultManager;
        private IIntParameter m_SequenceFetchResult;
        private IIntParameter m_MeasReadFetchAcqNumber;
        private IIntParameter m_MeasReadFetchStepNumber;
        private IIntParameter m_MeasReadFetchMeasBitmap;
        private IIntParameter m_MeasReadFetchType;
        private IEnumParameter m_SeqAnalyzerOpMode;
        private IFrequencyParameterArray m_SlowIQAcqIFBW;
        private ITimeParameterArray m_SlowIQAcqSampleInterval;
        private IIntParameterArray m_SlowIQAcqDecimationFactor;
        private IEnumParameter m_SlowIQStatus;
        private IIntParameter m_SlowIQAcqNumber;
        private IStringParameter m_SlowIQStoringPath;
        private IEnumParameter m_SimulationState;

        /// <summary>
        /// Gets the object which syncs the configure process and result process.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        /// <summary>
        /// Gets the SAM Manager to return specific AquireScpi information.
        /// </summary>
        public SAMManager SAMManager
        {
            get { return m_manager; }
        }

        /// <summary>
        /// Switch for enable/disable internal measurment time statistics.
        /// </summary>
        public bool TimeStampEnabled
        {
            get { return m_TimeStampEnabled; }
            set
            {
                m_TimeStampEnabled = value;
                // Time stamps and diagnostic logging share one switch: enabling sets log level 1,
                // disabling sets 0.
                DiagHelper.LogLevel = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Set the Sequence Changed status.
        /// </summary>
        public bool SequenceParameterChanged
        {
            set { m_SequenceParameterChanged = value; }
        }

        /// <summary>
        /// Set the Sequence Op Mode Changed status.
        /// </summary>
        public bool SequenceOpModeChanged
        {
            set { m_SequenceOpModeChanged = value; }
        }

        public MeasMode m_measMode;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="name">measurement name</param>
        /// <param name="parent">parent of this measurement, should be the Application</param>
        /// <param name="measConfig">measurement configuration for this measurement</param>
        public FlexibleCaptureMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig) :
            base(name, parent, measConfig)
        {
            m_SEMAnalysisStepIndex = 1;
            m_EVMAnalysisStepIndex = 2;
            // Three entries, each -1 until a failure is recorded.
            m_FirstFailErrorInfo = new[] { -1, -1, -1 };
            m_MeasReadFetchAllResults = new FlexCapArraySegment<float>();
            m_SlowIQActualSampleRate = new ArraySegmentEx<double>();
            m_SlowIQAcqPoints = new ArraySegmentEx<double>();

            //initialize the sync object
            m_lock = new object();

            TimeStampEnabled = false;
            m_HasCriticalError = false;
            m_HasGeneralError = false;

            // Initialize The Sequence flags
            m_SequenceParameterChanged = true;
            m_SequenceOpModeChanged = true;
            m_SequenceVerifyRequired = true;

            // Resolve Services
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            m_ResourceManager = new System.Resources.ResourceManager(typeof(FlexibleCaptureMeasurement)); ;
            m_IntSrcCtrl = InstrumentServiceProvider.GetService<IInternalSourceCtrl>();

            // Register SCPI Node with MeasurementBase
            ScpiName = "WLSequence";
            DisplayName = "List Sequence";
            HelpContext = 35012;
            m_platformDB = (Hashtable)DataDictionary.SafeGet("PlatformDatabase");

            // These result buffers are marked KeepAlive at construction and live as long as the
            // measurement.
            m_MeasReadFetchAllResults.KeepAlive = true;
            m_SlowIQAcqPoints.KeepAlive = true;
            m_SlowIQActualSampleRate.KeepAlive = true;

            // Initialize must run before the read/fetch helper is built, since it creates the
            // state factories, SAM manager and object references the handlers depend on.
            Initialize();
            _measReadFetch = new FlexCapMeasReadFetch(this, UpdateMeasReadFetchData, MeasCommand, ReadCommand, FetchCommand);
        }

        /// <summary>
        /// Initializes the measurement.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle(base.Name, MeasurementViewAdapter.DisplayTitleScpi.ListSequence);
            // Order matters: state factories come first, then the SAM manager, and parameter
            // references are fetched before display results and events are wired to them.
            CreateStateFactories();
            CreateSamManager();
            GetObjectReference();
            InitializeDR();
            InitializeEvents();
        }

        /// <summary>
        /// Adds the scpi mnemonics to the given ScpiTree node.
        /// </summary>
        /// <param name="theTree">the tree to add to.</param>
        public override void AddScpi(ScpiTree theTree)
        {
            // A null tree registers nothing and returns quietly instead of throwing.
            if (theTree == null)
            {
                return;
            }

            //Base
            base.AddScpi(theTree);
            FlexCapScpiBuilder flexible = new FlexCapScpiBuilder(theTree, _dataDictionary);

            // Each builder call registers one command or query node and binds it to the handler
            // passed in.
            flexible.AddAsynchFetchAcquisitionResultsAvailableQuery(AsynchFetchAcquisitionResultsStateQuery);

            flexible.AddAsynchFetchAcquisitionResultsQuery(AsynchFetchAcquisitionResultsQuery);

            flexible.AddAcquisitionSetupCommand(new AcquisitionSetupCmdDelegate(AcquisitionSetupCmd), AcquisitionSetupQuery);

            flexible.AddNumberAnalysisStepsCommand(NumberAnalysisStepsCmd, NumberAnalysisStepsQuery);

            flexible.AddAnalysisStepSetupCommand(new AnalysisStepSetupCmdDelegate(AnalysisStepSetupCmd), AnalysisStepSetupQuery);

            flexible.AddResultsSpecifyCommand(ResultsSpecifyCommand, ResultsSpecifyQuery);

            // Internal application only
            flexible.AddSlowIQActualSampleRateQuery(SlowIQActualSampleRateQuery);
            flexible.AddSlowIQAcqPointsrQuery(SlowIQAcqPointsQuery);
            flexible.AddSlowIQAcqIFBwSetupCommand(SlowIQAcquisitionIFBWCommand, SlowIQAcquisitionIFBWQuery);
            flexible.AddSlowIQAllIFBwSetupCommand(SlowIQAllIFBWCommand);
            flexible.AddSlowIQAcqSampleIntervalSetupCommand(SlowIQAcquisitionSampleIntervalCommand, SlowIQAcquisitionSampleIntervalQuery);
            flexible.AddSlowIQAllSampleIntervalSetupCommand(SlowIQAllSampleIntervalCommand);
            flexible.AddSlowIQAcqDFactorSetupCommand(SlowIQAcquisitionDFactorCommand, SlowIQAcquisitionDFactorQuery);
            flexible.AddSlowIQAllDFACtorSetupCommand(SlowIQAllDFactorCommand);
            flexible.AddActualAcqInstrumentGainSetupQuery(ActualAcqInstrumentGainQuery);

            // Diagnostic
            flexible.AddDiagnosticTimeStampStateCommand(DiagnosticTimeStampCommand, DiagnosticTimeStampQuery);
            flexible.AddDiagnosticAcqFrequencyQuery(DiagnosticAcqFrequencyQuery);

            // Capture commands are added after the builder nodes; the TX spectrum limit nodes
            // follow and reuse any existing CALCulate/WLSequence path.
            AddCaptureScpi(theTree);

            ScpiNode calcNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate");
            ScpiNode flexNode = ApplicationBase.FindOrCreateScpiNode(calcNode, "WLSequence");
            ScpiNode txSpecNode = ApplicationBase.FindOrCreateScpiNode(flexNode, "TOSPectrum");
            ScpiNode limitNode = ApplicationBase.FindOrCreateScpiNode(txSpecNode, "LIMit");

            // Seven radio standards on the first index and four offsets on the second; the same 7
            // and 4 appear in the command string passed to the SAM manager below, so both must
            // change together.
            const int maxSuffix1 = 7;
            ScpiNode standardNode = GetScpiNode(limitNode, ":STANdard<1," + maxSuffix1 + ">");
            NumericSuffixDataElement suffix1 = standardNode.NumericSuffix;

            ScpiNode pointNode = GetScpiNode(standardNode, ":OFFSet<1,4>");
            NumericSuffixDataElement suffix2 = pointNode.NumericSuffix;

            IListParameterArray source = _dataDictionary.SafeGet("TXOutput Level") as IListParameterArray;
            var RadioStandardCount = _dataDictionary.SafeGet("RadioStandardCount") as IIntParameter;
            var TxOffsetCount = _dataDictionary.SafeGet("SemOffsetCount") as IIntParameterArray;
            // The collection indexes the "TXOutput Level" list by standard and offset, with the
            // two count parameters bounding each index.
            var arrParam = new DoubleIndexedListParamCollection<double>(source, RadioStandardCount, TxOffsetCount, false, false, null);
            // Registered with query-only and customer-visible flags both false, so DATA accepts
            // both set and query but is marked not customer visible.
            AddDoubleIndexedParamNode<double>(pointNode, ":DATA", arrParam, suffix1, suffix2, false, false);
            // This parameter limits the second-dimension argument to the range -100 to 100,
            // defaulting to 100.
            IIntParameter offset = new IntParameter()
            {
                MaxValue = 100,
                MinValue = -100,
                Value = 100,
                DefaultValue = 100
            };

            // The brace form "{1:7}" and "{1:4}" carries the same index ranges as the "<1,7>" and
            // "<1,4>" nodes built above.
            m_manager.AddTwoDimensionalScpiCommand(source, "TXOutput Level", ":CALCulate:WLSequence:TOSPectrum:LIMit:STANdard{1:" + maxSuffix1 + "}:OFFSet{1:4}:DATA", RadioStandardCount, TxOffsetCount, offset);
        }

        /// <summary>
        /// Helper method to create a corresponding DataElement for a given Parameter instance.
        /// </summary>
        /// <param name="parameter">a Parameter instance</param>
        /// <returns>the corresponding DataElement instance.</returns>
        private static Keysight.Ccl.Api.UI.DataElement CreateDataElement(IParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException();
            }

            // Numeric parameters that are not double are cast to IIntParameter, so any other
            // numeric type throws an invalid cast here.
            if (parameter is INumericParameter)
            {
                if (parameter is IDoubleParameter)
                {
                    IDoubleParameter param = (IDoubleParameter)parameter;
                    // Relative amplitude values get a fixed-unit element so SCPI input carries
                    // relative amplitude units; other doubles are unitless.
                    if (parameter is IRelativeAmplitudeParameter)
                    {
                        return new Keysight.Ccl.Api.UI.FixedUnitDataElement(param.DefaultValue, typeof(RelativeAmplitudeUnit),
                            param.Accuracy, param.MinValue, param.MaxValue);
                    }
                    else
                    {
                        return new Keysight.Ccl.Api.UI.DoubleDataElement(param.DefaultValue, param.Accuracy, param.MinValue, param.MaxValue);
                    }
                }
                else
                {
                    IIntParameter param = (IIntParameter)parameter;
                    return new Keysight.Ccl.Api.UI.IntDataElement(param.DefaultValue, param.MinValue, param.MaxValue);
                }
            }
            else if (parameter is IBooleanParameter)
            {
                IBooleanParameter param = (IBooleanParameter)parameter;
                return new Keysight.Ccl.Api.UI.BooleanDataElement((bool)param.DefaultValue);
            }
            else if (parameter is IEnumParameter)
            {
                IEnumParameter param = (IEnumParameter)parameter;
                return new Keysight.Ccl.Api.UI.EnumDataElement((Enum)param.DefaultValue);
            }
            else
            {
                throw new ArgumentException("Unexpected argument type " + parameter.GetType() + " detected.");
            }
        }

        /// <summary>
        /// Helper method to create a corresponding ScpiParameter instance for a given DataElement instance.
        /// </summary>
        /// <param name="dataElement">a DataElement instance</param>
        /// <returns>the corresponding ScpiParameter instance.</returns>
        private static Keysight.Ccl.Api.UI.Scpi.ScpiParameter CreateScpiParameter(Keysight.Ccl.Api.UI.DataElement dataElement)
        {
            if (dataElement == null)
            {
                throw new ArgumentNullException();
            }

            // Only double, boolean and enum elements are mapped; integer and fixed-unit elements
            // fall to the ArgumentException.
            if (dataElement is Keysight.Ccl.Api.UI.DoubleDataElement)
            {
                return new Keysight.Ccl.Api.UI.Scpi.ScpiNumericParameter((Keysight.Ccl.Api.UI.IScpiNumeric<double>)(Keysight.Ccl.Api.UI.DoubleDataElement)(dataElement));
            }
            else if (dataElement is Keysight.Ccl.Api.UI.BooleanDataElement)
            {
                return new Keysight.Ccl.Api.UI.Scpi.BoolParameter((Keysight.Ccl.Api.UI.IScpiBoolean)(Keysight.Ccl.Api.UI.BooleanDataElement)(dataElement));
            }
            else if (dataElement is Keysight.Ccl.Api.UI.EnumDataElement)
            {
                return new Keysight.Ccl.Api.UI.Scpi.EnumParameter((Keysight.Ccl.Api.UI.IScpiEnum)(Keysight.Ccl.Api.UI.EnumDataElement)(dataElement));
            }
            else
            {
                throw new ArgumentException("Unexpected argument type " + dataElement.GetType() + " detected.");
            }
        }

        /// <summary>
        /// Helper method to add a ScpiNode whose command and query access a collection of parameters
        /// in a double-indexed manner.
        /// 
        /// Suppose that x is a collection of parameters (Target) such as 2-dimensional array of a particular type.
        /// The two indices are given by the numeric suffixes of the node path.
        /// 
        /// In order to create such ScpiNode, the following information should be specified besides a root node:
        ///     - a mnemonic of this node will be
        ///     - a collection of parameters,
        ///     - a specifier of maximum value of the first index,
        ///     - a specifier of maximum value of the second index, and
        ///     - whether this node is accessible to users or not.
        /// </summary>
        /// <typeparam name="T">the type of the element in the collection of parameters</typeparam>
        /// <param name="rootNode">the root node of double-indexed descendants</param>
        /// <param name="mnemonic">the mnemonic of this node</param>
        /// <param name="collection">a collection of parameters</param>
        /// <param name="suffix1">a numeric suffix of the first index</param>
        /// <param name="suffix2">a numeric suffix of the second index</param>
        /// <param name="isQueryOnly">an indicator whether this node only allows query operation or not</param>
        /// <param name="isCustomerVisible">an indicator whether this node is accessible to users or not</param>
        private static void AddDoubleIndexedParamNode<T>(ScpiNode rootNode, string mnemonic, IDoubleIndexedParamCollection<T> collection,
            NumericSuffixDataElement suffix1, NumericSuffixDataElement suffix2, bool isQueryOnly, bool isCustomerVisible)
        {
            // The root node is not checked here; a null root is caught later in AddNode.
            if (collection == null || suffix1 == null || suffix2 == null)
            {
                throw new ArgumentNullException();
            }

            Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction command = null;
            if (!isQueryOnly)
            {
                // The command calls SetValue with both suffix values and the parsed value, in that
                // order.
                command = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(
                    new Action<int, int, T>(collection.SetValue),
                    null,
                    suffix1, suffix2, collection.DataElement);
            }

            Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction query = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new Func<int, int, T>(collection.GetValue),
                                                                                                                    collection.DataElement,
                                                                                                                    suffix1, suffix2);

            AddNode(rootNode, mnemonic, command, query, collection.ScpiParameter, isCustomerVisible);
        }

        /// <summary>
        /// Helper method to check a given mnemonic has a numeric suffix or not.
        /// If given mnemonic has a numeric suffix, it also checks the maximum value of that suffix.
        /// </summary>
        /// <param name="mnenonic">a mnemonic</param>
        /// <param name="maxNumericSuffix">the maximum value of the numeric suffix</param>
        /// <param name="isZeroBased">either the numeric suffix of given mnemonic is 0 based or not</param>
        /// <returns>true if the given mnemonic has a numeric suffix; otherwise false</returns>
        private static bool ValidateNumericSuffix(string mnenonic, out int maxNumericSuffix, out bool isZeroBased)
        {
            // Only the first '<' and first '>' are read, so a mnemonic carries at most one suffix
            // specifier, e.g. "STANdard<1,7>" or "TRACe<1001>".
            int firstIndex = mnenonic.IndexOf('<');
            int lastIndex = mnenonic.IndexOf('>');

            // A '<' without '>' (or the reverse) is not caught here: the indices give a negative
            // or one-character span and fall through to the "max must be specified" exception
            // below.
            if (firstIndex < 0 && lastIndex < 0)
            {
                // There is NO numeric suffix defined.
                maxNumericSuffix = 0;
                isZeroBased = false;
                return false;
            }
            else if (lastIndex - firstIndex > 1)
            {
                // a max of suffix should be specified
                string maxValueStr = mnenonic.Substring(firstIndex + 1, lastIndex - firstIndex - 1);
                int commaIndex = maxValueStr.IndexOf(',');
                // With a comma the text before it is the base index and the text after it is the
                // maximum, e.g. "<1,4>" gives a one-based suffix with maximum 4 and "<0,3>" a
                // zero-based one with maximum 3.
                if (commaIndex >= 0)
                {
                    // zero base flag is specified.
                    string baseIndexStr = maxValueStr.Substring(0, commaIndex);
                    if (baseIndexStr == "0")
                    {
                        isZeroBased = true;
                    }
                    else if (baseIndexStr == "1")
                    {
                        isZeroBased = false;
                    }
                    else
                    {
                        // Only "0" and "1" are accepted as base, with no trimming, so "< 1,4>"
                        // fails here.
                        throw new ArgumentException("Base index must be either 0 or 1.");
                    }

                    string maxStr = maxValueStr.Substring(commaIndex + 1);
                    try
                    {
                        maxNumericSuffix = int.Parse(maxStr);
                    }
                    catch
                    {
                        throw new ArgumentException("Failed to parse string \"" + maxStr + "\".");
                    }
                }
                else
                {
                    // Without a comma the suffix is taken as one-based, e.g. "<7>" means one-based
                    // with maximum 7.
                    isZeroBased = false;

                    try
                    {
                        maxNumericSuffix = int.Parse(maxValueStr);
                    }
                    catch
                    {
                        throw new ArgumentException("Failed to parse string \"" + maxValueStr + "\".");
                    }
                }
                return true;
            }
            else
            {
                throw new ArgumentException("Max value of numeric suffix must be specified.");
            }
        }

        /// <summary>
        /// Gets the child node which is specified by given mnemonic.
        /// Example of node specifier are :TRACe<1-1001>:DATA or :TRACe1:DATA .
        /// </summary>
        /// <param name="rootNode">the root node from which the child is searched</param>
        /// <param name="mnemonic">the mnemonic which identifies the child node</param>
        /// <returns>the corresponding child node if one is found; otherwise null</returns>
        internal static ScpiNode GetScpiNode(ScpiNode rootNode, string mnemonic)
        {
            if (rootNode == null)
            {
                throw new ArgumentNullException();
            }
            else if (string.IsNullOrEmpty(mnemonic))
            {
                return rootNode;
            }
            else
            {
                // Square brackets mark optional SCPI levels; they are stripped so optional and
                // required spellings resolve to the same node, and leading or trailing colons are
                // dropped so the split yields no empty first element.
                string refinedMnemonic = mnemonic.Replace("[", string.Empty).Replace("]", string.Empty).Trim(new char[] { ':' });
                // A new list is built because the recursive overload consumes it by removing its
                // head on each level.
                return GetScpiNode(rootNode, new List<string>(refinedMnemonic.Split(new char[] { ':' })));
            }
        }

        /// <summary>
        /// Gets the child node which is specified by given mnemonic.
        /// Unlike the other overloaded method, this method accepts the mnemonic splitted by ":".
        /// </summary>
        /// <param name="rootNode">the root node from which the child is searched</param>
        /// <param name="mnemonics">the mnemonics (splitted by ":") which identifies the child node</param>
        /// <returns>the corresponding child node if one is found; otherwise null</returns>
        private static ScpiNode GetScpiNode(ScpiNode rootNode, IList<string> mnemonics)
        {
            if (rootNode == null || mnemonics == null)
            {
                throw new ArgumentNullException();
            }
            else if (mnemonics.Count == 0 || string.IsNullOrEmpty(mnemonics[0]))
            {
                return rootNode;
            }

            string childMnemonic;
            int maxNumericSuffex;
            bool isZeroBased;

            bool isSuffixIncluded = ValidateNumericSuffix(mnemonics[0], out maxNumericSuffex, out isZeroBased);
            if (isSuffixIncluded)
            {
                // Because numeric suffix should be removed.
                childMnemonic = mnemonics[0].Substring(0, mnemonics[0].IndexOf('<'));
            }
            else
            {
                childMnemonic = mnemonics[0];
            }

            ScpiNode childNode = rootNode.FindChild(childMnemonic);
            if (childNode == null)
            {
                childNode = rootNode.AddChild(childMnemonic);

                // Specify suffix if it's included.
                if (isSuffixIncluded)
                {
                    childNode.NumericSuffix = new SANumericSuffixDataElement(isZeroBased, maxNumericSuffex, false);
                }
            }
            else
            {
                // Checking suffix consistency.
                if (isSuffixIncluded && childNode.NumericSuffix == null)
                {
                    throw new ApplicationException("Inconsistent numeric suffix: Node \"" + childNode + "\" does not have numeric suffix.");
                }
                else if (!isSuffixIncluded && childNode.NumericSuffix != null)
                {
                    throw new ApplicationException("Inconsistent numeric suffix: Node \"" + childNode + "\" has numeric suffix.");
                }
                else if (isSuffixIncluded && childNode.NumericSuffix != null)
                {
                    // Only a zero-based request is checked against the existing base, so a
                    // one-based path does not fail on an existing node whose suffix is zero-based.
                    if (isZeroBased)
                    {
                        SANumericSuffixDataElement suffix = childNode.NumericSuffix as SANumericSuffixDataElement;
                        if (suffix == null || suffix.IsZeroBased == false)
                        {
                            throw new ApplicationException("Inconsistent numeric suffix: Numeric suffix of node \"" + childNode + "\" is not zero based.");
                        }
                    }
                    if (maxNumericSuffex != childNode.NumericSuffix.MaxValue)
                    {
                        throw new ApplicationException("Inconsistent numeric suffix: Numeric suffix of node \"" + childNode + "\" has differnt max value.");
                    }
                }
            }

            if (mnemonics.Count == 1)
            {
                return childNode;
            }
            else
            {
                mnemonics.RemoveAt(0);
                return GetScpiNode(childNode, mnemonics);
            }
        }

        /// <summary>
        /// Helper method to add a child node conforming to a given mnemonic.
        /// </summary>
        /// <param name="rootNode">the root node</param>
        /// <param name="mnemonic">the mnemonic of the node</param>
        /// <param name="commandAction">an action (if exists) of command</param>
        /// <param name="queryAction">an action (if exists) of query</param>
        /// <param name="scpiParameter">a parameter (if exists) to this node</param>
        /// <param name="isCustomerVisible">an indicator whether this node is accessible to user or not</param>
        private static void AddNode(ScpiNode rootNode,
                                  String mnemonic,
                                  Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction commandAction,
                                  Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction queryAction,
                                  Keysight.Ccl.Api.UI.Scpi.ScpiParameter scpiParameter,
                                  bool isCustomerVisible)
        {
            if (rootNode == null)
            {
                throw new ArgumentNullException();
            }
            else if (string.IsNullOrEmpty(mnemonic))
            {
                throw new ArgumentException();
            }

            string refinedMnemonic = mnemonic.Replace("[", string.Empty).Replace("]", string.Empty).Trim(new char[] { ':' });

            // Only a trailing ']' marks the leaf as optional; brackets around earlier levels are
            // dropped and those levels are treated as required.
            bool isOptional = mnemonic.EndsWith("]");

            ScpiNode parent = null;
            string leafMnemonic;
            if (refinedMnemonic.Contains(":"))
            {
                List<string> chunkedMnemonic = new List<string>(refinedMnemonic.Split(new char[] { ':' }));
                // The brackets are put back around the leaf alone so the created node keeps its
                // optional spelling while the parent path was resolved without them.
                if (isOptional)
                {
                    leafMnemonic = string.Format("[{0}]", chunkedMnemonic[chunkedMnemonic.Count - 1]);
                }
                else
                {
                    leafMnemonic = chunkedMnemonic[chunkedMnemonic.Count - 1];
                }
                chunkedMnemonic.RemoveAt(chunkedMnemonic.Count - 1);
                // Intermediate levels are found or created by GetScpiNode, but the leaf itself
                // must be new.
                parent = GetScpiNode(rootNode, chunkedMnemonic);
            }
            else
            {
                leafMnemonic = refinedMnemonic;
                parent = rootNode;
            }

            // A duplicate leaf throws instead of replacing the node, so adding the same mnemonic
            // twice under one parent is an error.
            if (parent.FindChild(leafMnemonic) != null)
            {
                throw new ApplicationException("Specified node \"" + leafMnemonic + "\" already exists.");
            }

            ScpiNode child = CreateScpiNode(leafMnemonic, commandAction, queryAction, scpiParameter);
            child.CustomerVisible = isCustomerVisible;
            parent.AddChild(child);
        }

        /// <summary>
        /// Helper method to create a ScpiNode vonforming to a given mnemonic.
        /// </summary>
        /// <param name="mnemonic">the mnemonic of the node</param>
        /// <param name="commandAction">an action (if exists) of command</param>
        /// <param name="queryAction">an action (if exists) of query</param>
        /// <param name="scpiParameter">a parameter (if exists) to this node</param>
        private static ScpiNode CreateScpiNode(string mnemonic,
                                               Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction commandAction,
                                               Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction queryAction,
                                               Keysight.Ccl.Api.UI.Scpi.ScpiParameter scpiParameter)
        {
            // A node with neither command nor query cannot be created; a query-only node passes a
            // null command.
            if (commandAction == null && queryAction == null)
            {
                throw new ArgumentException("Either command or query should be available.");
            }

            Keysight.Ccl.Api.UI.Scpi.ScpiCommand command = null;
            Keysight.Ccl.Api.UI.Scpi.ScpiQuery query = null;

            if (commandAction != null)
            {
                // The same single parameter describes both the command argument and the query's
                // argument list, so set and get share one type and range.
                if (scpiParameter == null)
                {
                    command = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(null, commandAction);
                }
                else
                {
                    command = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { scpiParameter }, commandAction);
                }
            }

            if (queryAction != null)
            {
                if (scpiParameter == null)
                {
                    query = new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, queryAction, null);
                }
                else
                {
                    query = new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, queryAction, new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { scpiParameter });
                }
            }

            return new ScpiNode(mnemonic, command, query);
        }
    }
}
