using Agilent.Vsa.Assets;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Types;
using Agilent.SAPhysics;
using BriroDor.GPSA.Rules;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
  /// <summary>
  /// Summary description for UserTraceAdapter.
  /// </summary>
  public class UserTracesAdapter : BriroDor.Serialize.DataSerializerBase
  {

    #region Private Members
    private BriroDor.Measurements.ITraceExporter m_traceExporter;
    private BriroDor.Measurements.ITraceImporter m_traceImporter;
    #endregion
    /// <summary>
    /// This maps the UI average type to the engine accumulate mode. Any other value throws, so a
    /// new UI value needs a case here.
    /// </summary>
    private static TraceTypes WhichAverageType(Types.AverageType aver)
    {
      // AverageType is the settings in the UI
      // TraceTypes is logical result

      switch (aver)
      {
      case Types.AverageType.rms:
        return TraceTypes.Rms;
      case Types.AverageType.log:
        return TraceTypes.Log;
      case Types.AverageType.linear:
        return TraceTypes.Linear;
      default:
        throw new System.ArgumentException("Invalid value", "aver");
      }
    }

    // Private

    private GpsaEngine m_engine;
    private Keysight.SA.Data.IIntParameter m_averageNumber;
    private Keysight.SA.Data.IIntParameter m_averageCount;
    private Keysight.SA.Data.IIntParameter m_maxStorageWidth;
    private Keysight.SA.Data.IIntParameter m_storageDepth;
    private Keysight.SA.Data.IEnumParameter m_averageType;
    private Keysight.SA.Data.IBooleanParameter m_averageState;
    private Keysight.SA.Data.IEnumParameterArray m_traceTypes;
    private Keysight.SA.Data.IBooleanParameterArray m_traceUpdate;
    private Keysight.SA.Data.IBooleanParameterArray m_traceDisplay;
    private Keysight.SA.Data.IEnumParameterArray m_traceResultTypes;
    private Keysight.SA.Data.IIntParameter m_points;
    private Keysight.SA.Data.IIntParameter m_pvtPoints;
    private int m_numOfTraces;
    private int m_numOfSpectrumTraces;   // SpectroPowerGram traces
    private Keysight.SA.Data.IBooleanParameter m_zeroSpan;
    private IUserTraces m_userTraces;
    private UserTraceGroup m_traceUI;
    private Keysight.SA.Data.IListParameterArray m_traceUIResults;
    private Keysight.Ccl.Api.UI.ListValue[] m_traceUILast;
    private ISpectrum[] m_traceUIResultsNew;
    private Keysight.SA.Data.IBooleanParameter m_restart;
    private Keysight.SA.Data.IBooleanParameter m_clearTraceHistory;
    private Keysight.SA.Data.ITimeParameterArray m_traceMarkerTimeQuery;
    private Keysight.SA.Data.ITimeParameterArray m_traceMarkerTimeUI;
    private double[] m_spectrogramTraceResult;
    private SweepTypeHWEnumParam m_swpTypeHW;
    private Keysight.SA.Data.IEnumParameterArray m_detector;
    private Keysight.SA.Data.IFrequencyParameter m_rbw;
    private RbwShapeEnumParam m_rbwShape;
    private Keysight.SA.Data.IFrequencyParameter m_vbw;
    private Keysight.SA.Data.IFrequencyParameter m_start;
    private Keysight.SA.Data.IFrequencyParameter m_stop;
    private Keysight.SA.Data.ITimeParameter m_sweepTime;
    private Keysight.SA.Data.ITimeParameter m_pvtSweepTime;
    private Keysight.SA.Data.IEnumParameter _rtsaFilterType;                  // new
    private Keysight.SA.Data.IRelativeAmplitudeParameter m_totalAtten;
    private Keysight.SA.Data.IBooleanParameter m_preampState;
    private PreampBandEnumParam m_preampBand;
    private Keysight.SA.Data.IEnumParameter m_trigger;
    private Keysight.SA.Data.ITimeParameter m_triggerDelay;
    private Keysight.SA.Data.IBooleanParameter m_triggerDelayState;
    private Keysight.SA.Data.IDoubleParameter m_triggerLevel;
    private Keysight.SA.Data.IEnumParameter m_triggerSlope;
    private Keysight.SA.Data.IIntParameter m_phaseNoiseOpt;
    private SweptIFGainEnumParam m_sweptIfGain;
    private FftIFGainEnumParam m_fftIfGain;
    private Keysight.SA.Data.IEnumParameter m_inputCoupling;
    private Keysight.SA.Data.IFrequencyParameter m_fftWidth;
    private Keysight.SA.Data.IFrequencyParameter m_extRef;
    private Keysight.SA.Data.IEnumParameter m_rfSignalInput;
    private Keysight.SA.Data.IBooleanParameter m_sigId;
    private Keysight.SA.Data.IEnumParameter m_sigIdMode;
    private Keysight.SA.Data.IBooleanParameter m_legacyAverageHold;
    private Keysight.SA.Data.IIntParameter m_acqPerTrigger;
    private Keysight.SA.Data.IEnumParameterArray m_mathType;
    private Keysight.SA.Data.IEnumParameterArray m_mathOperand1;
    private Keysight.SA.Data.IEnumParameterArray m_mathOperand2;
    private Keysight.SA.Data.IRelativeAmplitudeParameterArray m_mathLogOffset;
    private Keysight.SA.Data.IAmplitudeParameterArray m_mathLogReference;
    private Keysight.SA.Data.IIntParameter m_smoothPoints;
    private Keysight.SA.Data.IRelativeAmplitudeParameter m_refLevelOffsetUI;
    private Keysight.SA.Data.IRelativeAmplitudeParameter m_extGain;
    private IDataDictionary m_state;
    private object m_stateLock;
    private bool[] m_isNew;
    private Keysight.SA.Data.IIntParameter m_dirtyInactiveTrace;
    private Keysight.SA.Data.IBooleanParameter m_dirtyMarker;
    private bool m_parmsUpdating;
    private bool m_recalling;
    private Keysight.SA.Data.IBooleanParameter m_clearedTrace;
    private bool m_timeChangedBySlot;
    private bool m_slotChangedByTime;
    private bool m_autoTimeChange;
    private bool m_normalizeChanged;
    private bool _gramEventsConnected;
    private bool _coupleTrigToTraceNum;

    // New spectrogram
    private Keysight.SA.Data.IBooleanParameter m_spectrogramOn;
    private Keysight.SA.Data.IIntParameterArray m_traceMarker;
    private Keysight.SA.Data.IIntParameterArray _traceNumberDisplayTrace;
    private Keysight.SA.Data.IIntParameter m_limitTraceStorageUpdate;
    private Keysight.SA.Data.IBooleanParameter _pvtSpectroPowergramOn;
    private Keysight.SA.Data.IBooleanParameter _rtSpectrogramOn;
    private Keysight.SA.Data.IBooleanParameter _rtPowergramOn;
    private Keysight.SA.Data.IBooleanParameter _coupleTrigToTraceNumParam;
    private Keysight.SA.Data.IBooleanParameter m_traceClear;

    // These need to be connected/disconnected to the GpsaEngine.
    private string m_name = "UserTraceAdapter";
    private System.Diagnostics.TraceSwitch m_debug;   // assign using m_name

    // This doesn't derive from Preset Adapter because we need to do preset in both Preset and State Recall

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="UserTracesAdapter"/> class.
    /// </summary>
    /// <param name="engine">The engine.</param>
    /// <param name="gpsaMeas">The GPSA meas.</param>
    /// <param name="stateLock">The state lock.</param>
    public UserTracesAdapter(GpsaEngine engine, BriroDor.Measurements.GPSAMeasurement gpsaMeas, object stateLock)
    {
      m_debug = new System.Diagnostics.TraceSwitch(m_name, "UserTraceAdapter");
      m_engine = engine;
      m_stateLock = stateLock;
      m_traceExporter = gpsaMeas.TraceExporter;
      m_traceImporter = gpsaMeas.TraceImporter;
      m_state = gpsaMeas.DataDictionary;
      m_averageNumber = m_state.SafeGet<IIntParameter>("Average Number");
      m_averageCount = m_state.SafeGet<IIntParameter>("Average Counter");
      m_maxStorageWidth = m_state.SafeGet<IIntParameter>("MaxStorageWidth");
      m_storageDepth = m_state.SafeGet<IIntParameter>("TraceStorageDepth");
      m_averageState = m_state.SafeGet<IBooleanParameter>("Average State");
      m_averageType = m_state.SafeGet<IEnumParameter>("Average Type");
      m_traceTypes = m_state.SafeGet<IEnumParameterArray>("Trace Type");
      m_traceUpdate = m_state.SafeGet<IBooleanParameterArray>("Trace Update");
      m_traceDisplay = m_state.SafeGet<IBooleanParameterArray>("Trace Display");
      m_traceResultTypes = m_state.Contains("TraceResultType") ? m_state.SafeGet<IEnumParameterArray>("TraceResultType") : null;  // TriCorder only
      m_points =  m_state.SafeGet<IIntParameter>("Sweep Points");
      m_pvtPoints = m_state.Contains("PvtPoints") ? m_state.SafeGet<IIntParameter>("PvtPoints") : null;  // TriCorder only
      m_acqPerTrigger = m_state.SafeGet<IIntParameter>("AcqsPerTrigger");
      m_numOfTraces = (int) m_state["NUM_TRACES"];
      m_numOfSpectrumTraces = !m_state.Contains("NUM_SPECTRUM_TRACES") ? m_numOfTraces : (int) m_state["NUM_SPECTRUM_TRACES"];
      m_zeroSpan = m_state.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
      m_userTraces = engine.UserTraceHandler;
      m_traceUI = gpsaMeas.UserTraceUI;
      m_traceUIResults = gpsaMeas.DataDictionary.SafeGet<IListParameterArray>("TraceResults");
      m_traceUILast = new ListValue[m_numOfTraces];
      m_traceUIResultsNew = gpsaMeas.UserTraceUI.TraceResults;
      m_restart = m_state.SafeGet<IBooleanParameter>("Restart");
      m_mathType = m_state.SafeGet<IEnumParameterArray>("TraceMathType");
      m_mathOperand1 = m_state.SafeGet<IEnumParameterArray>("TraceMathOp1");
      m_mathOperand2 = m_state.SafeGet<IEnumParameterArray>("TraceMathOp2");
      m_mathLogOffset = m_state.SafeGet<IRelativeAmplitudeParameterArray>("TraceMathOffset");
      m_mathLogReference = m_state.SafeGet<IAmplitudeParameterArray>("TraceMathReference");
      m_refLevelOffsetUI = m_state.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
      m_extGain = m_state.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
      m_clearTraceHistory = m_state.SafeGet<IBooleanParameter>("ClearTraceHistory");
      m_traceMarkerTimeQuery = m_state.SafeGet<ITimeParameterArray>("TraceMarkerTimeQueries");
      m_traceMarkerTimeUI = m_state.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs");
      m_sigId = m_state.SafeGet<IBooleanParameter>("SigID");
      m_sigIdMode = m_state.SafeGet<IEnumParameter>("SigIDMode");

      m_legacyAverageHold = m_state.SafeGet<IBooleanParameter>("LegacyAverageHold");

      m_spectrogramOn = m_state.SafeGet<IBooleanParameter>("SpectrogramResultState");
      _traceNumberDisplayTrace = m_state.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
      if (m_state.Contains("PvtPowergram"))
      {
        _pvtSpectroPowergramOn = (IBooleanParameter)m_state["PvtPowergram"];
        _pvtSpectroPowergramOn.ValueChanged += OnPowergramChanged;
      }

      _rtSpectrogramOn = m_state.SafeGetIfExists<IBooleanParameter>("RtSpectrogramResultState");
      if (_rtSpectrogramOn != null)
        _rtSpectrogramOn.ValueChanged += OnRtSpectrogramChanged;

      _rtPowergramOn = m_state.SafeGetIfExists<IBooleanParameter>("RtPowergramResultState");
      if (_rtPowergramOn != null)
        _rtPowergramOn.ValueChanged += OnRtPowergramChanged;

      _coupleTrigToTraceNumParam = m_state.SafeGetIfExists<IBooleanParameter>("CoupleTrigToNumTraces");
      if (_coupleTrigToTraceNumParam != null)
      {
        _coupleTrigToTraceNumParam.AfterValueChanged += OnCoupleTrigToNumTraceChanged;
        m_acqPerTrigger.ValueChanged += OnCoupleTrigToNumTraceChanged;
      }
      m_averageNumber.ValueChanged += OnNChanged;
      m_acqPerTrigger.ValueChanged += OnNChanged;      // Want to update when acquisitions per trigger changes
      m_averageCount.ValueChanged += OnKChanged;
      m_averageType.ValueChanged += OnAverageTypeChanged;
      m_refLevelOffsetUI.ValueChanged += OnYAdjustChanged;
      m_extGain.ValueChanged += OnYAdjustChanged;
      m_points.ValueChanged += OnPointsChange;
      if (m_pvtPoints != null)
      {
        m_pvtPoints.ValueChanged += OnPointsChange;
      }
      m_zeroSpan.ValueChanged += OnZeroSpanChange;
      for (int i = 0; i < m_traceTypes.Size; i++)
      {
        m_traceTypes[i].ValueChanged += OnModeChanged;
        m_traceTypes[i].DataTouched += OnModeTouched;
        m_traceUpdate[i].ValueChanged += OnUpdateChanged;
        m_traceDisplay[i].ValueChanged += OnDisplayChanged;
      }
      m_sigId.ValueChanged += OnSigIdChange;
      m_sigIdMode.ValueChanged += OnSigIdChange;

      // Recall, etc.
      var userTraces = engine.UserTraceHandler.AllUserTraces;
      SetStorageDepth();
      SetMaxStorageWidth();

      for (int i = 0; i < m_numOfTraces; i++)
      {
        int numPoints = userTraces[i].NumPoints;
        SetTraceUiResults(i, new SAListValue<double>(userTraces[i].Y));
        m_traceUIResultsNew[i].Resize(numPoints);
        // Copy takes an inclusive end index, so numPoints - 1 copies all numPoints values.
        userTraces[i].Copy(m_traceUIResultsNew[i], 0, numPoints - 1);
      }

      // This sized buffer holds the spectrogram slot shown as trace 0.
      // SetTraceResultsToSpectrogram resizes it to match the output.
      m_spectrogramTraceResult = new double[userTraces[0].NumPoints];

      gpsaMeas.ParentApplication.Presetting += OnPresetting;
      gpsaMeas.ParentApplication.Presetted += OnPresetted;
      gpsaMeas.ParentApplication.StateRecalling += OnRecalling;
      gpsaMeas.ParentApplication.StateRecalled += OnRecalled;
      gpsaMeas.ParentApplication.StateSaving += OnSave;

      for (int i = 0; i < m_numOfSpectrumTraces; i++)
      {
        m_mathType[i].ValueChanged += OnMathTypeChanged;
        m_mathOperand1[i].ValueChanged += OnMathOp1Changed;
        m_mathOperand2[i].ValueChanged += OnMathOp2Changed;
        m_mathLogOffset[i].ValueChanged += OnMathOffsetChanged;
        m_mathLogReference[i].ValueChanged += OnMathReferenceChanged;

        // Call these functions to force the display properly and plot out
        OnMathOp1Changed(m_mathOperand1[i], null);
        OnMathOp2Changed(m_mathOperand2[i], null);
      }

      // Event registrations
      m_traceUI.ClearAllTraces += OnClearAllTraces;
      m_traceUI.ClearTrace += OnClearTrace;
      m_clearedTrace = m_state.SafeGet<IBooleanParameter>("ClearedTrace");
      m_traceUI.LoadTrace += OnLoadTrace;
      m_traceUI.CopyTrace += OnCopyTrace;
      m_traceUI.ExchangeTraces += OnExchangeTraces;
      m_traceUI.ExportTrace += OnExportTrace;
      m_traceUI.ImportTrace += OnImportTrace;

      m_swpTypeHW = m_state.SafeGet<SweepTypeHWEnumParam>("Sweep Type");
      m_detector = m_state.SafeGet<IEnumParameterArray>("Detector");
      m_rbw = m_state.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
      m_rbwShape = m_state.SafeGet<RbwShapeEnumParam>("Resolution Bandwidth Shape");
      _rtsaFilterType = m_state.SafeGetIfExists<IEnumParameter>("RtsaRBWShape");
      m_start = m_state.SafeGet<IFrequencyParameter>("Start Frequency");
      m_stop = m_state.SafeGet<IFrequencyParameter>("Stop Frequency");
      m_sweepTime = m_state.SafeGet<ITimeParameter>("Sweep Time");
      m_pvtSweepTime = m_state.Contains("PvtSweepTime") ? m_state.SafeGet<ITimeParameter>("PvtSweepTime") : null;
      m_vbw = m_state.SafeGet<IFrequencyParameter>("Video Bandwidth");
      m_totalAtten = m_state.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
      m_preampState = m_state.SafeGet<IBooleanParameter>("Internal Preamp");
      m_preampBand = m_state.SafeGet<PreampBandEnumParam>("Internal Preamp Band");
      m_trigger = m_state.SafeGet<IEnumParameter>("TriggerSource");
      m_triggerDelay = m_state.SafeGet<ITimeParameter>("Trigger Delay");
      m_triggerDelayState = m_state.SafeGet<IBooleanParameter>("Trigger Delay State");
      m_triggerLevel = m_state.SafeGet<IDoubleParameter>("Trigger Level");
      m_triggerSlope = m_state.SafeGet<IEnumParameter>("Trigger Slope");
      m_phaseNoiseOpt = m_state.SafeGet<IIntParameter>("Phase Noise Opt");
      m_sweptIfGain = m_state.SafeGet<SweptIFGainEnumParam>("Swept IF Gain");
      m_fftIfGain = m_state.SafeGet<FftIFGainEnumParam>("FftIFGain");
      m_inputCoupling = m_state.SafeGet<IEnumParameter>("Input Coupling");
      m_fftWidth = m_state.SafeGet<IFrequencyParameter>("FftWidth");
      m_extRef = m_state.SafeGet<IFrequencyParameter>("Ext. FreqRef");
      m_rfSignalInput = m_state.SafeGet<IEnumParameter>("RF Signal Input");
      m_limitTraceStorageUpdate = m_state.SafeGet<IIntParameter>("LimitTraceStorageUpdate");
      _fileExtension = "csv";
      _fileNameFilter = "Trace Data(*.csv)|*.csv|Trace Data(*.mdf)|*.mdf|";
      _filePrefix = "Trace";
      _initialDirectory = "SA\\data\\traces";
      _importable = true;

      m_smoothPoints = m_state["SmoothPoints"] as IIntParameter;

      m_traceUI.SmoothEvent += OnSmoothTrace;
      m_traceUI.NormalizeState.ValueChanged += NormalizeStateChanged;
      m_traceUI.MathType.EnabledChanged += MathTypeEnabledChanged;
      m_isNew = m_state["IsNewTraceResults"] as bool[];
      m_dirtyInactiveTrace = m_state.SafeGet<IIntParameter>("DirtyInactiveTrace");
      m_dirtyMarker = m_state.SafeGet<IBooleanParameter>("DirtyMarker");
      m_dirtyInactiveTrace.ValueChanged += TestDirtyMarkerForInactiveTraces;
      m_dirtyInactiveTrace.DataTouched += TestDirtyMarkerForInactiveTraces;

      // This runs once with the initial values, so the engine's average count is set before the
      // first sweep.
      OnNChanged(this, EventArgs.Empty);    // Initializes correct window shape.


      //Register off the OnSpectrogramChanged function once and then enable/disable the trace
      m_spectrogramOn.ValueChanged += OnSpectrogramChanged;
      m_traceMarker = m_state.SafeGet<IIntParameterArray>("TraceMarkers");
      for (int i = 0; i < _traceNumberDisplayTrace.Size; i++)
      {
        // Markers are watched only for the storage display traces. _traceNumberDisplayTrace holds
        // their trace numbers.
        m_traceMarker[_traceNumberDisplayTrace[i].Value].ValueChanged += OnTraceMarkerChanged;
        m_traceMarkerTimeUI[_traceNumberDisplayTrace[i].Value].AfterValueChanged += OnTraceMarkerTimeChanged;
      }

      m_maxStorageWidth.ValueChanged += OnMaxStorageWidthChanged;
      m_limitTraceStorageUpdate.AfterValueChanged += OnLimitTraceStorageUpdatedChanged;

      m_storageDepth.AfterValueChanged += OnStorageDepthChanged;

      m_traceClear = m_state.SafeGet<IBooleanParameter>("SAAPITraceClear");
      m_traceClear.ValueChanged += OnTraceClearChanged;

      m_legacyAverageHold.AfterValueChanged += OnLegacyAverageHold_AfterValueChanged;

      engine.ResultsChanged += OnNewTraceResults;
    }

    public override string LastFilePath
    {
      get
      {
        if (Mode == BriroDor.Serialize.SerializerMode.Exporting ||
             Mode == BriroDor.Serialize.SerializerMode.Importing)
          return base.LastFilePath;
        else if ((Mode == BriroDor.Serialize.SerializerMode.SavingMeasResults) && (base.LastFilePath != null))
        {
          string tempFilePath = base.LastFilePath;
          // When saving measurement results, the ".mdf" in the last path is reported as ".csv".
          // Only measurement results are saved in that case.
          tempFilePath = tempFilePath.Replace(".mdf", ".csv");
          return tempFilePath;
        }

        return base.LastFilePath;
      }
      set { base.LastFilePath = value; }
    }

    public override bool CheckFileExtension(string path)
    {
      bool result = false;
      try
      {
        string extension = Path.GetExtension(path);
        if (extension != null)
        {
          string lower = extension.ToLower();
          if (Mode == BriroDor.Serialize.SerializerMode.Importing)
          {
            // Import accepts .csv and .mdf. Every other mode accepts only .csv. The comparison
            // ignores case.
            if (lower == ".csv" || lower == ".mdf")
              result = true;
          }
          else
          {
            if (lower == ".csv")
              result = true;
          }
        }
      }
      catch (ArgumentException)
      {
        result = false;
      }
      return (result);
    }

    #endregion

    #region Private Handlers

    /// <summary>
    /// Sets state (enabled/diabled state and diabled message) of provided math parameter.
    ///	If parameter is enabled, Trace math thread will handle appropriate state management.
    ///	Also, TraceThread will reset math type to off in case of error state.
    /// </summary>
    private static void SetEnabledState(IEnumParameter param, TraceMathMode mathMode)
    {
      // Each math mode option is disabled with the constant-math error message whenever its
      // parameter is disabled.
      EnumMemberInfo info = param.GetEnumMemberInfo(mathMode);
      if (!param.Enabled)
      {
        info.Enabled = false;
        info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.EmbMathTraceConstError);
      }
      else
      {
        info.Enabled = true;
      }
    }

    private void MathTypeEnabledChanged(object sender, EventArgs e)
    {
      for (int i=0; i<m_traceUI.MathType.Size; i++)
      {
        IEnumParameter mathParam = m_traceUI.MathType[i];
        mathParam.Enabled = m_traceUI.MathType.Enabled;
        SetEnabledState(mathParam, TraceMathMode.ConstRef);
        SetEnabledState(mathParam, TraceMathMode.ConstOffset);
        SetEnabledState(mathParam, TraceMathMode.Minus);
        SetEnabledState(mathParam, TraceMathMode.Plus);
      }
    }


    /// <summary>
    /// Handles event on change of [Average Number] parameter.
    /// On knock-on effect must reset accumulation.
    /// </summary>
    public void OnNChanged(object sender, EventArgs e)
    {
      // The lock order is always m_stateLock then m_engine, as in every handler here. DataChanged
      // is raised after the locks are released.
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          
          // changes so this SYNC issues caused defects about trace avg and maxhold
          int averageCount = _coupleTrigToTraceNum ? m_averageNumber.Value : m_averageNumber.Value * m_acqPerTrigger.Value;
          m_userTraces.Count = averageCount;

        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Handles event on change of [Average Count] parameter.
    /// On knock-on effect must reset accumulation.
    /// </summary>
    public void OnKChanged(object sender, EventArgs e)
    {
      bool validDataChanged = false;
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          // This uses the same scaling as OnNChanged, but on the running counter. The coupled
          // branch reads m_averageNumber, not the counter.
          int averageCount = _coupleTrigToTraceNum ? m_averageNumber.Value : m_averageCount.Value * m_acqPerTrigger.Value;
          m_userTraces.CurrentCount = averageCount;
          validDataChanged = m_userTraces.AnyTraceDependsUponK();
          // Accumulation restarts from empty traces when averaging is on and the counter is back
          // at zero.
          if (m_averageState.Value && m_userTraces.CurrentCount == 0)
            m_userTraces.InitializeTraces(false);
        }
      }
      if (validDataChanged)
        m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Handles event on change of [Couple Trigger to K Averages] parameter
    /// This seems to be a SCPI only parameter
    /// </summary>
    public void OnCoupleTrigToNumTraceChanged(object sender, EventArgs e)
    {
      lock (m_stateLock)
      {
        _coupleTrigToTraceNum = _coupleTrigToTraceNumParam.Value;
      }
    }

    /// <summary>
    /// Handles change (SCPI and front panel handler) of trace type.
    /// </summary>
    public void OnModeChanged(object sender, EventArgs e)
    {
      bool annunciate = false;
      lock (m_stateLock)
      {
        int whichTrace = m_traceTypes.FindIndex(sender);
        TraceType traceTypeUIValue = (TraceType) m_traceTypes[whichTrace].Value;
        TraceTypes traceType = ConvertTraceTypeToTraceTypes(traceTypeUIValue);
        lock (m_engine)
        {
          // Trace properties are synced only for Clear, Average and MaxHold, and not while a
          // preset is applying parameters.
          if (traceType == TraceTypes.Clear
            || traceType == TraceTypes.Average
            || traceType == TraceTypes.MaxHold)
          {
            if (!m_parmsUpdating)
              SyncTraceProperties(whichTrace);
          }
          // ModeChange returns true when the trace was cleared. The ClearedTrace annunciator is
          // then set outside the locks.
          annunciate = m_userTraces.ModeChange(whichTrace, traceType);
        } // lock(m_engine)
      } // lock(m_stateLock)
      if (annunciate)
        m_clearedTrace.Value = true;
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Handles change (SCPI and front panel handler) of trace type.  Need this because I don't get the onChanged event
    /// for a mode change if the traceType is already selected.  This situation occurs for Average, LogAverage, and RMS whenever
    /// there is more than one trace with one of those modes active.
    /// </summary>
    public void OnModeTouched(object sender, EventArgs e)
    {
      bool annunciate = false;
      bool SyncTraceProp = false;
      lock (m_stateLock)
      {
        int whichTrace = m_traceTypes.FindIndex(sender);
        TraceType traceTypeUIValue = (TraceType) m_traceTypes[whichTrace].Value;
        TraceTypes traceType = ConvertTraceTypeToTraceTypes(traceTypeUIValue);
        if (traceType == TraceTypes.Clear || traceType == TraceTypes.Average || traceType == TraceTypes.MaxHold)
        {
          SyncTraceProp = true;
          lock (m_engine)
          {
            if (!m_parmsUpdating)
              SyncTraceProperties(whichTrace);
            // During recall the mode is not reapplied, so recalled data is not cleared by this
            // touch event.
            if (!m_recalling)
              annunciate = m_userTraces.ModeChange(whichTrace, traceType);
          } // end lock(m_engine)
        } // if traceType ...
      } // end lock(m_stateLock)
      // The touch event does nothing for accumulate traces. Their mode only follows
      // OnAverageTypeChanged.
      if (SyncTraceProp)
      {
        if (annunciate)
          m_clearedTrace.Value = true;

        m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
      }
    }



    /// <summary>
    /// Maps the trace type selected in the UI to the trace type used by the engine.
    /// Accumulate is mapped according to the current average type.
    /// </summary>
    /// <param name="traceTypeUIValue"></param>
    /// <returns></returns>
    protected TraceTypes ConvertTraceTypeToTraceTypes(TraceType traceTypeUIValue)
    {
      TraceTypes returnValue;

      switch (traceTypeUIValue)
      {
      case TraceType.Clear:
        returnValue = TraceTypes.Clear;
        break;
      case TraceType.MaxHold:
        returnValue = TraceTypes.MaxHold;
        break;
      case TraceType.Average:
        returnValue = TraceTypes.Average;
        break;
      // Accumulate has no single engine mode. It follows the current average type.
      case TraceType.Accumulate:
        AverageType averType = (AverageType) m_averageType.Value;
        returnValue = WhichAverageType(averType);
        break;
      default:
        returnValue = TraceTypes.Clear;
        break;
      }

      return returnValue;
    }

    /// <summary>
    /// Maps the engine trace type of a trace back to the trace type shown in the UI.
    /// </summary>
    private TraceType GetTraceType(int whichTrace)
    {
      TraceType traceType;

      // This is the reverse of ConvertTraceTypeToTraceTypes. All three accumulate modes map back
      // to Accumulate, and any unknown mode shows as Clear.
      switch (m_userTraces[whichTrace].Mode)
      {
      case TraceTypes.Clear:
        traceType = TraceType.Clear;
        break;
      case TraceTypes.Average:
        traceType = TraceType.Average;
        break;
      case TraceTypes.MaxHold:
        traceType = TraceType.MaxHold;
        break;
      case TraceTypes.Rms:
      case TraceTypes.Log:
      case TraceTypes.Linear:
        traceType = TraceType.Accumulate;
        break;
      default:
        traceType = TraceType.Clear;
        break;
      }

      return traceType;
    }

    /// <summary>
    /// Handles event on change of trace update state..
    /// </summary>
    public void OnUpdateChanged(object sender, EventArgs e)
    {
      bool annunciate = false;
      lock (m_stateLock)
      {
        int whichTrace = m_traceUpdate.FindIndex(sender);
        bool updateVal = m_traceUpdate[whichTrace].Value;
        lock (m_engine)
        {
          if (updateVal)
          {
            if (!m_parmsUpdating)
              SyncTraceProperties(whichTrace);

            // A trace that resumes updating is cleared first only when the handler's clearing
            // option is on.
            if (m_userTraces.TraceClearing)
            {
              m_userTraces[whichTrace].Clear();
              annunciate = true;
            }
          } // end if (updateVal)
          m_userTraces.UpdateChange(whichTrace, updateVal);
        } // end lock(m_engine)
      } // end lock(m_stateLock)
      if (annunciate)
        m_clearedTrace.Value = true;
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Handles event on change of trace display state.  Only needed for Ultra.
    /// </summary>
    public void OnDisplayChanged(object sender, EventArgs e)
    {
      lock (m_stateLock)
      {
        int whichTrace = m_traceDisplay.FindIndex(sender);
        bool updateVal = m_traceDisplay[whichTrace].Value;
        lock (m_engine)
        {
          m_userTraces.DisplayChange(whichTrace, updateVal);
        }
      }
    }

    /// <summary>
    /// Handles change of SigID state.
    /// </summary>
    protected void OnSigIdChange(object sender, EventArgs e)
    {
      // A SigID change refreshes only traces 0 and 1 by replaying their update state.
      OnUpdateChanged(m_traceUpdate[0], e);
      OnUpdateChanged(m_traceUpdate[1], e);
    }

    /// <summary>
    /// Handles event on change of [Points] parameter.
    /// </summary>
    public void OnPointsChange(object sender, System.EventArgs e)
    {
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          m_engine.RestartPending = true;

          // we need trace results to change with .Result.Resize so that changing NOP doesn't cause updating issues with traces
          // have to resize everything or the only way to increase NOP is with trace clear. note: public void Resize(int newSize)
          // but resize doesn't need to happen if numpoints are the same

          int numOfVisibleTraces = m_traceUpdate.Size; // only resize visible traces to avoid pink bars in inactive traces
          for (int trace = 0; trace < numOfVisibleTraces; trace++)
          {
            int nPoints = GetNumberOfPoints(trace);
            m_userTraces[trace].Result.Resize(nPoints);
            Trace.WriteLineIf(m_debug.TraceInfo, "update trace on points change, i", "UserTraceAdapter");
            SyncTraceProperties(trace);
            m_userTraces[trace].Clear();
            // Zero valid points marks the resized trace as empty until the next sweep fills it.
            m_userTraces[trace].Result.NumValidPoints = 0;

            if (!m_recalling)
            {
              // With the spectrogram on, UI result 0 shows the current slot of the first display
              // trace, not trace 0's spectrum.
              if (trace == 0 && ((IParameter<bool>) m_spectrogramOn).Value)
              {
                SetTraceResultsToSpectrogram(_traceNumberDisplayTrace[0].Value);
                SetTraceUiResults(0,
                  new SAListValue<double>(m_spectrogramTraceResult, 0, m_userTraces[0].Output.NumPoints, null));
              }
              else
              {
                SetTraceUiResults(trace,
                  new SAListValue<double>(m_userTraces[trace].Result.Y, 0, m_userTraces[trace].Result.NumPoints, null));
              }

              // The new-style result is resized only when its length differs.
              if (nPoints != m_traceUIResultsNew[trace].NumPoints)
              {
                m_traceUIResultsNew[trace].Resize(nPoints);
              }
            } // if (! m_recalling)

          }
        }
      }

      m_clearedTrace.Value = true;
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Service clear all traces event
    /// </summary>
    public void OnClearAllTraces(object sender, EventArgs e)
    {
      SyncAllTraceProperties(true);
    }

    public void SyncAllTraceProperties(bool clearTraces)
    {
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          int numOfTraces = m_traceUpdate.Size;
          for (int trace = 0; trace < numOfTraces; trace++)
          {
            SyncTraceProperties(trace);
            if (clearTraces)
            {
              m_userTraces[trace].Clear();
            }
          }
        }
      }
      if (clearTraces)
      {
          m_clearedTrace.Value = true;
      }

      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// service clear trace event.
    /// </summary>
    public void OnClearTrace(object sender, UserTraceGroup.WhichTraceEventArg e)
    {
      int whichTrace = (int)e.TraceNum;
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          SyncTraceProperties(whichTrace);
          m_userTraces[whichTrace].Clear();
        }
      }
      m_clearedTrace.Value = true;
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }


    /// <summary>
    /// Handle Presetting event.
    /// </summary>
    public void OnPresetting(object sender, EventArgs e)
    {
      // While presetting, handlers skip syncing trace properties. OnPresetted syncs every updating
      // trace at the end.
      m_parmsUpdating = true;
    }

    /// <summary>
    /// Handle Presetted event.
    /// </summary>
    public void OnPresetted(object sender, EventArgs e)
    {
      m_parmsUpdating = false;
      bool annunicate = false;
      lock (m_stateLock)
      {
        // This update everything
        lock (m_engine)
        {
          int numTraces = m_traceUpdate.Size;
          for (int trace = 0; trace < numTraces; trace++)
          {
            // Only updating traces are resized and synced. Frozen traces keep their data and
            // length.
            if (m_userTraces[trace].Update)
            {
              int nPoints = GetNumberOfPoints(trace);
              m_userTraces[trace].Result.Resize(nPoints);
              SyncTraceProperties(trace);
              if (m_engine.UserTraceHandler.TraceClearing)
              {
                m_userTraces[trace].Clear();
                annunicate = true;
              }
              m_userTraces[trace].Result.NumValidPoints = 0;
            }
          }
        }
      }

      for (int i = 0; i < _traceNumberDisplayTrace.Size; i++)
      {
        int traceNumber = _traceNumberDisplayTrace[i].Value;
        // This guards against display trace numbers beyond the engine's trace list.
        if (traceNumber < m_userTraces.UserTraces.Length)
        {
          bool enabled = m_traceMarkerTimeQuery[traceNumber].Enabled;
          // The whole query array is enabled so UpdateTraceMarker can write the time. Afterwards
          // only this element's earlier Enabled state is restored, so the array itself stays
          // enabled.
          m_traceMarkerTimeQuery.Enabled = true;
          UpdateTraceMarker(this, traceNumber);
          m_traceMarkerTimeQuery[traceNumber].Enabled = enabled;
        }
      }

      if (annunicate)
        m_clearedTrace.Value = true;
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);

    }

    /// <summary>
    /// Event fired when the zero span setting changes.  Need to force a trace trace clear.
    /// </summary>
    public void OnZeroSpanChange(object sender, EventArgs e)
    {
      // This is a one-shot subscription. After a zero-span change, the next Restart touch runs
      // OnParmsUpdated, which removes itself.
      m_restart.DataTouched += OnParmsUpdated;
    }

    /// <summary>
    /// This is a partial preset of sorts. 
    /// In continuous mode in zero-span, whenever the sweep restarts, Sweep Time reverts to 20ms.
    /// </summary>
    private void OnParmsUpdated(object sender, EventArgs e)
    {
      // The handler unsubscribes first, so it runs once per zero-span change even if Restart is
      // touched repeatedly.
      m_restart.DataTouched -= OnParmsUpdated;
      var continuousState = m_state.SafeGet<IBooleanParameter>("Continuous Mode");
      var zoneSpanViewOn  = m_state.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
      // The partial preset runs unless zone span view is on while single sweep is active.
      if (!zoneSpanViewOn.Value || continuousState.Value)
      {
        OnPresetted(this, null);
      }
    }

    /// <summary>
    /// The average type changes so the mode changes.
    /// This only affects traces in average mode.
    /// </summary>
    public void OnAverageTypeChanged(object sender, System.EventArgs e)
    {
      IEnumParameter averageType = (IEnumParameter) sender;
      Types.AverageType newVal = (Types.AverageType) averageType.Value;
      TraceTypes newTraceType = WhichAverageType(newVal);
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          int numOfTraces = m_traceTypes.Size;
          for (int trace = 0; trace < numOfTraces; trace++)
          {
            // Only traces set to Accumulate change engine mode with the average type.
            if (m_traceTypes[trace].Value.Equals(TraceType.Accumulate))
            {
              m_userTraces.ModeChange(trace, newTraceType);
            }
          }
        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Updates the dataflow values of subscribed dataflow blocks. 
    /// Reset accumulation.  Sets the reference level offset for measured results.
    /// </summary>
    public void OnYAdjustChanged(object sender, EventArgs e)
    {
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          // The Y adjustment is the reference level offset minus the external gain. For example, a
          // 5 dB offset with 20 dB of gain gives -15 dB.
          m_userTraces.YAdjustDb = m_refLevelOffsetUI.Value - m_extGain.Value;
        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Changes the max storage width based on the depth 
    /// </summary>
    public void OnMaxStorageWidthChanged(object sender, System.EventArgs e)
    {
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          SetMaxStorageWidth();
        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Changes the storage depth 
    /// </summary>
    public void OnStorageDepthChanged(object sender, System.EventArgs e)
    {
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          SetStorageDepth();
        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Handles new data arrived from the engine.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event argument.</param>
    public void OnNewTraceResults(object sender, System.EventArgs e)
    {

      // 4.02.05.  The engine has already set to null the m_newDataCollection when Abort() is called, but
      // the datafacility handlier OnResults continues to be called, and OnNewTraceResults gets called,
      // before OnNewTraceResultAborted can be called, therefore, after this call to OnNewTraceResults, the data
      // is assumed to be valid and so the DataChanged() routine is called and a measure return is given (I believe)
      // so that once we are still aborting at this stage, we don't want to call any subscribers, which includes the
      // preset adapter.  So this line is added to check to see if we are still in aborting phase and exit if we are.
      // This is the best fix for this.
      if (m_engine.Aborting)
        return;

      lock (m_stateLock)
      {
        lock (m_engine)
        {
          // only set isNew to true when an actual trace change has happened, not when NOP changes -- this is adding count to NOP,
          // and changing things like average and maxhold
          var gpsaEventArgs = (GpsaEngine.DataChangeEventArgs)e;
          if (gpsaEventArgs.ChangedData <= GpsaEngine.Data.SpectrumState)
          {
            for (int i = 0; i < m_isNew.Length; i++)
            {
              // Every trace is flagged as new only when the change is at or below SpectrumState in
              // the Data ordering. Changes above that level leave the flags alone.
              m_isNew[i] = true;
              // Why all this fussing here?  If the C# runtime sees the Assign is going to do nothing, retain the existing listenerList too.
              // We do not want that to happen...  The code in Spectrum.CheckForAdditions(), updates m_formerTrace, then updates the 
              // component's x and y values, then calls the EndUpdate function which will provoke the fire of the ValueChanged event.  That
              // event will not fire if we don't break the connection here, thus replacing the component with a new version.

              if (ReferenceEquals(m_traceUILast[i], m_traceUIResults[i].Value) != true)
              {
                // Assigning the stored list back is what restarts change notification. The list
                // held here is the one SetTraceUiResults last gave, so the trace result parameter
                // fires ValueChanged again. The ReferenceEquals test skips the assignment when the
                // parameter already holds that exact object.
                m_traceUIResults[i].Value = m_traceUILast[i];
              }
            }
          }
          // look at active traces because trace 2 which is waveform in TriCorder can be valid while all active traces are invalid
          for (int i = 0; i < _traceNumberDisplayTrace.Size; i++)
          {
            int tracenum = _traceNumberDisplayTrace[i].Value;
            if (tracenum < m_engine.UserTraces.Length)
            {
              SpectrumCollection spectro = (SpectrumCollection)m_engine.UserTraces[tracenum].Output;
              if (spectro.StorageOn)
              {
                int slotIndex = m_engine.UserTraces[tracenum].Output.SlotNumber;
                // While storage is on, the query time follows the start time of the slot the
                // engine is on after each result.
                m_traceMarkerTimeQuery[tracenum].Value = m_userTraces[tracenum].Output.StartTimeForSlot(slotIndex);
                // This flag makes OnTraceMarkerTimeChanged ignore the UI time write that follows,
                // since that value comes from the slot and not from the user.
                m_autoTimeChange = true;
                m_traceMarkerTimeUI[tracenum].Value = m_traceMarkerTimeQuery[tracenum].Value;
                m_autoTimeChange = false;
                UpdateTraceMarker(sender, tracenum);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Handle Loading a trace.
    /// </summary>
    public void OnLoadTrace(object sender, UserTraceGroup.LoadTraceEventArg e)
    {
      int whichTrace = (int)e.TraceNum;

      // Set up to recompute the Trace Marker and the Trace
      IBooleanParameter restart = m_state.SafeGet<IBooleanParameter>("DirtyMarker");
      // Marking DirtyMarker makes the trace marker and trace be recomputed for the loaded data.
      restart.Value = true;
      IIntParameter dirtyTrace = m_state.SafeGet<IIntParameter>("DirtyTrace");
      // DirtyTrace is 1-based, so 0 means no trace. Trace 0 is stored as 1.
      dirtyTrace.Value = whichTrace + 1;     // Make it 1-based

      lock (m_stateLock)
      {
        lock (m_engine)
        {
          m_userTraces[whichTrace].Load(e.Data);
        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }


    /// <summary>
    /// Handle copying one trace to another.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="arg"></param>
    private void OnCopyTrace(object sender, UserTraceGroup.TwoTraceEventArg arg)
    {
      // Copying is refused with a settings-conflict message while SigID is on. Exchange applies
      // the same rule.
      if (m_sigId.Value && (SigIDMode)m_sigIdMode.Value == SigIDMode.On)
      {
          // this line shows up with an X on it at bottom lefthand side of VSA UI
          // when you click on the message history it is recognized. 
          IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
          messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(CommonResources.EmbTraceSigID));
          return;
      }
      lock (m_stateLock)
      {
        int fromWhichTrace = (int)arg.Trace1;
        int toWhichTrace = (int)arg.Trace2;
        int depth = 0;
        //Non-undoable step wrap should guarantee no undo notification.
        IBooleanParameter restart = m_state.SafeGet<IBooleanParameter>("Restart");
        // Restart is disabled while detector, span and sweep time are rewritten, so those edits do
        // not each restart the sweep. It is enabled again before the engine copy.
        restart.Enabled = false;
        Detector fromWhichTraceDetector = (Detector) m_detector[fromWhichTrace].Value;
        Detector toWhichTraceDetector = (Detector) m_detector[toWhichTrace].Value;
        if (fromWhichTraceDetector != toWhichTraceDetector)
        {
          m_detector[toWhichTrace].Value = fromWhichTraceDetector;
        }
        IDoubleParameterArray traceSpan = m_state.SafeGet<IDoubleParameterArray>("TraceSpan");
        IDoubleParameterArray traceSweepTime = m_state.SafeGet<IDoubleParameterArray>("TraceSweepTime");
        traceSpan[toWhichTrace].Value = traceSpan[fromWhichTrace].Value;
        traceSweepTime[toWhichTrace].Value = traceSweepTime[fromWhichTrace].Value;
        m_traceUI.TraceDisplays[toWhichTrace].Value = true;
        // The destination is shown but frozen, so the copied data is not overwritten by the next
        // sweep.
        m_traceUI.TraceUpdates[toWhichTrace].Value = false;
        restart.Enabled = true;

        // For a storage trace that is on, the copy takes the current slot marker as its depth.
        // Trace 0 uses marker 0, trace 1 uses marker 2, trace 6 uses marker 1 and trace 7 uses
        // marker 3. Any other source uses depth 0.
        if (fromWhichTrace == 0 && m_spectrogramOn.Value)
        {
          depth = m_traceMarker[0].Value;
        }
        else if (fromWhichTrace == 1 && _rtSpectrogramOn != null && _rtSpectrogramOn.Value)
        {
          depth = m_traceMarker[2].Value;
        }
        else if (fromWhichTrace == 6 && _pvtSpectroPowergramOn != null && _pvtSpectroPowergramOn.Value)
        {
          depth = m_traceMarker[1].Value;
        }
        else if (fromWhichTrace == 7 && _rtPowergramOn != null && _rtPowergramOn.Value)
        {
          depth = m_traceMarker[3].Value;
        }
        lock (m_engine)
        {
          // The engine's Copy and Exchange take 1-based trace numbers, so trace 0 is passed as 1.
          m_userTraces.Copy(fromWhichTrace + 1, toWhichTrace + 1, depth);  //make the traces passed in 1-based
        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    /// <summary>
    /// Handle excichanging one trace with another.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="arg"></param>
    private void OnExchangeTraces(object sender, UserTraceGroup.TwoTraceEventArg arg)
    {
      if (m_sigId.Value && (SigIDMode)m_sigIdMode.Value == SigIDMode.On)
      {
        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
        messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(CommonResources.EmbTraceSigID));
        return;
      }

      lock (m_stateLock)
      {
        int fromWhichTrace = (int)arg.Trace1;
        int toWhichTrace = (int)arg.Trace2;
        IBooleanParameter restart = m_state.SafeGet<IBooleanParameter>("Restart");
        restart.Enabled = false;
        Detector fromWhichTraceDetector = (Detector)m_detector[fromWhichTrace].Value;
        Detector toWhichTraceDetector = (Detector)m_detector[toWhichTrace].Value;
        if (fromWhichTraceDetector != toWhichTraceDetector)
        {
          // Detectors are swapped only when they differ. Span and sweep time are always swapped.
          m_detector[fromWhichTrace].Value = toWhichTraceDetector;
          m_detector[toWhichTrace].Value = fromWhichTraceDetector;
        }
        IDoubleParameterArray traceSpan = m_state.SafeGet<IDoubleParameterArray>("TraceSpan");
        IDoubleParameterArray traceSweepTime = m_state.SafeGet<IDoubleParameterArray>("TraceSweepTime");

        // Need to exchange the sweep stuff
        double xfer = traceSpan[fromWhichTrace].Value;
        traceSpan[fromWhichTrace].Value = traceSpan[toWhichTrace].Value;
        traceSpan[toWhichTrace].Value = xfer;
        // Assume sweep speed is the same for all and only span and detector can change
        xfer = traceSweepTime[fromWhichTrace].Value;
        traceSweepTime[fromWhichTrace].Value = traceSweepTime[toWhichTrace].Value;
        traceSweepTime[toWhichTrace].Value = xfer;
        m_traceUI.TraceDisplays[fromWhichTrace].Value = true;
        m_traceUI.TraceUpdates[fromWhichTrace].Value = false;
        m_traceUI.TraceDisplays[toWhichTrace].Value = true;
        m_traceUI.TraceUpdates[toWhichTrace].Value = false;
        restart.Enabled = true;
        lock (m_engine)
        {
          m_userTraces.Exchange(fromWhichTrace + 1, toWhichTrace + 1);  //make the traces passed in 1-based
        }
      }
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }

    protected void OnLegacyAverageHold_AfterValueChanged(object sender, EventArgs e)
    {
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          m_userTraces.LegacyTrace = m_legacyAverageHold.Value;
        }
      }
    }


    protected void OnLimitTraceStorageUpdatedChanged(object sender, EventArgs e)
    {
      lock (m_stateLock)
      {
        // This guards against a missing engine or parameter before forwarding the limit.
        if ((m_engine != null) && (m_limitTraceStorageUpdate != null))
        {
          lock (m_engine)
          {
            m_engine.LimitTraceStorageUpdate = m_limitTraceStorageUpdate.Value;
          }
        }
      }
    }

    #endregion

    #region Export/Import

    protected override bool DoExport(string path, int index)
    {
      bool noErrors = true;
      // An index one past the trace count selects all traces. Setting it to 0 makes the index - 1
      // below become -1, and OnExportTraceHelper treats -1 as "every trace". For example, with 6
      // traces, index 7 exports them all.
      bool dataBarkerOn = (index == m_numOfTraces + 1);
      if (dataBarkerOn)
        index = 0;              //index is zero based so we are saving the Spectrum Trace.

      // wrap in some trap for exceptions and return true if OK
      try
      {
        // The caller's index is 1-based. Subtracting one gives the 0-based trace, or -1 for all
        // traces.
        noErrors = OnExportTrace(this, new UserTraceGroup.ExportImportTraceEventArg(index - 1, path));
      }
      catch
      {
        return false;
      }

      return noErrors;
    }

    // Used by mlv_spectrogram.cs function.
    public void GetSpectrogramResult(int whichTrace, out SpectrogramResult result)
    {
      lock (m_engine)
      {
        result = new SpectrogramResult();
        ITimePlots traceRow = m_userTraces[whichTrace].Output;
        // All valid slots are loaded into memory before the result is handed out. The result keeps
        // a reference to the same output object.
        traceRow.LoadBlockOfArrays(0, (long)(traceRow.NumValidSlots - 1));
        result.TraceIndex = whichTrace;
        result.AbsoluteStartTime = traceRow.UTCAbsoluteStartTime;
        result.Depth = traceRow.NumValidSlots;
        int nPoints = traceRow.NumValidPoints;
        result.NumberOfPoints = traceRow.NumValidPoints;

        result.XData = new double[nPoints];
        Array.Copy(traceRow.X, result.XData, nPoints);
        result.timePlots = traceRow;
      }
    }

    // Used by mlv_spectrogram.cs function.
    public void GetPowergramResult(int whichTrace, out SpectrogramResult result)
    {
      lock (m_engine)
      {
        result = new SpectrogramResult();
        ITimePlots traceRow = m_userTraces[whichTrace].Output;
        traceRow.LoadBlockOfArrays(0, (long)(traceRow.NumValidSlots - 1));
        result.TraceIndex = whichTrace;
        result.AbsoluteStartTime = traceRow.UTCAbsoluteStartTime;
        result.Depth = traceRow.NumValidSlots;
        result.NumberOfPoints = traceRow.NumValidPoints;
        result.XData = new double[result.NumberOfPoints];
        Array.Copy(traceRow.X, result.XData, result.NumberOfPoints);
        result.timePlots = traceRow;
      }
    }

    //Used by mlv_gettracedata.cs functions
    public void GetTraceResult(int[] whichTraces, out TraceResult[] traceResults)
    {
      traceResults = new TraceResult[whichTraces.Length];

      lock (m_stateLock)
      {
        lock (m_engine)
        {
          var traceResultTypes = m_state.SafeGet<IEnumParameterArray>("TraceResultType");
          for (int i = 0; i < traceResults.Length; i++)
          {
            int trace = whichTraces[i];
            traceResults[i].Index = trace;
            ISpectrum spectrum = m_userTraces[trace].Result;

            int nPoints = spectrum.NumPoints;
            traceResults[i].NumberOfPoints = nPoints;
            traceResults[i].ResultType = (TraceResultType) traceResultTypes[trace].Value;
            // PVT results switch the spectrum to the time domain before copying, so X holds time
            // values.
            if (traceResults[i].ResultType == TraceResultType.PowerVsTime && spectrum is Spectrum)
            {
          	  (spectrum as Spectrum).ForceTimeDomain = true;
            }

            traceResults[i].XValue = new DoubleArray(nPoints);
            NativeArray.CopyFrom(traceResults[i].XValue, spectrum.X, 0, 0, nPoints);

            traceResults[i].YValue = new DoubleArray(nPoints);
            NativeArray.CopyFrom(traceResults[i].YValue, spectrum.Y, 0, 0, nPoints);
          }

        }
      }
    }

    //Used by mlv_exportmeasresults function
    public bool DoExportMeasResults(string path, int index)
    {
      bool result;

      UserTraceGroup.ExportImportTraceEventArg eventArgs = new UserTraceGroup.ExportImportTraceEventArg(index - 1, path);
      eventArgs.DataType = DataFileType.MeasReslt;

      result = OnExportTrace(this, eventArgs);
      return result;
    }

    /// <summary>
    /// Gets the spectrogram results.
    /// </summary>
    /// <returns></returns>
    public string[] DoGetSpectrogramResults()
    {
      var impParam = m_state.SafeGet<IImpedanceParameter>("Impedance");
      var freqOffsetParam = m_state.SafeGet<IFrequencyParameter>("Frequency Offset");
      var displayTitle = m_state.SafeGet<IStringParameter>("DisplayTitle");
      const int whichT = 0;       // Spectrogram is 0
      ITimePlots spectro = m_userTraces[whichT].Output;
      string[] fileData;

      var measResults = new MeasResultsDataFile(m_state, spectro.NumValidSlots);
      TraceMetaData metaData = new TraceMetaData();
      GetCurrentMetaData(ref metaData, whichT);
      measResults.LoadData(spectro, metaData, impParam, freqOffsetParam.Value, displayTitle.Value);
      // Trace 0 is the only trace exported as a spectrogram.
      fileData = measResults.LoadSpectrogramData();

      return fileData;
    }

    /// <summary>
    /// Prepends the default path if needed.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="file">The file.</param>
    private void PrependDefaultPathIfNeeded(string fileName, out FileInfo file)
    {
      file = new FileInfo(fileName);
      // A name with no "\\", "/" or ":" counts as bare. For example, "a.csv" becomes
      // AutoFileDirectory\a.csv, while "C:a.csv" is left alone.
      if (!(fileName.Contains("\\") || fileName.Contains("/") || (fileName.Contains(":"))))
      {
        string location = AutoFileDirectory;
        file = new FileInfo(location + "\\" + file.Name);
      }
    }

    /// <summary>
    /// All file exporting for the GPSA measurement goes through this function.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="ea">argument specifying which trace to export.</param>
    private bool OnExportTrace(object sender, UserTraceGroup.ExportImportTraceEventArg ea)
    {

      bool noErrors = true;
      int whichTrace = ea.Trace;

      // ea.FileName can be full path or just file name
      try
      {
        FileInfo file = new FileInfo(ea.FileName);
        // Only calls from the UI have a bare file name put under AutoFileDirectory. Calls from
        // this class through DoExport or DoImport use the path exactly as given.
        if (!ReferenceEquals(sender, this))
          PrependDefaultPathIfNeeded(ea.FileName, out file);
        // Check for existance of path, if non-existant, create it  

        string directoryName = Path.GetDirectoryName(file.FullName);
        // A missing target folder is created before the path is checked.
        if (!Directory.Exists(directoryName) && directoryName != null)
        {
          Directory.CreateDirectory(directoryName);                               //We need to create the directory
        }

        // After a 'clear' the ui workflow puts it back to the default path: in the clear no new filename path is given...?
        bool isValidPath = CheckValidPath(file.FullName);
        if (isValidPath == false)
        {
          return false;
        }

        noErrors = OnExportTraceHelper(DataFileType.MeasReslt == ea.DataType, whichTrace, file.FullName);

      }
      catch (Exception e)
      {
        ReportError("OnExportTrace", ea.FileName, whichTrace, e);
        noErrors = false;
      }

      return noErrors;
    }

    /// <summary>
    /// The actual export for native trace objects in the GPSA measurement code is done in this function.
    /// </summary>
    /// <param name="isMeasResult">is the results a measurement result.</param>
    /// <param name="whichTrace">which trace does the measurement result come from.</param>
    /// <param name="fileName">the name of the file where the results are being saved to.</param>
    private bool OnExportTraceHelper(bool isMeasResult, int whichTrace, string fileName)
    {

      bool noErrors = true;

      var impParam = m_state.SafeGet<IImpedanceParameter>("Impedance");
      var freqOffsetParam = m_state.SafeGet<IFrequencyParameter>("Frequency Offset");
      var displayTitle = m_state.SafeGet<IStringParameter>("DisplayTitle");

      if (isMeasResult)
      {
        MeasResultsDataFile resExporter;

        var measResultTypeParam = m_state.SafeGet<IEnumParameter>("GpsaMeasResultType");

        GpsaMeasResultType measResultType = (GpsaMeasResultType)measResultTypeParam.Value;
        // SelectedTrace is 1-based. This replaces the trace passed in by the caller with the
        // selected one.
        whichTrace = ((IIntParameter)m_state.SafeGet<IIntParameter>("SelectedTrace")).Value - 1;
        if (measResultType == GpsaMeasResultType.Spectrogram)	// Export Spectrogram
        {
          whichTrace = 0;     // Spectrogram is element 0

          ITimePlots traceRow = m_userTraces[whichTrace].Output;
          resExporter = new MeasResultsDataFile(m_state, traceRow.NumValidSlots);
          TraceMetaData metaData = new TraceMetaData();
          GetCurrentMetaData(ref metaData, whichTrace);
          resExporter.LoadData(traceRow, metaData, impParam, freqOffsetParam.Value, displayTitle.Value);
          noErrors = resExporter.Write(fileName);
        }
        else if (measResultType == GpsaMeasResultType.SpectroShot || measResultType == GpsaMeasResultType.Spectrum)		// Export Spectrum Shot
        {													// also Spectrum results
          resExporter = new MeasResultsDataFile(m_state);
          // The index is clamped to 0..6. A value of -1 from the "all" case becomes trace 0.
          if (whichTrace < 0) whichTrace = 0;		 // This will be the readback trace
          else if (whichTrace > 6) whichTrace = 6;   // Seven measurement modes, so 7 traces
          ISpectrum spectrum = m_userTraces[whichTrace].Result;
          TraceMetaData metaData = new TraceMetaData();
          GetCurrentMetaData(ref metaData, whichTrace);
          resExporter.LoadData(spectrum, metaData, impParam, freqOffsetParam.Value, displayTitle.Value);
          noErrors = resExporter.Write(fileName);
        }
        else											//So it can only be a Density (Zoomed) Spectrogram (RTSA)
        {
          // This is the fall-through case for any other result type. The current slot's Y values
          // replace the Y of a copy of the trace result, and that copy is what gets written.
          TraceDataFile resExporter1 = new DensityDataFile(DataFileType.MeasReslt, "Real Time SA", "Acquisition Time", m_engine);
          ISpectrum tempSpectrum = new Spectrum(m_userTraces[whichTrace].Result);
          TraceMetaData metaData = new TraceMetaData();
          var yamplitudeData = m_userTraces[whichTrace].Output.FindYArrayFromZIndex(m_userTraces[whichTrace].Output.SlotNumber);
          // The loop runs over the copy's NumPoints. The slot array must hold at least that many
          // values.
          for (int j = 0; j < tempSpectrum.NumPoints; j++)
          {
            tempSpectrum.Y[j] = yamplitudeData[j];
          }
          GetCurrentMetaData(ref metaData, whichTrace);
          resExporter1.LoadData(tempSpectrum, metaData, impParam, freqOffsetParam.Value, "Real Time SA");
          noErrors = resExporter1.Write(fileName);
        }
      }							// The above is the only type of measurement result saving we are interested.
      else// Trace Data.  i.e., not measure Results.   Well almost.  *.csv is considered a trace type because it allows multiple traces
      {
        // For -1 the export covers min(m_numOfTraces, NumOfUserTraces) traces starting at 0. Any
        // other value exports that single trace.
        int nTraces = (whichTrace == -1) ? Math.Min(m_numOfTraces, m_userTraces.NumOfUserTraces) : 1;
        int[] sourceTraces = Enumerable.Range(0, nTraces).ToArray();
        if (nTraces == 1)
        {
          // Range gives [0] for one trace, so the slot is overwritten with the requested trace
          // number.
          sourceTraces[0] = whichTrace;       // make for loop below give you the right trace
        }

        TraceResult[] tracesResults = null;
        GetTraceResult(sourceTraces, out tracesResults);

        // This reads the slot of the first exported trace only.
        var yamplitudeData = m_userTraces[sourceTraces[0]].Output.FindYArrayFromZIndex(m_userTraces[sourceTraces[0]].Output.SlotNumber);

        string exportExtension = "";

        try
        {
          string localExtension = System.IO.Path.GetExtension(fileName);
          if (localExtension != null)
          {
            exportExtension = localExtension.ToLower();
          }
        }
        catch
        {
        }

        // The file extension alone picks the writer. Only ".mdf" goes to the MDF exporter, and
        // everything else, including no extension, is written through ExportTo.
        if (exportExtension == ".mdf")
        {
          noErrors = m_traceExporter.ExportToMdf(fileName, tracesResults);
        }
        else
        {
          noErrors = m_traceExporter.ExportTo(fileName, tracesResults);
        }

      }
      return noErrors;

    }

    #endregion

    #region Math

    // Underlying math is in UserTraces/BWCC
    public void OnMathTypeChanged(object sender, EventArgs e)
    {
      int whichDependTrace = m_mathType.FindIndex(sender);
      if (whichDependTrace == -1)
      {
        // The sender must belong to this array. An unknown sender throws.
        throw new ArgumentException();
      }
      UserTrace trace = m_engine.UserTraces[whichDependTrace];
      TraceMathMode typeVal = (TraceMathMode)m_mathType[whichDependTrace].Value;
      m_engine.UserTraceHandler.MathModeChange(whichDependTrace, typeVal);

      // The constant used is the reference for ConstRef and the offset for ConstOffset. Other
      // modes leave MathConst unchanged.
      if (typeVal == TraceMathMode.ConstRef)
      {
        trace.MathConst = m_mathLogReference[whichDependTrace].Value;
      }
      else if (typeVal == TraceMathMode.ConstOffset)
      {
        trace.MathConst = m_mathLogOffset[whichDependTrace].Value;
      }
    }

    public void OnMathOp1Changed(object sender, EventArgs e)
    {
      int whichDependTrace = m_mathOperand1.FindIndex(sender);
      if (whichDependTrace == -1)
      {
        throw new ArgumentException();
      }
      UserTrace trace = m_engine.UserTraces[whichDependTrace];
      WhichTrace selectedTrace = (WhichTrace)m_mathOperand1[whichDependTrace].Value;
      // Operand values map directly to engine trace indexes, so the math uses that trace's live
      // result.
      trace.MathOp1 = m_engine.UserTraces[(int)selectedTrace].Result;
    }

    public void OnMathOp2Changed(object sender, EventArgs e)
    {
      int whichDependTrace = m_mathOperand2.FindIndex(sender);
      if (whichDependTrace == -1)
      {
        throw new ArgumentException();
      }
      UserTrace trace = m_engine.UserTraces[whichDependTrace];
      WhichTrace selectedTrace = (WhichTrace)m_mathOperand2[whichDependTrace].Value;
      trace.MathOp2 = m_engine.UserTraces[(int)selectedTrace].Result;
    }

    public void OnMathOffsetChanged(object sender, EventArgs e)
    {
      int whichDependTrace = m_mathLogOffset.FindIndex(sender);
      if (whichDependTrace == -1)
      {
        throw new ArgumentException();
      }
      UserTrace trace = m_engine.UserTraces[whichDependTrace];
      TraceMathMode traceMath = (TraceMathMode) m_mathType[whichDependTrace].Value;
      if (traceMath == TraceMathMode.ConstOffset)
      {
        trace.MathConst = m_mathLogOffset[whichDependTrace].Value;
      }
      else
      {
        // There is nothing to do if we are not doing subtraction with constant
      }
    }

    public void OnMathReferenceChanged(object sender, EventArgs e)
    {
      int whichDependTrace = m_mathLogReference.FindIndex(sender);
      if (whichDependTrace == -1)
      {
        throw new ArgumentException();
      }
      UserTrace trace = m_engine.UserTraces[whichDependTrace];
      TraceMathMode typeVal = (TraceMathMode) m_mathType[whichDependTrace].Value;
      if (typeVal == TraceMathMode.ConstRef)
      {
        trace.MathConst = m_mathLogReference[whichDependTrace].Value;
      }
      else
      {
        // There is nothing to do if we are not doing references with constant
      }
    }
    #endregion

    #region Import
    protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
    {
      bool success;
      OnImportTrace(this, new UserTraceGroup.ExportImportTraceEventArg(index - 1, path), out success);
      return success;
    }

    private void OnImportTrace(object sender, UserTraceGroup.ExportImportTraceEventArg ea, out bool noErrors)
    {
      int whichTrace = ea.Trace;
      noErrors = false;

      try
      {
        FileInfo file = new FileInfo(ea.FileName);
        if (!ReferenceEquals(sender, this))
          PrependDefaultPathIfNeeded(ea.FileName, out file);
        // After a 'clear' the ui workflow puts it back to the default path: in the clear no new filename path is given...?
        bool isValidPath = CheckValidPath(file.FullName);
        if (isValidPath == false)
        {
          return;
        }
        OnImportTraceHelper(ref noErrors, whichTrace, file.FullName);
      }
      catch (Exception e)
      {
        noErrors = false;
        ReportError("OnImportTrace", ea.FileName, whichTrace, e);
      }
    }


    private void OnImportTraceHelper(ref bool noErrors, int whichTrace, string fileName)
    {

      noErrors = false;
      IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

      int traceArraySize = (int)m_state["NUM_TRACES"];

      // Indexes past NUM_TRACES are rejected with a mass-storage message before anything is read.
      if (whichTrace >= traceArraySize)
      {
        messageService.PostErrorMsg(ScpiStatusNumber.MassStorageError,
							BriroDor.Application.ApplicationResourceHelper.GetResourceManager(CommonResources.EmbInsufficientMemory),
							CommonResources.EmbInsufficientMemory);
        return;
      }

      var selectedTraceParam = m_state.SafeGet<IIntParameter>("SelectedTrace");
      // SelectedTrace is 1-based.
      selectedTraceParam.Value = whichTrace + 1;

      // Call the ImportFrom function
      TraceResult traceResults;
      IMetaDataResult metaDataResult;
      bool success = true;

      try
      {
        success = m_traceImporter.ImportFrom(fileName, whichTrace, out traceResults, out metaDataResult);
      }
      catch (Exception)
      {
        messageService.PostErrorMsg
       (ScpiStatusNumber.MassStorageError, fileName);
        return;
      }


      // Bail out if reader reported failure
      if (!success)
      {
        return;
      }

      ISpectrum newSpectrum = GetImportedSpectrum(traceResults, metaDataResult);

      // Retrieve the number of points in the target UserTrace 
      Spectrum targetTrace = ((Spectrum)m_userTraces[whichTrace].Result);

      // If the loaded data doesn't have the same size as the destination trace
      // we can't import the data, put up a message and bail out
      if ((newSpectrum.X.Length != targetTrace.NumPoints) || (newSpectrum.Y.Length != targetTrace.NumPoints))
      {
        messageService.PostErrorMsg(
          ScpiStatusNumber.DataOutOfRange,
          BriroDor.Application.ApplicationResourceHelper.GetResourceManager(CommonResources.EmbCabMismatch),
          CommonResources.EmbCabMismatch
          );
        return;
      }

      lock (m_stateLock)
      {
        lock (m_engine)
        {
          m_userTraces[whichTrace].Load(newSpectrum);
        }
      }

      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
      noErrors = true;

      return;
    }

    private ISpectrum GetImportedSpectrum(TraceResult traceResult, IMetaDataResult metaDataResult)
    {
      // Get the size of the loaded data
      int numOfTracesResult = traceResult.NumberOfPoints;

      // Copy the loaded data into a new spectrum
      var outTrace = new Spectrum(numOfTracesResult);

      NativeArray.CopyTo(traceResult.XValue, outTrace.X, 0, 0, numOfTracesResult);
      NativeArray.CopyTo(traceResult.YValue, outTrace.Y, 0, 0, numOfTracesResult);

      // Set NumValidPoints
      outTrace.NumValidPoints = numOfTracesResult;

      // Copy over the metadata that was also loaded
      TraceMetaDataResult metaDataResultTemp = metaDataResult as TraceMetaDataResult;
      if (metaDataResultTemp != null)
      {
        TraceMetaDataResult tMetaDataResult = metaDataResultTemp;
        outTrace.MetaData = tMetaDataResult.SpectrumMetaData;
      }

      return outTrace;
    }

    #endregion //Import Events

    #region Recall

    public void OnRecalling(object sender, EventArgs ea)
    {
      // Engine results are ignored for the whole recall, so they cannot overwrite the trace
      // results being restored. OnRecalled resubscribes the handler.
      m_engine.ResultsChanged -= OnNewTraceResults;
      m_recalling = true;
    }

    public void OnRecalled(object sender, EventArgs ea)
    {
      // This is the actual Recall operation that puts data into the traces...
      // What we have to do is set Trace Updates off, copy the data, and refresh the UI and notify
      var traceRecallParam = m_state.SafeGet<IEnumParameter>("TraceRecall");
      var traceSaveParam = m_state.SafeGet<IEnumParameter>("TraceSave");
      IBooleanParameterArray traceUpdate = null;
      IBooleanParameterArray traceDisplay = null;

      // The loop bound is inclusive. With "all" it covers every saved result slot from 0 to Size -
      // 1. With a single selection, firstTrace and fixedTrace are equal, so only one slot is read.
      int fixedTrace = m_traceUIResults.Size - 1;
      int firstTrace = 0;       // Not used in this direction
      int traceOffset = 0;      // 
      bool doAllFlag = true;

      if (!traceRecallParam.Value.Equals(TraceWOAll.AllT))
      {
        traceUpdate = m_state.SafeGet<IBooleanParameterArray>("Trace Update");
        traceDisplay = m_state.SafeGet<IBooleanParameterArray>("Trace Display");
        if (!traceSaveParam.Value.Equals(TraceWAll.AllT) && !traceSaveParam.Value.Equals(TraceWAll.AllF))
        {
          int intTraceSaveParamValue = (int)traceSaveParam.Value;
          // Save selections above 7 are shifted down by two to give a trace index. For example, 9
          // gives trace 7 and 5 stays trace 5. Values 7 and below are used unchanged.
          firstTrace = (intTraceSaveParamValue > 7) ? intTraceSaveParamValue - 2 : intTraceSaveParamValue;
          fixedTrace = firstTrace;
          int intTraceRecallParamValue = (int)traceRecallParam.Value;
          // Recall selections above 6 are shifted down by one, so 8 gives trace 7. This offset is
          // the destination trace. Trace i is the source slot read from the saved results.
          traceOffset = (intTraceRecallParamValue > 6) ? intTraceRecallParamValue - 1 : intTraceRecallParamValue;
          doAllFlag = false;
        }
      }

      lock (m_stateLock)
      {
        lock (m_engine)
        {
          for (int i = firstTrace; i <= fixedTrace; i++)
          {
            if (doAllFlag)
                traceOffset = i;

           SyncTraceProperties(traceOffset);

                    int numVals = m_traceUIResults[i].Value.Length;

            double[] traces = new double[numVals];
            for (int j = 0; j < numVals; j++)
            {
              traces[j] = (double)m_traceUIResults[i].Value[j];
            }
            // The engine trace is resized to the saved length before loading, so a recall made at
            // another point count still fits.
            if (m_userTraces[traceOffset].Result.NumPoints != numVals)
            {
              m_userTraces[traceOffset].Result.Resize(numVals);
            }
            m_userTraces[traceOffset].Load(traces);

            // FrameWork doesn't save the Update or Display state so we want them off...
            if (traceUpdate != null)
            {
              // Update is switched off so the next sweep does not overwrite the recalled data.
              traceUpdate[traceOffset].Value = false;
            }
            if (!doAllFlag)
            {
              traceDisplay[traceOffset].Value = true;
            }

            SetTraceUiResults(traceOffset,
              new SAListValue<double>(m_userTraces[traceOffset].Result.Y, 0, m_userTraces[traceOffset].Result.NumPoints, null));
          } // for: i -> Trace
        } // lock (m_engine)
        // Unlike the other handlers, recall raises DataChanged while still holding m_stateLock.
        m_engine.DataChanged(GpsaEngine.Data.SpectrumResults);
      } // lock (m_stateLock)

      // Put these back after you are all done...
      traceSaveParam.Value = TraceWAll.AllF;
      traceRecallParam.Value = TraceWOAll.AllT;

      m_recalling = false;
      // Restore our event listener
      m_engine.ResultsChanged += OnNewTraceResults;

      for (int i = 0; i < m_isNew.Length; i++)
      {
        m_isNew[i] = true;
      }

      // A normalize change made during the recall was deferred by NormalizeStateChanged and is
      // applied here once the traces hold their recalled data.
      if (m_normalizeChanged)
      {
        UpdateNormalizeStateChanged();
        m_normalizeChanged = false;
      }
    }

    #endregion

    #region Save
    private void OnSave(object sender, EventArgs e)
    {
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          var userTraces = m_engine.UserTraceHandler.AllUserTraces;
          for (int i = 0; i < userTraces.Length; i++)
          {
            int numPoints = userTraces[i].NumPoints;
            // Engine traces beyond the saved UI slots are not stored.
            if (i < m_traceUIResults.Size) // passed in position from engines fills all 7 UI traces.
            {
              SetTraceUiResults(i, new SAListValue<double>(userTraces[i].Y, 0, numPoints, null));

              if (numPoints != m_traceUIResultsNew[i].NumPoints)
              {
                m_traceUIResultsNew[i].Resize(numPoints);
              }
              userTraces[i].Copy(m_traceUIResultsNew[i], 0, numPoints - 1);
            }
          }
        }
      }
    }
    #endregion

    #region Smooth Boxcar filter

    private void OnSmoothTrace(object sender, UserTraceGroup.WhichTraceEventArg e)
    {
      int whichTrace = (int)e.TraceNum;
      lock (m_stateLock)
      {
        lock (m_engine)
        {
          ISpectrum result = m_userTraces[whichTrace].Result;
          // Smoothing modifies the trace result in place using the current smooth point count.
          SpectrumFunctions.Smooth(result, m_smoothPoints.Value);
        }// lock m_engine
      } // lock m_stateLock
      m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
    }
    #endregion

    #region Data Normalize article

    #region data normalize helpers
    // Update the UI if necessary.
    private void UpdateNormalizeStateChanged()
    {
      lock (m_stateLock)
      {
        if (m_traceUI.NormalizeState.Value)
        {
          bool refTraceValid = false;
          lock (m_engine)
          {
            // Trace index 2 is the normalize reference. Normalization is switched back off with an
            // error when it holds no valid result.
            refTraceValid = m_userTraces[2].IsResultValid();
          }
          if (!refTraceValid)
          {
            m_traceUI.NormalizeState.Value = false;
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
              messageService.PostErrorMsg(
                ScpiStatusNumber.ExecutionError,
                ApplicationResourceHelper.GetMessage(CommonResources.EmbTraceNormalizeNoRef));
            }
            return;
          }
        }
        lock (m_engine)
        {
          m_engine.UserTraceHandler.NormalizeState = m_traceUI.NormalizeState.Value;
        }
      }
    }
    #endregion

    #region Normalize event handlers
    // This event is a filter to prevent updates to the normalization state
    // until the end of a state recall.
    // The event occurs when the value of the state is touched NOT just when
    // the value changes.
    private void NormalizeStateChanged(object sender, EventArgs e)
    {
      if (m_recalling)
      {
        m_normalizeChanged = true;
      }
      else
      {
        UpdateNormalizeStateChanged();
      }
    }
    #endregion
    #endregion Data Normalize

    #region Trace Annunciation

    private void TestDirtyMarkerForInactiveTraces(object sender, EventArgs e)
    {
      int editType = m_dirtyInactiveTrace.Value;
      // 20 means "check every trace that is shown but not updating". It clears the dirty flag only
      // if the last checked trace matches. Values of 0 and up check that single trace. -1 checks
      // every shown, frozen trace and stops at the first mismatch.
      if (editType == 20)                         // Test all traces, but only active ones...
      {
        bool isMatch = true;
        for (int trace = 0; trace < m_traceDisplay.Size; trace++)
        {
          if (m_traceDisplay[trace].Value && (!m_traceUpdate[trace].Value))
          {
            isMatch = CompareTraceWithInstrumentSettings(trace);
          }
        }

        if (isMatch)
        {
          m_dirtyMarker.Value = false;
        }
      } // if: 20 ==>  Test all traces, but only active ones...
      else if (editType >= 0)
      {
        bool isMatch = CompareTraceWithInstrumentSettings(editType);
        if (!isMatch)
        {
          m_dirtyMarker.Value = true;
        }
      } // else if: (editType >= 0)
      else if (editType == -1)
      {
        for (int trace = 0; trace < m_traceDisplay.Size; trace++)
        {
          if (m_traceDisplay[trace].Value && (!m_traceUpdate[trace].Value))
          {
            bool isMatch = CompareTraceWithInstrumentSettings(trace);
            if (!isMatch)
            {
              m_dirtyMarker.Value = true;
              break;      // Break from the for loop of trace...
            }
          }
        }
      } // else if: (editType == -1)
    }
    #endregion Trace Annunciation

    #region Properties

    // This is called in 3 cases.
    //    when a new trace is introduced into the set of active traces
    //    when a mode change happens
    //    when the UpdateChange event fires
    private void SyncTraceProperties(int index)
    {
      var result = new SpectrumMetaData();
      GetCurrentSpectrumMetaData(ref result, index);
      m_userTraces[index].Result.MetaData = result;
      // This next part is a bit of a hack to get around the circular dependence
      // of the RFPhysics in Resolution filter shapes and the dependence in that part
      // of the MetaData.  This is just a new metadata parameter, but is used mostly
      // for spectral features.
      m_userTraces[index].Result.StartFreq = result.startFreq;
      m_userTraces[index].Result.StopFreq = result.stopFreq;
      m_userTraces[index].Result.SweepTime = result.sweepTime;

      // Should remove this...
      m_userTraces[index].Result.FreqLogType = false;
   
      if (m_recalling)
      {
        int len = m_engine.Markers.Length;
        for (int i = 0; i < len; i++)
        {
          // Marker trace numbers are 1-based.
          int markerIndex = m_engine.Markers[i].TraceNum - 1;		// Trace num has been made 1-based, so...
          if (markerIndex == index)
          {
            // During recall, markers on this trace follow its domain. Zero span or a non-frequency
            // result puts them in the time domain.
            if (m_userTraces[index].Result.Span == 0.0 || (!m_userTraces[index].Result.IsFreqDomain))
              m_engine.Markers[i].IsFreqDomain = false;
            else
            {
              m_engine.Markers[i].IsFreqDomain = true;
            }
          }
        }
      }
    }

    // When you do some spur type searches the trace length changes for some traces, but we need know...
    private int GetNumberOfPoints(int traceIndex)
    {
      // An index outside 0..m_numOfTraces-1 gives 0 points.
      if (traceIndex < 0 || traceIndex >= m_numOfTraces)
      {
        return 0;
      }

      // Power-vs-time traces use the PVT point count when that parameter exists.
      if (IsPvtTrace(traceIndex) && m_pvtPoints != null)
      {
        return m_pvtPoints.Value;
      }

      return m_points.Value;
    }

    private bool IsPvtTrace(int traceIndex)
    {
      // m_numOfTraces might be bigger than m_traceResultTypes size, make sure they are in sync
      if (m_traceResultTypes != null && m_traceResultTypes.Size > traceIndex &&
      (TraceResultType)m_traceResultTypes[traceIndex].Value == TraceResultType.PowerVsTime)
      {
        return true;
      }

      return false;
    }

    private double GetSweepTime(int whichTrace)
    {
      // PVT traces use the PVT sweep time when present. All others use the gate-aware sweep time.
      return IsPvtTrace(whichTrace) && m_pvtSweepTime != null ? m_pvtSweepTime.Value : GetSweepTime();
    }

    // name seems bit odd but it's a temporary hack to get the right sweep time when gate delay is aquired...
    // the gateview stuff itself does not need to live in the gpsa meas for non triscan stuff
    private double GetSweepTime()
    {
      var gateSweepTime = m_state.SafeGet<ITimeParameter>("GateViewSweepTime");
      var gateView = m_state.SafeGet<IBooleanParameter>("GateView");

      // The gate view sweep time is used only when both parameters exist and gate view is on.
      if (gateSweepTime == null || gateView == null || gateView.Value == false)
      {
        return m_sweepTime.Value;
      }

      return gateSweepTime.Value;
    }

    // Used to set the results metadata and some GPSA metadata
    private void GetCurrentSpectrumMetaData(ref SpectrumMetaData metaData, int whichTrace)
    {
      metaData.sweepTime = GetSweepTime(whichTrace);
      metaData.startFreq = m_start.Value;
      metaData.stopFreq = m_stop.Value;
      metaData.averType = (Types.AverageType)m_averageType.Value;
      metaData.detector = (Detector)m_detector[whichTrace].Value;	// System map to 0,1,2... PosPeak, SampPeak, NegPeak
      metaData.rbw = m_rbw.Value;
      metaData.rbwShape = m_rbwShape.Value;
      metaData.vbw = m_vbw.Value;
      metaData.sweepType = m_swpTypeHW.Value;
      metaData.rbwFilterBW = m_state.SafeGet<RbwFilterBwEnumParam>("Resolution Bandwidth Filter Bandwidth").Value;
      metaData.xscaleType = ScaleType.LinFrequency;                                         //AScaleType.NoSpanScale); The class does not maintain a symbol of this, so hardwired.
      metaData.atten = m_totalAtten.Value;
      metaData.preampState = m_preampState.Value;
      metaData.preampBand = (PreampBand)m_preampBand.Value;
      metaData.triggerSource = (TriggerSource) m_trigger.Value;
      // Trigger delay is recorded as 0 when the delay is switched off.
      if (m_triggerDelayState.Value == true)
      {
        metaData.triggerDelay = m_triggerDelay.Value;
      }
      else
      {
        metaData.triggerDelay = 0.0;
      }
      metaData.triggerLevel = m_triggerLevel.Value;
      metaData.triggerSlope = (Slope) m_triggerSlope.Value;
      metaData.phaseNoiseOpt = (PhaseNoiseOpt)m_phaseNoiseOpt.Value;
      metaData.sweptIfGain = m_sweptIfGain.Value;
      metaData.fftIfGain =  m_fftIfGain.Value;
      metaData.inputCoupling = (InputCoupling)m_inputCoupling.Value;
      metaData.fftWidth = m_fftWidth.Value;
      metaData.extRefFreq = m_extRef.Value;
      metaData.signalInput = (RFSignalInput) m_rfSignalInput.Value;
      if (IsPvtTrace(whichTrace))
      {
        metaData.forceTimeDomain = true;
      }

      if (_rtsaFilterType != null)
      {
        // Without the RTSA filter parameter, the window type is always recorded as uniform.
        metaData.fftWindowType = PhysicsTypeRules.MapUItoCommonFftWindow((RtsaFilterType)_rtsaFilterType.Value);
      }
      else
      {
        metaData.fftWindowType = FftWindow.UniformWindow;
      }
    }

    // Set Native Trace with GPSA metadata
    private void GetCurrentMetaData(ref TraceMetaData traceMetaData, int whichTrace)
    {
      GetCurrentSpectrumMetaData(ref traceMetaData._spectrumMetaData, whichTrace);
      // Get number of points : from WriteSettings()
      traceMetaData._points = IsPvtTrace(whichTrace) ? m_pvtPoints.Value : m_points.Value;

      // No segments yet so hardwire to 0 for now
      traceMetaData._segment = 0;

      // Get Average Count: from WriteMetaData()
      var averState = m_state.SafeGet<IBooleanParameter>("BWCCAverageState");

      // The average count is recorded only when BWCC averaging is on. Otherwise it is 0.
      if (averState.Value)
      {
        traceMetaData._averCount = m_userTraces.Count;
      }
      else
      {
        traceMetaData._averCount = 0;
      }

      // Get Amplitude Units: from WriteMetaData()
      traceMetaData._yUnit = m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit").Value;

      // Get Trace name: from WriteDisplayStatus()
      traceMetaData._traceName = new string[1];           // This is made to match MetaData writes for one trace type
      traceMetaData._traceType = GetTraceType(whichTrace);
      // Trace names are 1-based, so trace 0 is "Trace1".
      traceMetaData._traceName[0] = "Trace" + (whichTrace + 1);

      // Get Math Settings: from WriteMath() - should be relocated
      traceMetaData._math = (TraceMathMode)m_mathType[whichTrace].Value;
      traceMetaData._mathOper1 = (WhichTrace)m_mathOperand1[whichTrace].Value;
      traceMetaData._mathOper2 = (WhichTrace)m_mathOperand2[whichTrace].Value;
      traceMetaData._mathOffset = m_mathLogOffset[whichTrace].Value;

      // fill in xUnit
      if (m_userTraces[whichTrace].Result.IsFreqDomain)
        traceMetaData._xUnit = "Hz";
      else // if zerospan, time domain
        traceMetaData._xUnit = "Sec";
    }

    private bool CompareTraceWithInstrumentSettings(int index)
    {
      // Get the curent meta-data for the specified trace
      TraceMetaData currentTraceMetaData = new TraceMetaData();
      GetCurrentMetaData(ref currentTraceMetaData, index);
      // I heave to wrap it up in a struct that looks like a file to the comparitor...
      TraceDataFile thisTrace = new TraceDataFile(DataFileType.SpectrumTrace);
      thisTrace.LoadMetaDataToStruct(m_engine.UserTraces[index].Result, currentTraceMetaData);
      // The trace counts as matching when the metadata stored on its result equals the current
      // instrument settings.
      bool isMatch = currentTraceMetaData.CompareTraceMetaData(thisTrace.TraceMetaData);
      return isMatch;
    }
    #endregion

    public bool TraceClearing
    {
      get { return m_engine.UserTraceHandler.TraceClearing; }
      set { m_engine.UserTraceHandler.TraceClearing = value; }
    }

    #region Spectrogram

    /// <summary>
    /// Spectrogram always only has one row and is dependent upon PVT Mode being off.
    /// </summary>
    /// <param name="actionRequired">if set to <c>true</c> [action required].</param>
    public void SpectrogramLegacyTraceActionRequired(bool actionRequired)
    {
      // The legacy action is passed on only with the spectrogram and legacy average hold both on.
      // Otherwise it is forced off.
      if (m_spectrogramOn.Value && m_legacyAverageHold.Value)
      {
        m_userTraces.SpectrogramLegacyTraceActionRequired = actionRequired;
      }
      else
      {
        m_userTraces.SpectrogramLegacyTraceActionRequired = false;
      }
    }

    private void OnTraceClearChanged(object sender, EventArgs e)
    {
      TraceClearing = m_traceClear.Value;
    }

    /// <summary>
    /// Called when the value of spectrogram on is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnSpectrogramChanged(object sender, EventArgs e)
    {
      //Update the trace marker when the value of spectrogram on is changed
      UpdateTraceMarker(sender, _traceNumberDisplayTrace[0].Value);
      ((UserTraceHandler)m_engine.UserTraceHandler).SetStorageOn(m_spectrogramOn.Value, _traceNumberDisplayTrace[0].Value);
      ConfigureStorageEvents();
      if (m_spectrogramOn.Value)
      {
        if (!m_recalling)
        {
          SetTraceResultsToSpectrogram(_traceNumberDisplayTrace[0].Value);
          SetTraceUiResults(0,
            new SAListValue<double>(m_spectrogramTraceResult, 0, m_userTraces[0].Output.NumPoints, null));
        }
      }
      else
      {
        if (!m_recalling)
        {
          SetTraceUiResults(0,
            new SAListValue<double>(((IXYData) m_userTraces[0].Result).Y, 0,
              ((IXYData) m_userTraces[0].Result).NumPoints, null));
        }
      }
    }

    /// <summary>
    /// Called when the value of the full-triggered powergram is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnPowergramChanged(object sender, EventArgs e)
    {
      //Update the trace marker when the value of spectrogram on is changed
      UpdateTraceMarker(sender, _traceNumberDisplayTrace[1].Value);
      ((UserTraceHandler)m_engine.UserTraceHandler).SetStorageOn(_pvtSpectroPowergramOn.Value, _traceNumberDisplayTrace[1].Value);
      ConfigureStorageEvents();
    }

    /// <summary>
    /// Called when the value of the free-run powergram is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnRtPowergramChanged(object sender, EventArgs e)
    {
      ((UserTraceHandler)m_engine.UserTraceHandler).SetStorageOn(_rtPowergramOn.Value, _traceNumberDisplayTrace[3].Value);
    }

    private void OnRtSpectrogramChanged(object sender, EventArgs e)
    {
      ((UserTraceHandler)m_engine.UserTraceHandler).SetStorageOn(_rtSpectrogramOn.Value, _traceNumberDisplayTrace[2].Value);
    }


    /// <summary>
    /// Configures if to listen to storage trace events 
    /// based on if a storage trace is being displayed
    /// </summary>
    private void ConfigureStorageEvents()
    {
      // History events are needed only while the spectrogram or the triggered powergram is on. The
      // real-time grams do not subscribe here.
      if (m_spectrogramOn.Value || (_pvtSpectroPowergramOn != null && _pvtSpectroPowergramOn.Value))
      {
        // This flag keeps the two handlers subscribed at most once however often the gram states
        // toggle. It also makes sure the unsubscribe runs only when a subscription exists.
        if (!_gramEventsConnected)
        {
          m_dirtyMarker.ValueChanged += OnDirtyMarkerChanged;
          m_clearTraceHistory.AfterValueChanged += OnClearTraceHistory;
          _gramEventsConnected = true;
        }
      }
      else
      {
        if (_gramEventsConnected)
        {
          m_dirtyMarker.ValueChanged -= OnDirtyMarkerChanged;
          m_clearTraceHistory.AfterValueChanged -= OnClearTraceHistory;
          _gramEventsConnected = false;
        }
      }
    }

    /// <summary>
    /// Sets the content that makes up the trace result 
    /// when the spectrogram is being displayed to be a portion 
    /// of a time slot
    /// </summary>
    /// <param name="traceIndex">Index of the trace.</param>
    /// <returns></returns>
    private void SetTraceResultsToSpectrogram(int traceIndex)
    {
      //Get the array that is of size number of points
      DoubleArray yAmplitudeData =
        ((IXYZData) m_userTraces[traceIndex].Output).FindYArrayFromZIndex(
          m_userTraces[traceIndex].Output.SlotNumber);

      // The copy runs only when the slot exists and holds at least NumPoints values. Otherwise the
      // previous buffer contents stay.
      if (yAmplitudeData != null &&
          ((IXYData) m_userTraces[traceIndex].Output).NumPoints <= yAmplitudeData.Length)
      {
        //Assign the trace result to the values in the array
        if (((IXYData) m_userTraces[traceIndex].Output).NumPoints != m_spectrogramTraceResult.Length)
        {
          // The buffer is replaced when the point count changes. The UI gets a new array, not a
          // resized one.
          m_spectrogramTraceResult = new double[((IXYData) m_userTraces[traceIndex].Output).NumPoints];
        }
        NativeArray.CopyTo(yAmplitudeData, m_spectrogramTraceResult, 0, 0, m_spectrogramTraceResult.Length);
      }
    }

    /// <summary>
    /// Called when the parameters that frame each trace storage on/off state is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnTraceMarkerChanged(object sender, EventArgs e)
    {
      int i = m_traceMarker.FindIndex(sender);
      // Marker indexes at or beyond the trace count are ignored.
      if (i < m_userTraces.UserTraces.Length) //i indicates a trace index
      {
        UpdateTraceMarker(sender, i);
      }
    }

    /// <summary>
    /// Called when the underlying storage markers change state (index/date/time changed).
    /// </summary>
    /// <param name="sender">The originator of this event.</param>
    /// <param name="traceIndex">Which trace is involved.  This is typically a 0 or 1 boolean type switch.</param>
    private void UpdateTraceMarker(object sender, int traceIndex)
    {

      lock (m_stateLock)
      {
        double relativeTime = 0.0; // This seems to be temporary and this variable be used before it is assigned
        lock (m_engine)
        {
          bool slotChanged = false; // Added per 3.3/4.0 to handle fast move of spectrogram to full trace
          ITimePlots traceRow = m_userTraces[traceIndex].Output;
          var spectrum = (SpectrumCollection)traceRow;

          // assign the slot ID based on if the storage is on
          if (spectrum.StorageOn)
          {
            slotChanged = (m_traceMarker[traceIndex].Value != traceRow.SlotNumber);
            traceRow.SlotNumber = m_traceMarker[traceIndex].Value;
          }
          else
          {
            traceRow.SlotNumber = 0;
          }

          if (m_slotChangedByTime == false)
          {
            int slotIndex = traceRow.SlotNumber;
            // While this is set, OnTraceMarkerTimeChanged ignores the time writes made below, so a
            // slot change does not come back as a time-driven slot change.
            m_timeChangedBySlot = true;
            // Slot 0 is moved to slot 1 when any slots exist, so the storage read and the start
            // time use a real slot.
            if (traceRow.SlotNumber < 1 && traceRow.NumSlots > 0)
              slotIndex = 1;

            int readTraceDisplayIndex = -1;
            for (int i = 0; i < _traceNumberDisplayTrace.Size; i++)
            {
              if (traceIndex == _traceNumberDisplayTrace[i].Value)
                readTraceDisplayIndex = i;
            }

            // The engine is read only when the trace is one of the storage display traces. Its
            // position in _traceNumberDisplayTrace is what ReadTraceStorage takes, not the trace
            // number.
            if (readTraceDisplayIndex > -1)
              m_engine.ReadTraceStorage(readTraceDisplayIndex, 0, slotIndex);
            relativeTime = m_userTraces[traceIndex].Output.StartTimeForSlot(slotIndex);
          }

          // Update the UI with the appropriate ring slot from m_userTraceHandler.[spectrogram or powergram] type traces
          SetTraceResultsToSpectrogram(_traceNumberDisplayTrace[0].Value);

          // The UI result is replaced only for the spectrogram display trace, only when the slot
          // actually moved, and never during recall.
          if (slotChanged && !m_recalling && traceIndex == _traceNumberDisplayTrace[0].Value) // Also for full rate trigger display...
          {
            SetTraceUiResults(0,
              new SAListValue<double>(m_spectrogramTraceResult, 0, m_userTraces[traceIndex].Output.NumPoints, null));
          }

          //Notify of the change
          m_isNew[0] = true;
        }

        if (m_slotChangedByTime == false)
        {
          if (traceIndex > -1)
          {
            m_traceMarkerTimeQuery[traceIndex].Value = relativeTime;
            m_traceMarkerTimeUI[traceIndex].Value = m_traceMarkerTimeQuery[traceIndex].Value;
          }
          m_timeChangedBySlot = false;
        }
      }

      // DataChanged is not raised when the engine itself sent the update. OnNewTraceResults passes
      // the engine as sender and is already reporting new data.
      if (!sender.Equals(m_engine))
      {
        m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
      }
    }

    /// <summary>
    /// Called when trace markers time change.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnTraceMarkerTimeChanged(object sender, EventArgs e)
    {
      bool changed = false;

      // Writes made by the adapter itself are ignored. Only user or remote time edits move the
      // slot.
      if (!m_autoTimeChange)
      {
        lock (m_stateLock)
        {
          lock (m_engine)
          {
            if (m_timeChangedBySlot == false)
            {
              // get which trace index this change pertains to
              int traceIndex = m_traceMarkerTimeUI.FindIndex(sender);

              //Get the plot information for the trace
              SpectrumCollection spectrum = (SpectrumCollection)m_userTraces[traceIndex].Output;

              double absoluteTime = double.NaN;
              // The entered time is mapped to a Z index and then to a slot. An index of -1 leaves
              // absoluteTime as NaN and nothing changes.
              int index = spectrum.GetTimeSlotIndex(spectrum.FindIndexOfZ(m_traceMarkerTimeUI[traceIndex].Value));
              if (index > -1)
              {
                //Get the absolute time associated with the current spectrogram/powergram raw index
                absoluteTime = m_userTraces[traceIndex].Output.StartTimeForSlot(index);
              }

              //time rounds the sweep accumulation time to resolution - comparison should be done on this consistent closest slot start time resolution.
              //Note: If gating is frequently on it might be better to round to the writing time resolution..
              if (!double.IsNaN(absoluteTime))
              {
                //If the index time is different, handle pulsed sweeping
                if (absoluteTime != m_traceMarkerTimeQuery[traceIndex].Value)
                {
                  // This flag marks the slot change as coming from a time edit. The
                  // OnTraceMarkerChanged → UpdateTraceMarker call it triggers then skips reading
                  // storage and writing the time back, which would loop into this handler again.
                  m_slotChangedByTime = true; // Added per 3.3/4.0 to handle fast move of spectrogram to full trace
                  m_traceMarker[traceIndex].Value = index;
                  m_slotChangedByTime = false;
                  changed = true;
                }
                else
                {
                  //Otherwise uppdate the UI
                  if (absoluteTime != m_traceMarkerTimeUI[traceIndex].Value)
                  {
                    m_traceMarkerTimeUI[traceIndex].Value = absoluteTime;
                  }
                }
              }
            }
          }
        }
        if (changed)
        {
          m_engine.DataChanged(GpsaEngine.Data.SpectrumState);
        }
      }
    }


    /// <summary>
    /// Called when the values of the dirty marker changes
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnDirtyMarkerChanged(object sender, EventArgs e)
    {
      if (m_dirtyMarker.Value)
      {
        lock (m_engine)
        {
          //reset history on VSA side to get rid of those trace traces where invalid associated trace parameters
          //are set in between spectrogram slots - this is to get straightened out...
          UpdateTraceHistoryStates();
        }
      }
    }

    /// <summary>
    /// Handles settings trace history states
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnClearTraceHistory(object sender, EventArgs e)
    {
      UpdateTraceHistoryStates();
    }

    /// <summary>
    /// Updates trace history  states.
    /// </summary>
    private void UpdateTraceHistoryStates()
    {
      lock (m_engine)
      {
        m_userTraces.ClearTraceHistory = true;
      }
    }

    /// <summary>
    /// Sets the depth of the storage width in each trace
    /// </summary>
    private void SetMaxStorageWidth()
    {
      var userTraces = m_engine.UserTraceHandler.AllUserTraces;
      for (int dex = 0; dex < m_engine.UserTraceHandler.UserTraces.Length; dex++)
      {
        userTraces[dex].MaxStorageWidth = m_maxStorageWidth.Value;
      }
    }

    /// <summary>
    /// Sets the storage depth to be the max allowed by VSA
    /// </summary>
    private void SetStorageDepth()
    {
      for (int displayNum = 0; displayNum < _traceNumberDisplayTrace.Size; displayNum++)
      {
        int dex = _traceNumberDisplayTrace[displayNum].Value;
        // Display trace numbers at or beyond the engine's trace count are skipped.
        if (dex < m_engine.UserTraces.Length)
        {
          // Storage depth is the user depth plus one. A user depth of 100 gives 101 rows.
          m_engine.UserTraces[dex].StorageDepth = m_storageDepth.Value + 1;
        }
      }

      // update output results for spectrogram
      if (m_spectrogramOn.Value)
      {
        if (!m_recalling)
        {
          SetTraceResultsToSpectrogram(_traceNumberDisplayTrace[0].Value);
          SetTraceUiResults(0,
            new SAListValue<double>(m_spectrogramTraceResult, 0, m_userTraces[0].Output.NumPoints, null));
        }
      }
      else
      {
        if (!m_recalling)
        {
          // fill out trace result portion of UI
          SetTraceUiResults(0,
          new SAListValue<double>(((IXYData)m_userTraces[0].Result).Y, 0,
            ((IXYData)m_userTraces[0].Result).NumPoints, null));
        }
      }
    }
    #endregion

    // HW resource manager uses this interface.  could move the listvalue registration into HW resource manager,
    // but instead i wanted the listvalues to live in UserTracesAdapter.cs and can't make the listvalues public
    // because the compare is marked internal.  you can't expose an interface with internal types
    private void SetTraceUiResults(int index, ListValue newValue)
    {
      // The list is kept in two places. m_traceUILast is the copy OnNewTraceResults assigns back,
      // so both must always be set together.
      m_traceUIResults[index].Value = newValue;
      m_traceUILast[index] = newValue;
    }


  }

}
