/*
 * Sets up a time-domain EVM measurement. It creates the measurement-science object and an optional
 * IQ acquisition engine, and attaches the auto-ranging operations to that engine. It wires
 * parameter change events to abort-and-restart, recalculate or reprocess paths, registers the
 * dependency infos that keep scale, frequency, attenuation and input settings consistent, and
 * decides which trace indices a calculated-data query may return. The wiring in
 * InitializeDataObjectHandlers subscribes to fields that InitializeRefs assigns, so InitializeRefs
 * must run first. GetXMagnifierOfTrace reads m_macMeas, so for trace 0 it needs
 * ConstructRelationWithMac to have run. The resolver is initialized last, after every handler is
 * attached.
 */
namespace BriroDor.Measurements.TdEvm
{
  using System;
  using BriroDor.Application;
  using BriroDor.GpsaEngine;
  using BriroDor.Serialize;
  using BriroDor.Utils;
  using Keysight.SA.Data;

  /// <summary>
  /// Implements the IQmeas
  /// </summary>
  public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IXAutoScalingRequester, IIQCaptureMeasurement
  {
    #region private functions

    /// <summary>
    /// Only a key's presence matters; each value is just true. Hashtable.Add throws on a duplicate
    /// key, so adding a name already present here raises an ArgumentException.
    /// </summary>
    private static System.Collections.Hashtable BuildExcludeList()
    {
      System.Collections.Hashtable exclude = new System.Collections.Hashtable();
      exclude.Add("Center Frequency UI", true);
      exclude.Add("Frequency Offset", true);
      return exclude;
    }
    /// <summary>
    /// Gives both set-point parameters the learn-settings save/recall type and a fixed key, so they
    /// are stored and restored with the measurement state under those names.
    /// </summary>
    private void ConnectWithScpiAndSaveRecall()
    {
      _numSetPoints.SaveRecallType = SaveRecallType.LEARN_SETTINGS;
      _numSetPoints.Key = "Number of Set Points";
      _setPointCounter.SaveRecallType = SaveRecallType.LEARN_SETTINGS;
      _setPointCounter.Key = "Set Point Counter";
    }

    private void CreateMeasReadFetch()
    {
      // The fetch object is bound to this measurement's SCPI name and the fetch-results read
      // command. When list values are queried, it calls back into UpdateMeasReadFetchData for the
      // data.
      _measReadFetch = new BriroDor.Application.MeasReadFetch(ScpiName, (int)BriroDor.GpsaEngine.ReadCommand.FetchMeasureResults, true, new BriroDor.Application.MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));
    }

    /// <summary>
    /// Both out values are computed before validity, so they are assigned even when the index is
    /// rejected. An index is valid only in the range [0, TraceIndex.Reserved). CalculateReal then
    /// also rejects RmsReference, and CalculateSpectrum rejects both time-domain traces. Example:
    /// index CapturedTime with CalculateSpectrum makes isTime true, so the method returns false.
    /// </summary>
    protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
    {
      xMagnifier = GetXMagnifierOfTrace(index);
      isComplex = IsComplexTrace(index);
      bool isValid = index >= 0 && index < (int)TraceIndex.Reserved;
      bool isRmsReferenceTrace = index == (int)TraceIndex.RmsReference;
      bool isTime = isRmsReferenceTrace || index == (int)TraceIndex.CapturedTime;
      if (commandType ==  CalcDataCommandType.CalculateReal)
      {
        isValid &= !isRmsReferenceTrace;
      }
      if (commandType == CalcDataCommandType.CalculateSpectrum)
      {
        isValid &= !isTime;
      }
      return isValid;
    }

    /// <summary>
    /// Only trace 0 is scaled, by the reciprocal of the sample interval. An interval of 0.5e-6
    /// gives 2e6. A zero interval falls back to 1.0 instead of dividing by zero, and the
    /// short-circuit means m_macMeas is read only when index is 0.
    /// </summary>
    protected virtual double GetXMagnifierOfTrace(int index)
    {
      return (index == 0 && m_macMeas.SampleInterval != 0)? 1.0 / m_macMeas.SampleInterval : 1.0;
    }

