/*
 * Runs one measurement cycle of a combined GSM/EDGE measurement through a MAC measurement object.
 * OnSetup pushes parameters to the MAC and clears results, OnAcquisition executes it,
 * OnMacCompleted records that a capture finished, and OnProcessResults turns that capture into
 * results through a ResultsGenerator while holding the UI sync lock. Two flags link these steps:
 * m_didAcquisition is set on MAC completion and cleared after results are generated or on abort,
 * and m_isAborted makes result processing do nothing until the next setup.
 * ConstructRelationWithMac creates the MAC object, acquisition handlers, results generator and
 * setup assistant that the other methods use, and PrepareResources/ReleaseResources attach and
 * detach the MAC completion handler. The remaining helpers build SCPI nodes for array and enum
 * parameters and serve measure/read/fetch data by index.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using System.Xml.Serialization;
using System.Text;
using Keysight.Dca.Hooks;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Hooks;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Types;
using BriroDor.StateMachine;
using BriroDor.Utils;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using MeasCoreCommon;
using BriroDor.Data;
using Scpi = Keysight.Ccl.Api.UI.Scpi;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;


namespace BriroDor.Measurements.CombinedGsm
{
    public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
    {            
        #region public override void OnSetup()
        /// <summary>
        /// Starts a new cycle by clearing the abort flag, configuring and setting up the MAC, and
        /// clearing old results before any acquisition runs.
        /// </summary>
        protected override void OnSetup()
        {
            // Clearing this here re-enables OnProcessResults, which returns early while the flag
            // is set by OnAbort.
            m_isAborted = false;

            // The MAC parameters are set before m_macMeas.Setup() so that Setup works from the
            // current measurement settings.
            SetMacParametersOnSetup();

            m_macMeas.Setup();
			
            // and clear results
            m_ResultsGenerator.ClearResults();
            // Result data objects are cleared only when averaging is on, so a new averaging run
            // starts empty; with averaging off only the plain results are cleared.
            if (_averageState.Value)
            {
                m_ResultsGenerator.ClearResultDataObjects();
            }
        }
        #endregion

        #region public override void OnAcquisition()
        /// <summary>
        /// Passes the pipelining choice and the current average count to the MAC, then runs it;
        /// completion is reported later through OnMacCompleted.
        /// </summary>
        protected override void OnAcquisition()
        {
            // sweep parameters
            m_macMeas.PipelinedAcqEnabledLocal = base.PipelinedAcqSuitable;

            // The counter is read back in ExitProcessResults, which resets it to the average
            // number when the capture fails.
            m_macMeas.AverageCounter = _averageCounter.Value;

            m_macMeas.Execute();
        }
        #endregion

        #region public override void OnProcessResults()
        /// <summary>
        /// Generates results only if a MAC capture completed since the last run, but runs the
        /// pass/fail test on every call, including when no new capture arrived.
        /// </summary>
        protected override void OnProcessResults()
        {
            // After OnAbort the captured data may be partial, so nothing is processed until
            // OnSetup clears the flag.
            if (m_isAborted == true)
            {
                return;
            }
            // The lock keeps result generation and the pass/fail test from overlapping UI updates
            // that use the same sync root.
            lock (m_manager.UIUpdateSyncRoot)
            {
                // The flag is set by OnMacCompleted. Clearing it after Go() keeps a later call
                // from regenerating results from the same capture.
                if(m_didAcquisition)
                {
                    m_ResultsGenerator.RegionParameterList = m_RegionParameterList;
                    m_ResultsGenerator.Go();
                    m_didAcquisition = false;
                }

                // This runs outside the acquisition check, so limits are re-tested against the
                // latest results even when no new data arrived.
                m_ResultsGenerator.PassFailTest();
            }
        }
        #endregion

        #region protected override void ExitProcessResults()
        /// <summary>
        /// Closes a result-processing pass: it handles a failed capture, clears the dirty marker
        /// set by AbortAndRestart, and flags results as updated for the UI.
        /// </summary>
        protected override void ExitProcessResults()
        {
            // When the capture failed, the counter is set equal to the average number.
            if (m_macMeas.CaptureSuccess == false)
            {
                _averageCounter.Value = _averageNumber.Value;
            }
            // Cleared here and set in AbortAndRestart, so it is true only between a restart
            // request and the end of the next processing pass.
            _dirtyMarker.Value = false;
            SetStatusForUpdate();
        }
        #endregion

        #region private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        /// <summary>
        /// Chooses the trace to return for a measure/read/fetch index. For example, 0 gives a fresh
        /// copy of the raw IQ data, 10 to 17 give the float RF envelope traces, 4 to 9 first fill
        /// their scalar results, and then fall through to m_traceArray. Other indices, such as 1 to
        /// 3, read m_traceArray directly.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {        
            // Index 0 and indices 10 to 17 return float data from m_traceArrayFloat and never
            // reach the double trace lookup below.
            if (index == 0)
            {
                SAListValue<float> rawIqData = GetIqRawData();
                return rawIqData;
            }
            else if (10 <= index && index < 18)
            {
                SAListValue<float> rfEnvelopeData = GetRfEnvelope(index);
                return rfEnvelopeData;
            }
            else if (index == 4)
            {
                m_ResultsGenerator.SetScalarResult4();
            }
            else if (index == 5)
            {
                m_ResultsGenerator.SetScalarResult5();
            }
            else if (index == 6 || index == 7)
            {
                m_ResultsGenerator.SetScalarResult67();
            }
            else if ( index == 8 || index == 9)
            {
                m_ResultsGenerator.SetScalarResult89();
            }

            // Indices 4 to 9 reach this line only after their SetScalarResult call, so the
            // returned array already holds the values computed from the latest results.
            if (m_traceArray[index].Value != null && m_traceArray[index].Value.Length > 0)
            {
                return m_traceArray[index].Value;
            }
            else
            {
                // An empty or null trace is answered with a one-element array of 0.0 rather than
                // an empty list, so a query always returns at least one value.
                return new SAListValue<double>(new double[1]);
            }
        }
        #endregion

        #region private SAListValue<float> GetIqRawData()
        /// <summary>
        /// Copies the MAC's IQ capture into m_IQRawDataTrace_Copy and stores the shared handle in
        /// slot 0 of m_traceArrayFloat. The returned data stays fixed while the MAC moves on to the
        /// next capture.
        /// </summary>
        private SAListValue<float> GetIqRawData()
        {
            #region copy the raw data in a shared array that will not change until the next increment
            // With no capture, a one-element float array of 0 is copied instead, so callers get
            // length 1 rather than an empty trace.
            if (m_macMeas.IqAcqDataFloat == null || m_macMeas.IqAcqDataFloat.Length == 0)
            {
           
                // The same copy buffer is reused on both branches, so each call replaces whatever
                // the previous call left in slot 0.
                m_traceArrayFloat[0].Value = ListValueUtil.CopyAndGetSAListValue(new float[1], m_IQRawDataTrace_Copy);
            }
            else
            {
            // copy and get a shared handle for the data
                m_traceArrayFloat[0].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.IqAcqDataFloat, m_IQRawDataTrace_Copy);
            }
            #endregion copy the raw data 

            // The value returned is the handle just stored in slot 0, not the MAC's own array.
            return m_traceArrayFloat[0].Value;
        }
        #endregion
        
        #region private SAListValue<float> GetRfEnvelope(int index)
        /// <summary>
        /// Unlike GetIqRawData, this makes no copy and returns whatever is already in the float
        /// trace slot for the index.
        /// </summary>
        private SAListValue<float> GetRfEnvelope(int index)
        {
            // The range check is a debug assertion only; the indexing below runs either way.
            AssertUtil.DebugAssert("CopyRfEnvelope", 10 <= index && index < 18,
                      "index (" + index + ") out of range");

            return m_traceArrayFloat[index].Value;
        }
        #endregion

        #region public void ConstructRelationWithMac(const String& appName)
        /// <summary>
        /// Builds the objects the measurement cycle depends on: the MAC measurement, the IQ and
        /// swept acquisition handlers, auto-ranging, the results generator and the setup assistant.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory macFactory = MacMetaFactory.Create();
            // The factory result is cast to the concrete MAC type, because the cycle methods use
            // members of that type such as Execute, CaptureSuccess and IqAcqDataFloat.
            m_macMeas = (BriroDor.MAC.CombinedGsm)macFactory.CreateMeasurement("BriroDor.MAC.CombinedGsm", appName, "MeasScience");
            m_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            // Both acquisition handlers are created on the physics server host taken from the
            // IPhysicsRequestFactories service, the same host later given to the MAC.
            m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsRequestFactories.HostName);
            m_commonSweptAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", physicsRequestFactories.HostName);
            // The null checks guard only the observer registration; AutoRanging below receives the
            // handlers even when one is null.
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            }
            if (m_commonSweptAcq != null)
            {
                m_commonSweptAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            }
            m_autoRanging = new AutoRanging(DataDictionary, m_commonIQAcq, m_commonSweptAcq);

            // The server location, platform database and server service are assigned before
            // Initialize, so initialization sees them.
            m_macMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
            m_macMeas.PlatformDatabase = m_platformDB;
            m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_macMeas.Initialize(null);

            // ResultsGenerator is built after the MAC is initialized and receives both the double
            // and float array managers, which hold the trace data it fills.
            m_ResultsGenerator = new ResultsGenerator(m_macMeas
                                                        , DataDictionary
                                                        , _statusBitsManager
                                                        , GetArrayManagerMeas<double>()
                                                        , GetArrayManagerMeas<float>());
           
            // Ranging add-on
            m_setupAssistant = new SetupAssistant(this, m_macMeas);

            // The RF input power ranging step is added only when that ranging is available, so
            // otherwise the setup assistant carries no ranging operation.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
            
        }
        #endregion

        #region Create Scpi Nodes
        // This method creates a ScpiNode whose command and query use a Boolean list parameter.
        private ScpiNode CreateBoolScpiNode(string nodeName, CommandUIAction commandUIAction, QueryUIAction queryUIAction, ListDataElement dummyDataElement)
        {
            // The default true is set on the data element that the list parameter uses for both
            // input and output.
            BooleanDataElement boolDataElement = new BooleanDataElement(true);
            BoolParameter inputOutputParameter = new BoolParameter(boolDataElement);

            ListParameter listParameter = new ListParameter(dummyDataElement);
            // Only comma-separated ASCII lists are accepted as input; block data is turned off,
            // and responses are also ASCII.
            listParameter.EnableAsciiListInput = true;
            listParameter.EnableBlockInput = false;
            listParameter.InputParameter = inputOutputParameter;
            listParameter.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.Ascii;
            listParameter.OutputParameter = inputOutputParameter;

            // The command and the query share one list parameter, so they accept and return the
            // same list format.
            Scpi.ScpiCommand command = new Scpi.ScpiCommand(new Scpi.ScpiParameter[] { listParameter }, commandUIAction);

            // The query takes no input parameters and returns the list parameter as its response.
            Scpi.ScpiQuery query = new Scpi.ScpiQuery(null, queryUIAction, new Scpi.ScpiParameter[] { listParameter });

            return new Scpi.ScpiNode(nodeName, command, query);

        }

        #region Creates for different classes of array type of parameters
        ///<summary>
        ///Creates SCPI node with command delegates for 'CALC' with frequency array type
        ///</summary>
        private ScpiNode CreateFreqArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            //Create read-write assigner
            ParameterArrayScpiDelegates psd = new ParameterArrayScpiDelegates(DataDictionary, nameString);
            
            //Create write-only assigner
            Hashtable platformDB = DataDictionary["PlatformDatabase"] as Hashtable;
            
            // The dummy parameter carries limits, accuracy, format and stepping for the
            // registration below; it does not hold the array data itself.
            IFrequencyParameter dummyParam = new FrequencyParameter();
            // Only element 0 of the stored array supplies these settings, and they apply to the
            // whole registration.
            IFrequencyParameterArray rangeParam = DataDictionary.SafeGet<IFrequencyParameterArray>(nameString);

            dummyParam.MaxValue = rangeParam[0].MaxValue;
            dummyParam.MinValue = rangeParam[0].MinValue;
            dummyParam.Accuracy = rangeParam[0].Accuracy;
            dummyParam.FormatString = rangeParam[0].FormatString;
            dummyParam.StepProvider = rangeParam[0].StepProvider;
            dummyParam.RpgProvider = rangeParam[0].RpgProvider;

            // Registers one SCPI entry for the view with a default argument of a single 0.0,
            // sharing the same command and query delegates as the returned node.
            m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic,
                                            psd.CommandDelegate, psd.QueryDelegate,
                                            new object[] { new ListValue(new double[] { 0d }) },
                                            new object[] { new ListValue(new double[] { 0d }) },
                                            dummyParam, // ref IAgilentObject param,
                                            null // AllocHandlerDelegate allocHandler
                                            );

            // The node's range comes from the platform database's FreqMin and FreqMax. The
            // (double) unboxing requires that PlatformDatabase is a Hashtable storing both keys as
            // boxed doubles.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                                       nodeName,
                                       ScpiNodeUtility.DataElementType.FrequencyParameter,
                                       1e9,
                                       (double)platformDB["FreqMin"],
                                       (double)platformDB["FreqMax"],
                                       null,
                                       psd.CommandDelegate,
                                       psd.QueryDelegate,
                                       null     // Accuracy
                                       );
        }

        ///<summary>
        ///Creates SCPI node with command delegates for 'CALC' with frequency array type and numeric suffix
        ///</summary>
        private ScpiNode CreateFreqArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix, string scpiMnemonic, string viewName)
        {
            //Create read-write assigner
            ParameterArrayScpiDelegatesWithNumericSuffix psd = new ParameterArrayScpiDelegatesWithNumericSuffix(DataDictionary, nameString);
            
            //Create write-only assigner
            Hashtable platformDB = DataDictionary["PlatformDatabase"] as Hashtable;
            
            // Same as the non-suffixed overload, except that settings are read from the array for
            // suffix 0 and one SCPI entry is registered per suffix.
            IFrequencyParameter dummyParam = new FrequencyParameter();
            // The range of the suffix-0 array is used for every suffix, so all suffixes share its
            // limits and format.
            IFrequencyParameterArray rangeParam = DataDictionary.SafeGet<IFrequencyParameterArray>(nameString + "0");

            dummyParam.MaxValue = rangeParam[0].MaxValue;
            dummyParam.MinValue = rangeParam[0].MinValue;
            dummyParam.Accuracy = rangeParam[0].Accuracy;
            dummyParam.FormatString = rangeParam[0].FormatString;
            dummyParam.StepProvider = rangeParam[0].StepProvider;
            dummyParam.RpgProvider = rangeParam[0].RpgProvider;

            // The loop includes both ends of the range. For example, MinValue 1 and MaxValue 3
            // with mnemonic "X#" register X1, X2 and X3.
            for (int i = numericSuffix.MinValue; i <= numericSuffix.MaxValue; i++)
            {
                // Each default argument array puts the suffix i before the one-element list, so
                // the delegates receive the suffix first.
                m_manager.AddNonDataObjectScpi(viewName.Replace("#", i.ToString()), scpiMnemonic.Replace("#", i.ToString()),
                                                psd.CommandDelegate, psd.QueryDelegate,
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                dummyParam, // ref IAgilentObjectparam
                                                null // AllocHandlerDelegate allocHandler
                                                );
            }

            // The suffix element is passed to the node, so one node serves all suffixes while the
            // per-suffix entries above stay separate.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                                       nodeName,
                                       ScpiNodeUtility.DataElementType.FrequencyParameter,
                                       numericSuffix,
                                       1e9,
                                       (double)platformDB["FreqMin"],
                                       (double)platformDB["FreqMax"],
                                       null,
                                       psd.CommandDelegate,
                                       psd.QueryDelegate,
                                       null     // Accuracy
                                       );
        }

        ///<summary>
        ///Creates SCPI node with command delegates for 'CALC' with relative amplitude array type
        ///</summary>
        private ScpiNode CreateRelAmpArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix, string scpiMnemonic, string viewName)
        {
            //Create read-write assigner
            ParameterArrayScpiDelegatesWithNumericSuffix psd = new ParameterArrayScpiDelegatesWithNumericSuffix(DataDictionary, nameString);

            IRelativeAmplitudeParameter dummyParam = new RelativeAmplitudeParameter();
            // Like the frequency version, settings come from element 0 of the suffix-0 array.
            IRelativeAmplitudeParameterArray rangeParam = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(nameString + "0");

            dummyParam.MaxValue = rangeParam[0].MaxValue;
            dummyParam.MinValue = rangeParam[0].MinValue;
            dummyParam.Accuracy = rangeParam[0].Accuracy;
            dummyParam.FormatString = rangeParam[0].FormatString;
            dummyParam.StepProvider = rangeParam[0].StepProvider;
            dummyParam.RpgProvider = rangeParam[0].RpgProvider;

            // The same dummyParam instance is passed to every suffix registration.
            for (int i = numericSuffix.MinValue; i <= numericSuffix.MaxValue; i++)
            {
                m_manager.AddNonDataObjectScpi(viewName.Replace("#", i.ToString()), scpiMnemonic.Replace("#", i.ToString()),
                                                psd.CommandDelegate, psd.QueryDelegate,
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                dummyParam, // ref IAgilentObjectparam
                                                null // AllocHandlerDelegate allocHandler
                                                );
            }

            // The node's range is fixed here at -200 to 200 rather than read from the platform
            // database.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                                       nodeName,
                                       ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
                                       numericSuffix,
                                       0,
                                       -200,
                                       200,
                                       null,
                                       psd.CommandDelegate,
                                       psd.QueryDelegate,
                                       null     // Accuracy
                                       );
        }

        ///<summary>
        ///Creates SCPI node with command delegates for 'CALC' with absolute amplitude array type
        ///</summary>
        private ScpiNode CreateAbsAmpArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix, string scpiMnemonic, string viewName)
        {
            //Create read-write assigner
            ParameterArrayScpiDelegatesWithNumericSuffix psd = 
                new ParameterArrayScpiDelegatesWithNumericSuffix(DataDictionary, nameString);

            IAmplitudeParameter dummyParam = new AmplitudeParameter();
            IAmplitudeParameterArray rangeParam = DataDictionary.SafeGet<IAmplitudeParameterArray>(nameString + "0");

            dummyParam.MaxValue = rangeParam[0].MaxValue;
            dummyParam.MinValue = rangeParam[0].MinValue;
            dummyParam.Accuracy = rangeParam[0].Accuracy;
            dummyParam.FormatString = rangeParam[0].FormatString;
            // Unlike the other dummy parameters, this one has its internal unit set explicitly to
            // dBm.
            dummyParam.InternalUnit = AntennaAmplitudeUnit.dBm;
            dummyParam.StepProvider = rangeParam[0].StepProvider;
            dummyParam.RpgProvider = rangeParam[0].RpgProvider;

            for (int i = numericSuffix.MinValue; i <= numericSuffix.MaxValue; i++)
            {
                m_manager.AddNonDataObjectScpi(viewName.Replace("#", i.ToString()), scpiMnemonic.Replace("#", i.ToString()),
                                                psd.CommandDelegate, psd.QueryDelegate,
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                dummyParam, // ref IAgilentObjectparam
                                                null // AllocHandlerDelegate allocHandler
                                                );
            }

            // The node uses the same fixed -200 to 200 range as the relative amplitude node.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                                       nodeName,
                                       ScpiNodeUtility.DataElementType.AmplitudeParameter,
                                       numericSuffix,
                                       0,
                                       -200,
                                       200,
                                       null,
                                       psd.CommandDelegate,
                                       psd.QueryDelegate,
                                       null     // Accuracy
                                       );
        }

        ///<summary>
        ///Creates SCPI node with command delegates for 'CALC' with time array type
        ///</summary>
        private ScpiNode CreateTimeArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix, string scpiMnemonic, string viewName)
        {
            //Create read-write assigner
            ParameterArrayScpiDelegatesWithNumericSuffix psd =
                new ParameterArrayScpiDelegatesWithNumericSuffix(DataDictionary, nameString);

            ITimeParameter dummyParam = new TimeParameter();
            // Settings for every suffix come from element 0 of the suffix-0 time array.
            ITimeParameterArray rangeParam = DataDictionary.SafeGet<ITimeParameterArray>(nameString + "0");

            dummyParam.MaxValue = rangeParam[0].MaxValue;
            dummyParam.MinValue = rangeParam[0].MinValue;
            dummyParam.Accuracy = rangeParam[0].Accuracy;
            dummyParam.FormatString = rangeParam[0].FormatString;
            dummyParam.StepProvider = rangeParam[0].StepProvider;
            dummyParam.RpgProvider = rangeParam[0].RpgProvider;

            for (int i = numericSuffix.MinValue; i <= numericSuffix.MaxValue; i++)
            {
                m_manager.AddNonDataObjectScpi(viewName.Replace("#", i.ToString()), scpiMnemonic.Replace("#", i.ToString()),
                                                psd.CommandDelegate, psd.QueryDelegate,
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                new object[] { i, new ListValue(new double[] { 0d }) },
                                                dummyParam, // ref IAgilentObjectparam
                                                null // AllocHandlerDelegate allocHandler
                                                );
            }

            // The time array node is limited to -1 to 1.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                                       nodeName,
                                       ScpiNodeUtility.DataElementType.TimeParameter,
                                       numericSuffix,
                                       0,
                                       -1,
                                       1,
                                       null,
                                       psd.CommandDelegate,
                                       psd.QueryDelegate,
                                       null     // Accuracy
                                       );
        }

        ///<summary>
        ///Creates SCPI node with command delegates for 'CALC' with return Enum type
        ///
        ///CALC data class:
        ///    Radio Format
        ///</summary>
        private ScpiNode CreateGsmEdgeEnumArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            //Create read-write assigner
            GsmEdgeEnumParameterArrayScpiDelegates psd =
                new GsmEdgeEnumParameterArrayScpiDelegates(DataDictionary, nameString);

            // Query response parameters can be of any type(buy may differ), so a generic type 
            // is used here for the dummy parameter array
            ListDataElement queryInputParameterArray = new ListDataElement(new Keysight.Ccl.Api.UI.Scpi.QueryParameterValue[0]);

            // Create command and query delegates and AgilentObject to store the data
            ListDataElement commandArgs = new ListDataElement(new BriroDor.MAC.CombinedGsm.RadioFormatType[] { 0 });

            // The command takes only the list of radio formats; this enum array has no numeric
            // suffix.
            CommandUIAction commandUIAction = new CommandUIAction(psd.CommandDelegate, null, new IScpiSetting[] { commandArgs });
            QueryUIAction queryUIAction = new QueryUIAction(psd.QueryDelegate, commandArgs, new IScpiSetting[] { queryInputParameterArray });

            // GSM is the default for the single enum element parsed from or written to each list
            // entry.
            EnumDataElement inputDataParameter = new EnumDataElement(BriroDor.MAC.CombinedGsm.RadioFormatType.GSM);

            // Registered once, not per suffix, with a default list holding the enum value 0.
            m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic,
                                psd.CommandDelegate, psd.QueryDelegate,
                                new object[] { new ListValue(new BriroDor.MAC.CombinedGsm.RadioFormatType[] { 0 }) },
                                new object[] { new ListValue(new BriroDor.MAC.CombinedGsm.RadioFormatType[] { 0 }) },
                                new EnumParameter<BriroDor.MAC.CombinedGsm.RadioFormatType>(true, null), // ref IAgilentObject param,
                                null // AllocHandlerDelegate allocHandler
                                );

            // commandArgs is both the command setting and the query response element, so the query
            // returns the same list type the command accepts.
            return CreateEnumScpiNode(
                       nodeName,
                       commandUIAction,
                       queryUIAction,
                       commandArgs,
                       inputDataParameter
            );
        }

        ///<summary>
        ///Creates SCPI node with command delegates for 'CALC' with return Enum type
        ///
        ///CALC data class:
        ///    Abs Rel And Or
        ///</summary>
        private ScpiNode CreateAbsRelAndOrEnumArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix, string scpiMnemonic, string viewName)
        {
            //Create read-write assigner
            AbsRelAndOrEnumParameterArrayScpiDelegatesWithNumericSuffix psd =
                new AbsRelAndOrEnumParameterArrayScpiDelegatesWithNumericSuffix(DataDictionary, nameString);

            // Query response parameters can be of any type(buy may differ), so a generic type 
            // is used here for the dummy parameter array
            ListDataElement queryInputParameterArray = new ListDataElement(new Keysight.Ccl.Api.UI.Scpi.QueryParameterValue[0]);

            // Create command and query delegates and AgilentObject to store the data
            ListDataElement commandArgs = new ListDataElement(new AbsRelAndOrType[] { AbsRelAndOrType.Abs });

            // The numeric suffix is the first setting for both the command and the query, ahead of
            // the list, matching the per-suffix default arguments below.
            CommandUIAction commandUIAction = new CommandUIAction(psd.CommandDelegate, null, new IScpiSetting[] { numericSuffix, commandArgs });
            QueryUIAction queryUIAction = new QueryUIAction(psd.QueryDelegate, commandArgs, new IScpiSetting[] { numericSuffix, queryInputParameterArray });

            EnumDataElement inputDataParameter = new EnumDataElement(AbsRelAndOrType.Abs);

            // One EnumParameter instance is shared by every suffix registration in the loop.
            IEnumParameter enumParam = new EnumParameter<AbsRelAndOrType>(true, null);

            // The loop includes both ends, with "#" replaced by the suffix in both the view name
            // and the mnemonic.
            for (int i = numericSuffix.MinValue; i <= numericSuffix.MaxValue; i++)
            {
                m_manager.AddNonDataObjectScpi(viewName.Replace("#", i.ToString()), scpiMnemonic.Replace("#", i.ToString()),
                                                psd.CommandDelegate, psd.QueryDelegate,
                                                new object[] { i, new ListValue(new AbsRelAndOrType[] { AbsRelAndOrType.Abs }) },
                                                new object[] { i, new ListValue(new AbsRelAndOrType[] { AbsRelAndOrType.Abs }) },
                                                enumParam, // ref IAgilentObject param
                                                null // AllocHandlerDelegate allocHandler
                                                );
            }

            return CreateEnumScpiNode(
                       nodeName,
                       commandUIAction,
                       queryUIAction,
                       commandArgs,
                       inputDataParameter
                       );
        }

        ///<summary>
        ///Creates a single Enum SCPI node based on the every 2 line part provided by CALC interface file
        ///    EnumDataElement retVal = new EnumDataElement(<SomeEnumType>.<DefaultValue>);
        ///    EnumDataElement commandArgs = new EnumDataElement(<SomeEnumType>.<DefaultValue>);
        ///</summary>
        private ScpiNode CreateEnumScpiNode(string nodeName,
                                   CommandUIAction commandUIAction, QueryUIAction queryUIAction,
                                   ListDataElement dummyDataElement, EnumDataElement inputOutputDataElement)
        {
            // The enum element serves as the parameter for both input and output of each list
            // entry.
            Scpi.EnumParameter enumParameter = new Scpi.EnumParameter(inputOutputDataElement);

            // As in CreateBoolScpiNode, input is ASCII lists only, with no block input, and the
            // output format is ASCII.
            Keysight.Ccl.Api.UI.Scpi.ListParameter listParameter = new Keysight.Ccl.Api.UI.Scpi.ListParameter(dummyDataElement);
            listParameter.EnableAsciiListInput = true;
            listParameter.EnableBlockInput = false;
            listParameter.InputParameter = enumParameter;
            listParameter.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.Ascii;
            listParameter.OutputParameter = enumParameter;

            Scpi.ScpiCommand command = new Scpi.ScpiCommand(new Scpi.ScpiParameter[] { listParameter }, commandUIAction);

            // The query has no input parameters and answers with the same list parameter the
            // command uses.
            Scpi.ScpiQuery query = new Scpi.ScpiQuery(null, queryUIAction, new Scpi.ScpiParameter[] { listParameter });

            return new Scpi.ScpiNode(nodeName, command, query);
        }
        #endregion Creates for different classes of array type of parameters
        #endregion Create Scpi Nodes

        #region public override on-event functions
        
        #region private void OnMacCompleted(object sender, EventArgs args)
        /// <summary>
        /// Subscribed to the MAC's Completed event in PrepareResources. This is the only place in
        /// this file that sets m_didAcquisition to true.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            // The MAC's status bits are copied before the post-acquisition event is signalled, so
            // they are in place when results are processed.
            _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
			
			// This flag is set before PostAcq is signalled so that the OnProcessResults that
			// follows sees the new capture.
			m_didAcquisition = true;

            SignalMeasControlEv(MeasControlEv.PostAcq);
        }
        #endregion
        
        #region protected override void OnAbort()
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Setting this makes OnProcessResults skip until OnSetup clears it.
            m_isAborted = true;
            // Clearing this keeps a capture that completed before the abort from producing results
            // later.
            m_didAcquisition = false;
            m_macMeas.Abort();
        }
        #endregion
        
        /// <summary>
        /// Has the EventHandler signature, so it can be attached to events; it calls the
        /// parameterless AbortAndRestart.
        /// </summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }
        #endregion

        /// <summary>
        /// The dirty marker is set before the base restart and cleared again in ExitProcessResults.
        /// </summary>
        public override void AbortAndRestart(bool forceRestart)
        {
            _dirtyMarker.Value = true;
            base.AbortAndRestart(forceRestart);
        }

        #region private void OnPresetting(object sender, EventArgs e)
        /// <summary>
        /// The base preset runs first, then the electrical attenuator state parameter is enabled.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            IBooleanParameter elecAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            elecAtten.Enabled = true;
        }
        #endregion
        
        #region PrepareResources()
        /// <summary>
        /// The base resources are prepared first, then the IQ copy buffer, the MAC hookup, the
        /// limit mask, the results generator and trigger events.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            // The segment is allocated once here and reused by every GetIqRawData copy.
            AllocSegment(m_IQRawDataTrace_Copy, 8000000);
            // The length is set to zero, so the buffer holds no samples until GetIqRawData copies
            // into it.
            m_IQRawDataTrace_Copy.Resize(0);

            // connect MAC observer
            m_macMeas.Completed += new EventHandler(OnMacCompleted);
            // The handler is attached before the MAC is enabled, so the Completed event of the
            // first run reaches OnMacCompleted.
            m_macMeas.Enabled = true;

            // limit mask
            GsmLimitMask.PrepareResources(MeasMode.GMSK);

            // The limit mask is prepared in GMSK mode.
            m_ResultsGenerator.PrepareResources();
            _triggerParamEvents.PrepareResources();
        }
        #endregion

        #region ReleaseResources()
        /// <summary>
        /// Releases in roughly the reverse order of PrepareResources and calls the base last.
        /// </summary>
        public override void ReleaseResources()
        {
            GsmLimitMask.ReleaseResources();
            m_ResultsGenerator.ReleaseResources();
            
            m_macMeas.Enabled = false;
            // Removing works with a new delegate because delegates that wrap the same method on
            // the same instance compare equal.
            m_macMeas.Completed -= new EventHandler(OnMacCompleted);

            base.ReleaseResources();
        }
        #endregion

        #region GET/SET
        /// <summary>
        /// Sets the shared ResultsUpdated flag, which GetStatusForUpdate reads and clears.
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_manager.ResultsUpdated = true;
        }
        /// <summary>
        /// Reads and resets the flag in one call. After a true result, the next call returns false
        /// until SetStatusForUpdate runs again.
        /// </summary>
        public bool GetStatusForUpdate()
        {
            bool result = m_manager.ResultsUpdated;
            m_manager.ResultsUpdated = false;
            return result;
        }

        /// <summary>
        /// GSM maps to GMSK. EDGE, and any other radio format value, map to EDGE.
        /// </summary>
        private MeasMode GetMeasMode(BriroDor.MAC.CombinedGsm.RadioFormatType radioFormat)
        {
            switch (radioFormat)
            {
                case BriroDor.MAC.CombinedGsm.RadioFormatType.GSM: return MeasMode.GMSK;
                case BriroDor.MAC.CombinedGsm.RadioFormatType.EDGE: return MeasMode.EDGE;
                default: return MeasMode.EDGE;
            }
        }

        /// <summary>
        /// Only GSM gives the GSM burst mode; every other value gives EDGE, the same fallback as
        /// GetMeasMode.
        /// </summary>
        private GsmBurstMode GetBurstMode(BriroDor.MAC.CombinedGsm.RadioFormatType radioFormat)
        {
            return radioFormat == BriroDor.MAC.CombinedGsm.RadioFormatType.GSM ? GsmBurstMode.GSM : GsmBurstMode.EDGE;
        }

        #endregion
    } // GsmCombinedMeasurement
} // BriroDor.Measurements.CombinedGsm
