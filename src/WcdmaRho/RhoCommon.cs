namespace BriroDor.Measurements.WcdmaRho
{
    using System;
    using System.Collections;
    using System.Text;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.MarkerDepInfos;
    using BriroDor.Measurements.WcdmaDeps;
    using BriroDor.Measurements.WcdmaEnums;
    using BriroDor.Types;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;
    using Keysight.NativeMemory.Arrays;
    using Keysight.SA.Data;
    using Keysight.SAPhysics;
    using global::Common.DR;

    public class RhoCommon
    {
        public RhoCommon()
        {
        }

        /**
        *  Purpose:
        *  Create the code info string of the peak CDE for the current slot.
        *  Input Parameter:
        *  index                  -  index location in measurement
        *  flag                   -  true if tdchPilotDetectedFound == 1
        *  radioDevice            -  To determine if it is Mobile setting.
        *  slotPeakCdeCodeLevel   -  Code Level for the current slot and sub frame
        *  slotPeakCdeCodeIndex   -  Code Index for the current slot and sub frame
        *  slotPeakCdeIqPart      -  Code I/Q Part for current slot and sub frame
        *  Return Value:
        *  Code info formatted string
        */
        public static string CreateCdeCodeInfo(int index, bool flag,
            IEnumParameter radioDevice, SAListParameter<double> slotPeakCdeCodeLevel,
            SAListParameter<double> slotPeakCdeCodeIndex, SAListParameter<double> slotPeakCdeIqPart)
        {
            // When the flag is false, the placeholder "--(---)--" is returned and the lists are
            // not read.
            if (!flag)
            {
                return "--(---)--";
            }

            StringBuilder calcString = new StringBuilder("C");
            string tmpString = Convert.ToInt32(slotPeakCdeCodeLevel.Value[index]).ToString();
            calcString.Append(tmpString);
            calcString.Append("(");
            // The code index is padded to three digits, so level 7 and index 5 give "C7(005)".
            string tmpString1 = Convert.ToInt32(slotPeakCdeCodeIndex.Value[index]).ToString("d3");
            calcString.Append(tmpString1);
            calcString.Append(")");

            if (RadioDevice.MS == (RadioDevice)radioDevice.Value)
            {
                calcString.Append(":");
                // For a mobile signal, an I/Q part of 1 appends "I" and -1 appends "Q". Any other
                // value leaves a trailing ":".
                if (Convert.ToInt32(slotPeakCdeIqPart.Value[index]) == 1)
                {
                    calcString.Append("I");
                }
                else if (Convert.ToInt32(slotPeakCdeIqPart.Value[index]) == -1)
                {
                    calcString.Append("Q");
                }
            }

            return calcString.ToString();
        }

        public static void TakeSnapshotValueForReCalc(IDataDictionary data)
        {
            IIntParameter externalMeasOffsetScpi = (IIntParameter)DDUtil.NullCheck(data, "Meas Offset");
            IIntParameter displayMeasOffsetScpi = (IIntParameter)DDUtil.NullCheck(data, "Meas Offset Last Look");
            // Copies the live measurement offset into the last-look value so that a recalculation
            // uses the offset in effect at snapshot time.
            displayMeasOffsetScpi.Value = externalMeasOffsetScpi.Value;
        }

        public static int GetTotalNumSlots(IDataDictionary data)
        {
            // Based on the frame capture interval set the total number of slots kept in results
            double captureIntervalValue = DDUtil.ExtractDoubleVal(data, "Frame Capture Interval");
            int totalSlots = 1;
            // Maps the capture interval to the number of slots kept: under 0.2 gives 1 slot, 0.2
            // up to 1.0 gives 3, 1.0 up to 2.0 gives 15, and 2.0 or more falls back to 1. The
            // capture-interval bands for measurement interval use the same 0.2 and 1.0 edges.
            if (captureIntervalValue < 0.200)
            {
                totalSlots = 1;
            }
            else if (captureIntervalValue >= 0.200 && captureIntervalValue < 1.0)
            {
                totalSlots = 3;
            }
            else if (captureIntervalValue >= 1.0 && captureIntervalValue < 2)
            {
                totalSlots = 15;
            }
            else
            {
                totalSlots = 1;
            }

            return totalSlots;
        }

        public static int MinSpreadingCodeLevel(bool isBase, bool isHsdpaEnable)
        {
            int lower;

            if (isBase)
            {
                // The lowest spreading-code level is 2 for base signals. A mobile signal gets
                // level 1 only when HSDPA is enabled.
                lower = 2;
            }
            else if (isHsdpaEnable)
            {
                lower = 1;
            }
            else
            {
                lower = 2;
            }

            return lower;
        }

        /**
        * Returns true if HSDPA is enabled and licensed.
        */
        public static bool IsHsdpaEnabled(IDataDictionary data)
        {
            Hashtable pdtable = (Hashtable)data["PlatformDatabase"];
            bool hsdpaEnable = DDUtil.ExtractBoolVal(data, "Hsdpa Enable");
            bool hsdpaLicenseVal = false;
            // HSDPA counts as enabled only if the setting is on and the platform database holds a
            // true HSDPALicense entry. A missing entry is treated as unlicensed.
            if (pdtable.Contains("HSDPALicense"))
            {
                hsdpaLicenseVal = (bool)pdtable["HSDPALicense"];
            }

            hsdpaEnable = hsdpaEnable && hsdpaLicenseVal;
            return hsdpaEnable;
        }

        /**
        * Returns true for downlink, false otherwise.
        */
        public static bool IsBase(IDataDictionary data)
        {
            RadioDevice radioDevice = (RadioDevice)DDUtil.ExtractEnumVal(data, "Radio Device");
            return (radioDevice == RadioDevice.BTS);
        }

        public static bool IsPrachPreambleEVM(IDataDictionary data)
        {
            bool isPrachPreambleEvm;
            DemodSyncTypeMs syncTypeMs = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(data, "Sync Type for MS");

            // This is true only for a non-BTS device with PRACH preamble sync for MS.
            if (!IsBase(data) && syncTypeMs == DemodSyncTypeMs.PRACH_PREAMBLE)
            {
              isPrachPreambleEvm = true;
            }
            else
            {
              isPrachPreambleEvm = false;
            }

            return isPrachPreambleEvm;
        }
    }

    public class IfbwMaxAndStepDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = new Type[2] { typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo) };
        private IFrequencyParameter m_IFBW;
        private double m_MaxIFBW;
        protected bool m_IsPresettingFlag = false;
        private Hashtable m_Platform;
        public IfbwMaxAndStepDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(NameStrings.IfBw), data, m_superiors)
        {
            this.m_IFBW = data.SafeGet<IFrequencyParameter>(NameStrings.IfBw);
            this.m_Platform = (Hashtable)data["PlatformDatabase"];
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

        public override void Adjust()
        {
            // The IF bandwidth maximum is re-applied from the platform database whenever the
            // signal input changes, and the cached maximum is then re-read.
            InfoBwUtils.AdjustMaxValue(this.m_IFBW, m_Platform);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(this.m_Platform);
        }
    }

    public class StartCodeNumberDepInfo : DataObjDepInfo
    {
        private IIntParameter m_StartCode;
        private IIntParameter m_StopCode;
        public StartCodeNumberDepInfo(IIntParameter startCode, IIntParameter stopCode)
            : base(startCode, typeof(StopCodeNumberDepInfo))
        {
            this.m_StartCode = startCode;
            this.m_StopCode = stopCode;
        }

        public override void Adjust()
        {
            // Stop must stay at least 63 above start. If it does not, this class moves start down
            // to stop - 63; for example, a stop of 40 gives a start of -23 unless the parameter's
            // own limits clamp it. The stop dep info moves stop up instead, and only the one that
            // fires changes its own parameter.
            if (this.m_StopCode.Value < this.m_StartCode.Value + 63)
            {
                this.m_StartCode.Value = this.m_StopCode.Value - 63;
            }
        }
    }

    public class StopCodeNumberDepInfo : DataObjDepInfo
    {
        private IIntParameter m_StartCode;
        private IIntParameter m_StopCode;
        public StopCodeNumberDepInfo(IIntParameter stopCode, IIntParameter startCode)
            : base(stopCode, typeof(StartCodeNumberDepInfo))
        {
            this.m_StartCode = startCode;
            this.m_StopCode = stopCode;
        }

        public override void Adjust()
        {
            // Keeps the same gap of at least 63 by raising stop to start + 63. For example, a
            // start of 500 gives a stop of 563, which is above the 511 BTS maximum unless the
            // parameter clamps it.
            if (this.m_StopCode.Value < this.m_StartCode.Value + 63)
            {
                this.m_StopCode.Value = this.m_StartCode.Value + 63;
            }
        }
    }

    /// <summary>
    /// This class is to change start code when radiodevice change
    /// </summary>
    public class ChangeStartCodeDepInfo : DependencyInfo
    {
        private IIntParameter m_StartCode;
        private IEnumParameter m_RadioDevice;

        public ChangeStartCodeDepInfo(
            IIntParameter startCode, IEnumParameter radioDevice)
            : base(new Type[1] {typeof(RadioDeviceDepInfo)})
        {
            this.m_StartCode = startCode;
            this.m_RadioDevice = radioDevice;
        }

        public override void Adjust()
        {
                this.m_StartCode.Value = 0;
        }
    }

    /// <summary>
    /// This class is to change stop code when radiodevice change
    /// </summary>
    public class ChangeStopCodeDepInfo : DependencyInfo
    {
        private IIntParameter m_StopCode;
        private IEnumParameter m_RadioDevice;
        public ChangeStopCodeDepInfo(
            IIntParameter stopCode, IEnumParameter radioDevice)
            : base(new Type[1] { typeof(RadioDeviceDepInfo) })
        {
            this.m_StopCode = stopCode;
            this.m_RadioDevice = radioDevice;
        }

        public override void Adjust()
        {
            if (this.m_RadioDevice.Value.Equals(RadioDevice.BTS))
            {
                // The stop code maximum is 511 for BTS and 255 for any other radio device. Stop is
                // then reset to that maximum, and the start dep info resets start to 0, so a
                // change of radio device always gives the full code range.
                this.m_StopCode.MaxValue = 511;
            }
            else
            {
                this.m_StopCode.MaxValue = 255;
            }

            this.m_StopCode.Value = this.m_StopCode.MaxValue;
        }
    }

    public class SccpchSymbolRateEnableDepInfo : DataObjDepInfo
    {
        private IIntParameter m_sccpchSyncSymbolRate;
        static private Type[] m_superiors = new Type[2] { typeof(HsdpaEnableDepInfo), typeof(HspaPlusEnableDepInfo) };
        public SccpchSymbolRateEnableDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate"), data, m_superiors)
        {
            this.m_sccpchSyncSymbolRate = data.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
        }

        public override void Adjust()
        {
            IBooleanParameter isHsdpaEnabled = _data.SafeGet<IBooleanParameter>("Hsdpa Enable");
            bool hsdpaEnable = isHsdpaEnabled.Value;
            IBooleanParameter isHspaPlusEnabled = _data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            bool hspaPlus = isHspaPlusEnabled.Value;
            // The S-CCPCH sync symbol rate is enabled only when both HSDPA and HSPA+ are on. No
            // licence check is made here.
            bool allow = hsdpaEnable && hspaPlus;
            this.m_sccpchSyncSymbolRate.Enabled = allow;
        }
    }

    public class SccpchCodeNumberEnableDepInfo : DataObjDepInfo
    {
        private IIntParameter m_sccpchSyncCodeNumber;
        static private Type[] m_superiors = new Type[2] { typeof(HsdpaEnableDepInfo), typeof(HspaPlusEnableDepInfo) };
        public SccpchCodeNumberEnableDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("S-CCPCH Sync Code Number"), data, m_superiors)
        {
            this.m_sccpchSyncCodeNumber = data.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
        }

        public override void Adjust()
        {
            IBooleanParameter isHsdpaEnabled = _data.SafeGet<IBooleanParameter>("Hsdpa Enable");
            bool hsdpaEnable = isHsdpaEnabled.Value;
            IBooleanParameter isHspaPlusEnabled = _data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            bool hspaPlus = isHspaPlusEnabled.Value;
            // The S-CCPCH sync code number follows the same rule: it is enabled only when both
            // HSDPA and HSPA+ are on.
            bool allow = hsdpaEnable && hspaPlus;
            this.m_sccpchSyncCodeNumber.Enabled = allow;
        }
    }
    /**
    *   A custom dep info to raise error.
    */
    public class SettingConflictDepInfo : DependencyInfo
    {
        private IDataDictionary m_data;
        public SettingConflictDepInfo(IDataDictionary dic, string[] superiors)
            : base(superiors)
        {
            m_data = dic;
        }

        public override void Adjust()
        {
            // With no instigator, as at power-up preset, no conflict is reported.
            if (_dependencyResolver.Instigator == null)
            {
                // ignore power up preset
                return;
            }

            IEnumParameter<RadioDevice> radioDevice = m_data["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice.Value != RadioDevice.BTS)
            {
                return;
            }

            IBooleanParameter ps = m_data["Primary Scramble Code Auto"] as IBooleanParameter;
            // An error is posted only for BTS with automatic primary scrambling code. It fires
            // when the BTS sync type is neither CPICH nor SCH, or when the capture interval is
            // under 1.0. Settings are not changed, only a message is posted.
            if (ps.Value)
            {
                bool isRaise = false;
                IEnumParameter sync = m_data["Sync Type for BTS"] as IEnumParameter;
                if ((DemodSyncTypeBs)sync.Value != DemodSyncTypeBs.CPICH)
                {
                    if ((DemodSyncTypeBs)sync.Value != DemodSyncTypeBs.SCH)
                    {
                        isRaise = true;
                    }
                }

                IDoubleParameter captureinterval = m_data["Frame Capture Interval"] as IDoubleParameter;
                if (captureinterval.Value < 1.0)
                {
                    isRaise = true;
                }

                if (isRaise)
                {
                    IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
                    message.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.CannotMeasureOnTheCombinationOfCurrentSettings, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// generic abort and restart dep info, incorporate with above dep infos
    /// </summary>
    public class AbortAndRestartBySyncStartSlotDepInfo : GeneralAbortAndRestartDepInfo
    {
        private static string[] m_superiors = new string[] { typeof(SyncStartSlotDepInfo).Name, typeof(SyncStartSlotStateDepInfo).Name };
        public AbortAndRestartBySyncStartSlotDepInfo(IMeasurement meas)
            : base(meas, m_superiors)
        {
        }

        public override void Adjust()
        {
            IEnumParameter<RadioDevice> radioDevice = _theMeas.DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            IEnumParameter syncTypeForMs = _theMeas.DataDictionary.SafeGet<IEnumParameter>("Sync Type for MS");
            // A mobile signal synced on the PRACH preamble does not abort and restart the
            // measurement when the sync start slot changes.
            if (radioDevice.Value == RadioDevice.MS
                && (DemodSyncTypeMs)syncTypeForMs.Value == DemodSyncTypeMs.PRACH_PREAMBLE)
            {
                return;
            }

            base.Adjust();
        }
    }

  /// <summary>
  /// To reload data for meas.
  /// </summary>
  public class SyncModeSelectionDownlinkDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data"> data dictionary</param>
    public SyncModeSelectionDownlinkDepInfo(IDataDictionary data)
      : base((IEnumParameter)DDUtil.NullCheck(data, "Sync Type for BTS"), data)
    {
    }
  }

  /// <summary>
  /// To do change of frame capture interval
  /// </summary>
  public class FrameCaptureIntervalDepInfo : DataObjDepInfo
  {
    public const int NUM_SLOTS_IN_FRAME = 15;
    private static Type[] m_superiors = new Type[1] { typeof(SyncModeSelectionDownlinkDepInfo) };
    private IDoubleParameter m_captureInterval;
    private IEnumParameter<RadioDevice> m_deviceSelection;
    private IEnumParameter m_syncModeSelectionDownlink;

    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">IDataDictionary</param>
    public FrameCaptureIntervalDepInfo(IDataDictionary data)
      : base((IDoubleParameter)DDUtil.NullCheck(data, "Frame Capture Interval"), data, m_superiors)
    {
      m_captureInterval = (IDoubleParameter)_externalObj;
      m_deviceSelection = (IEnumParameter<RadioDevice>)DDUtil.NullCheck(data, "Radio Device");
      m_syncModeSelectionDownlink = (IEnumParameter)DDUtil.NullCheck(data, "Sync Type for BTS");
    }

      /// <summary>
    /// do first change for ShowMaxValue changed
    /// </summary>
    public override void FirstChange()
    {
      base.FirstChange();

      DemodSyncTypeBs syncType = (DemodSyncTypeBs)m_syncModeSelectionDownlink.Value;
      RadioDevice radioDevice = m_deviceSelection.Value;
      // STTD sync on BTS forces the capture interval to 0.067. This is applied both on the first
      // change and on every later adjust.
      if (radioDevice == RadioDevice.BTS && syncType == DemodSyncTypeBs.STTD)
      {
        m_captureInterval.Value = 0.067;
      }
    }

    /// <summary>
    /// do the real adjustion
    /// </summary>
    public override void Adjust()
    {
      DemodSyncTypeBs syncType = (DemodSyncTypeBs)m_syncModeSelectionDownlink.Value;
      RadioDevice radioDevice = m_deviceSelection.Value;
      if (radioDevice == RadioDevice.BTS && syncType == DemodSyncTypeBs.STTD)
      {
        m_captureInterval.Value = 0.067;
      }
    }
  }

  public class DataSourceDepInfo : DataObjDepInfo
  {
    public DataSourceDepInfo(IEnumParameter dataSource)
      : base(dataSource)
    {
    }
  }

  /// <summary>
  /// For meas offset to revalidate its max value for capture interval.
  /// </summary>
  public class MeasOffsetDepInfo : DataObjDepInfo
  {
    public const int NUM_SLOTS_IN_FRAME = 15;
    private static Type[] m_superiors = new Type[1] { typeof(FrameCaptureIntervalDepInfo) };
    private IDoubleParameter m_captureIntervalScpi;

    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public MeasOffsetDepInfo(IDataDictionary data)
      : base((IIntParameter)DDUtil.NullCheck(data, "Meas Offset"), data, m_superiors)
    {
      m_captureIntervalScpi = (IDoubleParameter)DDUtil.NullCheck(data, "Frame Capture Interval");
    }

    /// <summary>
    /// do the first change
    /// </summary>
    public override void FirstChange()
    {
      base.FirstChange();
      AdjustMaxToCaptureInterval();
    }

    /// <summary>
    /// do the adjustion
    /// </summary>
    public override void Adjust()
    {
      AdjustMaxToCaptureInterval();
    }

    /// <summary>
    /// do the real adjustion
    /// </summary>
    private void AdjustMaxToCaptureInterval()
    {
      // The last valid offset is one less than the number of slots captured. For example, a 0.2
      // frame interval gives 0.2 * 15 = 3 slots, so offsets 0 to 2 are allowed. The product is
      // truncated, so 0.067 * 15 = 1.005 becomes 1, giving a maximum of 0.
      int maxValue = (int)(m_captureIntervalScpi.Value * MeasOffsetDepInfo.NUM_SLOTS_IN_FRAME);
      ((IIntParameter)_externalObj).MaxValue = maxValue - 1;
    }
  }

  /// <summary>
  /// to adjust meas interval to different capture interval
  /// </summary>
  public class MeasIntervalFromCaptureIntervalDepInfo : DataObjDepInfo
  {
    private static Type[] m_superiors = new Type[1] { typeof(FrameCaptureIntervalDepInfo) };
    private IDoubleParameter m_CaptureInterval;

    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data"></param>
    public MeasIntervalFromCaptureIntervalDepInfo(IDataDictionary data)
      : base((IIntParameter)DDUtil.NullCheck(data, "MeasInterval"), data, m_superiors)
    {
      m_CaptureInterval = (IDoubleParameter)DDUtil.NullCheck(data, "Frame Capture Interval");
    }

    /// <summary>
    /// do the adjustion
    /// </summary>
    public override void Adjust()
    {
      double captureIntervalValue = m_CaptureInterval.Value;
      // The measurement interval is 160 * 16 = 2560 under 0.2, 7680 from 0.2 up to 1.0, and 160 *
      // 240 = 38400 at 1.0 or more. The final else is reached only for NaN.
      if (captureIntervalValue < 0.200)
      {
        this._externalObj.Value = 160 * 16;
      }
      else if (captureIntervalValue >= 0.200 && captureIntervalValue < 1.0)
      {
        this._externalObj.Value = 160 * 16 * 3;
      }
      else if (captureIntervalValue >= 1.0)
      {
        this._externalObj.Value = 160 * 240;
      }
      else
      {
        this._externalObj.Value = 160 * 16;
      }
    }
  }

  /// <summary>
  /// For enable or disable rms evm
  /// </summary>
  public class RmsEvmLimitDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public RmsEvmLimitDepInfo(IDataDictionary data)
      : base((IDoubleParameter)DDUtil.NullCheck(data, "RMS EVM Limit"))
    {
    }
  }

  /// <summary>
  /// For enable or disable peak evm
  /// </summary>
  public class PeakEvmLimitDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public PeakEvmLimitDepInfo(IDataDictionary data)
      : base((IDoubleParameter)DDUtil.NullCheck(data, "Peak EVM Limit"))
    {
    }
  }

  /// <summary>
  /// For enable or disable rho
  /// </summary>
  public class RhoLimitDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public RhoLimitDepInfo(IDataDictionary data)
      : base((IDoubleParameter)DDUtil.NullCheck(data, "Rho (Composite) Limit"))
    {
    }
  }

  /// <summary>
  /// For enable or disable peak cde
  /// </summary>
  public class PeakCdeLimitDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public PeakCdeLimitDepInfo(IDataDictionary data)
      : base((IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "Peak CDE Limit"))
    {
    }
  }

  /// <summary>
  /// For enable or disable freq error
  /// </summary>
  public class FreqErrorLimitDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public FreqErrorLimitDepInfo(IDataDictionary data)
      : base((IFrequencyParameter)DDUtil.NullCheck(data, "Frequency Error Limit"))
    {
    }
  }

  /// <summary>
  /// For enable or disable cpich reference
  /// </summary>
  public class CpichReferenceDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public CpichReferenceDepInfo(IDataDictionary data)
      : base((IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "CPICH Reference Power"))
    {
    }
  }

  /// <summary>
  /// For enable or disable cpich tolerance
  /// </summary>
  public class CpichToleranceDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public CpichToleranceDepInfo(IDataDictionary data)
      : base((IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "CPICH Tolerance"))
    {
    }
  }

  /// <summary>
  /// For enable or disable IQ ofset when radio type changed
  /// </summary>
  public class EvmResultIqOffsetDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public EvmResultIqOffsetDepInfo(IDataDictionary data)
      : base((IBooleanParameter)DDUtil.NullCheck(data, "EVM Result I/Q Offset Limit"))
    {
    }
  }

  /// <summary>
  /// default in mode is BTS
  /// </summary>
  public class ActiveSetThresholdDepInfo : DataObjDepInfo
  {
    private IDoubleParameter m_ActiveSetThreshold;
    private IBooleanParameter m_ActiveSetThresholdAuto;

    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">IDataDictionary</param>
    public ActiveSetThresholdDepInfo(IDataDictionary data)
      : base((IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "Active Set Threshold"), typeof(ActiveSetThresholdAutoDepInfo))
    {
      m_ActiveSetThreshold = (IDoubleParameter)DDUtil.NullCheck(data, "Active Set Threshold");
      m_ActiveSetThresholdAuto = (IBooleanParameter)DDUtil.NullCheck(data, "Active Set Threshold Auto");
    }

    /// <summary>
    /// to do the first change: Must not do preset as first change of modeType as it is behind
    /// the scpi changing of mode
    /// </summary>
    public override void FirstChange()
    {
      // The first change only turns auto off and does not preset the value.
      m_ActiveSetThresholdAuto.Value = false;
    }

    /// <summary>
    /// to do real adjustion: Do preset(change back to default) for mode change. User change
    /// of mode will not disable auto so auto will be true after preset.
    /// </summary>
    public override void Adjust()
    {
      // A preset back to the default happens only while auto is on.
      if (m_ActiveSetThresholdAuto.Value)
      {
        m_ActiveSetThreshold.Preset();
      }
    }
  }

  /// <summary>
  /// to disable auto
  /// </summary>
  public class ActiveSetThresholdAutoDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public ActiveSetThresholdAutoDepInfo(IDataDictionary data)
      : base((IBooleanParameter)DDUtil.NullCheck(data, "Active Set Threshold Auto"))
    {
    }
  }

  /// <summary>
  /// For enable or disable DTX/Burst
  /// </summary>
  public class DtxBurstDetectDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Constructor based on data dictionary
    /// </summary>
    /// <param name="data">data dictionary</param>
    public DtxBurstDetectDepInfo(IDataDictionary data)
      : base((IBooleanParameter)DDUtil.NullCheck(data, "DTX/Burst Detect"))
    {
    }
  }

  /// <summary>
  /// for cdp marker Y 
  /// </summary>
  public class RhoMarkerYDepInfo : BriroDor.Measurements.MarkerDepInfos.MarkerYDepInfo
  {
    private Keysight.SA.Data.IEnumParameter m_radioDevice;

    /// <summary>
    /// constructor for markertable graph
    /// </summary>
    /// <param name="resultTrace"></param>
    /// <param name="markerYArray"></param>
    /// <param name="markerAbsXArray"></param>
    /// <param name="markerTraceArray"></param>
    /// <param name="markerStateArray"></param>
    /// <param name="markerTypeArray"></param>
    /// <param name="relativeToArray"></param>
    /// <param name="isMarkerFctnOnArray"></param>
    /// <param name="isAnyMarkerOn"></param>
    /// <param name="centerFreq"></param>
    /// <param name="span"></param>
    public RhoMarkerYDepInfo(
        IListParameterArray resultTrace,
        IDoubleParameterArray markerYArray,
        IDoubleParameterArray markerAbsXArray,
        IIntParameterArray markerTraceArray,
        IBooleanParameterArray markerStateArray,
        IEnumParameterArray markerTypeArray,
        IIntParameterArray relativeToArray,
        IBooleanParameterArray isMarkerFctnOnArray,
        IBooleanParameter isAnyMarkerOn,
        IDoubleParameter centerFreq,
        IDoubleParameter span,
        IEnumParameter radioDevice)
        : base(
        resultTrace, markerYArray, markerAbsXArray, markerTraceArray, markerStateArray, markerTypeArray, relativeToArray, isMarkerFctnOnArray, isAnyMarkerOn, centerFreq, span)
    {
      // The name is set to that of the base marker-Y dep info, so this instance keeps the base
      // type's name rather than its own.
      _name = typeof(BriroDor.Measurements.MarkerDepInfos.MarkerYDepInfo).Name;
      m_radioDevice = radioDevice;
    }

    /// <summary>
    /// customized index
    /// </summary>
    /// <param name="index"></param>
    /// <param name="trace"></param>
    protected override void CalculateMarkerY(int index, ListValue trace)
    {
      // An empty trace always gives NaN, whatever the marker type.
      if (0 == trace.Length)
      {
        this._markerYArray[index].Value = double.NaN;
        return;
      }

      // Trace numbers are 1-based and become 0-based offsets here. Offset 5 (trace 6) is skipped
      // completely, so its marker Y is left as it was.
      int offset = this._markerTraceArray[index].Value - 1;
      if (offset != 5)
      {
        double val1 = _markerAbsXArray[index].Value;
        if (8 == offset && RadioDevice.MS == (RadioDevice)m_radioDevice.Value)
          val1 *= 2.0;
        if (this._markerTypeArray[index].Value.Equals(MarkerType.NORMAL))
        {
          // A NORMAL marker whose X lies outside 0 through Length-1 gives NaN rather than
          // throwing. A fractional X is truncated toward zero, so 3.7 reads element 3.
          if (val1 >= 0.0 && val1 <= (double)(trace.Length - 1))
          {
            _markerYArray[index].Value = (double)trace[(int)val1];
            return;
          }

          _markerYArray[index].Value = double.NaN;
          return;
        }

        if (_markerTypeArray[index].Value.Equals(MarkerType.DELTA))
        {
          // RelativeTo is 1-based and names the reference marker. Its X is doubled under the same
          // trace-9 mobile rule, using the reference marker's own trace number.
          int relativeIndex = _relativeToArray[index].Value - 1;
          int relativeOffset;
          if (8 == _markerTraceArray[relativeIndex].Value - 1 && RadioDevice.MS == (RadioDevice)m_radioDevice.Value)
          {
            relativeOffset = (int)(_markerAbsXArray[relativeIndex].Value * 2);
          }
          else
          {
            relativeOffset = (int)_markerAbsXArray[relativeIndex].Value;
          }

          ListValue relativeTrace = null;
          // When both markers are on the same trace, the trace passed in is reused. Otherwise the
          // reference trace is taken from the trace array by its 1-based number.
          if (_markerTraceArray[index].Value == _markerTraceArray[relativeIndex].Value)
          {
            relativeTrace = trace;
          }
          else
          {
            relativeTrace = _traceArray[_markerTraceArray[relativeIndex].Value - 1].Value;
          }

          // Both indices must lie inside their own trace, or the result is NaN. The delta is this
          // marker's value minus the reference marker's value.
          if (val1 >= 0.0 && val1 <= (double)(trace.Length - 1) && relativeOffset >= 0.0 && relativeOffset <= relativeTrace.Length - 1)
          {
            _markerYArray[index].Value = (double)trace[(int)val1] - (double)relativeTrace[relativeOffset];
            return;
          }

          _markerYArray[index].Value = double.NaN;
          return;
        }
        else
        {
          // Only NORMAL and DELTA are handled on traces other than 6. Any other marker type
          // throws.
          throw new Exception("CdpMarkerYDepInfo : Unspecified MarkerType");
        }
      }
    }
  }
}