    /// <summary>
    /// Three indices count as complex: CapturedTime and the raw indices 3 and 4. Every other trace
    /// is treated as real.
    /// </summary>
    protected virtual bool IsComplexTrace(int index)
    {
      return index == (int)TraceIndex.CapturedTime
             || index == 3
             || index == 4;
    }

    /// <summary>
    /// The resolver takes the data object's SyncRoot as its lock, so dependency updates and other
    /// data-object access share one lock. For each trace it registers auto, per-division, reference
    /// and reference-position infos along both axes. The X per-division and reference infos also
    /// take m_resultInterval and the trace's vector. Tracing is turned off and Init is called only
    /// after every Add.
    /// </summary>
    private void InitDependencyResolver()
    {
      DependencyResolver.StateLock = DataObject.SyncRoot;
      TdscdmaModeDependencyHelper.AddModeDependencyInfo(DependencyResolver, DataDictionary, true, false);

      #region IQ depInfos

      DependencyResolver.Add(new EvmTdscdmaResultIntervalDepInfo(DataDictionary));
      DependencyResolver.Add(new EvmTdscdmaAnalysisSubframeDepInfo(DataDictionary));
      DependencyResolver.Add(new IqChipsDepInfo(m_iqChips));
      DependencyResolver.Add(new ChipOffsetDepInfo(m_chipOffset, m_iqChips));
      DependencyResolver.Add(new EvmTdscdmaAbortAndRestartDepInfo(this));
      DependencyResolver.Add(new NormalizeDepInfo(m_normalize));
      DependencyResolver.Add(new MeasureIntervalDepInfo(m_resultInterval));
      DependencyResolver.Add(new EvmTdscdmaMEqualizerModeDepInfo(_dataDictionary));

      #region xdepInfos
      // The X infos cover magnitude error, phase error, EVM and captured time. The Y infos further
      // down add a code-domain power set whose reference info also depends on m_normalize.
      DependencyResolver.Add(new XTraceUpdatedDepInfo(this));
      DependencyResolver.Add(new XAutoScalingMagErrorDepInfo(m_xScaleAutoMag));
      DependencyResolver.Add(new XScaleDivMagErrorDepInfo(m_xScaleDivMag, m_xScaleAutoMag, m_resultInterval, m_magErrorVector));
      DependencyResolver.Add(new XScaleRefMagErrorDepInfo(m_xScaleRefMag, m_xScaleRefPosMag, m_xScaleAutoMag, m_resultInterval, m_magErrorVector));
      DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(m_xScaleRefPosMag));

