/*
 * Sets up the sweep-control parameters of the adjacent channel power measurement. It takes the
 * sweep time, sweep time auto and sweep points parameters from the shared data dictionary and
 * creates two auto-sweep-time-rules enum parameters. It then overrides their defaults for the
 * given measurement mode. The constructor does all the work through ConfigureComponent: baseline
 * values are written first, and the per-mode helper called from the switch overwrites only what
 * that mode needs. A mode not listed in the switch therefore keeps the baseline. Step, knob and
 * entry-quantizing providers are attached to the shared sweep time parameter.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.Acpr
{
    [DesignerCategory("")]
    public class AcprSweepControlParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Shared sweep time parameter taken from the data dictionary. This factory replaces its
        /// providers and, for some modes, its default and value.
        /// </summary>
        private ITimeParameter m_sweepTime;
        private IBooleanParameter m_sweepTimeAutoState;
        /// <summary>
        /// Customer-visible rules selection, exposed through the ACPower sweep time auto rules SCPI
        /// command.
        /// </summary>
        private IEnumParameter m_autoSweepTimeRules;
        /// <summary>
        /// Hidden copy of the rules selection, saved with TemporarySaveRecall. Every mode helper
        /// that changes the visible rules sets this copy to the same value.
        /// </summary>
        private IEnumParameter m_autoSweepTimeRulesSaved;
        /// <summary>
        /// Shared sweep points parameter. Its value is set before the mode switch because
        /// ConfigureDataObjectsTDSCDMA derives the sweep time from it.
        /// </summary>
        private IIntParameter m_sweepPoints;

        public AcprSweepControlParamStateFactory(
          IDataDictionary data,
          MeasMode measMode,
          AcprMeasurement acpMeasurement) : base(nameof(AcprSweepControlParamStateFactory))
        {
            this.ConfigureComponent(data, measMode, acpMeasurement);
        }

        private void ConfigureComponent(
          IDataDictionary data,
          MeasMode measMode,
          AcprMeasurement acpMeasurement)
        {
            // The dictionary must hold "Sweep Time", "Sweep Time Auto" and "Sweep Points" with
            // these parameter types. Otherwise the as cast yields null and the following property
            // assignment throws NullReferenceException.
            this.m_sweepTime = data["Sweep Time"] as ITimeParameter;
            this.m_sweepTime.RpgProvider = new AcpSweepTimeRpgProvider(data);
            this.m_sweepTime.StepProvider = new AcpSweepTimeStepProvider(data);
            this.m_sweepTimeAutoState = data["Sweep Time Auto"] as IBooleanParameter;
            // Baseline is auto off. Helpers that turn auto on override it, while
            // ConfigureDataObjectsWCDMA, ConfigureDataObjectsCdma2k and
            // ConfigureDataObjectsCdma1xEVDO write false again explicitly.
            this.m_sweepTimeAutoState.DefaultValue = false;
            this.m_sweepTimeAutoState.Value = false;
            // The visible rules parameter starts at Accy. The WiMAXOFDMA, DigitalVideo, ISDBT,
            // DigitalCATV, ZigBee and Vma helpers switch it to Norm.
            this.m_autoSweepTimeRules = new EnumParameter<AutoSweepTimeRulesSelection>(true);
            this.m_autoSweepTimeRules.CustomerVisible = true;
            this.m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Accy;
            this.m_autoSweepTimeRules.DisabledErrorMessage = string.Empty;
            this.m_autoSweepTimeRules.FormatProvider = null;
            this.m_autoSweepTimeRules.Key = "AcpAutoSweepTimeRules";
            this.m_autoSweepTimeRules.SaveRecallType = SaveRecallData.Normal;
            this.m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Accy;
            this.m_autoSweepTimeRules.WrapAround = true;
            this.SetScpiCommand(this.m_autoSweepTimeRules, "[:SENSe]:ACPower:SWEep:TIME:AUTO:RULes");
            this.m_autoSweepTimeRulesSaved = new EnumParameter<AutoSweepTimeRulesSelection>(true);
            this.m_autoSweepTimeRulesSaved.CustomerVisible = false;
            this.m_autoSweepTimeRulesSaved.DefaultValue = AutoSweepTimeRulesSelection.Accy;
            this.m_autoSweepTimeRulesSaved.DisabledErrorMessage = string.Empty;
            this.m_autoSweepTimeRulesSaved.FormatProvider = null;
            this.m_autoSweepTimeRulesSaved.Key = "AcpAutoSweepTimeRulesSaved";
            // TemporarySaveRecall sets it apart from the visible parameter, which uses Normal. Its
            // value starts at its own default, Accy.
            this.m_autoSweepTimeRulesSaved.SaveRecallType = SaveRecallData.TemporarySaveRecall;
            this.m_autoSweepTimeRulesSaved.Value = this.m_autoSweepTimeRulesSaved.DefaultValue;
            this.m_autoSweepTimeRulesSaved.WrapAround = true;
            this.m_sweepPoints = data["Sweep Points"] as IIntParameter;
            // Baseline is 1001 points with a floor of 1. The DigitalVideo, DTMB, ISDBT, CMMB and
            // DigitalCATV helpers raise both default and value to 2001.
            this.m_sweepPoints.DefaultValue = 1001;
            this.m_sweepPoints.MinValue = 1;
            this.m_sweepPoints.Value = 1001;
            // Each mode helper writes both DefaultValue and Value, so the parameter starts at its
            // default. MSR shares the FDDLTEADV helper, and NR5G reuses the TDDLTEADV helper.
            // Modes without a case keep the baseline: auto off, rules Accy, 1001 points, and the
            // sweep time left as the dictionary supplied it.
            switch (measMode)
            {
                case MeasMode.SAMS:
                    this.ConfigureDataObjectsSAMS();
                    break;
                case MeasMode.WCDMA:
                    this.ConfigureDataObjectsWCDMA();
                    break;
                case MeasMode.WiMAXOFDMA:
                    this.ConfigureDataObjectsWiMAXOFDMA();
                    break;
                case MeasMode.TDSCDMA:
                    this.ConfigureDataObjectsTDSCDMA();
                    break;
                case MeasMode.CDMA2K:
                    this.ConfigureDataObjectsCdma2k();
                    break;
                case MeasMode.CDMA1XEVDO:
                    this.ConfigureDataObjectsCdma1xEVDO();
                    break;
                case MeasMode.DigitalVideo:
                    this.ConfigureDataObjectsDigitalVideo();
                    break;
                case MeasMode.DTMB:
                    this.ConfigureDataObjectsDTMB();
                    break;
                case MeasMode.ISDBT:
                    this.ConfigureDataObjectsISDBT();
                    break;
                case MeasMode.CMMB:
                    this.ConfigureDataObjectsCMMB();
                    break;
                case MeasMode.DigitalCATV:
                    this.ConfigureDataObjectsDigitalCATV();
                    break;
                case MeasMode.MSR:
                case MeasMode.FDDLTEADV:
                    this.ConfigureDataObjectsFddLte();
                    break;
                case MeasMode.TDDLTEADV:
                    this.ConfigureDataObjectsTddLte();
                    break;
                case MeasMode.ZigBee:
                    this.ConfigureDataObjectsZigBee();
                    break;
                case MeasMode.Vma:
                    this.ConfigureDataObjectsVma();
                    break;
                case MeasMode.NR5G:
                    this.ConfigureDataObjectsTddLte();
                    break;
            }
            // Attached after the switch, once the mode-specific sweep time and sweep points are in
            // place. It is built from the same dictionary and the measurement object.
            this.m_sweepTime.EntryQuantizer = new AcpSweepTimeEntryQuantizer(data, acpMeasurement);
        }

        /// <summary>
        /// SAMS mode gets a sweep time of 0.02 with auto on.
        /// </summary>
        private void ConfigureDataObjectsSAMS()
        {
            this.m_sweepTime.DefaultValue = 0.02;
            this.m_sweepTime.Value = 0.02;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
        }

        /// <summary>
        /// Keeps auto off alongside a fixed sweep time of 0.029. The Cdma2k and Cdma1xEVDO helpers
        /// follow the same pattern with 0.0594 and 0.033334.
        /// </summary>
        private void ConfigureDataObjectsWCDMA()
        {
            this.m_sweepTime.DefaultValue = 0.029;
            this.m_sweepTime.Value = 0.029;
            this.m_sweepTimeAutoState.DefaultValue = false;
            this.m_sweepTimeAutoState.Value = false;
        }

        private void ConfigureDataObjectsCdma2k()
        {
            this.m_sweepTime.DefaultValue = 0.0594;
            this.m_sweepTime.Value = 0.0594;
            this.m_sweepTimeAutoState.DefaultValue = false;
            this.m_sweepTimeAutoState.Value = false;
        }

        private void ConfigureDataObjectsCdma1xEVDO()
        {
            this.m_sweepTime.DefaultValue = 0.033334;
            this.m_sweepTime.Value = 0.033334;
            this.m_sweepTimeAutoState.DefaultValue = false;
            this.m_sweepTimeAutoState.Value = false;
        }

        /// <summary>
        /// Turns auto on with Norm rules and writes the same Norm into the hidden saved copy, so
        /// both rules parameters agree. The ZigBee and Vma helpers use identical settings.
        /// </summary>
        private void ConfigureDataObjectsWiMAXOFDMA()
        {
            this.m_sweepTime.DefaultValue = 0.001;
            this.m_sweepTime.Value = 0.001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
            this.m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.Value = AutoSweepTimeRulesSelection.Norm;
        }

        /// <summary>
        /// Sweep time is derived from the current sweep points, which ConfigureComponent set to
        /// 1001 just before the switch, giving 1001 × 0.005 = 5.005. Changing sweep points after
        /// this call does not update the sweep time here.
        /// </summary>
        private void ConfigureDataObjectsTDSCDMA()
        {
            this.m_sweepTime.DefaultValue = (double)this.m_sweepPoints.Value * 0.005;
            this.m_sweepTime.Value = (double)this.m_sweepPoints.Value * 0.005;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
        }

        /// <summary>
        /// Only sweep points, auto state and rules change here, and the sweep time keeps whatever
        /// value it had. The ISDBT and DigitalCATV helpers are identical, while DTMB and CMMB
        /// differ only by leaving the rules at Accy.
        /// </summary>
        private void ConfigureDataObjectsDigitalVideo()
        {
            this.m_sweepPoints.DefaultValue = 2001;
            this.m_sweepPoints.Value = 2001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
            this.m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.Value = AutoSweepTimeRulesSelection.Norm;
        }

        private void ConfigureDataObjectsDTMB()
        {
            this.m_sweepPoints.DefaultValue = 2001;
            this.m_sweepPoints.Value = 2001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
        }

        private void ConfigureDataObjectsISDBT()
        {
            this.m_sweepPoints.DefaultValue = 2001;
            this.m_sweepPoints.Value = 2001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
            this.m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.Value = AutoSweepTimeRulesSelection.Norm;
        }

        private void ConfigureDataObjectsCMMB()
        {
            this.m_sweepPoints.DefaultValue = 2001;
            this.m_sweepPoints.Value = 2001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
        }

        private void ConfigureDataObjectsDigitalCATV()
        {
            this.m_sweepPoints.DefaultValue = 2001;
            this.m_sweepPoints.Value = 2001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
            this.m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.Value = AutoSweepTimeRulesSelection.Norm;
        }

        /// <summary>
        /// Uses the same values as the SAMS helper and serves both MSR and FDDLTEADV.
        /// </summary>
        private void ConfigureDataObjectsFddLte()
        {
            this.m_sweepTime.DefaultValue = 0.02;
            this.m_sweepTime.Value = 0.02;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
        }

        /// <summary>
        /// Serves both TDDLTEADV and NR5G.
        /// </summary>
        private void ConfigureDataObjectsTddLte()
        {
            this.m_sweepTime.DefaultValue = 0.02;
            this.m_sweepTime.Value = 0.02;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
        }

        private void ConfigureDataObjectsZigBee()
        {
            this.m_sweepTime.DefaultValue = 0.001;
            this.m_sweepTime.Value = 0.001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
            this.m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.Value = AutoSweepTimeRulesSelection.Norm;
        }

        private void ConfigureDataObjectsVma()
        {
            this.m_sweepTime.DefaultValue = 0.001;
            this.m_sweepTime.Value = 0.001;
            this.m_sweepTimeAutoState.DefaultValue = true;
            this.m_sweepTimeAutoState.Value = true;
            this.m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.DefaultValue = AutoSweepTimeRulesSelection.Norm;
            this.m_autoSweepTimeRulesSaved.Value = AutoSweepTimeRulesSelection.Norm;
        }
    }
}
