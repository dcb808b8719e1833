/*
 * Turns the stored TD-SCDMA settings for one carrier into an IQ acquisition configuration and a
 * calc engine for the MAC layer. GetSettings looks up the carrier's format parameter set and
 * builds the acquisition from frequency, result length and trigger settings. When that set's
 * cached parameter data is flagged invalid, it refills the data through SetupTdscdmaParameter and
 * stamps the MAC's sampling frequency into it. SetupTdscdmaParameter writes scalar keys into the
 * parameter table and, for manually configured channels, fills per-code-channel vectors through
 * the Fill helpers, which reuse arrays held in fields across calls. CreateBebopOutputData supplies
 * a zeroed result table.
 */
using System;
using System.Collections;
using BriroDor.Measurements.Msr;
using BriroDor.MAC.Msr;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.PlatformDatabase;
using MsrKeyStrings = BriroDor.Measurements.MsrKeyStrings;
using StateFactoryTdscdmaModeSetup = BriroDor.Measurements.StateFactoryTdscdmaModeSetup;
using Agilent.Physics;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;

namespace BriroDor.Measurements.MsrCevm
{
  /// <summary>
  /// Prepares measurement data for MAC objects of the Bebop architecture.
  /// </summary>
  [System.ComponentModel.DesignerCategory("")]
  internal class CarrierSetupHelperTdscdma : CarrierSetupHelperBase
  {
    /// <summary>
    /// Size of the per-code-channel vectors: the Fill helpers pack five code levels of 1, 2, 4, 8
    /// and 16 channels, level after level, so 1+2+4+8+16 = 31 entries.
    /// </summary>
    const int vectorLength = 31;
    /// <summary>
    /// Reusable buffers for the Fill helpers. Each is allocated on first use or when its length is
    /// wrong, then overwritten in place on later calls before being handed to the parameter table.
    /// </summary>
    private int[] _modFormatV = null;
    private int[] _activeStatusV = null;
    private int[] _midShiftV = null;
    private int[] _midShiftCodeChannelV = null;
    private float[] _phaseRotateCodeChannelV = null;

    /// <summary>
    /// Fixes the base helper to the TD-SCDMA configuration; data supplies the settings and mac
    /// supplies the trigger source and sampling frequency.
    /// </summary>
    public CarrierSetupHelperTdscdma(BriroDor.InstInterfaces.IDataDictionary data,
                               BriroDor.MAC.MsrCevmMac mac)
      : base(data, mac, MsrBopConfiguration.BopTDSCDMA) { }


