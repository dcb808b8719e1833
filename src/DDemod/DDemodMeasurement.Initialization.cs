/*
 * Sets up the DDemod measurement's parameters and services on the shared data dictionary. It
 * registers the limit-line and trigger parameter factories and builds the modulation-format choice
 * list. It also configures the four averaging parameters, creates read/fetch support and registers
 * serializers per data container type. Event handlers are then subscribed and the dependency
 * resolver is initialized. Most members are virtual so a derived measurement can change one step.
 * InitEventHandlers dereferences _averageState, the limit parameter fields and the radio-standard
 * lookups, so the averaging fields from GetDataObjectsReference and the limit fields must already
 * be assigned when it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
  public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider,IDDemodMarkerHandler
  {
    #region Parameter Factory
    /// <summary>
    /// Registers a VmaLimitParamFactory built from the measurement's ScpiName and the fixed "VMA"
    /// and "DDEMOD" strings, with the same true flag used for the trigger factory. It then builds
    /// the limits handler over the same dictionary and calls Initialize on it. Only after that is
    /// the handler handed to VmaLimitParamEvents and published in InterfaceDictionary under
    /// IVmaLimitsHandler, so every consumer receives an already initialized instance.
    /// </summary>
    protected virtual void CreateLimitLineParams(StateFactoryManager factoryManager)
    {
      factoryManager.Add(new VmaLimitParamFactory(_dataDictionary, ScpiName, "VMA", "DDEMOD"), true);
      _limitsHandler = new VmaLimitsHandler(this._dataDictionary);
      _limitsHandler.Initialize();
      _limitParamEvents = new VmaLimitParamEvents(_dataDictionary, EventsManager, _limitsHandler);
      InterfaceDictionary.Add(typeof(IVmaLimitsHandler), _limitsHandler);
    }

    protected virtual void CreateTriggerParams(StateFactoryManager factoryManager)
    {
      // new TriggerSource[1] is a one-element array whose single entry is the enum's default
      // value, and default(PeriodTrigSyncSource) is likewise the enum's zero value. Only the BBIQ
      // flag varies here; every other flag is a literal. The factory is added before
      // TriggerParamEvents is created on the same DataDictionary.
      factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName,
        true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], default(PeriodTrigSyncSource),
        false, true, false), true); // Add IQ/FM sweep support based on config file.
      _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
    }
    #endregion
 
    #region Parameter Config

    /// <summary>
    /// Returns a new list on each call, holding 35 entries in insertion order, one per
    /// ModulationFormat value listed below. Each entry pairs the enum value with its GUI name and
    /// SCPI name from the extension methods, and every entry passes true for both trailing flags.
    /// To offer another format, add one more construct-and-Add pair before the return; an override
    /// can also return a trimmed or reordered list.
    /// </summary>
    protected virtual List<EnumMemberInfo> ConfigModulationFormat()
    {
      var enumInfos = new List<EnumMemberInfo>();

      // The enumInfo variable is reused, but each block constructs a new EnumMemberInfo before
      // Add, so every list element is a separate object.
      EnumMemberInfo enumInfo = new EnumMemberInfo(ModulationFormat.Qam16,
                                    ModulationFormat.Qam16.GetGuiName(),
                                    ModulationFormat.Qam16.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Qam32,
                                    ModulationFormat.Qam32.GetGuiName(),
                                    ModulationFormat.Qam32.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Qam64,
                                    ModulationFormat.Qam64.GetGuiName(),
                                    ModulationFormat.Qam64.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Qam128,
                                    ModulationFormat.Qam128.GetGuiName(),
                                    ModulationFormat.Qam128.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Qam256,
                                    ModulationFormat.Qam256.GetGuiName(),
                                    ModulationFormat.Qam256.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Qam512,
                                    ModulationFormat.Qam512.GetGuiName(),
                                    ModulationFormat.Qam512.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Qam1024,
                                    ModulationFormat.Qam1024.GetGuiName(),
                                    ModulationFormat.Qam1024.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      // Phase-shift formats follow the seven QAM orders, 16 up to 1024.
      enumInfo = new EnumMemberInfo(ModulationFormat.Bpsk,
                                    ModulationFormat.Bpsk.GetGuiName(),
                                    ModulationFormat.Bpsk.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Qpsk,
                                    ModulationFormat.Qpsk.GetGuiName(),
                                    ModulationFormat.Qpsk.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.DifferentialQpsk,
                                    ModulationFormat.DifferentialQpsk.GetGuiName(),
                                    ModulationFormat.DifferentialQpsk.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Pi4DifferentialQpsk,
                                    ModulationFormat.Pi4DifferentialQpsk.GetGuiName(),
                                    ModulationFormat.Pi4DifferentialQpsk.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.OffsetQpsk,
                               ModulationFormat.OffsetQpsk.GetGuiName(),
                               ModulationFormat.OffsetQpsk.GetScpiName(),
                               true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.ShapedOffsetQpsk,
                               ModulationFormat.ShapedOffsetQpsk.GetGuiName(),
                               ModulationFormat.ShapedOffsetQpsk.GetScpiName(),
                               true, true);
      enumInfos.Add(enumInfo);


      enumInfo = new EnumMemberInfo(ModulationFormat.Psk8,
                                    ModulationFormat.Psk8.GetGuiName(),
                                    ModulationFormat.Psk8.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.DifferentialPsk8,
                                    ModulationFormat.DifferentialPsk8.GetGuiName(),
                                    ModulationFormat.DifferentialPsk8.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Pi8DifferentialPsk8,
                                    ModulationFormat.Pi8DifferentialPsk8.GetGuiName(),
                                    ModulationFormat.Pi8DifferentialPsk8.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      // MSK, VSB, FSK, APSK, CPM, EDGE and ASK formats follow the PSK group in this order.
      enumInfo = new EnumMemberInfo(ModulationFormat.Msk,
                                    ModulationFormat.Msk.GetGuiName(),
                                    ModulationFormat.Msk.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Msk2,
                                    ModulationFormat.Msk2.GetGuiName(),
                                    ModulationFormat.Msk2.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Vsb8,
                                    ModulationFormat.Vsb8.GetGuiName(),
                                    ModulationFormat.Vsb8.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.Vsb16,
                                  ModulationFormat.Vsb16.GetGuiName(),
                                  ModulationFormat.Vsb16.GetScpiName(),
                                  true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Fsk2,
                                    ModulationFormat.Fsk2.GetGuiName(),
                                    ModulationFormat.Fsk2.GetScpiName(),
                                    true, true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.Fsk4,
                            ModulationFormat.Fsk4.GetGuiName(),
                            ModulationFormat.Fsk4.GetScpiName(),
                            true, true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.Fsk8,
                            ModulationFormat.Fsk8.GetGuiName(),
                            ModulationFormat.Fsk8.GetScpiName(),
                            true, true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.Fsk16,
                            ModulationFormat.Fsk16.GetGuiName(),
                            ModulationFormat.Fsk16.GetScpiName(),
                            true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Apsk16,
                                   ModulationFormat.Apsk16.GetGuiName(),
                                   ModulationFormat.Apsk16.GetScpiName(),
                                   true, true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.Apsk32,
                            ModulationFormat.Apsk32.GetGuiName(),
                            ModulationFormat.Apsk32.GetScpiName(),
                            true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.CpmFM,
          ModulationFormat.CpmFM.GetGuiName(),
          ModulationFormat.CpmFM.GetScpiName(),
          true, true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Edge,
                                    ModulationFormat.Edge.GetGuiName(),
                                    ModulationFormat.Edge.GetScpiName(),
                                    true,
                                    true);
      enumInfos.Add(enumInfo);

      enumInfo = new EnumMemberInfo(ModulationFormat.Ask2,
                              ModulationFormat.Ask2.GetGuiName(),
                              ModulationFormat.Ask2.GetScpiName(),
                              true,
                              true);
      enumInfos.Add(enumInfo);

      // The five DVB QAM orders mirror the 16 to 256 range of the plain QAM entries above but are
      // separate enum values.
      enumInfo = new EnumMemberInfo(ModulationFormat.DvbQam16,
        ModulationFormat.DvbQam16.GetGuiName(),
        ModulationFormat.DvbQam16.GetScpiName(),
        true,
        true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.DvbQam32,
            ModulationFormat.DvbQam32.GetGuiName(),
            ModulationFormat.DvbQam32.GetScpiName(),
            true,
            true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.DvbQam64,
            ModulationFormat.DvbQam64.GetGuiName(),
            ModulationFormat.DvbQam64.GetScpiName(),
            true,
            true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.DvbQam128,
            ModulationFormat.DvbQam128.GetGuiName(),
            ModulationFormat.DvbQam128.GetScpiName(),
            true,
            true);
      enumInfos.Add(enumInfo);
      enumInfo = new EnumMemberInfo(ModulationFormat.DvbQam256,
            ModulationFormat.DvbQam256.GetGuiName(),
            ModulationFormat.DvbQam256.GetScpiName(),
            true,
            true);
      enumInfos.Add(enumInfo);

      // DifferentialBpsk is appended last rather than beside Bpsk, so it takes the final position
      // in the returned list.
      enumInfo = new EnumMemberInfo(ModulationFormat.DifferentialBpsk,
                            ModulationFormat.DifferentialBpsk.GetGuiName(),
                            ModulationFormat.DifferentialBpsk.GetScpiName(),
                            true,
                            true);
      enumInfos.Add(enumInfo);


      return enumInfos;
    }
    #endregion

    #region Param Handler

    /// <summary>
    /// Looks up the four averaging parameters by name with SafeGet and overrides their range,
    /// defaults, step sizes, save/recall type and SCPI binding. Value is set from DefaultValue
    /// right after each default is assigned, so calling this resets the current averaging settings.
    /// </summary>
    protected virtual void GetDataObjectsReference()
    {
      #region Average Settings
      _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
      _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
      _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
      _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");

      // Count range is 1 to 10000 with a default of 10; 10 is inside the range, so setting Value
      // to it is valid.
      _averageNumber.DisplayName = "Avg/Hold Number";
      _averageNumber.MaxValue = 10000;
      _averageNumber.MinValue = 1;
      _averageNumber.DefaultValue = 10;
      _averageNumber.Value = _averageNumber.DefaultValue;
      // Both the RPG provider and the step-key provider move the count by exactly 1, e.g. 10 steps
      // to 11 or 9.
      _averageNumber.RpgProvider = new ConstantStepProvider(1);
      _averageNumber.StepProvider = new ConstantStepProvider(1);
      _averageNumber.SaveRecallType = __SaveRecallType.TypeDDemodMeas;
      // The same path serves as command and query; with a ScpiName of "DDEM" it becomes
      // "[:SENSe]:DDEM:AVERage:COUNt".
      ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");
      ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");

      // This copy reads MaxValue after it has been set to 10000 above, so the counter's maximum is
      // 10000; moving it earlier would copy whatever maximum the count parameter had before.
      _averageCounter.MaxValue = _averageNumber.MaxValue;
      // Unlike the other three, the counter is excluded from save/recall and gets null for both
      // its SCPI command and query.
      _averageCounter.SaveRecallType = __SaveRecallType.NoSaveRecall;
      ScpiExtender.SetScpiCommand(_averageCounter, null);
      ScpiExtender.SetScpiQuery(_averageCounter, null);

      // Averaging defaults to exponential mode, and that value is applied immediately.
      _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
      _averageMode.Value = _averageMode.DefaultValue;
      _averageMode.SaveRecallType = __SaveRecallType.TypeDDemodMeas;
      ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TCONtrol");
      ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TCONtrol");

      // Averaging is off by default; the value is set to false directly instead of being copied
      // from DefaultValue.
      _averageState.DefaultValue = false;
      _averageState.Value = false;
      _averageState.SaveRecallType = __SaveRecallType.TypeDDemodMeas;
      ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");
      ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");

      #endregion
    }
    #endregion

    #region Defaults

    /// <summary>
    /// The base implementation does nothing; derived measurements override it to supply their own
    /// defaults.
    /// </summary>
    protected virtual void ResetDefaultValues()
    {
      
    }
    #endregion

    #region ReadFetch

    /// <summary>
    /// Asks DDemodResultUtils for the highest vector result index in the dictionary and passes it
    /// with ScpiName, a true flag and the UpdateMeasReadFetchData callback to MeasReadFetch.
    /// Because the index is read when this runs, the vector results must already exist in
    /// DataDictionary.
    /// </summary>
    protected virtual void InitMeasReadFetch()
    {
      int lastVectorResultIndex = DDemodResultUtils.GetMaxVectorResultIndex(DataDictionary);

      _measReadFetch = new MeasReadFetch(ScpiName,lastVectorResultIndex,true,UpdateMeasReadFetchData);
    }
    #endregion
    
    #region Serializers
    /// <summary>
    /// Builds the DDemod options serializer from a fixed list of parameter names, then registers it
    /// and four serializers taken from the dictionary, one per DataContainerType key. The four
    /// dictionary entries are fetched with as, so an entry of another type is added as null.
    /// </summary>
    protected virtual void InitSerializers()
    {
      // Each string must match a data dictionary key exactly; the radio standard key comes from
      // Names.RadioStandard instead of a literal. The list covers frequency, attenuation, IF gain,
      // preamp, trigger, averaging, demodulation, equalizer, FSK/CPM and limit-test settings.
      List<string> nameList = new List<string>()
      {
        "Center Frequency",
        "Center Frequency Step",
        "Center Frequency Step State",
        Names.RadioStandard,
        "TotalAtten",
        "Electrical Atten Bypass",
        "Electrical Atten",
        "Electrical Atten Auto",
        "Electrical Atten State",
        "Mechanical Atten",
        "Mechanical Atten Auto",
        "IFGain",
        "IFGainAuto",
        "Internal Preamp",
        "Internal Preamp Band",
        "Internal Preamp Mode",
        "PreampHighBandGainDb",
        "PreampLowBandGainDb",
        "TriggerSource",
        "Video Trigger Delay",
        "Video Trigger Delay State",
        "Video Trigger Level",
        "Video Trigger Slope",
        "Line Trigger Delay",
        "Line Trigger Delay State",
        "Line Trigger Level",
        "Line Trigger Slope",
        "External1 Trigger Delay",
        "External1 Trigger Delay State",
        "External1 Trigger Level",
        "External1 Trigger Slope",
        "External2 Trigger Delay",
        "External2 Trigger Delay State",
        "External2 Trigger Level",
        "External2 Trigger Slope",
        "RFBurst Trigger Delay",
        "RFBurst Trigger Delay State",
        "RFBurst Trigger Level Abs",
        "RFBurst Trigger Level Rel",
        "RFBurst Trigger Level Type",
        "RFBurst Trigger Slope",
        "Periodic Timer Offset",
        "Periodic Timer Period",
        "Periodic Timer Sync Source",
        "Periodic Timer Trigger Delay",
        "Periodic Timer Trigger Delay State",
        "Automatic Trigger Time",
        "Automatic Trigger Time State",
        "Trigger Holdoff",
        "Trigger Holdoff State",
        "Average State",
        "Average Number",
        "Average Mode",
        "InfoBandwidth",
        "ModulationFormat",
        "SymbolRate",
        "MeasInterval",
        "PointsPerSymbol",
        "MeasFilterType",
        "RefFilterType",
        "FilterAlpha",
        "FilterBT",
        "BurstSearchLength",
        "BurstSearchState",
        "SyncSearchState",
        "SyncSearchOffset",
        "SyncPattern",
        "Phase Noise Opt",
        "FftWindowType",
        "EqualizerState",
        "EqualizerLength",
        "EqualizerHoldState",
        "EqualizerConvergence",
        "GainImbQuadSkewCouple",
        "IqNormalizeState",
        "ClockAdjustInSymbol",
        "LowSNRFlag",
        "FskDeviationRef",
        "FskDeviationRefAuto",
        "CpmIndexAuto",
        "CpmIndex",
        "R2R1Ratio",
        "R3R1Ratio",
        "IsLimitTestOn",
        "RmsEvmAvgLimit",
        "IsRmsEvmAvgPass",
        "RmsOffsetEvmAvgLimit",
        "IsRmsOffsetEvmAvgPass",
        "FreqErrorTestUnit",
        "RmsFreqErrorAvgLimitInHz",
        "RmsFreqErrorAvgLimitInPpm",
        "IsFreqErrorAvgPass",
        "ClockErrorTestUnit",
        "RmsClockErrorAvgLimitInHz",
        "RmsClockErrorAvgLimitInPpm",
        "IsClockErrorAvgPass",
        "DecodeState",
        "DecodeTotalPacketCount",      
      };

      bool hasLimitParams = _measParamsConfig.IsLimitLineAvailable;

      // The serializer shares _stateLock with the rest of the measurement and is given the
      // application's SCPI name and "EVM". The explicit cast to DataDictionary throws
      // InvalidCastException if _dataDictionary is a different implementation.
      _mrs = new DDemodMeasResultSerializer(_stateLock, nameList.ToArray(), (DataDictionary)_dataDictionary,
        ParentApplication.ApplicationInfo.ScpiName, "EVM");

      // The name-list serializer is stored under MeasDdemodOptions; the keys below hold filter
      // coefficients, sync pattern, constellation state and custom limit lines.
      DataContainerType DDemodMeasContainerType = DataContainerType.MeasDdemodOptions;
      DataSerializers.Add(DDemodMeasContainerType,_mrs);

      FilterCoefSerializer filterCoefSerializer = _dataDictionary["FilterCoefSerializer"] as FilterCoefSerializer;
      DataSerializers.Add(DataContainerType.MeasFilterCoef, filterCoefSerializer);

      SyncPatternSerializer syncPatternSerializer = _dataDictionary["SyncPatternSerializer"] as SyncPatternSerializer;
      DataSerializers.Add(DataContainerType.MeasSyncPattern, syncPatternSerializer);

      ConstlnStateSerializer constlnStateSerializer = _dataDictionary["ConstlnStateSerializer"] as ConstlnStateSerializer;
      DataSerializers.Add(DataContainerType.MeasConstlnState, constlnStateSerializer);

      VmaLimitSerializer localLimitSerializer = _dataDictionary["LimitSerializer"] as VmaLimitSerializer;
      DataSerializers.Add(DataContainerType.MeasCustomLimitLine, localLimitSerializer); // append limit test container
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Subscribes averaging, modulation-format, radio-standard, preset and limit parameters to
    /// their handlers. The limit fields are used without null checks, so each must be assigned
    /// before this runs or the += throws NullReferenceException.
    /// </summary>
    protected virtual void InitEventHandlers()
    {
      #region Average Settings Events
      // Only the average state is subscribed here; changes to count or mode raise no handler
      // registered in this method.
      EventsManager.Add(_averageState, AverageState_ValueChanged);
      #endregion

      #region   Modulation Format Event
      EventsManager.Add(_modulationFormat, new EventHandler(ModulationFormat_ValueChanged));
      #endregion

      #region RadioStandard parameter and PresetTo event handler

      // Radio standard and preset-to lookups use as, so if either key is missing or not an
      // IEnumParameter its subscriptions are skipped. Each subscribes to both ValueChanged and
      // DataTouched, so a handler also runs when the parameter is touched without its value
      // changing.
      IEnumParameter _radioStdParam = _dataDictionary[Names.RadioStandard] as IEnumParameter;
      if (null != _radioStdParam)
      {
        _radioStdParam.ValueChanged += RadioStd_ValueChanged;
        _radioStdParam.DataTouched += RadioStd_DataTouched;
      }

      IEnumParameter _digitalDemodPresetToParam = _dataDictionary[Names.DigitalDemodPresetTo] as IEnumParameter;
      if (null != _digitalDemodPresetToParam)
      {
        _digitalDemodPresetToParam.ValueChanged += PresetToStd_ValueChanged;
        _digitalDemodPresetToParam.DataTouched += PresetToStd_DataTouched;
      }

      // Only DataTouched is handled for this parameter, so OptAttenMinClip_DataTouched runs
      // whenever it is touched and no ValueChanged handler is attached.
      IEnumParameter _optimizeMechAttenRangeParam = _dataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
      if (null != _optimizeMechAttenRangeParam)
        _optimizeMechAttenRangeParam.DataTouched += new EventHandler(OptAttenMinClip_DataTouched);
      #endregion

      #region Limit
      // Invalidate Results when Parameter Changed (Like Factory preset)
      var invalidateResult = new EventHandler(RestartProcessResults);
      // A single delegate instance is shared by eleven limit parameters, so a change to any one of
      // them calls RestartProcessResults once.
      _isLimitTestOn.ValueChanged += invalidateResult;
      _rmsEvmAvgLimit.ValueChanged += invalidateResult;
      _txPowerAvgLimit.ValueChanged += invalidateResult;
      _rmsOffsetEvmAvgLimit.ValueChanged += invalidateResult;
      _freqErrLimitUnit.ValueChanged += invalidateResult;
      _freqErrAvgLimitInHz.ValueChanged += invalidateResult;
      _freqErrAvgLimitInPpm.ValueChanged += invalidateResult;
      _clkErrLimitUnit.ValueChanged += invalidateResult;
      _clkErrAvgLimitInHz.ValueChanged += invalidateResult;
      _clkErrAvgLimitInPpm.ValueChanged += invalidateResult;
      _deviationAccuracyLimit.ValueChanged += invalidateResult;
      #endregion
    }
    #endregion

    #region Dependency Resolver
    /// <summary>
    /// Common dependency infos are added before measurement-specific ones, and
    /// DependencyResolver.Init runs only after both, so the resolver sees all of them.
    /// </summary>
    private void InitDependencyResolver()
    {            
      //Executes all the ParamDependencyInfos
      AddCommonDepInfos();
      AddSpecificDepInfos();

      DependencyResolver.Init();
    }
    #endregion

  }
}
