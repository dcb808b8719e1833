/*
 * Builds the state data objects for a combined WLAN measurement's display: view selection, burst
 * index, impedance, the X and Y scaling of the RF envelope trace, auto scale flags and summary row
 * selection. Most of these settings get SCPI commands under :DISPlay:CWLan. Two knob (RPG) step
 * providers sit alongside it. One steps by a tenth of the current value per tick, and the other
 * takes a linear step derived from a "Periodic Timer Period" parameter it reads from a data
 * dictionary. A second state factory holds a fixed 25 MHz info bandwidth and two offset counts. A
 * constants class names result keys.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.CombinedWlan;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// The empty DesignerCategory keeps the Visual Studio designer from opening this class in
    /// design view; every class in the file carries it.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        // The Y scale of the result trace that the measurement's auto scaling reads and sets.
        private IBooleanParameter m_YScaleAutoScale = new BooleanParameter { Key = DD.YScaleAutoScale };
        /// <summary>
        /// Field initializers run before the base constructor and DefineDataObjects. Same 0.1 to 20
        /// range and default of 10 as m_YScalePerDiv_RfEnv, but SetupScpiCommand gives this field
        /// and its neighbours no command.
        /// </summary>
        private IRelativeAmplitudeParameter m_YScaleDiv = new RelativeAmplitudeParameter { Key = DD.YScaleDiv, MinValue = 0.1, MaxValue = 20, DefaultValue = 10, Value = 10 };
        private IDoubleParameter m_YScaleRef = new DoubleParameter { Key = DD.YScaleRef };
        /// <summary>
        /// Unlike the X reference position, which passes false and adds its members by hand, the Y
        /// position parameters pass true and add no members.
        /// </summary>
        private IEnumParameter m_YScaleRefPos = new EnumParameter<YRefPosition>(true, null) { Key = DD.YScaleRefPos, DefaultValue = YRefPosition.Top, Value = YRefPosition.Top };
        /// <summary>
        /// DefineDataObjects must run before Initialize, because SetupScpiCommand hands the
        /// parameter fields to SetScpiCommand, and those fields are still null until
        /// DefineDataObjects assigns them.
        /// </summary>
        public DisplayStateFactory()
            : base("DisplayStateFactory")
        {
            DefineDataObjects();
            Initialize();
        }

        /// <summary>
        /// Each block sets the key, limits and default, then copies the default into Value so the
        /// parameter starts at its default. The braces only group the settings. Most display
        /// settings are NoExport; the burst index is saved as Data.
        /// </summary>
        private void DefineDataObjects()
        {
            // Defaults to 50 Ω with no limits set here. Its "LPS_" key prefix is shared only with
            // m_DoYAutoScale_RfEnv.
            m_CommonImpedance = new ImpedanceParameter();
            {
                m_CommonImpedance.Key = "LPS_CommonImpedance";
                m_CommonImpedance.FormatString = "{0:A5}Ω";
                m_CommonImpedance.DefaultValue = 50.0;
                m_CommonImpedance.Value = 50.0;
            }

            m_viewSwitch = new EnumParameter<ViewSelect>(true, null);
            {
                m_viewSwitch.Key = "View Selection";
                m_viewSwitch.DefaultValue = ViewSelect.RESULT;
                m_viewSwitch.Value = m_viewSwitch.DefaultValue;
                m_viewSwitch.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // Limited to 1 through 36, the same bounds as NumOfOffset and NumOfRealOffset in
            // InternalDataObjStateFactory.
            m_ViewBurstIndex = new IntParameter();
            {
                m_ViewBurstIndex.Key = "ViewBurstIndex";
                m_ViewBurstIndex.MaxValue = 36;
                m_ViewBurstIndex.MinValue = 1;
                m_ViewBurstIndex.DefaultValue = 1;
                m_ViewBurstIndex.Value = m_ViewBurstIndex.DefaultValue;
                m_ViewBurstIndex.SaveRecallType = DataObjectSaveRecallType.Data;
            }

            // Range is -10 s to +10 s with a default of 0. Static initializers run before any
            // instance constructor, so m_refLevelRpgRate already holds 24 when it is read here.
            m_XRefLevel_RfEnv = new TimeParameter();
            {
                m_XRefLevel_RfEnv.Key = "XRefLevel_RfEnv";
                m_XRefLevel_RfEnv.FormatString = "{0:A5}s";
                m_XRefLevel_RfEnv.FormattedValue = "1.000 s";
                m_XRefLevel_RfEnv.DisplayName = "X Ref Value";
                m_XRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(0.0002);
                m_XRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(0.000001);
                m_XRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
                m_XRefLevel_RfEnv.MaxValue = 10.0;
                m_XRefLevel_RfEnv.MinValue = -10.0;
                m_XRefLevel_RfEnv.DefaultValue = 0.0;
                m_XRefLevel_RfEnv.Value = m_XRefLevel_RfEnv.DefaultValue;
                m_XRefLevel_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // Range is 1 ns to 1 s with a default of 100 µs. The knob uses ScalePdivRpgProvider,
            // so each tick moves by a tenth of the current value: 100 µs and 3 ticks gives 130 µs.
            // No ticks-per-revolution is set here, unlike the Y scale.
            m_XScalePerDiv_RfEnv = new TimeParameter();
            {
                m_XScalePerDiv_RfEnv.Key = "XScalePerDiv_RfEnv";
                m_XScalePerDiv_RfEnv.DisplayName = "X Scale/Div";
                m_XScalePerDiv_RfEnv.FormatString = "{0:A5}s";
                m_XScalePerDiv_RfEnv.FormattedValue = "1.0 s";
                m_XScalePerDiv_RfEnv.MaxValue = 1.0;
                m_XScalePerDiv_RfEnv.MinValue = 1.0e-9;
                m_XScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
                m_XScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider();
                m_XScalePerDiv_RfEnv.DefaultValue = 0.0001;
                m_XScalePerDiv_RfEnv.Value = m_XScalePerDiv_RfEnv.DefaultValue;
                m_XScalePerDiv_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // The three members are added by hand with display text, SCPI mnemonic and index 0 to
            // 2. Left is the default.
            m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(false, null);
            {
                m_XRefPosition_RfEnv.Key = "XRefPosition_RfEnv";
                m_XRefPosition_RfEnv.DisplayName = "X Ref Position";
                m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
                m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
                m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
                m_XRefPosition_RfEnv.DefaultValue = XRefPosition.Left;
                m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;
                m_XRefPosition_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // X auto scaling starts on, while Y auto scaling (m_YAutoScale_RfEnv) starts off.
            m_XAutoScale_RfEnv = new BooleanParameter();
            {
                m_XAutoScale_RfEnv.Key = "XAutoScale_RfEnv";
                m_XAutoScale_RfEnv.DisplayName = "X Auto Scaling";
                m_XAutoScale_RfEnv.DefaultValue = true;
                m_XAutoScale_RfEnv.Value = true;
                m_XAutoScale_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // Range is ±250 with a default of 10, formatted with two decimals and "dBm".
            m_YRefLevel_RfEnv = new AmplitudeParameter();
            {
                m_YRefLevel_RfEnv.Key = "YRefLevel_RfEnv";
                m_YRefLevel_RfEnv.DisplayName = "Y Ref Value";
                m_YRefLevel_RfEnv.FormatString = "{0:F2}dBm";
                m_YRefLevel_RfEnv.FormattedValue = "-10.00 dBm";
                m_YRefLevel_RfEnv.MaxValue = 250.0;
                m_YRefLevel_RfEnv.MinValue = -250.0;
                m_YRefLevel_RfEnv.DefaultValue = 10.0;
                m_YRefLevel_RfEnv.Value = 10.0;
                m_YRefLevel_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // Range is 0.1 dB to 20 dB with a default of 10 dB and 24 knob ticks per revolution.
            // With ScalePdivRpgProvider, one tick from 10 dB gives 11 dB and minus one tick gives
            // 9 dB.
            m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            {
                m_YScalePerDiv_RfEnv.Key = "YScalePerDiv_RfEnv";
                m_YScalePerDiv_RfEnv.DisplayName = "Y Scale/Div";
                m_YScalePerDiv_RfEnv.FormatString = "{0:F1}dB";
                m_YScalePerDiv_RfEnv.MaxValue = 20.0;
                m_YScalePerDiv_RfEnv.MinValue = 0.1;
                m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
                m_YScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider();
                m_YScalePerDiv_RfEnv.RpgTicksPerRevolution = m_scalePdivRpgRate;
                m_YScalePerDiv_RfEnv.DefaultValue = 10.0;
                m_YScalePerDiv_RfEnv.Value = 10.0;
                m_YScalePerDiv_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // After both Value assignments the position ends at Top, and it is NoExport.
            m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(true, null);
            {
                m_YRefPosition_RfEnv.DefaultValue = YRefPosition.Top;
                m_YRefPosition_RfEnv.Key = "YRefPosition_RfEnv";
                m_YRefPosition_RfEnv.DisplayName = "Y Ref Position";
                m_YRefPosition_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;

                m_YRefPosition_RfEnv.Value = YRefPosition.Top;
                m_YRefPosition_RfEnv.Value = m_YRefPosition_RfEnv.DefaultValue;
                m_YRefPosition_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            m_YAutoScale_RfEnv = new BooleanParameter();
            {
                m_YAutoScale_RfEnv.Key = "YAutoScale_RfEnv";
                m_YAutoScale_RfEnv.DisplayName = "Y Auto Scaling";
                m_YAutoScale_RfEnv.DefaultValue = false;
                m_YAutoScale_RfEnv.Value = m_YAutoScale_RfEnv.DefaultValue;
                m_YAutoScale_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // Separate from the user-facing Y Auto Scaling flag. It gets no SCPI command in
            // SetupScpiCommand and starts false.
            m_DoYAutoScale_RfEnv = new BooleanParameter();
            {
                m_DoYAutoScale_RfEnv.Key = "LPS_DoYAutoScale_RfEnv";
                m_DoYAutoScale_RfEnv.DefaultValue = false;
                m_DoYAutoScale_RfEnv.Value = m_DoYAutoScale_RfEnv.DefaultValue;
                m_DoYAutoScale_RfEnv.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // The limits span the whole double range, so any computed power value fits. It starts
            // at -999.999 until something writes it.
            m_MaxCurrentRfEnvPwr = new AmplitudeParameter();
            {
                m_MaxCurrentRfEnvPwr.Key = "MaxCurrentRfEnvPwr";
                m_MaxCurrentRfEnvPwr.MinValue = Double.MinValue;
                m_MaxCurrentRfEnvPwr.MaxValue = Double.MaxValue;
                m_MaxCurrentRfEnvPwr.DefaultValue = -999.999;
                m_MaxCurrentRfEnvPwr.Value = m_MaxCurrentRfEnvPwr.DefaultValue;
                m_MaxCurrentRfEnvPwr.FormatString = "{0:A5}dBm";
                m_MaxCurrentRfEnvPwr.SaveRecallType = DataObjectSaveRecallType.NoExport;
            }

            // One-based row number, from 1 up to Int32.MaxValue.
            m_selectedRowNum = new IntParameter();
            {
                m_selectedRowNum.Key = SAMParameterNameString.SelectedRowNum;
                m_selectedRowNum.DefaultValue = 1;
                m_selectedRowNum.Value = 1;
                m_selectedRowNum.MinValue = 1;
                m_selectedRowNum.MaxValue = Int32.MaxValue;
            }

            // Only DefaultValue is assigned here. Value is not set in this method.
            m_showAllSummaryItems = new BooleanParameter();
            {
                m_showAllSummaryItems.Key = SAMParameterNameString.ShowAllSummaryItems;
                m_showAllSummaryItems.DefaultValue = false;
            }
        }

        private void Initialize()
        {
            string header = ":DISPlay:CWLan";
            SetupScpiCommand(header);
        }

        /// <summary>
        /// Each command is the node plus a suffix; with the header from Initialize one becomes
        /// ":DISPlay:CWLan:VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision". Bracketed parts are optional in
        /// SCPI notation. The view switch uses the two-argument overload, while the eight trace
        /// scale settings pass two extra true flags. Burst index, impedance, the DoYAutoScale flag,
        /// max power, row number and show-all get no command here.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            SetScpiCommand(m_viewSwitch, node + ":VIEW1[:SELect]");

            SetScpiCommand(m_XRefLevel_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel", true, true);
            SetScpiCommand(m_XScalePerDiv_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision", true, true);
            SetScpiCommand(m_XRefPosition_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition", true, true);
            SetScpiCommand(m_XAutoScale_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:COUPle", true, true);
            SetScpiCommand(m_YRefLevel_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel", true, true);
            SetScpiCommand(m_YScalePerDiv_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision", true, true);
            SetScpiCommand(m_YRefPosition_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition", true, true);
            SetScpiCommand(m_YAutoScale_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle", true, true);
        }

        /// <summary>
        /// These fields are assigned only in DefineDataObjects and stay null until it runs.
        /// </summary>
        private IEnumParameter m_viewSwitch;
        private IIntParameter m_ViewBurstIndex;
        private IImpedanceParameter m_CommonImpedance;

        private ITimeParameter m_XRefLevel_RfEnv;
        private ITimeParameter m_XScalePerDiv_RfEnv;
        private IEnumParameter m_XRefPosition_RfEnv;
        private IBooleanParameter m_XAutoScale_RfEnv;
        private IAmplitudeParameter m_YRefLevel_RfEnv;
        private IRelativeAmplitudeParameter m_YScalePerDiv_RfEnv;
        private IEnumParameter m_YRefPosition_RfEnv;
        private IBooleanParameter m_YAutoScale_RfEnv;
        private IBooleanParameter m_DoYAutoScale_RfEnv;
        private IAmplitudeParameter m_MaxCurrentRfEnvPwr;

        private IIntParameter m_selectedRowNum;
        private IBooleanParameter m_showAllSummaryItems;

        /// <summary>
        /// Static, so one value serves every instance. It is read when the X ref level's
        /// RpgTicksPerRevolution is set.
        /// </summary>
        private static int m_refLevelRpgRate = 24;

        /// <summary>
        /// Read when the Y scale/div's RpgTicksPerRevolution is set.
        /// </summary>
        private static int m_scalePdivRpgRate = 24;
    }

    [System.ComponentModel.DesignerCategory("")]
    public class ScalePdivRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public ScalePdivRpgProvider()
        {
        }

        /// <summary>
        /// The step is proportional rather than compounded per tick: 10 with 2 ticks gives 10 + 2 ×
        /// 1 = 12, not 12.1. At a current value of 0 the result stays 0 whatever the ticks. From
        /// 10, -10 ticks gives 0 and -12 ticks gives -2, because no limit is applied in this
        /// method.
        /// </summary>
        public double GetNextValue(double curVal, int numTicks)
        {
            double inc = (curVal) / 10.0;
            double deltaInc = numTicks * inc;

            return (curVal + deltaInc);
        }
    }

	/// <summary>
	/// A knob stepper whose increment depends on another parameter in the shared data dictionary
	/// rather than on the value being changed.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class PTimerOffsetRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// Keeps a reference to the dictionary, so later changes to the period are seen on the next
        /// tick.
        /// </summary>
        public PTimerOffsetRpgProvider(IDataDictionary state)
        {
            m_data = state;
        }

        /// <summary>
        /// The period is looked up on every call, so the increment follows its current value. The
        /// increment is the period divided by 2000, but at least 0.1 µs. A 10 ms period gives 5 µs
        /// per tick; a 100 µs period would give 0.05 µs, so it is raised to 0.1 µs. Three ticks
        /// from 1 ms with the 10 ms period give 1.015 ms.
        /// </summary>
        public double GetNextValue(double curVal, int numTicks)
        {
            //Note this is a linear steper, its value changes with perTimerPeriod steper value -- inc is fixed here
            double inc;
            var perTimerPeriod = this.m_data.SafeGet<ITimeParameter>("Periodic Timer Period");
            inc = Math.Max(perTimerPeriod.Value / 2000.0, 0.1e-6);

            return (curVal + numTicks * inc);
        }

        private IDataDictionary m_data;
    }

    /// <summary>
    /// Holds internal values only. It sets up no SCPI commands, unlike DisplayStateFactory.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class InternalDataObjStateFactory : StateFactoryBase
    {
        public InternalDataObjStateFactory()
            : base("InternalDataObjStateFactory")
        {
            DefineDataObjects();
        }

        private void DefineDataObjects()
        {
            // Min, max and default are all 25 MHz, so the value cannot be changed away from it.
            m_InfoBw = new FrequencyParameter();
            {
                m_InfoBw.Key = "Cwlan InfoBw";
                m_InfoBw.MaxValue = 25000000.0;        // 25 MHz
                m_InfoBw.MinValue = 25000000.0;
                m_InfoBw.DefaultValue = 25000000.0;
                m_InfoBw.Value = m_InfoBw.DefaultValue;
                m_InfoBw.SaveRecallType = DataObjectSaveRecallType.Data;
            }

            // Ranges from 1 to 36. SaveRecallType is the enum's default (zero) member.
            m_numOfOffset = new IntParameter();
            {
                m_numOfOffset.Key = "NumOfOffset";
                m_numOfOffset.MaxValue = 36;
                m_numOfOffset.MinValue = 1;
                m_numOfOffset.DefaultValue = 1;
                m_numOfOffset.Value = m_numOfOffset.DefaultValue;
                m_numOfOffset.SaveRecallType = default(DataObjectSaveRecallType);
            }

            // Same 1 to 36 bounds and default as NumOfOffset, under a separate key.
            m_numRealOffset = new IntParameter();
            {
                m_numRealOffset.Key = "NumOfRealOffset";
                m_numRealOffset.MaxValue = 36;
                m_numRealOffset.MinValue = 1;
                m_numRealOffset.DefaultValue = 1;
                m_numRealOffset.Value = m_numRealOffset.DefaultValue;
                m_numRealOffset.SaveRecallType = default(DataObjectSaveRecallType);
            }
        }

        private IFrequencyParameter m_InfoBw;
        private IIntParameter m_numOfOffset;
        private IIntParameter m_numRealOffset;
    }

    /// <summary>
    /// Holds only string constants used as keys; it is never needed as an instance.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringResults
    {
        /// <summary>
        /// Most keys carry the "TXP_" prefix; OutputPwr and OutputSemPwr do not. Being const, the
        /// strings are compiled into each caller, so a changed value only reaches callers after
        /// they are rebuilt.
        /// </summary>
        public const string MeasMethod = "TXP_MeasMethod";

        public const string ThresholdLevel = "TXP_ThresholdLevel";    // X dB for RelAmp, X dBm for absolute amplitude

        public const string ThresholdType = "TXP_ThresholdType";      // ABS_AMP or REL_AMP

        public const string OutputPwr = "OutputPwr";

        public const string OutputSemPwr = "OutputSemPwr";

        public const string FullBurstWidth = "TXP_FullBurstWidth";

        public const string MeasuredBurstWidth = "TXP_MeasuredBurstWidth";

        public const string AboveThresholdPts = "TXP_AboveThresholdPts";      // Number of points above threshold in the acquired and computed waveform data.

        public const string MeasuredBurstPts = "TXP_MeasuredBurstPts";        // User configured Periodic Timer burst period, subtract ramps if need.

        public const string SingleTimeSlotPts = "TXP_SingleTimeSlotPts";      // Number of points in a single time slot.

        public const string AbsAmpThreshold = "TXP_AbsAmpThreshold";          // Calculated absolute amplitude threshold, from the Threshold Level in the menu.
        //  Allows the calculation only need to be done once.

        public const string RelAmpThreshold = "TXP_RelAmpThreshold";          // Calculated Power Envelope based relative amplitude threshold, from the Threshold Level in the menu.
        //  Allows the calculation only need to be done once.

        public const string AbsAmpThresholdInputBuffer = "TXP_AbsAmpThresholdInputBuffer"; // Calculated absolute amplitude threshold, from the Threshold Level in the menu.
        //  Done on the input buffer for the burst detect logic.

        public const string RelAmpThresholdInputBuffer = "TXP_RelAmpThresholdInputBuffer"; // Calculated relative amplitude threshold, from the Threshold Level in the menu.
        //  Done on the input buffer for the burst detect logic.

        public const string CurrentOutputPwr = "TXP_CurrentOutputPwr";        // Current output power

        /// <summary>
        /// Named together with CurrentMinPoint and CurrentOutputPwr as the "current" result keys.
        /// </summary>
        public const string CurrentMaxPoint = "TXP_CurrentMaxPoint";

        public const string CurrentMinPoint = "TXP_CurrentMinPoint";

        /// <summary>
        /// The key string is the only definition of this result shown here.
        /// </summary>
        public const string MaxPwrInLastAcqOrAutoAtten = "TXP_MaxPwrInLastAcqOrAutoAtten";

        public const string MeasureTimeSlots = "TXP_MeasureTimeSlots";

        /// <summary>
        /// Like every member here, this is only a key name; what is stored under it is decided by
        /// the code that uses it.
        /// </summary>
        public const string IsDirty = "TXP_IsDirty";
    }

}
