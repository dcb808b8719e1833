/*
 * Runs a list power step measurement on one of two acquisition engines, an IQ capture engine or a
 * list sweep engine, picked by the DataAcqMode parameter at each setup, acquisition, result and
 * abort step. The constructor builds parameter state, the SCPI command table, dependency
 * resolution and event wiring. ConstructRelationWithMac must then create both engines, the setup
 * helper, the two result generators and the serializer before resources are prepared or a
 * measurement runs. Each cycle sets up and runs the active engine and waits for its Completed
 * event. Under SyncRootForResultUpdate it then pulls results into the matching generator and
 * raises ResultUpdated. SCPI nodes expose the per-step list settings and indexed result queries.
 */
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Agilent.TMFrameworkInternal;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using Keysight.SA.Data.CdfExtensions;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Measurements.Misc;
using Keysight.SAPhysics.Interfaces30;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;
using System.Windows.Forms;
using BriroDor.Serialize;
using BriroDor.Measurements.VSA;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using CoupleType = BriroDor.Types.CoupleType;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.ListPowerStep
{
  //=====================================================================================
  public class LPSMeasurement : MeasurementBase, ITableFormViewMeasurement, ITableFormParameterViewMeasurement
	{
    #region Data Members

    /// <summary>
    /// Holds the acquisition mode. Every mode-dependent branch compares it with
    /// DataAcqMode.IqCapture, and any other value routes work to the sweep engine.
    /// </summary>
    private IEnumParameter m_DataAcqMode;

    /// <summary>
    /// Engine used in IQ capture mode. It is created in ConstructRelationWithMac and stays null
    /// until then.
    /// </summary>
    private BriroDor.MAC.ListPowerStep m_IqMacMeas;
    /// <summary>
    /// Engine used in every mode other than IQ capture. It is created in ConstructRelationWithMac.
    /// </summary>
    private ListSweepPowerStep m_SweepMacMeas;

    /// <summary>
    /// Registered under DataContainerType.ListPwrStep. It shares SyncRootForResultUpdate, so
    /// serialization and result generation do not overlap.
    /// </summary>
    private LPSResultSerializer m_xsb;
    private LPSSetupMac m_SetupMac;
    private LPSResultsGenerator m_ResultsGenerator;
    /// <summary>
    /// Result generator for sweep mode. It mirrors m_ResultsGenerator but reads from
    /// m_SweepMacMeas.
    /// </summary>
    private LPSSweptResultsGenerator m_SweptResultsGenerator;

    /// <summary>
    /// Created in CreateStateFactory. InitializeEvents subscribes to it, so it must exist before
    /// InitializeEvents runs.
    /// </summary>
    private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;

    private IDoubleParameter m_SampleRate;
    private IEnumParameter m_IFGain;
    /// <summary>
    /// Hardware IF gain flag. It decides whether Low IF gain maps to 10 or 0 on the IQ engine, and
    /// OnProcessResults clears it after an ADC overload.
    /// </summary>
    private IBooleanParameter m_IFGainHw;
    private ErrorsAndWarningsTable m_ErrorsAndWarningsTable;
    private IMessageService m_messageService;
    /// <summary>
    /// Created in CreateTriggerParams and given resources in PrepareResources.
    /// </summary>
    protected TriggerParamEvents _triggerParamEvents;
    #endregion

    //---------------------
    #region Public Properties

    public LPSResultsGenerator ResultsGen
    {
      // Only the IQ-mode generator is exposed here; the sweep-mode generator is not.
      get { return m_ResultsGenerator; }
    }

    /// <summary>
    /// Lock shared by OnProcessResults and the result serializer. Readers of generator output
    /// should take it so they never see a half-built result set.
    /// </summary>
    public object SyncRootForResultUpdate { get; private set; }

    /// <summary>
    /// Filled first from the data dictionary in CreateParameterSCPICommandTable. The array SCPI
    /// builders called from AddScpi then add more entries, so the table must exist before AddScpi
    /// runs.
    /// </summary>
    public ParameterSCPICommandTable ParameterSCPICommandTable { get; private set; }

    public IEnumerable<ICategory> RowDefinitions { get; private set; }
    
    #endregion
  
    #region Public Events

    /// <summary>
    /// Raised inside the result lock after the active generator finishes. Handlers run while the
    /// lock is held.
    /// </summary>
    public event EventHandler ResultUpdated;
    #endregion

    //***********************************************************************
		public LPSMeasurement(string name, IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig)
      : base(name, app, measConfig)
		{
      // The message service may be null. DoAutoCouple checks for that, but the other message paths
      // call it directly.
      m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
      ScpiName = "LPSTep";
      DisplayName = "List Power Step";
      // Marks the data collection step as skipped.
      SkipDataCollect = true; 

      // Created before Initialize so the lock object exists when ConstructRelationWithMac later
      // builds the serializer around it.
      SyncRootForResultUpdate = new object();

      Initialize();
    }
      
    /// <summary>
    /// Order matters here. The state factories create the parameters that every later step looks up
    /// by name. CreateStateFactory also creates m_diagDataAcqEventHandlers, which InitializeEvents
    /// subscribes to, and the dependency resolver needs the cached parameters and registered dep
    /// infos before events can trigger it.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      base._viewAdapter.InitializeDisplayTitle("List Power Step", MeasurementViewAdapter.DisplayTitleScpi.LPSTep);
      using (StateFactoryManager factoryManager = new StateFactoryManager(this.DataDictionary, this.ScpiExtender))
      {
        CreateStateFactory(factoryManager);
      }

      CreateParameterSCPICommandTable();
      InitializeOtherDataObjects();
      InitializeDR();
      InitializeEvents();
		}

    /// <summary>
    /// Both engines are disposed only on an explicit dispose, but the fields are nulled on every
    /// path so no later call reaches a disposed engine.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (m_IqMacMeas != null)
        {
          m_IqMacMeas.Dispose();
        }
        if (m_SweepMacMeas != null)
        {
          m_SweepMacMeas.Dispose();
        }
      }
      m_IqMacMeas = null;
      m_SweepMacMeas = null;
      base.Dispose(disposing);
    }

    /// <summary>
    /// Must run after construction and before PrepareResources, OnSetup or any SCPI fetch, because
    /// those dereference the engines and generators created here. The setup helper and both
    /// generators take the engines, so the engines must be created and initialized first. The
    /// serializer is built last because it wraps both generators.
    /// </summary>
    public void ConstructRelationWithMac(string appName)
    {
      MacFactory factory = MacMetaFactory.Create();

      // The MAC measurements provide an instantiation of the actual measurement package.
      m_IqMacMeas = (BriroDor.MAC.ListPowerStep)factory.CreateMeasurement("BriroDor.MAC.ListPowerStep", appName, "MeasScience");
      // The two casts depend on the factory returning the named types. A mismatch throws
      // InvalidCastException here.
      m_SweepMacMeas = (ListSweepPowerStep)factory.CreateMeasurement("BriroDor.MAC.ListSweepPowerStep", appName, "MeasScience");

      // Both engines report array allocation to the base observer, so memory tracking covers
      // whichever mode is active.
      m_IqMacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
      m_SweepMacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);

      IPhysicsRequestFactories physicsServerInfo = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
      m_IqMacMeas.PhysicsServerLocation = physicsServerInfo.HostName;
      m_IqMacMeas.Initialize(null);

      m_SweepMacMeas.PhysicsServerLocation = physicsServerInfo.HostName;
      // Caps the sweep engine at 20001 points. It is set before Initialize so the engine can size
      // itself with it.
      m_SweepMacMeas.MaxSweepPoints = 20001;
      m_SweepMacMeas.Initialize(null);

      // The factory method name is spelled as the factory declares it.
      m_ErrorsAndWarningsTable = factory.GetErrorsAndWarnignsTable();

      // The setup helper receives this measurement and both engines. OnSetup calls it before
      // either engine's own Setup.
      m_SetupMac = new LPSSetupMac(this, m_IqMacMeas, m_SweepMacMeas, DataDictionary, true);
      m_ResultsGenerator = new LPSResultsGenerator(m_IqMacMeas, DataDictionary, _statusBitsManager, false, GetArrayManagerMeas<Double>(), GetArrayManagerMeas<Single>());
      m_SweptResultsGenerator = new LPSSweptResultsGenerator(m_SweepMacMeas, DataDictionary, _statusBitsManager, false, GetArrayManagerMeas<Double>(), GetArrayManagerMeas<Single>());

      InitializeMeasResultSerializer();
    }

    /// <summary>
    /// First pushes the measurement parameters into the engines through the setup helper, then sets
    /// up only the active engine. In IQ mode the memory check runs after Setup because it reads the
    /// engine's actual sample interval, which is known only once setup has been applied.
    /// </summary>
    protected override void OnSetup()
    {
      ResetMacParametersOnSetup();

      if (m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
      {
        m_IqMacMeas.Setup();
        // Add memory check
        MemoryLimitCheck();
      }
      else
      {
        m_SweepMacMeas.Setup();
        // The hardware list sweep check runs only when the CheckHwAccListSweep flag is set. It
        // posts an advisory message for each rule the list breaks.
        if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("CheckHwAccListSweep")).Value)
        {
          bool valid = CheckHwAccListSweepSequence();
        }
        m_SweepMacMeas.ValidHwAccListSweep = true;
      }
    }

    protected override void OnReady()
    {
    }

    /// <summary>
    /// Pushes per-run settings to the active engine and starts it. Completion arrives later through
    /// OnMacCompleted.
    /// </summary>
    protected override void OnAcquisition()
    {
      if (m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
      {
        // IF gain is written to the engine only when the selection is Low. The value depends on
        // the hardware flag: 10 when it is set, 0 when it is not. After an ADC overload,
        // OnProcessResults clears the flag, so the next Low-gain run uses 0.
        if ((eIFGain)m_IFGain.Value == eIFGain.Low)
        {
          if (m_IFGainHw.Value == true)
          {
            m_IqMacMeas.IFGain = (10.0f);
          }
          else
          {
            m_IqMacMeas.IFGain = 0;
          }
        }

        // The engine count is one more than the current counter value. For example, a counter of 0
        // gives AverageCount 1 and a counter of 4 gives 5.
        m_IqMacMeas.AverageCount = AverageCounter.Value + 1;

        m_IqMacMeas.Execute();
      }
      else
      {
        m_SweepMacMeas.AverageCount = AverageCounter.Value + 1;

        m_SweepMacMeas.Execute();
      }     
    }

    /// <summary>
    /// Copies engine status into the status manager, then rebuilds results under
    /// SyncRootForResultUpdate. In each generator, GetMacResults runs before Go, so Go works on the
    /// data just fetched.
    /// </summary>
    protected override void OnProcessResults()
    {
      InputOverloadMessageUtil.PreviewInputOverload(m_SweepMacMeas.StatusBits, _statusBitsManager, m_messageService);

      if (m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
      {
        _statusBitsManager.SetStatusBits(m_IqMacMeas.StatusBits);
        // An ADC overload in IQ mode turns off hardware IF gain, which changes the gain
        // OnAcquisition applies on the next run.
        if (_statusBitsManager.AdcOverloadState)
        {
          m_IFGainHw.Value = false;
        }
      }
      else
      {
        _statusBitsManager.SetStatusBits(m_SweepMacMeas.StatusBits);
      }

      lock (SyncRootForResultUpdate)
      {
        if (m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
        {
          m_ResultsGenerator.GetMacResults();
          m_ResultsGenerator.Go();
        }
        else
        {
          m_SweptResultsGenerator.GetMacResults();
          m_SweptResultsGenerator.Go();
        }

        if (ResultUpdated != null)
        {
          ResultUpdated.Invoke(this, EventArgs.Empty);
        }

        // Clears the dirty marker once fresh results exist. DirtyMarker_Update sets it again when
        // attenuation or diagnostic acquisition settings change.
        _dirtyMarker.Value = false;

        // Runs inside the lock, after the results are ready, so the relative RF burst trigger is
        // adjusted with the power level just measured.
        UpdateRelRfBurstTrig();
      }
    }

    /// <summary>
    /// Only the active engine is aborted. If the mode was changed after the run started, the abort
    /// goes to the engine for the new mode.
    /// </summary>
    protected override void OnAbort(MeasStateMachine.MeasState lastState)
    {
      if (m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
      {
        m_IqMacMeas.Abort();
      }
      else
      {
        m_SweepMacMeas.Abort();
      }     
    }

    /// <summary>
    /// Both engines subscribe to the same completion handler and are enabled regardless of mode, so
    /// whichever one runs signals AcquisitionComplete. Because these are += subscriptions, each
    /// call without a matching ReleaseResources adds another handler.
    /// </summary>
    public override void PrepareResources()
    {
      base.PrepareResources();

      m_IqMacMeas.Completed += OnMacCompleted;
      m_IqMacMeas.Enabled = true;
      m_SweepMacMeas.Completed += OnMacCompleted;
      m_SweepMacMeas.Enabled = true;

      m_ResultsGenerator.PrepareResources();
      m_SweptResultsGenerator.PrepareResources();
      _triggerParamEvents.PrepareResources();
    }

    /// <summary>
    /// Reverses PrepareResources: each engine is disabled before it is unsubscribed, and the base
    /// release runs last, after the measurement's own resources.
    /// </summary>
    public override void ReleaseResources()
    {
      m_IqMacMeas.Enabled = false;
      m_IqMacMeas.Completed -= OnMacCompleted;
      m_SweepMacMeas.Enabled = false;      
      m_SweepMacMeas.Completed -= OnMacCompleted;

      m_ResultsGenerator.ReleaseResources();
      m_SweptResultsGenerator.ReleaseResources();

      base.ReleaseResources();
    }


    /// <summary>
    /// Builds the per-step list commands under [:SENSe]:LPSTep:LIST, with GATE and SWEep:STEP
    /// subnodes, and a query-only LIST node under CALCulate:LPSTep whose numeric suffix picks the
    /// step. Each array builder also records its command in ParameterSCPICommandTable.
    /// </summary>
    public override void AddScpi(ScpiTree theTree)
    {
      base.AddScpi(theTree);

      ScpiNode sensorNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[:SENSe]");
      ScpiNode ListPowerStepNode = ApplicationBase.FindOrCreateScpiNode(sensorNode, "LPSTep");
      // FindOrCreateScpiNode reuses existing nodes, so adding to nodes created by the base call or
      // by other measurements does not duplicate them.
      ScpiNode ListPowerStepListNode = ApplicationBase.FindOrCreateScpiNode(ListPowerStepNode, "LIST");
      ScpiNode gateNode = ApplicationBase.FindOrCreateScpiNode(ListPowerStepListNode, "GATE");
      ScpiNode sweepNode = ApplicationBase.FindOrCreateScpiNode(ListPowerStepListNode, "SWEep");
      ScpiNode stepNode = ApplicationBase.FindOrCreateScpiNode(sweepNode, "STEP");

      //Add list setting command
      ScpiNode sweepStateNode = CreateBoolArrayScpiNode("STATe", "SweepStateArray", "[:SENSe]:LPSTep:LIST:STATe", "State List");
      ListPowerStepListNode.AddChild(sweepStateNode);
      ScpiNode numOfStepsNode = CreateIntArrayScpiNode("STEP", "NumOfStepsArray", "[:SENSe]:LPSTep:LIST:STEP", "Step List");
      ListPowerStepListNode.AddChild(numOfStepsNode);
      ScpiNode sweepFreqNode = CreateFreqArrayScpiNode("FREQuency", "SweepFreqArray", "[:SENSe]:LPSTep:LIST:FREQuency", "Frequency List");
      ListPowerStepListNode.AddChild(sweepFreqNode);
      ScpiNode sweepEAttNode = CreateEattArrayScpiNode("EATTen", "SweepEAttArray", "[:SENSe]:LPSTep:LIST:EATTen", "E-ATT List");
      ListPowerStepListNode.AddChild(sweepEAttNode);
      ScpiNode sweepTimeNode = CreateSweepTimeArrayScpiNode("TIME", "SweepTimeArray", "[:SENSe]:LPSTep:LIST:TIME", "Sweep Time List");
      ListPowerStepListNode.AddChild(sweepTimeNode);
      ScpiNode gateSourceNode = CreateGateSourceScpiNode("SOURce", "SweepGateSourceArray", "[:SENSe]:LPSTep:LIST:GATE:SOURce", "Gate Source List");
      gateNode.AddChild(gateSourceNode);
      ScpiNode sweepGateRecoveryTimeNode = CreateSweepRecoveryTimeArrayScpiNode("RTIMe", "SweepGateRecoveryTimeArray", "[:SENSe]:LPSTep:LIST:GATE:RTIMe", "Recovery Time List");
      gateNode.AddChild(sweepGateRecoveryTimeNode);
      // This node maps to the MeasCalcListOffset array. AddDependencyInfos links the same array,
      // element by element, to each step.
      ScpiNode stepOffsetNode = CreateSweepStepOffsetTimeArrayScpiNode("OFFSet", "MeasCalcListOffset", "[:SENSe]:LPSTep:LIST:SWEep:STEP:OFFSet", "Step Offset List");
      stepNode.AddChild(stepOffsetNode);
      // The same numeric suffix element is passed to the result query action and set on the node,
      // so the suffix reaches CalcCommand as its index.
      SANumericSuffixDataElement numericSuffix = new SANumericSuffixDataElement(true, 50, false);
      var calcNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate");
      var lpsNode = ApplicationBase.FindOrCreateScpiNode(calcNode, "LPSTep");
      ScpiNode sweepCommandNode = CreateResultArrayScpiNode("LIST", numericSuffix);
      sweepCommandNode.NumericSuffix = numericSuffix;
      lpsNode.AddChild(sweepCommandNode);
    }

    /// <summary>
    /// The bool elements seeded with a single true only give the parser the element type and list
    /// shape. The real values are read and written through the delegate bound to the named
    /// data-dictionary array. The same delegates are also registered in the parameter command table
    /// with matching one-element examples.
    /// </summary>
    ScpiNode CreateBoolArrayScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
    {
      LpsArrayScpiDelegate<IBooleanParameterArray> queryDelegate = new LpsArrayScpiDelegate<IBooleanParameterArray>(DataDictionary, nameString);
      ListDataElement queryReturnDataElement = new ListDataElement(new QueryParameterValue[0]);
      ListDataElement paramDataElement = new ListDataElement(new bool[] { true });
      CommandUIAction commandUIAction = new CommandUIAction(queryDelegate.CommandDelegate, null, paramDataElement);
      QueryUIAction queryUIAction = new QueryUIAction(queryDelegate.QueryDelegate, paramDataElement, queryReturnDataElement);

      BooleanDataElement dummyDataElement = new BooleanDataElement(true);
      BoolParameter scpiParameter = new BoolParameter(dummyDataElement);

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, queryDelegate.CommandDelegate, queryDelegate.QueryDelegate, new object[] { new ListValue(new bool[] { true }) }, new object[] { new ListValue(new bool[] { true }) }, new BooleanParameter(), null);

      return CreateScpiNode(nodeName, scpiParameter, commandUIAction, queryUIAction, paramDataElement);
    }

    /// <summary>
    /// Same pattern as the bool builder, with a single 1 as the sample element for integer step
    /// counts.
    /// </summary>
    ScpiNode CreateIntArrayScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
    {
      LpsArrayScpiDelegate<IIntParameterArray> queryDelegate = new LpsArrayScpiDelegate<IIntParameterArray>(this.DataDictionary, nameString);
      ListDataElement queryReturnDataElement = new ListDataElement(new QueryParameterValue[0]);
      ListDataElement paramDataElement = new ListDataElement(new int[] { 1 });
      CommandUIAction commandUIAction = new CommandUIAction(queryDelegate.CommandDelegate, null, paramDataElement);
      QueryUIAction queryUIAction = new QueryUIAction(queryDelegate.QueryDelegate, paramDataElement, queryReturnDataElement);

      IntDataElement dummyDataElement = new IntDataElement(1);
      ScpiNumericParameter<int> scpiParameter = new ScpiNumericParameter<int>(dummyDataElement);

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, queryDelegate.CommandDelegate, queryDelegate.QueryDelegate, new object[] { new ListValue(new int[] { 1 }) }, new object[] { new ListValue(new int[] { 1 }) }, new IntParameter(), null);

      return CreateScpiNode(nodeName, scpiParameter, commandUIAction, queryUIAction, paramDataElement);
    }

    /// <summary>
    /// Same pattern, with ListSweepGateSource.None as the sample element so the parser knows the
    /// enumeration type.
    /// </summary>
    ScpiNode CreateGateSourceScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
		{
      LpsArrayScpiDelegate<IEnumParameterArray> queryDelegate = new LpsArrayScpiDelegate<IEnumParameterArray>(this.DataDictionary, nameString);
      ListDataElement queryReturnDataElement = new ListDataElement(new QueryParameterValue[0]);
      ListDataElement paramDataElement = new ListDataElement(new ListSweepGateSource[] { ListSweepGateSource.None});
      CommandUIAction commandUIAction = new CommandUIAction(queryDelegate.CommandDelegate, null, paramDataElement);
      QueryUIAction queryUIAction = new QueryUIAction(queryDelegate.QueryDelegate, paramDataElement, queryReturnDataElement);

      EnumDataElement dummyDataElement = new EnumDataElement(ListSweepGateSource.None);
      EnumParameter scpiParameter = new EnumParameter(dummyDataElement);

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, queryDelegate.CommandDelegate, queryDelegate.QueryDelegate, new object[] { new ListValue(new ListSweepGateSource[] { ListSweepGateSource.None }) }, new object[] { new ListValue(new ListSweepGateSource[] { ListSweepGateSource.None }) }, new EnumParameter<ListSweepGateSource>(), null);

      return CreateScpiNode(nodeName, scpiParameter, commandUIAction, queryUIAction, paramDataElement);
    }

    /// <summary>
    /// Wraps one element parameter in a list parameter. It takes comma-separated ASCII input,
    /// refuses block input and answers in CSV. The same element parameter drives input and output,
    /// so queries return the form that commands accept.
    /// </summary>
    ScpiNode CreateScpiNode(string nodeName, ScpiParameter scpiParameter, CommandUIAction commandUIAction, QueryUIAction queryUIAction, ListDataElement dummyDataElement)
    {
      var listParam = new ListParameter(dummyDataElement);
      listParam.EnableAsciiListInput = true;
      listParam.EnableBlockInput = false;
      listParam.InputParameter = scpiParameter;
      listParam.OutputFormat = ListResponseFormat.Csv;
      listParam.OutputParameter = scpiParameter;

      ScpiCommand scpiCommand = new ScpiCommand(new ScpiParameter[] { listParam }, commandUIAction);
      ScpiQuery scpiQuery = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { listParam });

      return new ScpiNode(nodeName, scpiCommand, scpiQuery);
    }
    
    /// <summary>
    /// The node's default frequency is CFDefault from the platform database when present, otherwise
    /// 1 GHz. Its limits always come from the FreqMin and FreqMax entries.
    /// </summary>
    ScpiNode CreateFreqArrayScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
    {
      var arrayQueryDelegate = new LpsArrayScpiDelegate<IFrequencyParameterArray>(this.DataDictionary, nameString);

      Hashtable platformDatabase = (Hashtable)DataDictionary.SafeGet("PlatformDatabase");
      double defaultFrequency = 1000000000;
      // get default frequency
      if (platformDatabase.Contains("CFDefault") == true)
      {
        defaultFrequency = (double)platformDatabase["CFDefault"];
      }
      FrequencyParameter temp = new FrequencyParameter();

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate, new object[] { new ListValue(new double[] { 1000000000 }) }, new object[] { new ListValue(new double[] { 1000000000 }) }, temp, null);

      return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.FrequencyParameter, defaultFrequency, (double)platformDatabase["FreqMin"], (double)platformDatabase["FreqMax"], null, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate);
    }

    /// <summary>
    /// E-ATT list entries default to 20 and are limited to the range 0 to 20.
    /// </summary>
    ScpiNode CreateEattArrayScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
    {
      var arrayQueryDelegate = new LpsArrayScpiDelegate<IRelativeAmplitudeParameterArray>(this.DataDictionary, nameString);

      RelativeAmplitudeParameter temp = new RelativeAmplitudeParameter();

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate, new object[] { new ListValue(new double[] { 20 }) }, new object[] { new ListValue(new double[] { 20 }) }, temp, null);

      return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter, 20, 0, 20, null, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate);
    }

    /// <summary>
    /// Sweep time entries default to 10 ms and are limited to 1 µs through 0.5 s.
    /// </summary>
    ScpiNode CreateSweepTimeArrayScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
    {
      var arrayQueryDelegate = new LpsArrayScpiDelegate<ITimeParameterArray>(this.DataDictionary, nameString);

      TimeParameter temp = new TimeParameter();

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate, new object[] { new ListValue(new double[] { 10e-3 }) }, new object[] { new ListValue(new double[] { 10e-3 }) }, temp, null);

      return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter, 10e-3, 1e-6, 0.5, null, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate);
    }

    /// <summary>
    /// Recovery time entries default to 500 µs with limits of 2 µs and 500 ms. The command table
    /// example uses 10 µs instead.
    /// </summary>
    ScpiNode CreateSweepRecoveryTimeArrayScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
    {
      var arrayQueryDelegate = new LpsArrayScpiDelegate<ITimeParameterArray>(this.DataDictionary, nameString);

      TimeParameter temp = new TimeParameter();

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate, new object[] { new ListValue(new double[] { 10.0e-6 }) }, new object[] { new ListValue(new double[] { 10.0e-6 }) }, temp, null);

      return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter, 500.0e-6, 2.0e-6, 500.0e-3, null, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate);
    }

    /// <summary>
    /// Step offset entries default to 0 with limits of -1 and 1 in seconds.
    /// </summary>
    ScpiNode CreateSweepStepOffsetTimeArrayScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
    {
      var arrayQueryDelegate = new LpsArrayScpiDelegate<ITimeParameterArray>(this.DataDictionary, nameString);

      TimeParameter temp = new TimeParameter();

      ParameterSCPICommandTable.AddNonDataObjectScpi(titleStr, scpiStr, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate, new object[] { new ListValue(new double[] { 10.0e-6 }) }, new object[] { new ListValue(new double[] { 10.0e-6 }) }, temp, null);

      return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter, 0, -1, 1, null, arrayQueryDelegate.CommandDelegate, arrayQueryDelegate.QueryDelegate);
    }

    //---------

    //*******************************************************************
    public ScpiNode CreateResultArrayScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
    {
      // Create the from/to indexer parameter value for the array number conversion.
      ListParameter indexValues = ScpiListQuery.ListQueryParameter;
      // Reuses the shared list-query parameter for the from/to index range, so this query accepts
      // the same range syntax as other list queries.
      ListDataElement indexValueDataElement = indexValues.DataElement;

      // Create the computation type parameter for the comp command.
      EnumDataElement dummyComputationType = new EnumDataElement(CalcType.Rms);
      // Binds CalcCommand as the query handler. The numeric suffix becomes its index and the
      // computation-type element, seeded with Rms, becomes its calculation type.
      Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction
      arrayQueryUIActionCalc = new QueryUIAction(
          (Func<int, CalcType, ListValue>)this.CalcCommand, // The command's invoked delegate
          indexValueDataElement,                            // The from/to index paremter IScpiSetting
          numericSuffix,                                    // The command's trace parameter IScpiSetting
          dummyComputationType                              // The sweep comp enumeration IScpiSetting
          );

      // Return the SCPI command node representing the query delegate.
      EnumParameter enumCompParam = new EnumParameter(dummyComputationType);
      // The computation type is optional, so the query can be sent with only the suffix.
      enumCompParam.IsOptional = true;
      ScpiParameter[] points = { enumCompParam };
      ScpiParameter[] data = { indexValues };
      ScpiQuery query = new ScpiQuery(points, arrayQueryUIActionCalc, data);
      return new ScpiNode(nodeName, null, query);
    }

    //*******************************************************************
    private ListValue CalcCommand(int index, CalcType compType)
    {
      SAListParameterArray<double> valueArray;

      switch (compType)
      {
        case CalcType.Rms:
          valueArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultRMS");
          break;
        case CalcType.Maximum:
          valueArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultMAX");
          break;
        case CalcType.Minimum:
          valueArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultMIN");
          break;
        default:
          valueArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultRMS");
          break;
      }

      ListValue lValue;
      if (index <= 0)
      {
        lValue = new ListValue(new double[1]);
      }
      else
      {
        lValue = valueArray[index - 1].Value;
      }

      // Return the data
      return lValue;
    }




    /// <summary>
    /// Gets the Xmagnifier, isComplex, and IsMarkerTable value of the specified trace.
    /// </summary>
    /// <param name="commandType">The CalcDataCommandType to use.</param>
    /// <param name="index">The trace index value.</param>
    /// <param name="xMagnifier">The X Magnifier output.</param>
    /// <param name="isComplex">The IsComplex output.</param>
    /// <returns>The IsMarkerTable output.</returns>
    protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
    {

      // The magnifier and complex flag are worked out separately per trace. Their rules are in
      // GetXMagnifierOfTrace and IsComplexTrace.
      xMagnifier = GetXMagnifierOfTrace(index);

      isComplex = IsComplexTrace(index);

      // Traces 0 through 2 start as marker tables. X-data on trace 1, and marker data on traces 0
      // and 1, are then excluded. So for marker commands only trace 2 stays a marker table.
      bool isMarkerTable = (index >= 0 && index < 3);

      if ((commandType == CalcDataCommandType.X) && (index == 1))
      {
        isMarkerTable = false;
      }
      else if (commandType == CalcDataCommandType.Marker)
      {
        if ((index == 0) || (index == 1))
        {
          isMarkerTable = false;
        }
      }

      return isMarkerTable;
    }

    /// <summary>
    /// Gets the Xmagnifier of the specified trace.
    /// </summary>
    /// <param name="index">The trace index value.</param>
    /// <returns>The xMagnifier value.</returns>
    protected virtual double GetXMagnifierOfTrace(int index)
    {
      double xMagnifier;

      // Traces 0 and 2 are time-sampled, so their X scale is the LPS_SampleRate value that
      // MemoryLimitCheck stores. Every other trace uses a magnifier of 1.
      if (index == 0 || index == 2)
      {
        xMagnifier = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>("LPS_SampleRate")).Value;
      }
      else
      {
        xMagnifier = 1;
      }

      return xMagnifier;
    }

    protected virtual bool IsComplexTrace(int index)
    {
      bool isComplex;
      // Only trace 0 in IQ capture mode is complex. In sweep mode, trace 0 is a one-element float
      // placeholder, as UpdateMeasReadFetchData shows.
      if (index == 0 && m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
      {
        isComplex = true;
      }
      else
      {
        isComplex = false;
      }
      return isComplex;
    }

    /// <summary>
    /// Sets both ADC dither auto and IF gain auto to the same state. Any option other than Auto
    /// sets them false.
    /// </summary>
    public override void DoAutoCouple(CoupleType option)
    {
      bool set = (option == CoupleType.Auto ? true : false);
      // Deferring resolution lets both parameter changes land before the dependency resolver runs,
      // so dependents see one consistent change instead of two partial ones.
      DependencyResolver.DeferResolve();
      {
        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("LPS_AdcDitherAuto")).Value = set;
        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto")).Value = set;
      }
      DependencyResolver.Resolve();

      // do advisory message - auto/manual
      if (m_messageService != null)
      {
        // Auto posts the auto-couple advisory and manual clears the message line. Nothing is
        // posted when no message service was found.
        if (set == true)
        {
          m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.AutoPre));
        }
        else
          m_messageService.ClearMsgLine();
      }
    }

    //---------------------
    #region Private Methods

    private void OnMacCompleted(object source, EventArgs args)
    {
      // Logs only when info tracing is on, then moves the state machine past acquisition. This
      // handler is shared by both engines.
      Trace.WriteLineIf(_debug.TraceInfo, "OnMacCompleted", _name);
      SignalMeasControlEv(MeasControlEv.AcquisitionComplete);
    }

    /// <summary>
    /// The default arguments let this method be used directly as an EventHandler for parameter and
    /// factory events, and also called with no arguments.
    /// </summary>
    private void DoAbortAndRestart(object sender = null, EventArgs e = null)
    {
      AbortAndRestart();
    }

    // handler for _dirtymarker Update event 
    private void DirtyMarker_Update(object sender, EventArgs e)
    {
      _dirtyMarker.Value = true;
    }

    private void InitializeOtherDataObjects()
    {
      // Caches parameters read on every cycle, so the name lookups happen once. These names must
      // already exist, which is why this runs after CreateStateFactory.
      m_SampleRate = this.DataDictionary.SafeGet<IDoubleParameter>("LPS_SampleRate");

      m_IFGain = this.DataDictionary.SafeGet<IEnumParameter>("LPS_IFGain");
      m_IFGainHw = this.DataDictionary.SafeGet<IBooleanParameter>("LPS_IFGainHW");

      m_DataAcqMode = this.DataDictionary.SafeGet<IEnumParameter>("DataAcqMode");

      IBooleanParameter isAutoRangingEquipped = DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
      // Marks auto-ranging as not equipped for this measurement.
      isAutoRangingEquipped.Value = false;
    }

    private void InitializeDR()
    {
      // The resolver uses the global data object lock, so dependency work and other data object
      // access do not interleave. All dep infos are added before Init.
      _dependencyResolver.TracingOff();
      _dependencyResolver.StateLock = DataObject.SyncRoot;
      
      AddDependencyInfos();

      _dependencyResolver.Init();
    }

    /// <summary>
    /// Registers the dependency rules. Order affects only registration; relations between rules are
    /// given by dep info types and by string names, which must match exactly. Many rules receive
    /// LPS_InfoBw and a list of prerequisite types, so preselector, attenuation and low band
    /// switching are recomputed after center frequency or bandwidth changes.
    /// </summary>
    protected virtual void AddDependencyInfos()
    {
      IDataDictionary dataDictionary = DataDictionary;

      AddTriggerDependencyInfo();
      Type[] attenPreampDepTypes = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(InternalPreampOnOffDepInfo) };
      Type[] attenElecDepTypes = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(ElecAttenOnDepInfo) };
      IFrequencyParameter lpsInfoBw = dataDictionary.SafeGet<IFrequencyParameter>("LPS_InfoBw");
      Type[] preselectorDepTypes = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };
      Type[] lowBandSwitchDepTypes = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };

      _dependencyResolver.Add(new RecallEventDepInfo(dataDictionary));
      _dependencyResolver.Add(new CenterFrequencyDepInfo(dataDictionary));
      _dependencyResolver.Add(new CaptureTimeDepInfo(dataDictionary));
      _dependencyResolver.Add(new DataAcqModeDepInfo(dataDictionary));
      _dependencyResolver.Add(new UsedCaptureTimeDepInfo(dataDictionary));
      _dependencyResolver.Add(new SampleIntervalDepInfo(dataDictionary));

      _dependencyResolver.Add(new DeltaTimeDepInfo(dataDictionary));
      _dependencyResolver.Add(new AvgTypeDepInfo(dataDictionary));
      _dependencyResolver.Add(new AvgModeDepInfo(dataDictionary));
      _dependencyResolver.Add(new AvgStateDepInfo(dataDictionary));
      _dependencyResolver.Add(new AvgNumberDepInfo(dataDictionary));
      _dependencyResolver.Add(new RefOscDepInfo(dataDictionary));
      _dependencyResolver.Add(new ExtFreqRefDepInfo(dataDictionary));
      _dependencyResolver.Add(new SignalInputDepInfo(dataDictionary)); 
      _dependencyResolver.Add(new InputCouplingDepInfo(base.DataDictionary));
      _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(dataDictionary, lpsInfoBw, preselectorDepTypes));
      _dependencyResolver.Add(new IsBandZeroDepInfo(dataDictionary, lpsInfoBw, preselectorDepTypes));
      _dependencyResolver.Add(new MeasStepTimeDepInfo(dataDictionary));
      _dependencyResolver.Add(new MeasCalcTimeDepInfo(dataDictionary));
      _dependencyResolver.Add(new SweepStateArrayDepInfo(dataDictionary));
      _dependencyResolver.Add(new ListSweepTimeDepInfo(dataDictionary));
      _dependencyResolver.Add(new ListSweepFreqDepInfo(dataDictionary, this._parentApp));
      _dependencyResolver.Add(new ListSweepEattDepInfo(dataDictionary));
      _dependencyResolver.Add(new ListSweepGateSourceDepInfo(dataDictionary));
      _dependencyResolver.Add(new ListSweepGateRecoveryTimeDepInfo(dataDictionary));
      _dependencyResolver.Add(new SweepPointsDepInfo(dataDictionary));
      _dependencyResolver.Add(new DetectorDepInfo(dataDictionary));

      // These three arrays are indexed by the same step number below. The sweep time and offset
      // arrays must have at least as many elements as the step count array.
      IIntParameterArray numOfStepsArray = dataDictionary.SafeGet<IIntParameterArray>("NumOfStepsArray");
      ITimeParameterArray sweepTimeArray = dataDictionary.SafeGet<ITimeParameterArray>("SweepTimeArray");
      ITimeParameterArray measCalcListOffset = dataDictionary.SafeGet<ITimeParameterArray>("MeasCalcListOffset");

      // The shared prerequisites for each per-step rule. They are copied into a fresh list each
      // pass, so one step's name does not leak into another step's list.
      List<string> stringList = new List<string>(3);
      stringList.Add(typeof(ListSweepTimeDepInfo).Name);
      stringList.Add(typeof(MeasStepTimeDepInfo).Name);
      stringList.Add(typeof(MeasCalcTimeDepInfo).Name);

      // Adds three rules per step, told apart by an index suffix. For step 3:
      // measCalcOffsetAtomicDepInfo3 is triggered by offset element 3. NumOfStepAtomicDepInfo3
      // depends on the three shared rules plus that trigger. StepPowerResultEnableDepInfo3 sets
      // StepPowerResultEnable3 after NumOfStepAtomicDepInfo3 and the sweep state rule.
      for (int index1 = 0; index1 < numOfStepsArray.Size; index1++)
      {
        string name = "measCalcOffsetAtomicDepInfo" + index1.ToString();
        _dependencyResolver.Add(new InstigationDepInfo(measCalcListOffset[index1], name));

        List<string> stringList2 = new List<string>(4);
        stringList2.AddRange(stringList);
        stringList2.Add(name);
        string name2 = "NumOfStepAtomicDepInfo" + index1.ToString();
        _dependencyResolver.Add(new NumOfStepAtomicDepInfo(numOfStepsArray[index1], dataDictionary, sweepTimeArray[index1], measCalcListOffset[index1], stringList2.ToArray(), name2));

        string name3 = "StepPowerResultEnableDepInfo" + index1.ToString();
        _dependencyResolver.Add(new StepPowerResultEnableDepInfo(dataDictionary, numOfStepsArray[index1], "StepPowerResultEnable" + index1.ToString(), new string[] { name2, typeof(SweepStateArrayDepInfo).Name }, name3));
      }

      _dependencyResolver.Add(new InfoBWDepInfo(dataDictionary));
      _dependencyResolver.Add(new InfoBWTypeDepInfo(dataDictionary));
      _dependencyResolver.Add(new VideoBwDepInfo(dataDictionary));

      _dependencyResolver.Add(new PreAdcFilterBwDepInfo(dataDictionary));
      _dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(dataDictionary));

      _dependencyResolver.Add(new IFGainDepInfo(dataDictionary));
      _dependencyResolver.Add(new IFGainAutoDepInfo(dataDictionary));
      _dependencyResolver.Add(new IFGainHWDepInfo(dataDictionary));
      _dependencyResolver.Add(new IFGainMeasBarDepInfo(dataDictionary));
      _dependencyResolver.Add(new AdcDitherAutoDepInfo(dataDictionary));
      _dependencyResolver.Add(new AdcDitherStateDepInfo(dataDictionary, new IoUtilsWrapper()));
      _dependencyResolver.Add(new GateHoldoffDepInfo(dataDictionary));
      _dependencyResolver.Add(new GateHoldoffTypeDepInfo(dataDictionary));
      
      _dependencyResolver.Add(new InternalPreampOnOffDepInfo(dataDictionary));
      _dependencyResolver.Add(new InternalPreampBandDepInfo(dataDictionary));

      // Attenuation rules receive separate prerequisite sets for preamp and electrical attenuator
      // paths. The second call adds rules that abort and restart this measurement when attenuation
      // changes.
      AttenParamFactory.AddAttenDepInfos(dataDictionary, _dependencyResolver, lpsInfoBw, attenPreampDepTypes, attenElecDepTypes);
      AttenParamFactory.AddAttenAbortAndRestartDepInfos(dataDictionary, _dependencyResolver, this, false);

      _dependencyResolver.Add(new ExtGainBtsDepInfo(dataDictionary));
      _dependencyResolver.Add(new ExtGainMsDepInfo(dataDictionary));
      // External gain changes for either gain type trigger abort and restart once both gain rules
      // have resolved.
      _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[] { typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo) }));

      _dependencyResolver.Add(new ListPowerStepRestartDepInfo(this));
      _dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new XScaleDivRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new XAutoScalingRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new YScaleDivRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new YScaleRefPosRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new YAutoScalingRfEnvDepInfo(dataDictionary));
      _dependencyResolver.Add(new DoYAutoScaleDepInfo(dataDictionary));
      _dependencyResolver.Add(new DirtyMarkerDepInfo(dataDictionary, this));

      _dependencyResolver.Add(new DepInfoViewType(dataDictionary));
      _dependencyResolver.Add(new DepInfoViewTypeNum(dataDictionary));
      
      // Low band switch bypass is resolved after preamp state, preamp band, center frequency and
      // bandwidth.
      MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(dataDictionary, lowBandSwitchDepTypes));

      AmplitudeCorrectionUtilities.AddDepInfos(base.MeasConfig, this, _dependencyResolver);

      _dependencyResolver.Add(new PureSuperiorDepInfo(base.DataDictionary, SAMParameterNameString.ViewSelect, false));
      // Maps each view type to its display name for the view switch driven by the view select
      // parameter.
      _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(base.DataDictionary, new string[] { SAMParameterNameString.ViewSelect })
      {
        Measinfo = base.MeasurementInfo,
        ViewSwitchDataKey = SAMParameterNameString.ViewSelect,
        ViewNameTable = new Dictionary<Enum, string>
        {
          { ViewType.SUMMARY, "Measurement List" },
          { ViewType.Parameter, "Parameter List" },
          { ViewType.RESULT, "Result Metrics" },
          { ViewType.RFENVELOPE, "RF Envelope" }
        }
      });
    }

    /// <summary>
    /// Virtual so a derived measurement can register different trigger dependencies. It is called
    /// first in AddDependencyInfos.
    /// </summary>
    protected virtual void AddTriggerDependencyInfo()
    {
      TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);
    }

    /// <summary>
    /// Attenuation restarts and diagnostic acquisition updates each mark results stale and then
    /// abort and restart the measurement. Multicast order is subscription order, so the dirty
    /// marker is set before the restart begins.
    /// </summary>
    private void InitializeEvents()
    {
      EventHandler abortAndRestartEvent = DoAbortAndRestart;
      // handler for _dirtymarker Update event
      EventHandler dirtyMarkerEvent = DirtyMarker_Update;
      AttenParamFactory.RestartAttenParameterValueChanged += dirtyMarkerEvent;
      AttenParamFactory.RestartAttenParameterValueChanged += abortAndRestartEvent;
      AttenParamFactory.InitializeEvents(this);

      m_diagDataAcqEventHandlers.UpdateDiagAcqData += dirtyMarkerEvent;
      m_diagDataAcqEventHandlers.UpdateDiagAcqData += abortAndRestartEvent;

      // Events for changes to parameters that affect analysis
      IFrequencyParameter centerFreq = (IFrequencyParameter)DataDictionary.SafeGet("Center Frequency");
      IFrequencyParameter infoBw = (IFrequencyParameter)DataDictionary.SafeGet("LPS_InfoBw");
      SubscribeToFrequencyChangeEvents(centerFreq, infoBw);

      IEnumParameter<RadioDevice> filterType = (IEnumParameter<RadioDevice>)DataDictionary.SafeGet("Radio Device");
      // Radio device is optional in the dictionary. When it exists, any change to it restarts the
      // measurement.
      if (filterType != null)
      {
        filterType.ValueChanged += DoAbortAndRestart;
      }
    }

    protected override void OnPresetting(object sender, EventArgs e)
    {
      // Runs after the base preset so electrical attenuator state is enabled again after a preset.
      base.OnPresetting(sender, e);
      IBooleanParameter ele_atten_state = (IBooleanParameter)DataDictionary.SafeGet("Electrical Atten State");
      ele_atten_state.Enabled = true;
    }

    /// <summary>
    /// Only center frequency, used capture time and bandwidth are added to the serialized results
    /// as extra parameters. Both generators must already exist, which ConstructRelationWithMac
    /// ensures.
    /// </summary>
    private void InitializeMeasResultSerializer()
    {
      string[] sCustomParams = new string[]
      {
        "Center Frequency",
        "LPS_Used_CaptureTime",
        "LPS_InfoBw"
      };
      m_xsb = new LPSResultSerializer(SyncRootForResultUpdate, sCustomParams, this.DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "LPSTep");

      m_xsb.Initialize(m_ResultsGenerator, m_SweptResultsGenerator);

      DataSerializers.Add(DataContainerType.ListPwrStep, m_xsb);
    }
   
    /// <summary>
    /// Adds the parameter factories one by one, then adjusts defaults and visibility on parameters
    /// they created. Average type is unsubscribed right after the average state factory is added,
    /// so it is not offered for this measurement. Virtual so a derived measurement can add or
    /// change factories.
    /// </summary>
    protected virtual void CreateStateFactory(StateFactoryManager factoryManager)
    {
      _measReadFetch = new MeasReadFetch(ScpiName, 2, true, UpdateMeasReadFetchData);
      factoryManager.Add(new IQCommonParamFactory(DataDictionary), true);

      factoryManager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);

      m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

      factoryManager.Add(new AverageStateFactory(base.DataDictionary, base.ScpiName, (string)null), true);
      // disable average type
      factoryManager.Unsubscribe("Average Type");
      factoryManager.Add(new StateFactoryAverage(base.DataDictionary, base.ScpiName), true);

      factoryManager.Add(new StateFactoryDataAcq(base.DataDictionary), true);

      IBooleanParameter lpsADCDither = DataDictionary.SafeGet<IBooleanParameter>("LPS_AdcDither");
      lpsADCDither.CustomerVisible = false;
      IBooleanParameter lpsAdcDitherAuto = DataDictionary.SafeGet<IBooleanParameter>("LPS_AdcDitherAuto");
      lpsAdcDitherAuto.CustomerVisible = false;
      factoryManager.Add(new StateFactoryDisplay(base.DataDictionary), true);
      IIntParameter lpsViewTypeNum = DataDictionary.SafeGet<IIntParameter>("LPS_ViewTypeNum");
      lpsViewTypeNum.CustomerVisible = false;

      factoryManager.Add(new StateFactoryIF(base.DataDictionary), true);
      factoryManager.Add(new StateFactoryTrace(), true);

      factoryManager.Add(new StateFactoryTimeFreq(base.DataDictionary), true);
      factoryManager.Add(new StateFactoryPowerCal(base.DataDictionary), true);
      factoryManager.Add(new PreselectorParamStateFactory(base.DataDictionary), true);
      // Created for the event wiring its constructor does with the events manager; no reference is
      // kept.
      PreselectorParamEvents ppEvents = new PreselectorParamEvents(base.DataDictionary, base.EventsManager);

      factoryManager.Add(new MicrowavePathStateFactory(base.DataDictionary), true);
      
      CreateTriggerParams(factoryManager);
      IRelativeAmplitudeParameter lpsRFBurstTrigLevelRel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel");
      lpsRFBurstTrigLevelRel.CustomerVisible = false;
      IEnumParameter lpsRFBurstTrigLevelTyp = DataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Level Type");
      lpsRFBurstTrigLevelTyp.CustomerVisible = false;
      factoryManager.Add(new AttenParamFactory(base.DataDictionary), true);
      IBooleanParameter mechAttenAutoParam = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
      // Mechanical attenuator auto is off by default and set off now, so the current value matches
      // a fresh preset.
      mechAttenAutoParam.DefaultValue = false;
      mechAttenAutoParam.Value = false;
      //
      // Change the default value of InfoBw to 1 MHz.
      //
      IFrequencyParameter infoBw = (IFrequencyParameter)DataDictionary.SafeGet("LPS_InfoBw");
      // Bandwidth is set to its new 1 MHz default right away, so the first run does not keep the
      // earlier default.
      infoBw.DefaultValue = 1e6;
      infoBw.Value = infoBw.DefaultValue;

      // wpf
      factoryManager.Add(new SAMDisplayStateFactory(typeof(ViewType), ViewType.RESULT, "LPSTep"), true);

      // Runs last, after the attenuator factory has created Electrical Atten State.
      InitializeCommonParams();
		}

    /// <summary>
    /// Virtual so a derived measurement can change trigger support. The trigger events object is
    /// created here and PrepareResources later needs it, so an override must still assign
    /// _triggerParamEvents.
    /// </summary>
    protected virtual void CreateTriggerParams(StateFactoryManager factoryManager)
    {
      factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName,
                      true, // supportFreeRun
                      true, // supportImmediate 
                      MeasConfig.SupportBBIQ, // supportExternal
                      new TriggerSource[1], // excludeExternalType
                      PeriodTrigSyncSource.None, // periodTrigSyncNone
                      false, // supportsRfBurstDelay
                      true, // hasV2RfBurstParams
                      false), true); // V3RfBurstParams

      _triggerParamEvents = new TriggerParamEvents(this.DataDictionary, base.EventsManager);
    }

    private void CreateParameterSCPICommandTable()
    {
      ParameterSCPICommandTable = new ParameterSCPICommandTable(DataDictionary);
      ParameterSCPICommandTable.AddScpiCommands(DataDictionary, ScpiExtender);
    }

    /// <summary>
    /// To initalize parameters used by demod or meass that are not instrument states
    /// </summary>
    private void InitializeCommonParams()
    {
      //region initialize electrical atten avaialable and state
      IBooleanParameter elecAttenAvailableParam = (IBooleanParameter)DataDictionary.SafeGet("ElecAttenuationAvailable");

      // When the electrical attenuator exists, its state defaults to on, and the current value is
      // set to match.
      if (elecAttenAvailableParam.Value)
      {
        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State")).DefaultValue = true;
        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State")).Value = true;
      }
    }

    /// <summary>
    /// Errors from the setup helper are logged and swallowed, so OnSetup still goes on to set up
    /// the active engine with whatever settings were applied.
    /// </summary>
    private void ResetMacParametersOnSetup()
    {
      try
      {
        m_SetupMac.SetMacOnSetup(this);
      }
      catch (Exception ex)
      {
        BriroDor.SystemInternal.MessageLogger.Instance.Publish("WaveformMeas.ResetMacParametersOnSetup", EventLogEntryType.Error, new string[] { ex.ToString() });
      }
    }

    /// <summary>
    /// Provides the result and rawIQdata array values for the client to fetch.
    /// </summary>
    /// <param name="index">The index value specifying trace. 0 - RawIQData. 1 - step results, 2 - RF envelope trace</param>
    /// <returns>The output trace</returns>
    private ListValue UpdateMeasReadFetchData(int index)
    {
      // Trace 0 is raw IQ in IQ mode, otherwise a one-element float placeholder. Trace 1 is step
      // results from the generator for the active mode. Trace 2 is the RF envelope in both modes.
      // Any other index returns a single 0.0.
      switch (index)
      {
        case 0:
          if (m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
            return _dataDictionary.SafeGet<SAListParameter<float>>("LPS_RawIQDataTrace").Value;
          else
            return new SAListValue<float>(new float[1]);
            
        case 1:
        {
          if (m_DataAcqMode.Value.Equals(DataAcqMode.IqCapture) == true)
          {
            return ListValueUtil.GetSAListValue<double>(m_ResultsGenerator.ScpiIndex1Results);
          }
          else
          {
            return ListValueUtil.GetSAListValue<double>(m_SweptResultsGenerator.ScpiIndex1Results);
          }
        }     
        case 2:
        {
          return ((SAListParameter<float>)_dataDictionary.SafeGet("LPS_RfEnvelopeTrace")).Value;
        }
        default:
          return new ListValue(0.0);
      }
    }

    /// <summary>
    /// Memory limit check
    /// </summary>
    private void MemoryLimitCheck()
    {
      // Limits one capture to 4194304 samples. The sample rate comes from the engine's actual
      // interval and is stored in LPS_SampleRate, which GetXMagnifierOfTrace reads. For example,
      // with a 20 ns interval and a returned rate of 50 MHz, a 0.1 s capture needs 5,000,000
      // samples. That is over the limit, so an error is posted and the capture time is reset to
      // 4194304 × 20 ns, about 83.9 ms.
      ITimeParameter aq_time = (ITimeParameter)DataDictionary.SafeGet("LPS_CaptureTime");
      double sampleInterval = m_IqMacMeas.Actual_SampleInterval;
      double sample_rate = IFBwUtilities.GetSampleRate(sampleInterval);
      m_SampleRate.Value = sample_rate;

      double memorylength = (double)(aq_time.Value * (double)sample_rate);
      if (memorylength > 4194304)
      {
        m_messageService.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");
        double acq_time = 4194304 * sampleInterval;
        m_SetupMac.ResetMacAcqTime(acq_time);
      }
    }

    private void UpdateRelRfBurstTrig()
    {
      // Only a relative RF burst trigger is adjusted. LPS_MaxPwr is the reference level, and the
      // adjustment is written to the IQ engine whichever mode is active.
      if (TriggerUtils.IsRfBurstRel(DataDictionary))
      {
        double refLevel = ((IAmplitudeParameter)DataDictionary.SafeGet("LPS_MaxPwr")).Value;
        TriggerUtils.AdjustRfBurstRel(m_IqMacMeas, DataDictionary, refLevel);
      }
    }

    /// <summary>
    /// Check HW-accelerated List Sweep acq sequence validity
    /// Parameters examimed include Frequency, EAtten, Gate Source, Gate Recovery Time, State.
    /// </summary>
    /// <returns>true if sweep sequence follows rules, false for invalid sequence.</returns>
    private bool CheckHwAccListSweepSequence()
    {
      // unpack HW-accelerated List Sweep info one more time to check
      var listInfo = m_SweepMacMeas.HWAccListSweepConfig;

      // An empty list fails at once. A single entry passes without further checks because it has
      // no sequence to check.
      if (listInfo.Length == 0)
      {
        return false;
      }
      else if (listInfo.Length == 1)
      {
        return true;
      }

      // Finds the repeat period of the E-ATT values. For 10, 10, 20, 20, 10, 10, 20, 20 the period
      // is 4.
      int repeat = findBoundary(listInfo, 1);
      if (repeat == 0)
      {
        m_messageService.PostAdvisoryMsg("Invalid acquisition params: Please check E-ATT or State List.");
        return false;
      }

      // each E-ATT repeat block keeps a single frequency
      bool isFreqConstantPerBlock = true;
      // The period divides the list length, so the blocks tile the list exactly. Each block must
      // keep the frequency of its first entry. For period 4 on eight entries, blocks start at 0
      // and 4.
      int blockStart = 0;
      while (blockStart < listInfo.Length)
      {
        for (int i = blockStart; i < blockStart + repeat; i++)
        {
          if (listInfo[blockStart].Frequency != listInfo[i].Frequency)
          {
            isFreqConstantPerBlock = false;
            break;
          }
        }
        if (!isFreqConstantPerBlock)
        {
          break;
        }
        blockStart += repeat;
      }

      // E-ATT does not change while the frequency stays the same
      bool isEAttConstantPerFreq = true;
      // Any two neighbouring entries with the same frequency must share an E-ATT value. For 1 GHz
      // at 10 followed by 1 GHz at 20, this check fails.
      for (int i = 1; i < listInfo.Length; i++)
      {
        if (listInfo[i].Frequency == listInfo[i - 1].Frequency && listInfo[i].EAtten != listInfo[i - 1].EAtten)
        {
          isEAttConstantPerFreq = false;
          break;
        }
      }

      // The list is rejected only when both the per-block frequency rule and the per-frequency
      // E-ATT rule fail. Passing either one is enough.
      if (!isFreqConstantPerBlock && !isEAttConstantPerFreq)
      {
        m_messageService.PostAdvisoryMsg("Invalid acquisition param: Please check Frequency, E-ATT or State List.");
        return false;
      }

      // Recovery time and gate source each need a period under findBoundary's extra rules for
      // those parameters. A zero result stops the check with an advisory naming the list to
      // correct.
      int recoveryRepeat = findBoundary(listInfo, 2);
      if (recoveryRepeat == 0)
      {
        m_messageService.PostAdvisoryMsg("Invalid acquisition param: Please check Recovery Time or State List.");
        return false;
      }

      int gateSourceRepeat = findBoundary(listInfo, 3);
      if (gateSourceRepeat == 0)
      {
        m_messageService.PostAdvisoryMsg("Invalid acquisition param: Please check Gate Source or State List.");
        return false;
      }

      return true;
    }

    /// <summary>
    /// Check for boundaries of list exhaustive or repeat sweep
    /// </summary>
    /// <param name="listInfo">List sweep acq info</param>
    /// <param name="param">F for frequency=0, E for attenuation=1, D for delay=2, S for gate source=3</param>
    /// <returns></returns>
    private int findBoundary(ListInfo.ListSweepInfo[] listInfo, int param)
    {
      if (param > 3 || param < 0)
        return 0;

      int boundary = 0;

      for (int subList_size = 1; subList_size <= listInfo.Length; subList_size++)
      {
        bool isSubList = true;

        // Sizes that do not divide the length are skipped without changing boundary, so it stays 0
        // until a dividing size matches.
        if (listInfo.Length % subList_size == 0)
        {
          for (int j = subList_size; j < listInfo.Length; j++)
          {
            if (param == 0 && listInfo[j].Frequency != listInfo[j % subList_size].Frequency)
            {
              isSubList = false;
              break;
            }

            if (param == 1 && listInfo[j].EAtten != listInfo[j % subList_size].EAtten)
            {
              isSubList = false;
              break;
            }

            if (param == 2 && listInfo[j].GateRecovery != listInfo[j % subList_size].GateRecovery)
            {
              isSubList = false;
              break;
            }

            if (param == 3 && listInfo[j].GateSource != listInfo[j % subList_size].GateSource)
            {
              isSubList = false;
              break;
            }
          }

          if (isSubList == true)
          {
            boundary = subList_size;
          }
          else
          {
            boundary = 0;
          }
        }
        // Stops at the first matching size, so the shortest period is returned.
        if (boundary > 0)
        {
          break;
        }
      }

      switch (param)
      {
        // For recovery time, entries 1 through boundary minus 2 must equal entry 0, otherwise the
        // result becomes 0. A period of 2 or less has nothing to compare here.
        case 2:
          for (int i = 1; i < boundary - 1; i++)
          {
            if (listInfo[i].GateRecovery != listInfo[0].GateRecovery)
            {
              boundary = 0;
              break;
            }
          }
          break;
        // For gate source, entries 2 through boundary minus 1 must equal entry 1, otherwise the
        // result becomes 0.
        case 3:
          for (int i = 2; i < boundary; i++)
          {
            if (listInfo[i].GateSource != listInfo[1].GateSource)
            {
              boundary = 0;
              break;
            }
          }
          break;
      }
      return boundary;
    }
   
    /// <summary>
    /// After the base swap-in, refreshes the valid microwave path settings from the
    /// implemented-path table, so options follow the current hardware whenever this measurement
    /// becomes active.
    /// </summary>
    protected override void SwappedIn()
    {
      base.SwappedIn();

      Hashtable has = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
      MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, has);
    }	
    #endregion
	}
}