      DependencyResolver.Add(new XAutoScalingPhaseErrorDepInfo(m_xScaleAutoPhase));
      DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(m_xScaleDivPhase, m_xScaleAutoPhase, m_resultInterval, m_phaseErrorVector));
      DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(m_xScaleRefPhase, m_xScaleRefPosPhase, m_xScaleAutoPhase, m_resultInterval, m_phaseErrorVector));
      DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(m_xScaleRefPosPhase));

      DependencyResolver.Add(new XAutoScalingEvmDepInfo(m_xScaleAutoEvm));
      DependencyResolver.Add(new XScaleDivEvmDepInfo(m_xScaleDivEvm, m_xScaleAutoEvm, m_resultInterval, m_evmVector));
      DependencyResolver.Add(new XScaleRefEvmDepInfo(m_xScaleRefEvm, m_xScaleRefPosEvm, m_xScaleAutoEvm, m_resultInterval, m_evmVector));
      DependencyResolver.Add(new XScaleRefPosEvmDepInfo(m_xScaleRefPosEvm));

      DependencyResolver.Add(new XAutoScalingCapTimeDepInfo(m_xScaleAutoCapTimeDataTrace));
      DependencyResolver.Add(new XScaleDivCapTimeDepInfo(m_xScaleDivCapTimeDataTrace, m_xScaleAutoCapTimeDataTrace, m_resultInterval, m_capturedRf));
      DependencyResolver.Add(new XScaleRefCapTimeDepInfo(m_xScaleRefCapTimeDataTrace, m_xScaleRefPosCapTimeDataTrace, m_xScaleAutoCapTimeDataTrace, m_resultInterval, m_capturedRf));
      DependencyResolver.Add(new XScaleRefPosCapTimeDepInfo(m_xScaleRefPosCapTimeDataTrace));
      #endregion //xdepInfos
      #region ydepInfos
      DependencyResolver.Add(new YTraceUpdatedDepInfo(this));
      DependencyResolver.Add(new YAutoScalingMagErrorDepInfo(m_yScaleAutoMag));
      DependencyResolver.Add(new YScaleDivMagErrorDepInfo(m_yScaleDivMag, m_yScaleRefMag, m_yScaleRefPosMag, m_yScaleAutoMag, m_magErrorVector));
      DependencyResolver.Add(new YScaleRefMagErrorDepInfo(m_yScaleRefMag, m_yScaleDivMag, m_yScaleRefPosMag, m_yScaleAutoMag, m_magErrorVector));
      DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(m_yScaleRefPosMag));

      DependencyResolver.Add(new YAutoScalingPhaseErrorDepInfo(m_yScaleAutoPhase));
      DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(m_yScaleDivPhase, m_yScaleRefPhase, m_yScaleRefPosPhase, m_yScaleAutoPhase, m_phaseErrorVector));
      DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(m_yScaleRefPhase, m_yScaleDivPhase, m_yScaleRefPosPhase, m_yScaleAutoPhase, m_phaseErrorVector));
      DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(m_yScaleRefPosPhase));

      DependencyResolver.Add(new YAutoScalingEvmDepInfo(m_yScaleAutoEvm));
      DependencyResolver.Add(new YScaleDivEvmDepInfo(m_yScaleDivEvm, m_yScaleRefEvm, m_yScaleRefPosEvm, m_yScaleAutoEvm, m_evmVector));
      DependencyResolver.Add(new YScaleRefEvmDepInfo(m_yScaleRefEvm, m_yScaleDivEvm, m_yScaleRefPosEvm, m_yScaleAutoEvm, m_evmVector));
      DependencyResolver.Add(new YScaleRefPosEvmDepInfo(m_yScaleRefPosEvm));

      DependencyResolver.Add(new YAutoScalingCdpDepInfo(m_yScaleAutoCdp));
      DependencyResolver.Add(new YScaleDivCdpDepInfo(m_yScaleDivCdp, m_yScaleRefCdp, m_yScaleRefPosCdp, m_yScaleAutoCdp, m_displayCdpVector));
      DependencyResolver.Add(new YScaleRefCdpDepInfo(m_yScaleRefCdp, m_yScaleDivCdp, m_yScaleRefPosCdp, m_yScaleAutoCdp, m_normalize, m_displayCdpVector));
      DependencyResolver.Add(new YScaleRefPosCdpDepInfo(m_yScaleRefPosCdp));

      DependencyResolver.Add(new YAutoScalingCapTimeDepInfo(m_yScaleAutoCapTimeDataTrace));
      DependencyResolver.Add(new YScaleDivCapTimeDepInfo(m_yScaleDivCapTimeDataTrace, m_yScaleRefCapTimeDataTrace, m_yScaleRefPosCapTimeDataTrace, m_yScaleAutoCapTimeDataTrace, m_capturedRf));
      DependencyResolver.Add(new YScaleRefCapTimeDepInfo(m_yScaleRefCapTimeDataTrace, m_yScaleDivCapTimeDataTrace, m_yScaleRefPosCapTimeDataTrace, m_yScaleAutoCapTimeDataTrace, m_capturedRf));
      DependencyResolver.Add(new YScaleRefPosCapTimeDepInfo(m_yScaleRefPosCapTimeDataTrace));
      #endregion //ydepInfos
      #region viewSwitchdepInfos
      DependencyResolver.Add(new ViewEnumDepInfo(m_viewSwitch, m_viewSwitchNum));
      DependencyResolver.Add(new ViewNumDepInfo(m_viewSwitchNum, m_viewSwitch));
      #endregion //viewSwitchdepInfos

      #region msaInfoBwdepInfos, attendepInfos
      // This span is created locally with no save/recall and is not taken from DataDictionary. Its
      // only use is as a shared argument linking the center-frequency info and the
      // information-bandwidth info.
      IFrequencyParameter dummySpan = new FrequencyParameter { Key = "dummySpan", SaveRecallType = SaveRecallType.NO_SAVE_RECALL };
      DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_centerFreq, m_centerFreqStep, dummySpan));
      DependencyResolver.Add(new InfoBwDepInfo(dummySpan, m_centerFreq));

      DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
      DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));      
      DependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoMan));
      DependencyResolver.Add(new IfGainStateDepInfo(m_ifGainOnOff, m_ifGainAutoMan, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"), m_internalPreamp, m_centerFreq, m_infoBw));
      DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
      DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
      DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
      // The two type arrays name other dependency infos. CenterFreqIqMeasDepInfo and
      // InternalPreampOnOffDepInfo are both registered above, so these factory calls come after
      // those Adds.
      AttenParamFactory.AddAttenDepInfos(
                              DataDictionary, 
                              DependencyResolver, 
                              m_infoBw,
                              new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InternalPreampOnOffDepInfo) },
                              new[] { typeof(CenterFreqIqMeasDepInfo), typeof(ElecAttenOnDepInfo) }
                              );
      AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_infoBw);
      AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

      // The front-end gain infos are added only when the hardware reports FE gain as available.
      // Otherwise none are registered.
      if (IoUtils.FeGainAvailable())
      {
        FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary,DependencyResolver,this) ;
        FeGainStateFactory.AddFeGainDepInfo(DataDictionary,DependencyResolver);
      }
      // These three info types, all registered above, are passed to the low-band switch bypass
      // info built for the microwave path state.
      var microwavePathRelatedDeps = new[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo)};
      MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true,
                                                       true, new LowBandSwitchBypassDepInfo(DataDictionary, microwavePathRelatedDeps));
    // The band-zero info is tied to the information bandwidth and to the center-frequency and
    // info-bandwidth infos registered earlier in this method.
    _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary,m_infoBw,new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo)}));
      #endregion //msainfobw
      #region bbiqdepInfo
      _dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
      _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
      _dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
      // The demod carrier infos get the types of the two input infos added just before, so these
      // two Adds have to stay ahead of this call.
      TdscdmaModeDependencyHelper.AddDemodCarrierDependencyInfo(DependencyResolver, DataDictionary, new[] { typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo) });
      _dependencyResolver.Add(new IfBwDepInfo(DataDictionary));
      BBIQRangeParamFactory.AddBbiqRangeDepInfos(_dataDictionary, _dependencyResolver);
      BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(_dataDictionary, _dependencyResolver, this);
      #endregion //bbiqdepInfo
      #endregion //IQ depInfos

      // Init runs after every registration, so all infos are in place when the resolver
      // initializes.
      DependencyResolver.TracingOff();
      DependencyResolver.Init();
    }

    #endregion

    /// <summary>
    /// The MAC TdEvm is created by type name and cast directly, so an object of another type throws
    /// InvalidCastException. m_macMeas is then used without a null check. Both the IQ error report
    /// and the Bebop report go to OnIqErrorReport. The IQ acquisition engine is built with the
    /// physics host name. Only when it is non-null does it get the array observer and the ranging
    /// operations. Because the auto-attenuator block is unconditional inside that check,
    /// m_isAutoRangingEnabled ends up true whenever the engine exists.
    /// </summary>
    public void ConstructRelationWithMac(string appName)
    {
      BriroDor.MAC.MacFactory factory = BriroDor.MAC.MacMetaFactory.Create();
      m_macMeas = (BriroDor.MAC.TdEvm)factory.CreateMeasurement(
                                                    "BriroDor.MAC.TdEvm",
                                                    appName,
                                                    "MeasScience");
      m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
      m_macMeas.Completed += new EventHandler(OnMacCompleted);
      m_macMeas.IQErrorReport += this.OnIqErrorReport;
      m_macMeas.BebopReport += this.OnIqErrorReport;

      BriroDor.InstInterfaces.IPhysicsRequestFactories serviceProvider =
        BriroDor.InstInterfaces.InstrumentServiceProvider.GetService
          <BriroDor.InstInterfaces.IPhysicsRequestFactories>();
      m_commonIQAcq = (BriroDor.MAC.IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler",
                                        appName, 
                                        "MeasScience", new object[] { serviceProvider.HostName });

      if(m_commonIQAcq != null)
      {
        m_commonIQAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
        // Auto FE gain and RF input power ranging operations are built when available, and
        // the auto attenuator always.
        if (IoUtils.AutoFeGainAvailable())
        {
          m_AutoFeGainMop = new BriroDor.Measurements.MeasurementOperation.AutoFeGain(m_commonIQAcq, DataDictionary);
          m_isAutoRangingEnabled = true;
        }
        if (IoUtils.RFInputPowerRangingAvailable)
        {
          m_autoPowerRangingMop = new BriroDor.Measurements.MeasurementOperation.AutoPowerRanging(m_commonIQAcq, DataDictionary);
          m_isAutoRangingEnabled = true;
        }
        {
          m_autoAttenMop = new BriroDor.Measurements.MeasurementOperation.AutoAttenuator(m_commonIQAcq, DataDictionary);
          m_isAutoRangingEnabled = true;
        }
      }
      
      // The physics server location and Bebop server are set before Initialize(null) is called on
      // the MAC object.
      m_macMeas.PhysicsServerLocation = serviceProvider.HostName;
      m_macMeas.BebopServer = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IBebopServer>();
      m_macMeas.Initialize(null);
      factory.GetErrorsAndWarnignsTable();
      // The result serializer and setup assistant are built only after the MAC object is
      // initialized. The setup assistant takes both this measurement and m_macMeas.
      ConstructMeasResult();
      //Set up the SetupAssistant for the measurement.
      m_setupAssistantMac = new SetupAssistant(this, m_macMeas);
      // This uses the same availability check as the power-ranging operation above, but unlike
      // that operation it does not require the IQ acquisition engine to exist.
      if (IoUtils.RFInputPowerRangingAvailable)
      {
        m_setupAssistantMac.AddOperation(new RFInputPowerRangeAssignOperation());
      }
    }

    /// <summary>
    /// The exclusion list names center frequency, radio device, attenuator, preamp/IF gain and
    /// every trigger setting. It is handed to the serializer with the SCPI name and the "EVMQ" tag,
    /// and the serializer is registered as the ANALYSIS container's serializer. ParentApplication
    /// must already be set, or the ApplicationInfo lookup fails.
    /// </summary>
    private void ConstructMeasResult()
    {
      string[] exclude = {
            "Center Frequency",
            "Radio Device",

            //preselector
            "TotalAtten", "Electrical Atten Bypass", "Electrical Atten", "Electrical Atten Auto", "Electrical Atten State",
            "Mechanical Atten", "Mechanical Atten Auto",

            //preamp
            "IFGain", "IFGainAuto", "Internal Preamp", "Internal Preamp Band", "Internal Preamp Mode", "PreampHighBandGainDb", "PreampLowBandGainDb",

            //trigger
            "TriggerSource",
            "Video Trigger Delay", "Video Trigger Delay State", "Video Trigger Level", "Video Trigger Slope",
            "Line Trigger Delay", "Line Trigger Delay State", "Line Trigger Level", "Line Trigger Slope",
            "External1 Trigger Delay", "External1 Trigger Delay State", "External1 Trigger Level", "External1 Trigger Slope",
            "External2 Trigger Delay", "External2 Trigger Delay State", "External2 Trigger Level", "External2 Trigger Slope",
            "RFBurst Trigger Delay", "RFBurst Trigger Delay State", "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel",
              "RFBurst Trigger Level Type", "RFBurst Trigger Slope",
            "Periodic Timer Offset", "Periodic Timer Period", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay",
              "Periodic Timer Trigger Delay State",
            "Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff", "Trigger Holdoff State",
        };

      // The serializer shares this measurement's SyncRoot and needs the concrete DataDictionary
      // type, so the cast throws if DataDictionary is of another type.
      m_xsb = new TdEvmMeasResultSerializer(
                                            SyncRoot, exclude
                                            , (DataDictionary)DataDictionary
                                            , ParentApplication.ApplicationInfo.ScpiName, "EVMQ"
                                           );
      DataSerializers.Add(DataContainerType.ANALYSIS, m_xsb);
    }

    protected override void Initialize()
    {
      // Base initialization runs before the display title and marker handler are set up.
      base.Initialize();
      _viewAdapter.InitializeDisplayTitle("Modulation Accuracy|(Composite EVM)");
      m_markerDataHandler.Initialize();
    }

    /// <summary>
    /// InitializeRef
    /// </summary>
    private void InitializeRefs()
    {
      // Each lookup uses "as", so a parameter of another type yields null. Subscriptions in
      // InitializeDataObjectHandlers to m_refOscSrc, m_refFreq, m_rfSignalInput and
      // m_inputCoupling would then throw NullReferenceException. GetReferenceOfExtGains runs after
      // these assignments.
      m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
      m_refFreq = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
      m_rfSignalInput = DataDictionary["RF Signal Input"] as IEnumParameter;
      m_inputCoupling = DataDictionary["Input Coupling"] as IEnumParameter;
      m_dataSource = DataDictionary["DataSource"] as IEnumParameter;
      m_isCaptureBufferValid = DataDictionary["IsCaptureBufferValid"] as IBooleanParameter;
      GetReferenceOfExtGains();
    }

    /// <summary>
    /// Function that initialize and overrode DataObject's event handlers
    /// </summary>
    private void InitializeDataObjectHandlers()
    {
      //diag handlers
      m_diagAcqParamsEvents.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

      #region RestartHandler
      // The parameters here go through RegisterWithRestartHandler. Further down, other parameters
      // attach directly to RestartCalculateAndProcessResults, RestartProcessResults or
      // AbortAndRestartMeas, so the path chosen depends on where a parameter is listed.
      RegisterWithRestartHandler(m_centerFreq);
      RegisterWithRestartHandler(m_infoBw);
      RegisterWithRestartHandler(m_ifGainOnOff);
      RegisterWithRestartHandler(m_internalPreamp);
      RegisterWithRestartHandler(m_internalPreampBand);

      RegisterWithRestartHandler(m_filterAlpha);
      RegisterWithRestartHandler(m_spectrum);
      RegisterWithRestartHandler(m_slotFreqRef);
      RegisterWithRestartHandler(m_uplinkSwitchPoint);
      RegisterWithRestartHandler(m_timingRef);
      RegisterWithRestartHandler(m_maxUserTS0);
      RegisterWithRestartHandler(m_maxUserTS1);
      RegisterWithRestartHandler(m_maxUserTS2);
      RegisterWithRestartHandler(m_maxUserTS3);
      RegisterWithRestartHandler(m_maxUserTS4);
      RegisterWithRestartHandler(m_maxUserTS5);
      RegisterWithRestartHandler(m_maxUserTS6);
      RegisterWithRestartHandler(m_activeSlotThreashold);
      RegisterWithRestartHandler(m_activeChannelThreashold);
      RegisterWithRestartHandler(m_syncType);
      RegisterWithRestartHandler(m_activeChannelThreasholdState);
      RegisterWithRestartHandler(m_evmResultIQOffset);
      RegisterWithRestartHandler(m_compensateIQImb);
      RegisterWithRestartHandler(m_compensateIQImbFreq);
      RegisterWithRestartHandler(m_rrcFilter);
      RegisterWithRestartHandler(m_FRCHannel);

      // Each array is walked up to its Size, so every element is registered individually. An empty
      // array registers nothing.
      for (int i = 0; i < m_modFormatArray.Size; i++)
      {
        RegisterWithRestartHandler(m_modFormatArray[i]);
      }

      for (int i = 0; i < m_codeChanStatusArray.Size; i++)
      {
        RegisterWithRestartHandler(m_codeChanStatusArray[i]);
      }

      for (int i = 0; i < m_midambleShiftNumberArray.Size; i++)
      {
        RegisterWithRestartHandler(m_midambleShiftNumberArray[i]);
      }

      for (int i = 0; i < m_phaseRotateNumberArray.Size; i++)
      {
        RegisterWithRestartHandler(m_phaseRotateNumberArray[i]);
      }

      RegisterWithRestartHandler(m_dataSource);
      #endregion

      // A single delegate instance is shared by all these subscriptions, so detaching with the
      // same instance removes each one.
      var restartCalcHandler = new EventHandler(RestartCalculateAndProcessResults);
      //Restart calculate and process handler
      m_iqChips.ValueChanged += restartCalcHandler;
      m_chipOffset.ValueChanged += restartCalcHandler;
      m_interpolation.ValueChanged += restartCalcHandler;
      m_fortyfiveDegRot.ValueChanged += restartCalcHandler;
      m_fullVector.ValueChanged += restartCalcHandler;
      m_vecConstln.ValueChanged += restartCalcHandler;
      m_normalize.ValueChanged += restartCalcHandler;
      m_spreadCodeLength.ValueChanged += restartCalcHandler;
      m_codeChannel.ValueChanged += restartCalcHandler ;
            
      var restartProcessResultHandler = new EventHandler(RestartProcessResults);
      //Restart process results handler
      m_radioDevice.ValueChanged += restartProcessResultHandler;
      // Only elements 0 and 1 of these limit arrays are hooked. Changes to any other element raise
      // no reprocess from here.
      m_emsEvmArray[0].ValueChanged += restartProcessResultHandler;
      m_peakEvmArray[0].ValueChanged += restartProcessResultHandler;
      m_rhoArray[0].ValueChanged += restartProcessResultHandler;
      m_peakCdeArray[0].ValueChanged += restartProcessResultHandler;
      m_freqErrorArray[0].ValueChanged += restartProcessResultHandler;

      m_emsEvmArray[1].ValueChanged += restartProcessResultHandler;
      m_peakEvmArray[1].ValueChanged += restartProcessResultHandler;
      m_rhoArray[1].ValueChanged += restartProcessResultHandler;
      m_peakCdeArray[1].ValueChanged += restartProcessResultHandler;
      m_freqErrorArray[1].ValueChanged += restartProcessResultHandler;

      //preselector
      AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
      // Attenuation parameter changes reach AbortAndRestartMeas through the factory's static
      // event, attached just before the factory's own events are initialized for this measurement.
      AttenParamFactory.InitializeEvents(this);

      // m_optAttenMinClip is the only field here with a null check. When it is null, no
      // DataTouched handler is attached.
      if (m_optAttenMinClip != null)
      {
        m_optAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
      }

      //preamp
      m_rfSignalInput.ValueChanged += AbortAndRestartMeas;
      m_inputCoupling.ValueChanged += AbortAndRestartMeas;

      //external
      m_refOscSrc.ValueChanged += AbortAndRestartMeas;
      // The external gain events are attached between the reference oscillator and reference
      // frequency subscriptions, and both of those use AbortAndRestartMeas.
      InitializeExtGainEvents();
      m_refFreq.ValueChanged += AbortAndRestartMeas;
      m_viewSwitch.ValueChanged += this.ViewSwitchValuechanged;

      //us freq
      SubscribeToFrequencyChangeEvents(m_centerFreq,m_infoBw);
      // The step provider receives the step value as it stands now. A double is copied, so a later
      // change to m_centerFreqStep does not update this provider from here.
      m_centerFreq.StepProvider = new ConstantStepProvider(m_centerFreqStep.Value);

      //preselector
      m_preselAdjust.ValueChanged += AbortAndRestartMeas;

      // Dependency resolver setup is the last step, after every event handler above is attached.
      InitDependencyResolver();
    }
  }
}