    /// <summary>
    /// param index value should be zero
    /// </summary>
    public override void GetSettings(int carrierIndex, out AcqConfigBase acqConfig, out CalcEngineBase calcEngine)
    {
      Hashtable sys = _data.SafeGet<Hashtable>("PlatformDatabase");
      var formatParamSetArray = _data.SafeGet<IEnumParameterArray>("TdscdmaFormatParamSet");
      // carrierIndex indexes both this format parameter set array and the carrier frequency offset
      // array below, so it must be in range for both.
      MsrFormatParamSet fmtParamSet = (MsrFormatParamSet)(formatParamSetArray[carrierIndex].Value);
      int fmtParamSetIdx = (int)fmtParamSet;
      // The format parameter set's enum value picks which TD-SCDMA parameter dictionary is read
      // and which parameter data cache slot and invalid flag are used.
      DataDictionary paramSet = _data[MsrKeyStrings.TdscdmaParamSet[fmtParamSetIdx]] as DataDictionary;

      // Get common settings used in the acqConfig
      double carrRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
      double carrFreqOffset = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset")[carrierIndex].Value;
      // Example: a 2.0 GHz reference with a 1.6 MHz offset tunes the acquisition to 2.0016 GHz.
      double centerFreq = carrRefFreq + carrFreqOffset;

      double resultLength = (double)paramSet.SafeGet<IIntParameter>("Result Length").Value;
      // Acquisition time grows with result length: a result length of 2 gives 5 ms × 3.11 = 15.55
      // ms.
      double acqTime = 5.0E-3 * (resultLength + 1.11);

      // IF bandwidth, video decimation and IF gain are fixed here rather than read from settings;
      // the decimation is applied in manual mode below.
      double ifBw = 1.5E6;
      int videoDecimation = 2;
      double ifGain = 0;
      ILoMapping loMap = (ILoMapping)sys["LOMapping"];
      // The LO mode comes from the platform database's LO mapping, keyed by this parameter set's
      // phase noise option for an IQ acquisition.
      LOMode loMode = loMap.Mapping((int)paramSet.SafeGet<IIntParameter>("Phase Noise Opt").Value, AcquisitionTech.Iq, 0.0, Double.NaN).ToMacEnum();
      int averageNumber = this.GetAverageNumber("TdscdmaAverageState", "TdscdmaAverageCount");

      double trigDelay = 0;
      // The trigger delay value is used only when its state is on; otherwise the acquisition gets
      // zero delay.
      if (_data.SafeGet<IBooleanParameter>("Trigger Delay State").Value)
      {
        trigDelay = _data.SafeGet<ITimeParameter>("Trigger Delay").Value;
      }

      IQAcqConfig iqAcqConfig = new IQAcqConfig();
      iqAcqConfig.CenterFrequency = centerFreq;
      iqAcqConfig.IFBW = ifBw;
      iqAcqConfig.IFGain = ifGain;
      iqAcqConfig.LOMode = loMode;
      iqAcqConfig.AcquisitionTime = acqTime;
      iqAcqConfig.AdcDither = AdcDither.On;
      iqAcqConfig.RunNumber = averageNumber;
      iqAcqConfig.VideoDecimation = videoDecimation;
      iqAcqConfig.VideoDecimationMode = AutoManual.Manual;
      iqAcqConfig.TriggerDelay = trigDelay;
      iqAcqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);
      acqConfig = iqAcqConfig;



      // create the parameter data
      BebopParameterDataWrapper wrapper = this.ParameterDataCache[fmtParamSetIdx];
      // Parameter data is rebuilt only when this set's invalid flag is set. Otherwise the cached
      // table, including the sampling frequency stored when it was last built, goes to the calc
      // engine unchanged.
      if (this.ParameterDataInvalidFlags[fmtParamSetIdx])
      {
        // A missing or empty table is created before the setup writes into it.
        if ((wrapper.ParameterData == null) || (wrapper.Count == 0))
        {
          wrapper.CreateParameterData();
        }

        this.SetupTdscdmaParameter(paramSet, wrapper);

        // The sampling frequency is derived from the acquisition built above, so iqAcqConfig must
        // be complete before this call. The flag is cleared only after the table is fully written.
        wrapper["samplingFrequency"] = ((float)(this._mac.GetSamplingFrequency(iqAcqConfig)));
        this.ParameterDataInvalidFlags[fmtParamSetIdx] = false;
      }

