/*
 * Registers the sweep-time, FFT-time, amplitude-correction and abort-and-restart dependency infos
 * of the SEM measurement, and adds SCPI nodes for the per-offset sweep type. Each offset `i` gets
 * a sweep-time-limit info and an FFT-time-limit info. These take parameters from `DataDictionary`
 * and member arrays, and name the dependency infos they depend on as strings. A root sweep-time
 * info then names those limits by the same strings, so the names given to the limit methods must
 * match the ones given to the root. Base-transceiver offsets read element 0 of the shared channel
 * arrays, and mobile offsets read element 1. The abort-and-restart list is a list of
 * dependency-info names built up in stages, with inner-offset names added only when
 * `SupportNonContiguous` is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using BriroDor.Application;
using BriroDor.BackusDsp;
using Agilent.SAPhysics;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;

using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SAPhysics.Interfaces30;

using Agilent.Vsa.Trace.Interop;

using Common;
using Common.DR;
namespace BriroDor.Measurements.Sem {
  public partial class SemMeasurement : BriroDor.Application.MeasurementBase {

    /// <summary>
    /// Registers two dependency infos for base-transceiver offset `i`: a sweep-time limit and an
    /// FFT-time limit. Both are built from the same inputs, except for the gate time they receive
    /// and the limit, LO-mode and estimated-time slots they read. `sweepTimeLimitDepInfoName` and
    /// `fftTimeLimitDepInfoName` become the names of the registered infos, and the root sweep-time
    /// info refers to them by those names. `i` must be a valid index into every per-offset array
    /// read here, and `m_sweepPointsBts` must have at least `i + 2` entries.
    /// </summary>
    protected virtual void AddOffsetBtsSweepTimeLimitDependencyInfo(int i, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
    {

      // Names shared by both limit infos. Offset-specific entries have `i` appended, so offset 2
      // depends on "OffsetStartFreqDepInfo_BTS2" and "OffsetRbwFilterTypeDepInfo_BTS2".
      string[] sweepTimeLimitDepInfoCommonParams = new string[] {rbwDepInfoName, "AcquisitionSpanDepInfo_BtsRefCh", "ChanIntegBWBTSDepInfo", "RbwDepInfo_BtsRefCh", "OffsetStartFreqDepInfo_BTS" + i, "OffsetStopFrequencyDepInfo_BTS" + i, "OffsetMeasBwDepInfo_BTS", "OffsetFreqDefineArrayDepInfo", "OffsetRbwFilterTypeDepInfo_BTS" + i,
                                                                 vbwDepInfoName, sweepPointsDepInfoName, "OffsetDetectorDepInfo", "SweepTypeRuleDepInfo",
                                                                 typeof(CenterFreqDepInfo).Name, typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name};
                                                            
        // Copying into a new list leaves the shared array unchanged, so the FFT list built later
        // does not pick up the gate-delay name added here.
        List<string> sweepTimeLimitDepInfoParams = new List<string>(sweepTimeLimitDepInfoCommonParams);
        // The sweep-time limit also depends on the compensated gate delay, which matches the
        // "CompensatedGateDelay" parameter passed to it below.
        sweepTimeLimitDepInfoParams.Add(typeof(CompensatedGateDelayDepInfo).Name);

      // Element `[0]` of `m_ChanSpan`, `m_ChanIntegBW`, `m_ChanResBW` and
      // `m_OffsetFreqDefineArray` is the base-transceiver entry; the mobile method uses `[1]`.
      // Sweep points are read at `i + 1`, so offset 0 uses element 1.
      DependencyResolver.Add(new OffsetSweepTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitBTS")[i],
                                                                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayBTS")[i],
                                                                    _SweepTypeRule,
                                                                    m_OffsetResolutionBWArrayBTS[i],
                                                                    m_ChanSpan[0],
                                                                    m_ChanIntegBW[0],
                                                                    m_ChanResBW[0],
                                                                    CenterFrequencyDataObject,
                                                                    m_OffsetStartFrequencyArrayBTS[i],
                                                                    m_OffsetStopFrequencyArrayBTS[i],
                                                                    m_OffsetMeasBWArrayBTS[i],
                                                                    m_OffsetFreqDefineArray[0],
                                                                    m_OffsetRbwFilterTypeBTS[i],
                                                                    m_OffsetVideoBWArrayBTS[i],
                                                                    m_sweepPointsBts[i + 1],
                                                                    m_OffsetDetector,
                                                                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                                                                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                                                                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                                                                    _sweepTimeRule,
                                                                    DataDictionary,
                                                                    sweepTimeLimitDepInfoParams.ToArray(),
                                                                    sweepTimeLimitDepInfoName));

      // Second copy of the common names for the FFT limit; it gets the gate-length name instead of
      // the gate-delay name.
      var fftTimeLimitDepInfoParams = new List<string>(sweepTimeLimitDepInfoCommonParams);
      fftTimeLimitDepInfoParams.Add(typeof(CompensatedGateLengthDepInfo).Name);

      // Unlike the sweep-time limit, the FFT limit also writes an estimated FFT time slot, and it
      // takes "CompensatedGateLength" in place of the gate delay.
      DependencyResolver.Add(new OffsetFftTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitBTS")[i],
                                                                DataDictionary.SafeGet<ITimeParameterArray>("OffsetEstimatedFftTimeBTS")[i],
                                                                DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayBTS")[i],
                                                                _SweepTypeRule,
                                                                m_OffsetResolutionBWArrayBTS[i],
                                                                m_ChanSpan[0],
                                                                m_ChanIntegBW[0],
                                                                m_ChanResBW[0],
                                                                CenterFrequencyDataObject,
                                                                m_OffsetStartFrequencyArrayBTS[i],
                                                                m_OffsetStopFrequencyArrayBTS[i],
                                                                m_OffsetMeasBWArrayBTS[i],
                                                                m_OffsetFreqDefineArray[0],
                                                                m_OffsetRbwFilterTypeBTS[i],
                                                                m_OffsetVideoBWArrayBTS[i],
                                                                m_sweepPointsBts[i + 1],
                                                                m_OffsetDetector,
                                                                DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                                                                DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                                                                DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                                                                _sweepTimeRule,
                                                                DataDictionary,
                                                                fftTimeLimitDepInfoParams.ToArray(),
                                                                fftTimeLimitDepInfoName));
    }
    
    /// <summary>
    /// Registers the base-transceiver sweep-time info for offset `i`. It depends on the auto flag,
    /// the two limits registered by `AddOffsetBtsSweepTimeLimitDependencyInfo` and that offset's
    /// sweep type. It receives the same limit slots the limit infos write, plus the sweep type and
    /// its auto flag for the offset.
    /// </summary>
    protected virtual void AddOffsetBtsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, 
                                                                    string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
    {
      // The sweep-type name is built from the index, so offset 3 depends on
      // "SweepTypeDepInfo_BtsOffset3".
      string[] sweepTimeDependencyArgs = new string[] { sweepTimeAutoDepInfoName, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName,
                                                         "SweepTypeDepInfo_BtsOffset" + i };

      // The last argument tells the info whether the platform database allows the LO to sweep.
      DependencyResolver.Add(new SemSweepTimeDepInfo(m_OffsetSweepTimeArrayBTS[i],
                                                     m_OffsetSweepTimeAutoArrayBTS[i],
                                                     DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitBTS")[i],
                                                     DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitBTS")[i],
                                                     DataDictionary.SafeGet<IEnumParameterArray>("OffsetSweepTypeBTS")[i],
                                                     DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTypeAutoBTS")[i],
                                                     _SweepTypeRule,
                                                     sweepTimeDependencyArgs,
                                                     sweepTimeDepInfoName,
                                                     PlatformUtils.LOCanSweep(_platformDatabase)));
    }

    /// <summary>
    /// Mobile counterpart of the base-transceiver setup: the two limit infos are registered first,
    /// then the root info that lists their names as dependencies. Both calls receive the same
    /// names, so the root refers to exactly the infos just added.
    /// </summary>
    protected virtual void AddOffsetMsSweepTimeDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, 
                                                               string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
    {
      // MS sweep time limit
      AddOffsetMsSweepTimeLimitDependencyInfo(i, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName, rbwDepInfoName, vbwDepInfoName, sweepPointsDepInfoName, sweepTimeAutoDepInfoName, isInner);

      // MS sweep time root
      AddOffsetMsSweepTimeRootDependencyInfo(i, sweepTimeDepInfoName, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName, rbwDepInfoName, vbwDepInfoName, sweepPointsDepInfoName, sweepTimeAutoDepInfoName, isInner);
    }

    /// <summary>
    /// Same as the base-transceiver limit method, but it reads the "MS" parameter keys, the mobile
    /// member arrays, and element `[1]` of the shared channel and frequency-define arrays.
    /// </summary>
    protected virtual void AddOffsetMsSweepTimeLimitDependencyInfo(int i, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, 
                                                                    string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
    {
      // Shared names for both mobile limit infos. Offset 1 depends on
      // "OffsetStartFreqDepInfo_MS1", "OffsetStopFrequencyDepInfo_MS1" and
      // "OffsetRbwFilterTypeDepInfo_MS1".
      string[] sweepTimeLimitDepInfoCommonParams = new string[] {rbwDepInfoName, "AcquisitionSpanDepInfo_MsRefCh", "ChanIntegBWMSDepInfo", "RbwDepInfo_MsRefCh", "OffsetStartFreqDepInfo_MS" + i, "OffsetStopFrequencyDepInfo_MS" + i, 
                                                                 "OffsetMeasBwDepInfo_MS", "OffsetFreqDefineArrayDepInfo", "OffsetRbwFilterTypeDepInfo_MS" + i, vbwDepInfoName, sweepPointsDepInfoName, "OffsetDetectorDepInfo", "SweepTypeRuleDepInfo", 
                                                                 typeof(CenterFreqDepInfo).Name, typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name};

      // Separate copy so the gate-delay name stays out of the FFT list built below.
      List<string> sweepTimeLimitDepInfoParams = new List<string>(sweepTimeLimitDepInfoCommonParams);
      sweepTimeLimitDepInfoParams.Add(typeof(CompensatedGateDelayDepInfo).Name);

      // `m_sweepPointsMs` is read at `i + 1`, so it must have at least `i + 2` entries.
      DependencyResolver.Add(new OffsetSweepTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitMS")[i],
                                                                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayMS")[i],
                                                                    _SweepTypeRule,
                                                                    m_OffsetResolutionBWArrayMS[i],
                                                                    m_ChanSpan[1],
                                                                    m_ChanIntegBW[1],
                                                                    m_ChanResBW[1],
                                                                    CenterFrequencyDataObject,
                                                                    m_OffsetStartFrequencyArrayMS[i],
                                                                    m_OffsetStopFrequencyArrayMS[i],
                                                                    m_OffsetMeasBWArrayMS[i],
                                                                    m_OffsetFreqDefineArray[1],
                                                                    m_OffsetRbwFilterTypeMS[i],
                                                                    m_OffsetVideoBWArrayMS[i],
                                                                    m_sweepPointsMs[i + 1],
                                                                    m_OffsetDetector,
                                                                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                                                                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                                                                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                                                                    _sweepTimeRule,
                                                                    DataDictionary,
                                                                    sweepTimeLimitDepInfoParams.ToArray(),
                                                                    sweepTimeLimitDepInfoName));

      // FFT-limit name list: the common names plus compensated gate length.
      var fftTimeLimitDepInfoParams = new List<string>(sweepTimeLimitDepInfoCommonParams);
      fftTimeLimitDepInfoParams.Add(typeof(CompensatedGateLengthDepInfo).Name);

      // Writes the mobile FFT limit, estimated FFT time and FFT LO-mode slots for offset `i`.
      DependencyResolver.Add(new OffsetFftTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitMS")[i],
                                                                DataDictionary.SafeGet<ITimeParameterArray>("OffsetEstimatedFftTimeMS")[i],
                                                                DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayMS")[i],
                                                                _SweepTypeRule,
                                                                m_OffsetResolutionBWArrayMS[i],
                                                                m_ChanSpan[1],
                                                                m_ChanIntegBW[1],
                                                                m_ChanResBW[1],
                                                                CenterFrequencyDataObject,
                                                                m_OffsetStartFrequencyArrayMS[i],
                                                                m_OffsetStopFrequencyArrayMS[i],
                                                                m_OffsetMeasBWArrayMS[i],
                                                                m_OffsetFreqDefineArray[1],
                                                                m_OffsetRbwFilterTypeMS[i],
                                                                m_OffsetVideoBWArrayMS[i],
                                                                m_sweepPointsMs[i + 1],
                                                                m_OffsetDetector,
                                                                DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                                                                DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                                                                DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                                                                _sweepTimeRule,
                                                                DataDictionary,
                                                                fftTimeLimitDepInfoParams.ToArray(),
                                                                fftTimeLimitDepInfoName));
    }

    /// <summary>
    /// Registers the mobile root sweep-time info. Unlike the base-transceiver root, it also
    /// receives the base-transceiver sweep time and auto arrays for the same offset.
    /// </summary>
    protected virtual void AddOffsetMsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, 
                                                                   string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
    {
      // The sweep-type name is built from the index, so offset 0 depends on
      // "SweepTypeDepInfo_MsOffset0".
      string[] sweepTimeDependencyArgs = new string[] { sweepTimeAutoDepInfoName, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName, 
                                                        "SweepTypeDepInfo_MsOffset" + i };

      // `_copyMsToBts` is passed only when `IsRadioDeviceBtsOnly` is true and is null otherwise;
      // the info gets the base-transceiver arrays either way.
      DependencyResolver.Add(new SemSingleSubopSweepTimeDepInfo(m_OffsetSweepTimeArrayMS[i],
                                                                m_OffsetSweepTimeAutoArrayMS[i],
                                                                DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitMS")[i],
                                                                DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitMS")[i],
                                                                DataDictionary.SafeGet<IEnumParameterArray>("OffsetSweepTypeMS")[i],
                                                                DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTypeAutoMS")[i],
                                                                _SweepTypeRule,
                                                                m_OffsetSweepTimeArrayBTS[i],
                                                                m_OffsetSweepTimeAutoArrayBTS[i],
                                                                IsRadioDeviceBtsOnly ? _copyMsToBts : null,
                                                                sweepTimeDependencyArgs,
                                                                sweepTimeDepInfoName,
                                                                PlatformUtils.LOCanSweep(_platformDatabase)));
    }

    /// <summary>
    /// Adds amplitude-correction infos under two independent checks, so one call can add both sets.
    /// DigitalVideo, DTMB, ISDBT and CMMB pass both checks; CDMA1XEVDO passes only the first; SAMS
    /// passes only the second.
    /// </summary>
    protected virtual void AddAmpCorrDependencyInfo()
    {
      // The first set is added when amplitude correction is enabled in `MeasConfig` or the mode is
      // one of the listed modes, whatever that config says.
      if ((AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig)) || (MeasMode)m_measMode.Value == MeasMode.DigitalVideo || (MeasMode)m_measMode.Value == MeasMode.DTMB
        || (MeasMode)m_measMode.Value == MeasMode.ISDBT || (MeasMode)m_measMode.Value == MeasMode.CMMB || (MeasMode)m_measMode.Value == MeasMode.CDMA1XEVDO)
      {
        AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
      }

      // The MP-adapter set is added on its own flag or on SAMS and the digital-video family of
      // modes; the result of the first check has no effect here.
      if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig) || (MeasMode)m_measMode.Value == MeasMode.SAMS ||
        (MeasMode)m_measMode.Value == MeasMode.DigitalVideo || (MeasMode)m_measMode.Value == MeasMode.DTMB
        || (MeasMode)m_measMode.Value == MeasMode.ISDBT || (MeasMode)m_measMode.Value == MeasMode.CMMB)
      {
        AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);
      }
    }

    /// <summary>
    /// Builds the list of dependency-info names that go into the general abort-and-restart info. It
    /// also registers some infos on the way: the noise-correction infos and, with software
    /// preselection, the image-protection helpers. Its result is meant to be passed to
    /// `AddGeneralAbortAndRestartInfo`.
    /// </summary>
    protected virtual List<string> CreateGeneralAbortAndRestartInfoSuperiors()
    {
      // Entries for the base-transceiver and mobile reference channels use the
      // "_BtsRefCh"/"_MsRefCh" suffixes, and some entries are taken from `typeof(...).Name`, so
      // renaming one of those types changes its name string here.
      var gaInstigators = new List<string>() {
          typeof(CenterFreqDepInfo).Name, "TotalSpanDepInfo", typeof(TriggerRestartDepInfo).Name, typeof(InternalPreampOnOffDepInfo).Name, typeof(InternalPreampBandDepInfo).Name,
          "AverageNumberDepInfo", "AverageStateDepInfo", "RefAverageTypeDepInfo", "OffsetAverageTypeDepInfo",
          "MeasTypeDepInfo", "RrcFilterDepInfo", "FilterAlphaDepInfo", typeof(TraceTypeSOAppsDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name, "RadioDeviceDepInfo", "SweepTypeRuleDepInfo",
          typeof(BandLimitExtensionDepInfo).Name, typeof(GateStateDepInfo).Name, typeof(GateViewDepInfo).Name, typeof(GateViewSweepTimeDepInfo).Name, typeof(GateViewStartTimeDepInfo).Name,
          typeof(GateDelayDepInfo).Name, typeof(GateLengthDepInfo).Name, typeof(GateSourceDepInfo).Name, typeof(SOAppsGateControlDepInfo).Name, typeof(GatePolarityDepInfo).Name, typeof(GateLevelDepInfo).Name,
          typeof(SemGateHoldoffDepInfo).Name, typeof(GateHoldoffAutoDepInfo).Name, typeof(GateDelayCompensationDepInfo).Name, typeof(PeriodicTimerSyncHoldoffDepInfo).Name, typeof(PeriodicTimerSyncHoldoffStateDepInfo).Name,
          "ChannelDetectorDepInfo", typeof(FilterTypeDepInfo).Name, "AcquisitionSpanDepInfo_BtsRefCh", "ChanIntegBWBTSDepInfo", "RbwDepInfo_BtsRefCh", "RbwAutoDepInfo_BtsRefCh", 
          "VbwDepInfo_BtsRefCh", "VbwAutoDepInfo_BtsRefCh", "VbwRbwRatioDepInfo_BtsRefCh", "VbwRbwRatioAutoDepInfo_BtsRefCh", 
          "SweepTimeDepInfo_BtsRefCh", "ChanRbwFilterTypeDepInfoBTS", "SweepTypeDepInfo_BtsRefCh", "SweepTypeAutoDepInfo_BtsRefCh", 
          "AcquisitionSpanDepInfo_MsRefCh", "ChanIntegBWMSDepInfo", "RbwDepInfo_MsRefCh", "RbwAutoDepInfo_MsRefCh", 
          "VbwDepInfo_MsRefCh", "VbwAutoDepInfo_MsRefCh", "VbwRbwRatioDepInfo_MsRefCh", "VbwRbwRatioAutoDepInfo_MsRefCh", 
          "SweepTimeDepInfo_MsRefCh", "ChanRbwFilterTypeDepInfoMS", "SweepTypeDepInfo_MsRefCh", "SweepTypeAutoDepInfo_MsRefCh", 
          "OffsetDetectorDepInfo", "OffsetRelativeAttenListParamArrayDepInfo", typeof(IfDitheringStateDepInfo).Name,
          typeof(ImageProtectionStateDepInfo).Name
        };

      // Outer-offset names are always added. The same helper adds "Inner"-prefixed names only for
      // non-contiguous support.
      AddOffsetGeneralAbortAndRestartInfoSuperiors(gaInstigators, false);

      if (SupportNonContiguous)
      {
        AddOffsetGeneralAbortAndRestartInfoSuperiors(gaInstigators, true);
      }

      // Reference-level offset names are added only when that parameter exists in the data
      // dictionary.
      if (DataDictionary["ReferenceLevelOffsetUI"] != null)
      {
        gaInstigators.Add(typeof(RefLevelOffsetDepInfo).Name);
        gaInstigators.Add(typeof(RefLevelOffsetStateDepInfo).Name);
      }

      // The `as` casts make both checks false when the entry is missing or is not an on/off
      // parameter. In that case no noise-correction info is registered and none is listed.
      var noiseCorrectionsDi = DataDictionary["NoiseCorrections"] as IOnOffParameter;
      if (noiseCorrectionsDi != null)
      {
        // The adaptive entry decides which noise-correction info is used. When present, the
        // factory registers its infos and the GUI info is listed. When absent, a single
        // `NoiseCorrectionDepInfo` is registered and listed instead.
        var noiseCorrectionsToggleDi = DataDictionary["NoiseCorrectionsAdaptive"] as IOnOffParameter;

        if (noiseCorrectionsToggleDi != null)
        {
          NfeDepInfoFactory.AddDeps(_dependencyResolver, _dataDictionary, null);
          gaInstigators.Add(typeof(NoiseCorrectionsGuiDepInfo).Name);
        }
        else
        {
          DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
          gaInstigators.Add(typeof(NoiseCorrectionDepInfo).Name);
        }
      }

      // All named cases fall through to `default`, so every mode except DigitalVideo takes the
      // limit-line branch.
      switch ((MeasMode)m_measMode.Value)
      {
        case (MeasMode.SAMS):
        case (MeasMode.BASIC):
        case (MeasMode.WCDMA):
        case (MeasMode.WiMAXOFDMA):
        case (MeasMode.GMSK):
        case (MeasMode.EDGE):
        case (MeasMode.CDMA2K):
        case (MeasMode.TDSCDMA):
        default:

          // These seven limit-line names are the same ones DigitalVideo passes to its own
          // abort-and-restart info in `AddGeneralAbortAndRestartInfo`.
          gaInstigators.AddRange(new String[]{
            // Offset Limit line params
            "LimitAbsStartListParamArrayDepInfo", "LimitAbsStopListParamArrayDepInfo", "LimitAbsCouplingListParamArrayDepInfo", "LimitRelStartListParamArrayDepInfo",
            "LimitRelStopListParamArrayDepInfo", "LimitRelCouplingListParamArrayDepInfo", "LimitFailMaskListParamArrayDepInfo"
          });

          // Inner limit-line names follow the same pattern with an "Inner" prefix and are added
          // only when inner offsets exist.
          if (SupportNonContiguous)
          {
            gaInstigators.AddRange(new String[]{
            // Inner Offset Limit line params
            "InnerLimitAbsStartListParamArrayDepInfo", "InnerLimitAbsStopListParamArrayDepInfo", "InnerLimitAbsCouplingListParamArrayDepInfo", "InnerLimitRelStartListParamArrayDepInfo",
            "InnerLimitRelStopListParamArrayDepInfo", "InnerLimitRelCouplingListParamArrayDepInfo", "InnerLimitFailMaskListParamArrayDepInfo"
            });
          }

          // Registration and listing go together here, so each image-protection name in the list
          // has an info registered by this method.
          if (MeasConfig.Support_SW_Preselection)
          {
            // Add DI helper for image protection
            DependencyResolver.Add(new ImageProtectStateDepInfo(DataDictionary));
            DependencyResolver.Add(new ImageProtectDepInfo(DataDictionary, this));

            // This di controls visibility of gui but not restarts
            gaInstigators.Add(typeof(ImageProtectStateDepInfo).Name);

            // This di controls restarts because it controls the actual measurement image protection state parameters
            gaInstigators.Add(typeof(ImageProtectDepInfo).Name);
          }

          break;

        // DigitalVideo lists only its limit-type info. Its limit-line names go to the separate
        // info added in `AddGeneralAbortAndRestartInfo`.
        case (MeasMode.DigitalVideo):
          gaInstigators.Add(typeof(DigitalVideoSemLimitTypeDepInfo).Name);
          break;
      }

      return gaInstigators;
    }

    /// <summary>
    /// Registers the general abort-and-restart info from the names collected by
    /// `CreateGeneralAbortAndRestartInfoSuperiors`. In DigitalVideo mode it also registers a second
    /// info over the seven outer limit-line names, so those names are covered by that info and not
    /// by the general list.
    /// </summary>
    protected virtual void AddGeneralAbortAndRestartInfo(List<string> gaInstigators)
    {
      // The list is copied into an array here, so entries added to `gaInstigators` after this call
      // do not reach the registered info.
      DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, gaInstigators.ToArray()));

      MeasMode measMode = (MeasMode)m_measMode.Value;
      if (measMode == MeasMode.DigitalVideo)
      {
        // `m_isDigitalVideoSemRestartNeeded` is handed to this info together with the limit-line
        // names it depends on.
        DependencyResolver.Add(new DigitalVideoSemAbortAndRestartDepInfo(this, m_isDigitalVideoSemRestartNeeded,
                    new string[] { "LimitAbsStartListParamArrayDepInfo", "LimitAbsStopListParamArrayDepInfo", "LimitAbsCouplingListParamArrayDepInfo",
                                   "LimitRelStartListParamArrayDepInfo", "LimitRelStopListParamArrayDepInfo", "LimitRelCouplingListParamArrayDepInfo", "LimitFailMaskListParamArrayDepInfo" }));
      }

      return;
    }

    #region offset AbortAndRestartInfoSuperiors

    /// <summary>
    /// Appends the offset-table names to `gaInstigators`. An empty prefix gives the outer names and
    /// "Inner" gives the inner ones. Each call adds 24 fixed names, plus 2 per offset, plus 2 more
    /// for inner. For example, with `isInner` true and offset 3 it adds
    /// "InnerOffsetRbwFilterTypeDepInfo_BTS3".
    /// </summary>
    private void AddOffsetGeneralAbortAndRestartInfoSuperiors(List<string> gaInstigators, bool isInner)
    {
      string prefix = "";
      if (isInner)
      {
        prefix = "Inner";
      }

      // Names shared by base-transceiver and mobile come first, then one block of ten for each.
      gaInstigators.Add(prefix + "OffsetStateListParamArrayDepInfo");
      gaInstigators.Add(prefix + "OffsetMeasBwListParamArrayDepInfo");
      gaInstigators.Add(prefix + "OffsetSideListParamArrayDepInfo");
      gaInstigators.Add(prefix + "OffsetFreqDefineArrayDepInfo");

      gaInstigators.Add(prefix + "OffsetResBwListParamArrayDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetResBwAutoListParamArrayDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetVideoBwListParamArrayDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetVideoBwAutoListParamArrayDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetVbwRbwRatioListParamArrayDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetStartFreqListParamDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetStopFreqListParamDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetSweepTimeListParamArrayDepInfo_BTS");
      gaInstigators.Add(prefix + "OffsetSweepTimeAutoListParamArrayDepInfo_BTS");

      gaInstigators.Add(prefix + "OffsetResBwListParamArrayDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetResBwAutoListParamArrayDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetVideoBwListParamArrayDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetVideoBwAutoListParamArrayDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetVbwRbwRatioListParamArrayDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetVbwRbwRatioAutoListParamArrayDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetStartFreqListParamDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetStopFreqListParamDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetSweepTimeListParamArrayDepInfo_MS");
      gaInstigators.Add(prefix + "OffsetSweepTimeAutoListParamArrayDepInfo_MS");

      // The filter-type names carry the offset index, in the same form as the names that
      // `AddOffsetBtsSweepTimeLimitDependencyInfo` and its mobile counterpart list for offset `i`.
      for (int i = 0; i < NUM_OF_OFFSETS; i++)
      {
        gaInstigators.Add(prefix + "OffsetRbwFilterTypeDepInfo_BTS" + i);
        gaInstigators.Add(prefix + "OffsetRbwFilterTypeDepInfo_MS" + i);
      }

      // The cumulative-mask names exist only for inner offsets and take no prefix argument because
      // they are already written with "Inner".
      if (isInner)
      {
        gaInstigators.Add("InnerCumulateMaskEnableDepInfo");
        gaInstigators.Add("InnerCumulateMaskStopFreqDepInfo");
      }

      return;
    }


    #endregion

    #region offset DependencyInfo

    /// <summary>
    /// Fills `hashTable` with parameter keys mapped to dependency-info names, both with the same
    /// prefix. `Hashtable.Add` throws on a duplicate key, so the table must not already hold these
    /// keys. Outer and inner calls can share a table only because their prefixed keys differ.
    /// </summary>
    private void GetParamArrayInstigatorDepInfoArguments(Hashtable hashTable, bool isInner = false)
    {
      string prefix = "";
      if (isInner)
      {
        prefix = "Inner";
      }

      // For example, with `isInner` true this maps "InnerOffsetStateBTS" to
      // "InnerOffsetStateDepInfo_BTS".
      hashTable.Add(prefix + "OffsetStateBTS", prefix + "OffsetStateDepInfo_BTS");
      hashTable.Add(prefix + "OffsetStateMS", prefix + "OffsetStateDepInfo_MS");
      hashTable.Add(prefix + "OffsetSideBTS", prefix + "OffsetSideDepInfo_BTS");
      hashTable.Add(prefix + "OffsetSideMS", prefix + "OffsetSideDepInfo_MS");

      hashTable.Add(prefix + "OffsetMeasBWBTS", prefix + "OffsetMeasBwDepInfo_BTS");
      hashTable.Add(prefix + "OffsetMeasBWMS", prefix + "OffsetMeasBwDepInfo_MS");

      // Relative-attenuation keys are added without a prefix, and only when non-contiguous support
      // is off.
      if (!SupportNonContiguous)
      {
        hashTable.Add("OffsetRelativeAttenuationBTS", "OffsetRelativeAttenDepInfo_BTS");
        hashTable.Add("OffsetRelativeAttenuationMS", "OffsetRelativeAttenDepInfo_MS");
      }

      hashTable.Add(prefix + "OffsetLimitAbsStartBTS", prefix + "LimitAbsStartDepInfo_BTS");
      hashTable.Add(prefix + "OffsetLimitAbsStartMS", prefix + "LimitAbsStartDepInfo_MS");
      // The "StopAuto" limit keys map to the coupling dependency-info names, not to stop names.
      hashTable.Add(prefix + "OffsetLimitAbsStopAutoBTS", prefix + "LimitAbsCouplingDepInfo_BTS");
      hashTable.Add(prefix + "OffsetLimitAbsStopAutoMS", prefix + "LimitAbsCouplingDepInfo_MS");

      hashTable.Add(prefix + "OffsetLimitRelStartBTS", prefix + "LimitRelStartDepInfo_BTS");
      hashTable.Add(prefix + "OffsetLimitRelStartMS", prefix + "LimitRelStartDepInfo_MS");
      hashTable.Add(prefix + "OffsetLimitRelStopAutoBTS", prefix + "LimitRelCouplingDepInfo_BTS");
      hashTable.Add(prefix + "OffsetLimitRelStopAutoMS", prefix + "LimitRelCouplingDepInfo_MS");

      // Fail-mask keys map to the "...ArrayDepInfo" names, unlike the other limit entries.
      hashTable.Add(prefix + "OffsetLimitFailMaskBTS", prefix + "LimitFailMaskArrayDepInfo_BTS");
      hashTable.Add(prefix + "OffsetLimitFailMaskMS", prefix + "LimitFailMaskArrayDepInfo_MS");

      return;
    }

    #endregion

    #region SCPI

    /// <summary>
    /// Adds this measurement's offset sweep-type commands on top of the common tree built by the
    /// base class. The outer branch is always added. The inner branch is added only with
    /// non-contiguous support, and it reads the "Inner"-prefixed parameter keys.
    /// </summary>
    public override void AddScpi(ScpiTree theTree)
    {
      // create the common base of ScpiTree for all instruments
      base.AddScpi(theTree);

      // -- [:SENSe]:SEMask:OFFSet

      var offsetScpiNode = ParameterSetScpiBase.GetScpiNode(theTree.Root, "[:SENSe]:SEMask:OFFSet<2>", null);

      // -- [:SENSe]:SEMask:OFFSet:[:OUTer][:LIST]
      AddScpiOffsets(offsetScpiNode, "[:OUTer]");

      // -- [:SENSe]:SEMask:OFFSet:INNer[:LIST]
      if (SupportNonContiguous)
      {
        // The "Inner" key prefix makes these commands address "InnerOffsetSweepTypeBTS" and
        // similar keys, not the outer ones.
        AddScpiOffsets(offsetScpiNode, "INNer", "Inner");
      }
    }

    /// <summary>
    /// Creates "&lt;mnemonic&gt;:LIST:SWEep" under the offset node and attaches the TYPE and AUTO
    /// commands to it. `keyPrefix` is put in front of each data key, so an empty prefix reaches
    /// "OffsetSweepTypeBTS"/"OffsetSweepTypeMS", which are the keys read by the root sweep-time
    /// infos.
    /// </summary>
    private void AddScpiOffsets(ScpiNode offsetScpiNode, string mnemonic, string keyPrefix = "")
    {
      var offsetInnerScpiNode = ParameterSetScpiBase.GetScpiNode(offsetScpiNode, mnemonic + ":LIST:SWEep", null);
      // The numeric suffix of the OFFSet node is handed to both child nodes.
      NumericSuffixDataElement nd = offsetScpiNode.NumericSuffix;

      // -- [:LIST]:SWEep:TYPE
      ScpiNode typeScpiNode = CreateSweepTypeEnumArrayScpiNode("TYPE", keyPrefix + "OffsetSweepTypeBTS", keyPrefix + "OffsetSweepTypeMS", nd);
      // TYPE maps one command onto both the base-transceiver and the mobile sweep-type arrays.
      offsetInnerScpiNode.AddChild(typeScpiNode);

      // -- [:LIST]:SWEep:AUTO
      ScpiNode autoScpiNode = CreateBoolArrayScpiNode("AUTO", keyPrefix + "OffsetSweepTypeAutoBTS", keyPrefix + "OffsetSweepTypeAutoMS", nd);
      // AUTO is attached as a child of the TYPE node rather than directly under the SWEep node,
      // and maps onto the two sweep-type auto arrays.
      typeScpiNode.AddChild(autoScpiNode);
    }

    #endregion
  }
}
