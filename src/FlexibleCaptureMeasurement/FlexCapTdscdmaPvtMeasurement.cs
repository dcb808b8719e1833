/*
 * Translates the power-versus-time settings held in the parameter dictionary into the TD-SCDMA
 * sequencer interface. Initialize looks up each setting once by name and keeps the parameter
 * objects in fields. SetupToMac later reads their current values and writes them onto the
 * interface, so Initialize must have run first. The Fill helpers repack per-code-channel settings
 * from 16-wide rows of dictionary arrays into 31-entry vectors, which are reused across calls and
 * then handed to the interface. Slot start times are moved one subframe later for every slot that
 * comes before the one under analysis.
 */
using System;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
  /// <summary>
  /// Leased flexible-capture measurement whose setup step fills a TdscdmaPvtInterface from the
  /// TD-SCDMA PvT dictionary parameters.
  /// </summary>
  internal class FlexCapTdscdmaPvtMeasurement : FlexCapLeasedMeasurementBase
  {
    #region Constructor
    /// <summary>
    /// Passes the fixed name "Power vs time" and the interface, typed as its base class, to the
    /// base constructor; SetupToMac turns m_MacInterface back into a TdscdmaPvtInterface with an as
    /// cast.
    /// </summary>
    public FlexCapTdscdmaPvtMeasurement(BriroDor.MAC.Sequencer.TdscdmaPvtInterface tdPvtInterface)
      : base("Power vs time", (BriroDor.MAC.Sequencer.MeasInterfaceBase)tdPvtInterface) {
    }
    #endregion

    #region Internal
    /// <summary>
    /// Lookups written with as yield null when the returned object is not of the requested
    /// interface type, while the direct casts throw InvalidCastException in that case; in both
    /// forms a null from SafeGet stays null.
    /// </summary>
    protected override void Initialize() {
      m_averageType = m_Dict.SafeGet("Average Type PvT") as Keysight.SA.Data.IEnumParameter;
      m_slotNum = m_Dict.SafeGet("PvT_SlotNum") as Keysight.SA.Data.IIntParameter;
      m_pointsInResultTrace = m_Dict.SafeGet("PVT_PointsInResultTrace") as Keysight.SA.Data.IIntParameter;
      m_noiseFloor = m_Dict.SafeGet("PvT_NoiseFloor") as Keysight.SA.Data.IAmplitudeParameter;
      m_analysisTimeSlot = (Keysight.SA.Data.IEnumParameter)m_Dict.SafeGet("Analysis TimeSlot");
      m_uplinkSwitchPoint = (Keysight.SA.Data.IIntParameter)m_Dict.SafeGet("Uplink Switch Point");
      m_scrambleCode = (Keysight.SA.Data.IIntParameter)m_Dict.SafeGet("Scramble Code");
      m_hsdpa8psk = (Keysight.SA.Data.IBooleanParameter)m_Dict.SafeGet("HSDPA/8PSK");
      m_modScheme = (Keysight.SA.Data.IBooleanParameter)m_Dict.SafeGet("Modulation Scheme");
      m_modFormatArray = (Keysight.SA.Data.IEnumParameterArray)m_Dict.SafeGet("Mod Format Array");
      m_activeChnlThresholdState = (Keysight.SA.Data.IBooleanParameter)m_Dict.SafeGet("Active Ch Th State");
      m_activeChnlThreshold = (Keysight.SA.Data.IDoubleParameter)m_Dict.SafeGet("Active Ch Th");
      m_codeChnlDetection = (Keysight.SA.Data.IBooleanParameter)m_Dict.SafeGet("Code Channel Detection");
      m_phaseShiftDetection = (Keysight.SA.Data.IBooleanParameter)m_Dict.SafeGet("Phase Shift Detection");
      m_uplinkPilotID = (Keysight.SA.Data.IIntParameter)m_Dict.SafeGet("Uplink Pilot");
      m_timingReference = (Keysight.SA.Data.IEnumParameter)m_Dict.SafeGet("Timing Ref");
      m_multiCarrierDemod = (Keysight.SA.Data.IBooleanParameter)m_Dict.SafeGet("Multi-Carrier Demod");
      m_LimitTestOnOff = (Keysight.SA.Data.IBooleanParameter)m_Dict.SafeGet("Normalize");
      m_MaskSelection = (Keysight.SA.Data.IEnumParameter)m_Dict.SafeGet("PvT_MaskSelection");
      m_CustomLowMaskAbs = (Keysight.SA.Data.IListParameter)m_Dict.SafeGet("PvT_CustLowMaskAbs");
      m_CustomLowMaskRel = (Keysight.SA.Data.IListParameter)m_Dict.SafeGet("PvT_CustLowMaskRel");
      m_CustomLowMaskTime = (Keysight.SA.Data.IListParameter)m_Dict.SafeGet("PvT_CustLowMaskTime");
      m_CustomLowMaskPoints = m_Dict.SafeGet("PvT_CustLowMaskPoint") as Keysight.SA.Data.IIntParameter;
      m_CustomUpMaskAbs = (Keysight.SA.Data.IListParameter)m_Dict.SafeGet("PvT_CustUpMaskAbs");
      m_CustomUpMaskRel = (Keysight.SA.Data.IListParameter)m_Dict.SafeGet("PvT_CustUpMaskRel");
      m_CustomUpMaskTime = (Keysight.SA.Data.IListParameter)m_Dict.SafeGet("PvT_CustUpMaskTime");
      m_CustomUpMaskPoints = m_Dict.SafeGet("PvT_CustUpMaskPoint") as Keysight.SA.Data.IIntParameter;
    }

    /// <summary>
    /// Packs five levels into one 31-entry vector: level k has 2^k entries, read from positions
    /// k*16 to k*16+2^k-1 of the dictionary array and written from 2^k-1 onward, so levels occupy
    /// 0, 1-2, 3-6, 7-14 and 15-30. For example, k=3, i=5 reads entry 53 and writes entry 12.
    /// </summary>
    private void FillModFormatV() {
      if (m_modeFormatV == null || m_modeFormatV.Length != 31) {
        m_modeFormatV = new int[31];
      }
      for (int k = 0; k < 5; k++)
        for (int i = 0; i < Math.Pow(2, k); i++) {
          // Each format enum is converted to the numeric code the interface expects; the other
          // entries of each 16-wide row are never read.
          switch ((DDUtil.ModulationFormatEnum)((Keysight.SA.Data.IDataObject)m_modFormatArray[k * 16 + i]).Value) {
          case DDUtil.ModulationFormatEnum.OneCode_QPSK_WCDMA:
            m_modeFormatV[((int)Math.Pow(2, k) - 1) + i] = 0;
            break;
          case DDUtil.ModulationFormatEnum.TwoCode_QPSK_WCDMA:
            m_modeFormatV[((int)Math.Pow(2, k) - 1) + i] = 20;  // This is TwoCode_SingleQPSK_WCDMA.
            break;
          case DDUtil.ModulationFormatEnum.TwoCode_8PSK_WCDMA:
            m_modeFormatV[((int)Math.Pow(2, k) - 1) + i] = 22;
            break;
          case DDUtil.ModulationFormatEnum.TwoCode_QPSK_HSUPA:
            m_modeFormatV[((int)Math.Pow(2, k) - 1) + i] = 32;  // This is TwoCode_DualQPSK_HSUPA.
            break;
          case DDUtil.ModulationFormatEnum.FourCode_QPSK_HSUPA:
            m_modeFormatV[((int)Math.Pow(2, k) - 1) + i] = 34;  // This is FourCode_DualQPSK_HSUPA.
            break;
          // Any format not listed falls back to 0, the same code used for OneCode_QPSK_WCDMA.
          default:
            m_modeFormatV[((int)Math.Pow(2, k) - 1) + i] = 0;
            break;
          }
        }
    }

    /// <summary>
    /// Uses the same level layout as FillModFormatV, narrowing each phase shift from the double
    /// array to float.
    /// </summary>
    private void FillPhaseRotateCodeChannelV() {
      if (m_phaseRotateCodeChannelV == null || m_phaseRotateCodeChannelV.Length != 31) {
        m_phaseRotateCodeChannelV = new float[31];
      }

      Keysight.SA.Data.IDoubleParameterArray phaseshiftArray = m_Dict.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("Phase Shift Array");
      for (int k = 0; k < 5; k++)
        for (int i = 0; i < Math.Pow(2, k); i++) {
          float phaseshift = (float)phaseshiftArray[k * 16 + i].Value;
          m_phaseRotateCodeChannelV[((int)Math.Pow(2, k) - 1) + i] = phaseshift;
        }

    }

    /// <summary>
    /// Zeroes all 31 entries so that auto code channel detection still hands the interface a
    /// full-length phase vector.
    /// </summary>
    private void ClearPhaseRotateCodeChannelV() {
      if (m_phaseRotateCodeChannelV == null || m_phaseRotateCodeChannelV.Length != 31) {
        m_phaseRotateCodeChannelV = new float[31];
      }
      for (int i = 0; i < m_phaseRotateCodeChannelV.Length; i++) {
        m_phaseRotateCodeChannelV[i] = 0.0f;
      }
    }

    /// <summary>
    /// Copies the per-channel status flags in the same level layout, storing true as 1 and false as
    /// 0.
    /// </summary>
    private void FillActiveStatusV() {
      if (m_activeStatusV == null || m_activeStatusV.Length != 31) {
        m_activeStatusV = new int[31];
      }
      Keysight.SA.Data.IBooleanParameterArray activeChnlStatusArray = m_Dict.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("Code Channel Status Array");
      for (int k = 0; k < 5; k++)
        for (int i = 0; i < Math.Pow(2, k); i++) {
          int status = activeChnlStatusArray[k * 16 + i].Value ? 1 : 0;
          m_activeStatusV[((int)Math.Pow(2, k) - 1) + i] = status;
        }
    }

    /// <summary>
    /// Copies the per-channel midamble shifts unchanged, in the same level layout.
    /// </summary>
    private void FillMidShiftCodeChannelV() {
      if (m_midShiftCodeChannelV == null || m_midShiftCodeChannelV.Length != 31) {
        m_midShiftCodeChannelV = new int[31];
      }

      Keysight.SA.Data.IIntParameterArray midambleShiftArray = m_Dict.SafeGet<Keysight.SA.Data.IIntParameterArray>("Midamble Shift Array");
      for (int k = 0; k < 5; k++)
        for (int i = 0; i < Math.Pow(2, k); i++) {
          int midShift = midambleShiftArray[k * 16 + i].Value;
          m_midShiftCodeChannelV[((int)Math.Pow(2, k) - 1) + i] = midShift;
        }
    }
    /// <summary>
    /// Builds a 16-entry user flag vector, cleared on every call, in which entry n-1 is set to 1
    /// when some active code channel uses midamble shift n. Inactive channels are ignored, whatever
    /// their shift.
    /// </summary>
    private void FillMidShiftV(int maxUser) {
      if (m_midShiftV == null || m_midShiftV.Length != 16) {
        m_midShiftV = new int[16];
      }
      for (int i = 0; i < 16; i++) {
        m_midShiftV[i] = 0;
      }

      Keysight.SA.Data.IBooleanParameterArray activeChnlStatusArray = m_Dict.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("Code Channel Status Array");
      Keysight.SA.Data.IIntParameterArray midambleShiftArray = m_Dict.SafeGet<Keysight.SA.Data.IIntParameterArray>("Midamble Shift Array");
      for (int k = 0; k < 5; k++)
        for (int i = 0; i < Math.Pow(2, k); i++) {
          bool isActive = activeChnlStatusArray[k * 16 + i].Value;
          int midShift = midambleShiftArray[k * 16 + i].Value;
          if (isActive) {
            // Shifts from 1 up to maxUser-1 mark their own entry, a shift of 0 or below marks
            // nothing, and any shift of maxUser or more is clamped to entry maxUser-1. For
            // example, with maxUser 8, shift 3 sets entry 2 and shift 10 sets entry 7.
            if (midShift < maxUser) {
              if (midShift > 0) {
                m_midShiftV[midShift - 1] = 1;
              }
            }
            else {
              // With maxUser 0 every shift is at or above it, and this guard keeps the index from
              // becoming -1.
              if (maxUser > 0) {
                m_midShiftV[maxUser - 1] = 1;
              }
            }
          }
        }
    }
    /// <summary>
    /// Reads every setting fresh on each call, so changes made since the previous call reach the
    /// interface; the mask, per-slot and per-channel values are always sent, whichever modes are
    /// selected.
    /// </summary>
    public override void SetupToMac() {
      BriroDor.MAC.Sequencer.TdscdmaPvtInterface meas = this.m_MacInterface as BriroDor.MAC.Sequencer.TdscdmaPvtInterface;
      if ((BriroDor.Measurements.TdPvT.AverageTypePvT)((Keysight.SA.Data.IDataObject)m_averageType).Value == BriroDor.Measurements.TdPvT.AverageTypePvT.Rms)
        meas.AverageType = BriroDor.Types.AverageType.Rms;
      else
        meas.AverageType = BriroDor.Types.AverageType.Peak;
      // The trace length is 2000 points per analysed slot, so 3 slots give 6000. The result is
      // stored back into the parameter before being passed on.
      m_pointsInResultTrace.Value = 2000 * m_slotNum.Value;
      meas.PointsInResultTrace = m_pointsInResultTrace.Value;
      meas.RrcFilterIsUsed = false;
      meas.NoiseFloor = m_noiseFloor.Value;

      int startSlot = (int)((Keysight.SA.Data.IDataObject)m_analysisTimeSlot).Value;
      meas.StartSlot = startSlot;
      // Every slot except UpPTS is set up with NoPilot true and a timing reference of 0; UpPTS
      // clears NoPilot and uses reference 2.
      bool noPilot = true;
      bool mbdFlag = true;
      int timingRef = 0;
      if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)((Keysight.SA.Data.IDataObject)m_analysisTimeSlot).Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS) {
        noPilot = false;
        timingRef = 2;
      }
      meas.NoPilot = noPilot;
      meas.MBDFlag = mbdFlag;
      meas.TdscdmaRelativeTimingReference = timingRef;
      meas.UpDnSwitchPoint = m_uplinkSwitchPoint.Value;
      meas.TdscdmaScrambleCodeID = m_scrambleCode.Value;
      // The scramble code setting also serves as the base midamble ID.
      meas.TdscdmaBaseMidAmbleID = m_scrambleCode.Value;
      if (m_hsdpa8psk.Value) {
        meas.EnableHSDPAFeatures = true;
        meas.Enable8PSKFeatures = true;
        // True selects automatic format identification (mode 0); false selects user mode 9, which
        // also needs the user-entered format vector.
        if (m_modScheme.Value) {
          meas.ModFormatIDMode = 0;  //Auto
        }
        else {
          meas.ModFormatIDMode = 9;    //User
          FillModFormatV();
          meas.ModFormatUserEntryV = m_modeFormatV;
        }
      }
      else {
        meas.EnableHSDPAFeatures = false;
        meas.Enable8PSKFeatures = false;
      }
      // Each slot's maximum user count is sent to the interface, and the one for the slot under
      // test is chosen below.
      int maxUserNumTS0 = DDUtil.ExtractIntVal(m_Dict, "TS 0");
      int maxUserNumTS1 = DDUtil.ExtractIntVal(m_Dict, "TS 1");
      int maxUserNumTS2 = DDUtil.ExtractIntVal(m_Dict, "TS 2");
      int maxUserNumTS3 = DDUtil.ExtractIntVal(m_Dict, "TS 3");
      int maxUserNumTS4 = DDUtil.ExtractIntVal(m_Dict, "TS 4");
      int maxUserNumTS5 = DDUtil.ExtractIntVal(m_Dict, "TS 5");
      int maxUserNumTS6 = DDUtil.ExtractIntVal(m_Dict, "TS 6");
      meas.TdscdmaMaxUserNum0 = maxUserNumTS0;
      meas.TdscdmaMaxUserNum1 = maxUserNumTS1;
      meas.TdscdmaMaxUserNum2 = maxUserNumTS2;
      meas.TdscdmaMaxUserNum3 = maxUserNumTS3;
      meas.TdscdmaMaxUserNum4 = maxUserNumTS4;
      meas.TdscdmaMaxUserNum5 = maxUserNumTS5;
      meas.TdscdmaMaxUserNum6 = maxUserNumTS6;
      meas.SlotNum = m_slotNum.Value;
      string tsType = "TS0";
      int maxUserNum = 0;
      // Start slot 1 or 2 fixes the user count at 1, values 3 to 8 map to TS1 to TS6 with that
      // slot's count, and 0 or any other value falls back to TS0.
      switch (startSlot) {
      case 1:
        tsType = "DwPTS";
        maxUserNum = 1;
        break;
      case 2:
        tsType = "UpPTS";
        maxUserNum = 1;
        break;
      case 3:
        tsType = "TS1";
        maxUserNum = maxUserNumTS1;
        break;
      case 4:
        tsType = "TS2";
        maxUserNum = maxUserNumTS2;
        break;
      case 5:
        tsType = "TS3";
        maxUserNum = maxUserNumTS3;
        break;
      case 6:
        tsType = "TS4";
        maxUserNum = maxUserNumTS4;
        break;
      case 7:
        tsType = "TS5";
        maxUserNum = maxUserNumTS5;
        break;
      case 8:
        tsType = "TS6";
        maxUserNum = maxUserNumTS6;
        break;
      case 0:
      default:
        tsType = "TS0";
        maxUserNum = maxUserNumTS0;
        break;
      }
      meas.TdscdmaSlotUnderTest = tsType;
      meas.TdscdmaMaxUserNum = maxUserNum;

      // The state flag chooses only the mode (0 when true, 1 when false); the same threshold value
      // is sent whichever mode is chosen.
      if (m_activeChnlThresholdState.Value) {  //Auto
        meas.ActiveIDThresholdSettingMode = 0;
      }
      else {
        meas.ActiveIDThresholdSettingMode = 1;
      }
      // The same dictionary value, narrowed to float, is used as both the active ID power
      // threshold and the active slot threshold.
      meas.ActiveIDPowerThreshold = (float)m_activeChnlThreshold.Value;
      meas.ActiveSlotThresholdIndB = (float)m_activeChnlThreshold.Value;
      // Integer division, so scramble code 13 gives pilot ID 3.
      meas.TdscdmaDLPilotID = m_scrambleCode.Value / 4;
      // True leaves channel activity, midamble shifts and phase to automatic modes with a zeroed
      // phase vector. False sends the user-entered per-channel vectors instead and lets the
      // phase-shift setting decide whether phase is estimated.
      if (m_codeChnlDetection.Value) {
        meas.ActiveIDMode = 0;
        meas.MidambleShiftPowerMode = 0;
        meas.PhaseRotateEstimateFlag = false;
        ClearPhaseRotateCodeChannelV();
        meas.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;
        meas.MidambleShiftMode = 0;  //Auto
      }
      else {
        meas.ActiveIDMode = 1;  //User;
        FillActiveStatusV();
        meas.ActiveStatusV = m_activeStatusV;
        meas.MidambleShiftPowerMode = 1;  //User
        FillMidShiftCodeChannelV();
        meas.MidambleShiftsCodeChannelEntryV = m_midShiftCodeChannelV;
        meas.PhaseRotateEstimateFlag = m_phaseShiftDetection.Value;
        FillPhaseRotateCodeChannelV();
        meas.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;
        meas.MidambleShiftMode = 1;  //User
        // Depends on maxUserNum from the slot switch above, so this call has to stay after that
        // switch.
        FillMidShiftV(maxUserNum);
        meas.MidambleShiftsUserEntryV = m_midShiftV;
      }
      meas.TdscdmaSOADLPilotID = m_scrambleCode.Value / 4;
      meas.TdscdmaULPilotID = m_uplinkPilotID.Value;
      // The timing reference enum value is shifted by one, modulo 3, so 0 becomes 1, 1 becomes 2
      // and 2 becomes 0.
      meas.TdscdmaRelativeTimingReference = ((int)((Keysight.SA.Data.IDataObject)m_timingReference).Value + 1) % 3;
      meas.TDSCDMAMultiCarrierFilterOn = m_multiCarrierDemod.Value;
      // Only the Invert spectrum value turns on spectral inversion.
      StateFactoryTdscdmaModeSetup.EnumSpectrum spectrum = (StateFactoryTdscdmaModeSetup.EnumSpectrum)DDUtil.ExtractEnumVal(m_Dict, "Spectrum");
      meas.SpectralInversion = (spectrum == StateFactoryTdscdmaModeSetup.EnumSpectrum.Invert);

      // The table is copied into a new array so that the per-call shift below does not alter
      // TdscdmaUtilities.SlotStartTime.
      double[] start = new double[9];
      for (int i = 0; i < 9; i++)
        start[i] = TdscdmaUtilities.SlotStartTime[i];
      if (startSlot != 0) {
        // Entries 0 to startSlot-1 move one subframe later, so start slot 3 shifts entries 0, 1
        // and 2 while the rest keep their table values.
        for (int i = 0; i < startSlot; i++)
          start[i] += SUBFRAME_LENGTH;
      }
      meas.ExpectSlotStartTime = start;
      meas.ExpectSlotWidthTime = TdscdmaUtilities.SlotWidth;
      meas.Alpha = (float)DDUtil.ExtractDoubleVal(m_Dict, "Filter Alpha");
      meas.LimitTestOnOff = m_LimitTestOnOff.Value;
      if ((BriroDor.Measurements.TdPvT.MaskSelection)((Keysight.SA.Data.IDataObject)m_MaskSelection).Value == BriroDor.Measurements.TdPvT.MaskSelection.Standard)
        meas.MaskSelection = BriroDor.Types.LimitMaskType.Standard;
      else
        meas.MaskSelection = BriroDor.Types.LimitMaskType.Custom;
      // The custom lower and upper masks are sent whether or not Custom is selected. Each list is
      // copied element by element into a new double array of the same length, so an empty list
      // gives an empty array.
      int length;
      length = m_CustomLowMaskAbs.Value.Length;
      double[] _customLowMaskAbs = new double[length];
      for (int i = 0; i < length; i++)
        _customLowMaskAbs[i] = (double)m_CustomLowMaskAbs.Value[i];
      meas.CustomLowMaskAbs = _customLowMaskAbs;

      length = m_CustomLowMaskRel.Value.Length;
      double[] _customLowMaskRel = new double[length];
      for (int i = 0; i < length; i++)
        _customLowMaskRel[i] = (double)m_CustomLowMaskRel.Value[i];
      meas.CustomLowMaskRel = _customLowMaskRel;

      length = m_CustomLowMaskTime.Value.Length;
      double[] _customLowMaskTime = new double[length];
      for (int i = 0; i < length; i++)
        _customLowMaskTime[i] = (double)m_CustomLowMaskTime.Value[i];
      meas.CustomLowMaskTime = _customLowMaskTime;

      meas.CustomLowMaskPoints = m_CustomLowMaskPoints.Value;

      length = m_CustomUpMaskAbs.Value.Length;
      double[] _customUpMaskAbs = new double[length];
      for (int i = 0; i < length; i++)
        _customUpMaskAbs[i] = (double)m_CustomUpMaskAbs.Value[i];
      meas.CustomUpMaskAbs = _customUpMaskAbs;

      length = m_CustomUpMaskRel.Value.Length;
      double[] _customUpMaskRel = new double[length];
      for (int i = 0; i < length; i++)
        _customUpMaskRel[i] = (double)m_CustomUpMaskRel.Value[i];
      meas.CustomUpMaskRel = _customUpMaskRel;

      length = m_CustomUpMaskTime.Value.Length;
      double[] _customUpMaskTime = new double[length];
      for (int i = 0; i < length; i++)
        _customUpMaskTime[i] = (double)m_CustomUpMaskTime.Value[i];
      meas.CustomUpMaskTime = _customUpMaskTime;

      meas.CustomUpMaskPoints = m_CustomUpMaskPoints.Value;
    }

    #endregion

    /// <summary>
    /// Added to the slot start times in SetupToMac, so it must share the units of
    /// TdscdmaUtilities.SlotStartTime.
    /// </summary>
    const double SUBFRAME_LENGTH = 0.005;
    // controls.
    private Keysight.SA.Data.IEnumParameter m_averageType;
    /// <summary>
    /// Number of analysed slots; sets the trace length and is also sent as SlotNum.
    /// </summary>
    private Keysight.SA.Data.IIntParameter m_slotNum;
    /// <summary>
    /// Overwritten by SetupToMac with 2000 points per slot before it is sent.
    /// </summary>
    private Keysight.SA.Data.IIntParameter m_pointsInResultTrace;
    private Keysight.SA.Data.IAmplitudeParameter m_noiseFloor;
    /// <summary>
    /// Its enum value is used directly as the start slot number and also selects the slot under
    /// test.
    /// </summary>
    private Keysight.SA.Data.IEnumParameter m_analysisTimeSlot;
    private Keysight.SA.Data.IIntParameter m_uplinkSwitchPoint;
    /// <summary>
    /// Feeds the scramble code ID, the base midamble ID and both downlink pilot IDs.
    /// </summary>
    private Keysight.SA.Data.IIntParameter m_scrambleCode;
    private Keysight.SA.Data.IBooleanParameter m_hsdpa8psk;
    private Keysight.SA.Data.IBooleanParameter m_modScheme;
    /// <summary>
    /// Read by FillModFormatV only when user format entry is chosen.
    /// </summary>
    private Keysight.SA.Data.IEnumParameterArray m_modFormatArray;
    private Keysight.SA.Data.IBooleanParameter m_activeChnlThresholdState;
    private Keysight.SA.Data.IDoubleParameter m_activeChnlThreshold;
    private Keysight.SA.Data.IBooleanParameter m_codeChnlDetection;
    private Keysight.SA.Data.IBooleanParameter m_phaseShiftDetection;
    private Keysight.SA.Data.IIntParameter m_uplinkPilotID;
    private Keysight.SA.Data.IEnumParameter m_timingReference;
    private Keysight.SA.Data.IBooleanParameter m_multiCarrierDemod;
    private Keysight.SA.Data.IBooleanParameter m_LimitTestOnOff;
    private Keysight.SA.Data.IEnumParameter m_MaskSelection;
    private Keysight.SA.Data.IListParameter m_CustomLowMaskAbs;
    private Keysight.SA.Data.IListParameter m_CustomLowMaskRel;
    private Keysight.SA.Data.IListParameter m_CustomLowMaskTime;
    private Keysight.SA.Data.IIntParameter m_CustomLowMaskPoints;
    private Keysight.SA.Data.IListParameter m_CustomUpMaskAbs;
    private Keysight.SA.Data.IListParameter m_CustomUpMaskRel;
    private Keysight.SA.Data.IListParameter m_CustomUpMaskTime;
    private Keysight.SA.Data.IIntParameter m_CustomUpMaskPoints;

    /// <summary>
    /// Vectors are kept between calls and reallocated only when missing or of the wrong length;
    /// four hold 31 code-channel entries and the last holds 16 user flags.
    /// </summary>
    private int[] m_modeFormatV;
    private float[] m_phaseRotateCodeChannelV;
    private int[] m_activeStatusV;
    private int[] m_midShiftCodeChannelV;
    private int[] m_midShiftV;
  }
}