      // Every result starts at 0.0 and CarrierErrorStatus starts with no error bits set, so the
      // engine's output table holds zeros until results are written into it.
      Hashtable outputData = new Hashtable();
      outputData.Add("Rho Avg", 0.0);
      outputData.Add("Rho Max", 0.0);
      outputData.Add("RMS EVM Avg", 0.0);
      outputData.Add("RMS EVM Max", 0.0);
      outputData.Add("Peak EVM Avg", 0.0);
      outputData.Add("Peak EVM Max", 0.0);
      outputData.Add("Mag Error Avg", 0.0);
      outputData.Add("Mag Error Max", 0.0);
      outputData.Add("Peak Mag Error Avg", 0.0);
      outputData.Add("Peak Mag Error Max", 0.0);
      outputData.Add("Phase Error Avg", 0.0);
      outputData.Add("Phase Error Max", 0.0);
      outputData.Add("Peak Phase Error Avg", 0.0);
      outputData.Add("Peak Phase Error Max", 0.0);
      outputData.Add("Peak Cde Avg", 0.0);
      outputData.Add("Peak Cde Max", 0.0);
      outputData.Add("Peak Active Cde Avg", 0.0);
      outputData.Add("Peak Active Cde Max", 0.0);
      outputData.Add("Frequency Error Avg", 0.0);
      outputData.Add("Frequency Error Max", 0.0);
      outputData.Add("I/Q Offset Avg", 0.0);
      outputData.Add("I/Q Offset Max", 0.0);
      outputData.Add("Quad Error Avg", 0.0);
      outputData.Add("Quad Error Max", 0.0);
      outputData.Add("Gain Imbalance Avg", 0.0);
      outputData.Add("Gain Imbalance Max", 0.0);
      outputData.Add("Time Offset Avg", 0.0);
      outputData.Add("Time Offset Max", 0.0);
      outputData.Add("Peak Cde Pos Code Length", 0.0);
      outputData.Add("Peak Cde Pos Code Index", 0.0);
      outputData.Add("Peak Active Cde Pos Code Length", 0.0);
      outputData.Add("Peak Active Cde Pos Code Index", 0.0);
      outputData.Add("Number Of Active Channels", 0.0);
      outputData.Add("Total Data Power", 0.0);
      outputData.Add("CarrierErrorStatus", (ErrorStatusBits)0);

      // Both the average and run numbers take the value from GetAverageNumber. The time slot and
      // subframe are read from the same parameter set that was used for the parameter data.
      calcEngine = new BebopCalcEngineTdscdma
      {
        AverageNumber = averageNumber,
        TriggerSource = this._mac.TriggerSource,
        RunNumber = averageNumber,
        BopConfiguration = MsrBopConfiguration.BopTDSCDMA,
        ParameterData = wrapper.ParameterData,
        CalcEngineOutputData = outputData,
        ThreadOutputDataKey = MsrBopConfiguration.BopTDSCDMA,
        AnalysisTimeSlot = (int)paramSet.SafeGet<IEnumParameter>("Analysis TimeSlot").Value,
        AnalysisSubframe = paramSet.SafeGet<IIntParameter>("Analysis Subframe").Value
      };
    }

    /// <summary>
    /// Writes the demodulation settings from one parameter dictionary into the parameter table.
    /// Scalar keys are always written, but the per-channel vectors and some mode keys are written
    /// only in the modes that use them. Keys for the other mode are not removed here.
    /// </summary>
    private void SetupTdscdmaParameter(IDataDictionary data, IDictionary table)
    {
      int scrambleCode = data.SafeGet<IIntParameter>("Scramble Code").Value;
      int uplinkPilot = data.SafeGet<IIntParameter>("Uplink Pilot").Value;
      StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot analysisTimeSlot = (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)data.SafeGet<IEnumParameter>("Analysis TimeSlot").Value;
      StateFactoryTdscdmaModeSetup.EnumSyncType syncType = (StateFactoryTdscdmaModeSetup.EnumSyncType)data.SafeGet<IEnumParameter>("Sync Type").Value;
      int uplinkSwitchPoint = data.SafeGet<IIntParameter>("Uplink Switch Point").Value;
      StateFactoryTdscdmaModeSetup.EnumSlotFreqRef slotFreqRef = (StateFactoryTdscdmaModeSetup.EnumSlotFreqRef)data.SafeGet<IEnumParameter>("Slot Freq Ref").Value;
      StateFactoryTdscdmaModeSetup.EnumTimingRef timingRef = (StateFactoryTdscdmaModeSetup.EnumTimingRef)data.SafeGet<IEnumParameter>("Timing Ref").Value;


      int maxUserTs0 = data.SafeGet<IIntParameter>("TS 0").Value;
      int maxUserTs1 = data.SafeGet<IIntParameter>("TS 1").Value;
      int maxUserTs2 = data.SafeGet<IIntParameter>("TS 2").Value;
      int maxUserTs3 = data.SafeGet<IIntParameter>("TS 3").Value;
      int maxUserTs4 = data.SafeGet<IIntParameter>("TS 4").Value;
      int maxUserTs5 = data.SafeGet<IIntParameter>("TS 5").Value;
      int maxUserTs6 = data.SafeGet<IIntParameter>("TS 6").Value;

      int codeLength = data.SafeGet<IIntParameter>("Spread Code Length").Value;
      
      int codeChannel = data.SafeGet<IIntParameter>("Code Channel").Value;
      StateFactoryTdscdmaModeSetup.EnumTdscdmaCodeChannelState codeChannelState = (StateFactoryTdscdmaModeSetup.EnumTdscdmaCodeChannelState)data.SafeGet<IEnumParameter>("Code Channel State").Value;
      bool selectAllCodeChannels = data.SafeGet<IBooleanParameter>("Select All Code Channels").Value;
      IEnumParameterArray modFormatArray = data.SafeGet<IEnumParameterArray>("Mod Format Array");
      bool modulationScheme = data.SafeGet<IBooleanParameter>("Modulation Scheme").Value;
      bool codeChannelDetection = data.SafeGet<IBooleanParameter>("Code Channel Detection").Value;
      AutoMan codeChannelDetectionAutoMan = data.SafeGet<IAutoManParameter>("Code Channel Detection AutoMan").Value;
      IBooleanParameterArray codeChanStatusArray = data.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
      IIntParameterArray midambleShiftNumberArray = data.SafeGet<IIntParameterArray>("Midamble Shift Array");
      bool phaseShiftDetection = data.SafeGet<IBooleanParameter>("Phase Shift Detection").Value;
      IDoubleParameterArray phaseShiftArray = data.SafeGet<IDoubleParameterArray>("Phase Shift Array");

      int chConfigPage = data.SafeGet<IIntParameter>("Current Channel Configuration Page").Value;
      float alpha = (float)data.SafeGet<IDoubleParameter>("Filter Alpha").Value;
      double activeSlotThIn_dB = data.SafeGet<IDoubleParameter>("Active Slot Th").Value;
      double activeCodeChanPowerThInDb = data.SafeGet<IDoubleParameter>("Active Ch Th").Value;
      bool activeCodeChanPowerThreshold_State = data.SafeGet<IBooleanParameter>("Active Ch Th State").Value;
      StateFactoryTdscdmaModeSetup.EnumEvmResultIqOffset evmResultIqOffset = (StateFactoryTdscdmaModeSetup.EnumEvmResultIqOffset)data.SafeGet<IEnumParameter>("EVM Result IQ Offset").Value;
      bool normalize = data.SafeGet<IBooleanParameter>("Normalize").Value;
      bool hsdpa_8psk_check = data.SafeGet<IBooleanParameter>("HSDPA/8PSK").Value;
      bool multiCarrierDemod = data.SafeGet<IBooleanParameter>("Multi-Carrier Demod").Value;
      bool showTimeSlotCheck = data.SafeGet<IBooleanParameter>("MeasBar Show TimeSlot").Value;
      int dispTimeSlotCnt = data.SafeGet<IIntParameter>("DisplayTimeSlotCount").Value;
      int analysisSubframe = data.SafeGet<IIntParameter>("Analysis Subframe").Value;
      int resultLength = data.SafeGet<IIntParameter>("Result Length").Value;
      // Spectrum order is read from the helper's own data dictionary, not from the parameter set
      // passed in.
      var spectrum = (SpectrumOrderType)(_data.SafeGet<IEnumParameter>("Spectrum").Value);
      // 8PSK and HSDPA features are switched together, and only when both the license and the user
      // check are on.
      bool enable8psk = BriroDor.Measurements.Msr.MsrLicenseUtil.IsHsdpa8PskLicensed && hsdpa_8psk_check;
      var triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
      // Setup modulation format array
      float[] modConstAngleVector = new float[0];
      int[] modFormatV = new int[0];

      table["alpha"] = alpha;
      table["signalChipRate"] = 1.28E6f;
      table["spectralInversion"] = spectrum == SpectrumOrderType.Invert;
      table["tdscdmaSubFrameNumberUnderTest"] = resultLength;
      table["frequencyReference"] = (int)slotFreqRef;
      table["UpDnSwitchPoint"] = uplinkSwitchPoint;
      table["tdscdmaMidAmbleDerivationDirection"] = false;
      table["tdscdmaScrambleCodeID"] = scrambleCode;
      table["tdscdmaBaseMidAmbleID"] = scrambleCode;
      table["disableFilterDelayTruncation"] = true;
      table["enable8PSKFeatures"] = enable8psk;      
      table["enableHSDPAFeatures"] = enable8psk;
      if (enable8psk)
      {
        // With the modulation scheme setting off, mode 9 is set and the user formats are packed
        // into the 31-entry vector. With it on, mode 0 is set and no vector is written.
        table["modFormatIDMode"] = modulationScheme ? 0 : 9;
        if (!modulationScheme)
        {
          this.FillModFormatV(modFormatArray);
          table["modFormatUserEntryV"] = _modFormatV;
        }
      }

      table["tdscdmaSubFrameUnderTest"] = analysisSubframe;

      // The switch picks the user count for the analysed slot. DwPTS and UpPTS keep the 0 set
      // here, and an unknown slot value falls back to TS0.
      int fMaxUser = 0;
      table["tdscdmaMaxUserNum"] = fMaxUser;
      switch (analysisTimeSlot)
      {
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS0:
        default:
          table["tdscdmaSlotUnderTest"] = "TS0";
          table["tdscdmaMaxUserNum"] = maxUserTs0;
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS:
          table["tdscdmaSlotUnderTest"] = "DwPTS";
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS:
          table["tdscdmaSlotUnderTest"] = "UpPTS";
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS1:
          table["tdscdmaSlotUnderTest"] = "TS1";
          table["tdscdmaMaxUserNum"] = maxUserTs1;
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS2:
          table["tdscdmaSlotUnderTest"] = "TS2";
          table["tdscdmaMaxUserNum"] = maxUserTs2;
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS3:
          table["tdscdmaSlotUnderTest"] = "TS3";
          table["tdscdmaMaxUserNum"] = maxUserTs3;
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS4:
          table["tdscdmaSlotUnderTest"] = "TS4";
          table["tdscdmaMaxUserNum"] = maxUserTs4;
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS5:
          table["tdscdmaSlotUnderTest"] = "TS5";
          table["tdscdmaMaxUserNum"] = maxUserTs5;
          break;
        case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS6:
          table["tdscdmaSlotUnderTest"] = "TS6";
          table["tdscdmaMaxUserNum"] = maxUserTs6;
          break;
      }
      // The chosen count is read back for FillMidShiftV; for DwPTS or UpPTS it is 0, so no
      // midamble shift flag gets set there.
      fMaxUser = (int)table["tdscdmaMaxUserNum"];

      // A true threshold state maps to mode 0 and false to mode 1.
      table["activeIDThresholdSettingMode"] = activeCodeChanPowerThreshold_State ? 0 : 1;
      table["activeIDPowerThreshold"] = (float)activeCodeChanPowerThInDb;
      // Integer division: scramble code 13 gives downlink pilot ID 3.
      table["tdscdmaDLPilotID"] = scrambleCode / 4;
      table["evmIncludingIQOffset"] = evmResultIqOffset == StateFactoryTdscdmaModeSetup.EnumEvmResultIqOffset.Included ? true : false;
      table["compensateIQImb"] = false;
      table["receiverMode"] = false;
      table["useMultiChannelEstimator"] = true;

      // Automatic code channel detection selects mode 0 for active ID and midamble shift power and
      // turns off phase rotate estimation. Manual mode selects 1 and follows the phase shift
      // detection setting.
      table["activeIDMode"] = codeChannelDetection ? 0 : 1;
      table["midambleShiftPowerMode"] = codeChannelDetection ? 0 : 1;
      table["phaseRotateEstimateFlag"] = codeChannelDetection ? false : phaseShiftDetection;

      // Setup code channel state
      if (!codeChannelDetection)
      {
        // Only manually configured channels supply active flags and per-channel midamble shifts.
        this.FillActiveStatusV(codeChanStatusArray);
        table["activeFlagUserEntryV"] = _activeStatusV;
        this.FillMidShiftCodeChannelV(midambleShiftNumberArray);
        table["midambleShiftsCodeChannelEntryV"] = _midShiftCodeChannelV;
      }
      // The phase rotate vector is always written: zeroed under automatic detection, copied from
      // the phase shift array otherwise.
      this.FillPhaseRotateCodeChannelV(phaseShiftArray, codeChannelDetection);
      table["phaseRotateCodeChannelEntryV"] = _phaseRotateCodeChannelV;

      
      table["tdscdmaSubFrameBoundaryStart"] = 0;
      table["tdscdmaSubFrameOffset"] = 0;
      table["tdscdmaDLPilotID"] = scrambleCode / 4;
      table["tdscdmaULPilotID"] = uplinkPilot;
      // Shifts the timing reference enum by one, modulo 3, so underlying values 0, 1 and 2 become
      // 1, 2 and 0.
      table["tdscdmaRelativeTimingReference"] = (((int)timingRef) + 1) % 3;
      // All seven per-slot user counts are passed in addition to the count for the analysed slot.
      table["tdscdmaMaxUserNum0"] = maxUserTs0;
      table["tdscdmaMaxUserNum1"] = maxUserTs1;
      table["tdscdmaMaxUserNum2"] = maxUserTs2;
      table["tdscdmaMaxUserNum3"] = maxUserTs3;
      table["tdscdmaMaxUserNum4"] = maxUserTs4;
      table["tdscdmaMaxUserNum5"] = maxUserTs5;
      table["tdscdmaMaxUserNum6"] = maxUserTs6;
      table["activeSlotThresholdIndB"] = (float)activeSlotThIn_dB;
      // Pilot sync, and any unknown value, uses the pilot with no frame trigger. Trigger sync
      // enables the frame trigger, and Midamble sync sets noPilot.
      switch (syncType)
      {
        case StateFactoryTdscdmaModeSetup.EnumSyncType.Pilot:
        default:
          table["noPilot"] = false;
          table["frameTriggerOn"] = false;
          table["frameTriggerDelayInSeconds"] = 0.0f;
          break;
        case StateFactoryTdscdmaModeSetup.EnumSyncType.Trigger:
          table["noPilot"] = false;
          table["frameTriggerOn"] = true;
          // The 100 µs delay applies only when the trigger source is not the enum's default value;
          // otherwise the delay is 0.
          table["frameTriggerDelayInSeconds"] = (float)(((TriggerSource)triggerSource.Value) != default(TriggerSource) ? 100e-6 : 0.0);
          break;
        case StateFactoryTdscdmaModeSetup.EnumSyncType.Midamble:
          table["noPilot"] = true;
          table["frameTriggerOn"] = false;
          table["frameTriggerDelayInSeconds"] = 0.0f;
          break;
      }

      //This is always false per this hardware section: we want to do the tuning within the pre-selector.
      table["carrierFreqShiftFlag"] = false;
      // there is already an IF frequency mixed in with the center frequency.
      table["carrierFreqOffset"] = 0.0f;
      table["TDSCDMAMultiCarrierFilterOn"] = multiCarrierDemod;

      // Setup auto detection options
      if (codeChannelDetection)
      {
        // Automatic detection sets mode 0 with no user vector. Manual mode builds the 16-entry
        // shift vector from the active channels and the analysed slot's user count.
        table["midambleShiftMode"] = 0;
      }
      else
      {
        table["midambleShiftMode"] = 1;
        this.FillMidShiftV(fMaxUser, codeChanStatusArray, midambleShiftNumberArray);
        table["midambleShiftsUserEntryV"] = _midShiftV;
      }
    }

    /// <summary>
    /// Packs user modulation formats into _modFormatV. Source entries sit in rows of 16 per code
    /// level at index level*16+j and land at 2^level-1+j; level 3, channel 5 reads entry 53 and
    /// writes entry 12. Source values 1 to 4 become 20, 22, 32 and 34, while 0 and any other value
    /// become 0. All 31 entries are rewritten each call.
    /// </summary>
    private void FillModFormatV(IEnumParameterArray modFormatArray)
    {
      // Reallocated only when missing or the wrong length, so the same array is reused across
      // calls.
      if (this._modFormatV == null || this._modFormatV.Length != vectorLength)
      {
        this._modFormatV = new int[vectorLength];
      }

      for (int tmpI = 0; tmpI < 5; tmpI++)
      {
        for (int tmpJ = 0; tmpJ < (1 << tmpI); tmpJ++)
        {
          switch ((int)modFormatArray[(tmpI) * 16 + tmpJ].Value)
          {
            case 0:
              this._modFormatV[(1 << tmpI) - 1 + tmpJ] = 0;
              break;
            case 1:
              this._modFormatV[(1 << tmpI) - 1 + tmpJ] = 20;
              break;
            case 2:
              this._modFormatV[(1 << tmpI) - 1 + tmpJ] = 22;
              break;
            case 3:
              this._modFormatV[(1 << tmpI) - 1 + tmpJ] = 32;
              break;
            case 4:
              this._modFormatV[(1 << tmpI) - 1 + tmpJ] = 34;
              break;
            default:
              this._modFormatV[(1 << tmpI) - 1 + tmpJ] = 0;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Converts the code channel status booleans to 1 or 0 with the same level-by-level layout as
    /// FillModFormatV, rewriting all 31 entries.
    /// </summary>
    private void FillActiveStatusV(IBooleanParameterArray codeChanStatusArray)
    {
      if (this._activeStatusV == null || this._activeStatusV.Length != vectorLength)
      {
        this._activeStatusV = new int[vectorLength];
      }

      for (int tmpI = 0; tmpI < 5; tmpI++)
      {
        for (int tmpJ = 0; tmpJ < (1 << tmpI); tmpJ++)
        {
          bool chanBool = codeChanStatusArray[(tmpI) * 16 + tmpJ].Value;
          if (chanBool)
          {
            this._activeStatusV[(1 << tmpI) - 1 + tmpJ] = 1;
          }
          else
          {
            this._activeStatusV[(1 << tmpI) - 1 + tmpJ] = 0;
          }
        }
      }
    }

    /// <summary>
    /// Builds a 16-entry flag vector of midamble shifts used by active channels. Each active
    /// channel with shift s sets entry s-1 when 0 &lt; s &lt; maxUser. A shift at or above maxUser
    /// sets entry maxUser-1 instead, and a shift of 0, a negative shift or a maxUser of 0 sets
    /// nothing. Example with maxUser 8: shift 3 sets entry 2 and shift 10 sets entry 7.
    /// </summary>
    private void FillMidShiftV(int maxUser, IBooleanParameterArray codeChanStatusArray, IIntParameterArray midambleShiftNumberArray)
    {
      if (this._midShiftV == null || this._midShiftV.Length != 16)
      {
        this._midShiftV = new int[16];
      }

      // Cleared on each call because the loop below only ever writes 1s.
      for (int tmpI = 0; tmpI < 16; tmpI++)
      {
        this._midShiftV[tmpI] = 0;
      }

      for (int tmpI = 0; tmpI < 5; tmpI++)
      {
        for (int tmpJ = 0; tmpJ < (1 << tmpI); tmpJ++)
        {
          bool chanBool = codeChanStatusArray[(tmpI) * 16 + tmpJ].Value;
          int midShift = midambleShiftNumberArray[(tmpI) * 16 + tmpJ].Value;
          if (chanBool)
          {
            if (midShift < maxUser)
            {
              if (midShift > 0)
              {
                this._midShiftV[midShift - 1] = 1;
              }
            }
            else
            {
              if (maxUser > 0)
              {
                this._midShiftV[maxUser - 1] = 1;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Copies each channel's midamble shift number unchanged into the 31-entry level-by-level
    /// layout.
    /// </summary>
    private void FillMidShiftCodeChannelV(IIntParameterArray midambleShiftNumberArray)
    {
      if (this._midShiftCodeChannelV == null || this._midShiftCodeChannelV.Length != vectorLength)
      {
        this._midShiftCodeChannelV = new int[vectorLength];
      }

      for (int tmpI = 0; tmpI < 5; tmpI++)
      {
        for (int tmpJ = 0; tmpJ < (1 << tmpI); tmpJ++)
        {
          int midCh = midambleShiftNumberArray[(tmpI) * 16 + tmpJ].Value;
          this._midShiftCodeChannelV[(1 << tmpI) - 1 + tmpJ] = midCh;
        }
      }
    }

    /// <summary>
    /// Fills the 31-entry phase rotate vector. It becomes all zeros when clearVector is true;
    /// otherwise it gets each channel's phase shift, cast to float, in the level-by-level layout.
    /// </summary>
    private void FillPhaseRotateCodeChannelV(IDoubleParameterArray phaseRotateNumberArray, bool clearVector)
    {
      if (this._phaseRotateCodeChannelV == null || this._phaseRotateCodeChannelV.Length != vectorLength)
      {
        this._phaseRotateCodeChannelV = new float[vectorLength];
      }

      if (clearVector)
      {
        for (int tmpI = 0; tmpI < this._phaseRotateCodeChannelV.Length; tmpI++)
        {
          this._phaseRotateCodeChannelV[tmpI] = 0.0f;
        }
      }
      else
      {
        for (int tmpI = 0; tmpI < 5; tmpI++)
        {
          for (int tmpJ = 0; tmpJ < (1 << tmpI); tmpJ++)
          {
            float phaseShiftVal = (float)phaseRotateNumberArray[(tmpI) * 16 + tmpJ].Value;

            this._phaseRotateCodeChannelV[(1 << tmpI) - 1 + tmpJ] = phaseShiftVal;
          }
        }
      }
    }

    /// <summary>
    /// Create a hashtable containing default result data that
    /// we can expect after each MAC.TakeAction() call.
    /// If no measurement happened, then return this default data.
    /// </summary>
    /// <returns>A hashtable containing output result data.</returns>
    public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
    {
      // Keys here are the engine's result names, not the display names used in GetSettings. Value
      // types differ by key (double, float or int), and the three vector entries start as null, so
      // readers must cast by key and handle null vectors.
      Hashtable outputData = new Hashtable();

      outputData.Add("globalRho", 0.0);
      outputData.Add("globalRmsEVM", 0.0);
      outputData.Add("globalPeakEVM", 0.0);
      outputData.Add("globalRmsMagnitudeError", 0.0);
      outputData.Add("globalPeakMagnitudeError", 0.0);
      outputData.Add("globalRmsPhaseError", 0.0);
      outputData.Add("globalPeakPhaseError", 0.0);
      outputData.Add("globalRmsFrequencyError", 0.0);
      outputData.Add("globalIQOffset", 0.0);
      outputData.Add("globalIqQuadratureSkewInDegs", 0.0f);
      outputData.Add("globalIqGainImbalanceInDb", 0.0f);
      outputData.Add("peakCdeValue", 0.0f);
      outputData.Add("peakCdeCodeLevel", 0);
      outputData.Add("peakCdeCodeIndex", 0);
      outputData.Add("peakActiveCdeValue", 0.0f);
      outputData.Add("peakActiveCdeCodeLevel", 0);
      outputData.Add("peakActiveCdeCodeIndex", 0);
      outputData.Add("numberOfActiveChannels", 0);
      outputData.Add("totalSignalPowerInDBm", 0.0f);
      outputData.Add("tdscdmaSubFrameRoughTimingV", null);
      outputData.Add("tdscdmaAbsSubFrameRoughTimingV", null);
      outputData.Add("activeSlotIndicatorV", null);
      return outputData;
    }
  }
}
