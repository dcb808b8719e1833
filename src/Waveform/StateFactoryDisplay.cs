/*
 * Builds the display settings of a waveform measurement: X and Y reference level, scale per
 * division, reference position and auto-scale parameters for two views (VIEW1 for the RF envelope,
 * VIEW2 for IQ), plus view selection, a trace flag and status flags. The constructor runs one
 * setup method. That method creates every parameter with its key, limits, defaults and step and
 * knob providers. It then links each view's Y reference-level providers to that view's Y
 * scale-per-division parameter, and last binds the parameters to SCPI paths. The nested providers
 * compute the next value on a step key or knob turn, reading the live scale value at each call.
 */
using System;
using System.ComponentModel;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Display settings of the waveform measurement.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryDisplay : StateFactoryBase
    {
        /// <summary>
        /// Static and shared by every instance; passed as RpgTicksPerRevolution to the X and Y
        /// reference-level parameters of both views.
        /// </summary>
        private static int m_refLevelRpgRate = 24;
        /// <summary>
        /// Static and shared; passed as RpgTicksPerRevolution to all three scale-per-division
        /// parameters that use ScalePdivRpgProvider.
        /// </summary>
        private static int m_scalePdivRpgRate = 24;

        /// <summary>
        /// One impedance object shared by the RF envelope Y reference level and the IQ Y scale per
        /// division. The IQ Y reference level gets its own instance instead.
        /// </summary>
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
        /// <summary>
        /// Unit parameter handed to the RF envelope Y reference level as its AmplitudeUnit. Its
        /// default is watts.
        /// </summary>
        private IAmplitudeUnitParameter m_units;

        private ITimeParameter m_XRefLevel_IQ;
        private ITimeParameter m_XScalePerDiv_IQ;
        private IEnumParameter m_XRefPosition_IQ;
        private IBooleanParameter m_XAutoScale_IQ;

        private IAmplitudeParameter m_YRefLevel_IQ;
        private IAmplitudeParameter m_YScalePerDiv_IQ;
        private IEnumParameter m_YRefPosition_IQ;
        private IBooleanParameter m_YAutoScale_IQ;
        private IBooleanParameter m_DoYAutoScale_IQ;
        private IEnumParameter m_YScaleType;
        /// <summary>
        /// Unit parameter handed to the IQ Y reference level. Its default is volts.
        /// </summary>
        private IAmplitudeUnitParameter m_unitsIQ;

        private IBooleanParameter m_NCPTrace;
        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNum;

        /// <summary>
        /// Status flags and a blank string. They are created with SaveRecallType.None and get no
        /// SCPI binding here.
        /// </summary>
        private IBooleanParameter m_ResultsUpdated;
        private IBooleanParameter m_PendingUpdateUI;
        private IStringParameter m_blank;

        ///<summary>
        /// class constructor
        ///</summary>
        public StateFactoryDisplay(IDataDictionary data)
            : base("StateFactoryDisplay")
        {
            // The base receives the factory name. All parameter creation and SCPI binding happen
            // in the call below.
            doStateFactoryDisplay(data);
        }

        /// <summary>
        /// The order inside matters: the Y reference-level providers are assigned only after both
        /// scale-per-division parameters exist, and SCPI binding runs last once every field is
        /// non-null.
        /// </summary>
        private void doStateFactoryDisplay(IDataDictionary data)
        {
            // Created first because the later amplitude parameters take this same object as their
            // Impedance.
            m_CommonImpedance = new ImpedanceParameter();
            m_CommonImpedance.Key = "WAV_CommonImpedance";
            m_CommonImpedance.FormatString = "{0:A5}Ω";
            m_CommonImpedance.DefaultValue = 50;
            m_CommonImpedance.Value = 50;

            m_units = new AmplitudeUnitParameter(null);
            m_units.Key = "Y Axis Unit";
            // The chained assignment sets DefaultValue to W and then copies it into Value.
            m_units.Value = (m_units.DefaultValue = AntennaAmplitudeUnit.W);

            m_unitsIQ = new AmplitudeUnitParameter(null);
            m_unitsIQ.Key = "Y Axis Unit IQ";
            m_unitsIQ.Value = m_unitsIQ.DefaultValue = AntennaAmplitudeUnit.V;

            #region Envelope
            m_XRefLevel_RfEnv = new TimeParameter();
            m_XRefLevel_RfEnv.Key = "WAV_XRefLevel_RfEnv";
            m_XRefLevel_RfEnv.FormatString = "{0:A4}s";
            m_XRefLevel_RfEnv.FormattedValue = "-10.000 s";
            m_XRefLevel_RfEnv.DisplayName = "X Ref";
            m_XRefLevel_RfEnv.MaxValue = 10.0;
            m_XRefLevel_RfEnv.MinValue = -1.0;
            // Step keys and knob both use a linear sequence provider built with 0.2E-3, the same
            // figure as the X scale-per-division default.
            m_XRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(0.2E-3);
            m_XRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(0.2E-3);
            m_XRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_RfEnv.DefaultValue = 0.0;
            m_XRefLevel_RfEnv.Value = 0.0;
            m_XRefLevel_RfEnv.SaveRecallType = SaveRecallType.Mode;
            m_XScalePerDiv_RfEnv = new TimeParameter();
            m_XScalePerDiv_RfEnv.Key = "WAV_XScalePerDiv_RfEnv";
            m_XScalePerDiv_RfEnv.DisplayName = "X Scale/Div";
            m_XScalePerDiv_RfEnv.FormatString = "{0:A4}s";
            m_XScalePerDiv_RfEnv.FormattedValue = "1.0 s";
            m_XScalePerDiv_RfEnv.MaxValue = 320.0;
            m_XScalePerDiv_RfEnv.MinValue = 1E-9;
            m_XScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            // Each knob tick changes the scale by a tenth of its current value. For example,
            // 0.2E-3 s with 3 ticks gives 0.2E-3 + 3 × 0.2E-4 = 0.26E-3 s.
            m_XScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
            m_XScalePerDiv_RfEnv.RpgTicksPerRevolution = m_scalePdivRpgRate; // 24;
            m_XScalePerDiv_RfEnv.DefaultValue = 0.2E-3;
            m_XScalePerDiv_RfEnv.Value = 0.2E-3;
            m_XScalePerDiv_RfEnv.SaveRecallType = SaveRecallType.Mode;
            // The X reference position defaults to Left in both views. Key, default and value are
            // set through the concrete generic type; SaveRecallType is set through the interface.
            m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            ((EnumParameter<XRefPosition>)m_XRefPosition_RfEnv).Key = "WAV_XRefPosition_RfEnv";
            ((EnumParameter<XRefPosition>)m_XRefPosition_RfEnv).DefaultValue = XRefPosition.Left;
            ((EnumParameter<XRefPosition>)m_XRefPosition_RfEnv).Value = XRefPosition.Left;
            m_XRefPosition_RfEnv.SaveRecallType = SaveRecallType.Mode;
            m_XAutoScale_RfEnv = new BooleanParameter();
            m_XAutoScale_RfEnv.Key = "WAV_XAutoScale_RfEnv";
            m_XAutoScale_RfEnv.DisplayName = SoftpanelResources.AutoScaling;
            m_XAutoScale_RfEnv.DefaultValue = true;
            m_XAutoScale_RfEnv.Value = true;
            m_XAutoScale_RfEnv.SaveRecallType = SaveRecallType.Mode;
            // Shares the 50 Ω common impedance and takes its unit from m_units, with a range of
            // ±250. Its step and knob providers are set at the end of the method, because they
            // need m_YScalePerDiv_RfEnv, which is created after this.
            m_YRefLevel_RfEnv = new AmplitudeParameter();
            m_YRefLevel_RfEnv.Key = "WAV_YRefLevel_RfEnv";
            m_YRefLevel_RfEnv.DisplayName = SoftpanelResources.RefValue;
            m_YRefLevel_RfEnv.Impedance = m_CommonImpedance;
            m_YRefLevel_RfEnv.FormatString = "{0:A4}dBm";
            m_YRefLevel_RfEnv.FormattedValue = "-10.000 dBm";
            m_YRefLevel_RfEnv.MaxValue = 250.0;
            m_YRefLevel_RfEnv.MinValue = -250.0;
            m_YRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_YRefLevel_RfEnv.AmplitudeUnit = m_units;
            m_YRefLevel_RfEnv.DefaultValue = 10;
            m_YRefLevel_RfEnv.Value = 10;
            m_YRefLevel_RfEnv.SaveRecallType = SaveRecallType.Mode;
            // Relative amplitude in dB, ranging from 0.1 to 20 with a default of 10. The RF
            // envelope reference-level step reads this value live.
            m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            m_YScalePerDiv_RfEnv.Key = "WAV_YScalePerDiv_RfEnv";
            m_YScalePerDiv_RfEnv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_YScalePerDiv_RfEnv.FormatString = "{0:A4}dB";
            m_YScalePerDiv_RfEnv.MaxValue = 20.0;
            m_YScalePerDiv_RfEnv.MinValue = 0.1;
            m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_YScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
            m_YScalePerDiv_RfEnv.RpgTicksPerRevolution = m_scalePdivRpgRate;
            m_YScalePerDiv_RfEnv.DefaultValue = 10.0;
            m_YScalePerDiv_RfEnv.Value = 10.0;
            m_YScalePerDiv_RfEnv.SaveRecallType = SaveRecallType.Mode;
            m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            ((EnumParameter<YRefPosition>)m_YRefPosition_RfEnv).Key = "WAV_YRefPosition_RfEnv";
            ((EnumParameter<YRefPosition>)m_YRefPosition_RfEnv).DefaultValue = YRefPosition.Top;
            ((EnumParameter<YRefPosition>)m_YRefPosition_RfEnv).Value = YRefPosition.Top;
            m_YRefPosition_RfEnv.SaveRecallType = SaveRecallType.Mode;
            // Y auto-scaling starts off, unlike X auto-scaling, which starts on.
            m_YAutoScale_RfEnv = new BooleanParameter();
            m_YAutoScale_RfEnv.Key = "WAV_YAutoScale_RfEnv";
            m_YAutoScale_RfEnv.DisplayName = SoftpanelResources.AutoScaling;
            m_YAutoScale_RfEnv.DefaultValue = false;
            m_YAutoScale_RfEnv.Value = m_YAutoScale_RfEnv.DefaultValue;
            m_YAutoScale_RfEnv.SaveRecallType = SaveRecallType.Mode;
            // Saved with the mode like the other settings, but it is not among the parameters that
            // SetupScpiCommand binds.
            m_DoYAutoScale_RfEnv = new BooleanParameter();
            m_DoYAutoScale_RfEnv.Key = "WAV_DoYAutoScale_RfEnv";
            m_DoYAutoScale_RfEnv.DefaultValue = false;
            m_DoYAutoScale_RfEnv.Value = m_DoYAutoScale_RfEnv.DefaultValue;
            m_DoYAutoScale_RfEnv.SaveRecallType = SaveRecallType.Mode;
            #endregion

            #region IQ
            // The IQ X parameters repeat the RF envelope ones with the same limits, defaults and
            // providers. The only difference is the A5 format instead of A4.
            m_XRefLevel_IQ = new TimeParameter();
            m_XRefLevel_IQ.Key = "WAV_XRefLevel_IQ";
            m_XRefLevel_IQ.FormatString = "{0:A5}s";
            m_XRefLevel_IQ.FormattedValue = "-10.000 s";
            m_XRefLevel_IQ.DisplayName = "X Ref";
            m_XRefLevel_IQ.MaxValue = 10.0;
            m_XRefLevel_IQ.MinValue = -1.0;
            m_XRefLevel_IQ.StepProvider = new LinearSequenceProvider(0.2E-3);
            m_XRefLevel_IQ.RpgProvider = new LinearSequenceProvider(0.2E-3);
            m_XRefLevel_IQ.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_IQ.DefaultValue = 0.0;
            m_XRefLevel_IQ.Value = 0.0;
            m_XRefLevel_IQ.SaveRecallType = SaveRecallType.Mode;
            m_XScalePerDiv_IQ = new TimeParameter();
            m_XScalePerDiv_IQ.Key = "WAV_XScalePerDiv_IQ";
            m_XScalePerDiv_IQ.DisplayName = "X Scale/Div";
            m_XScalePerDiv_IQ.FormatString = "{0:A5}s";
            m_XScalePerDiv_IQ.FormattedValue = "1.0 s";
            m_XScalePerDiv_IQ.MaxValue = 320.0;
            m_XScalePerDiv_IQ.MinValue = 1E-9;
            m_XScalePerDiv_IQ.StepProvider = new ThreePPDStepProvider();
            m_XScalePerDiv_IQ.RpgProvider = new ScalePdivRpgProvider(data);
            m_XScalePerDiv_IQ.RpgTicksPerRevolution = m_scalePdivRpgRate; // 24;
            m_XScalePerDiv_IQ.DefaultValue = 0.2E-3;
            m_XScalePerDiv_IQ.Value = 0.2E-3;
            m_XScalePerDiv_IQ.SaveRecallType = SaveRecallType.Mode;
            m_XRefPosition_IQ = new EnumParameter<XRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            ((EnumParameter<XRefPosition>)m_XRefPosition_IQ).Key = "WAV_XRefPosition_IQ";
            ((EnumParameter<XRefPosition>)m_XRefPosition_IQ).DefaultValue = XRefPosition.Left;
            ((EnumParameter<XRefPosition>)m_XRefPosition_IQ).Value = XRefPosition.Left;
            m_XRefPosition_IQ.SaveRecallType = SaveRecallType.Mode;
            m_XAutoScale_IQ = new BooleanParameter();
            m_XAutoScale_IQ.Key = "WAV_XAutoScale_IQ";
            m_XAutoScale_IQ.DisplayName = SoftpanelResources.AutoScaling;
            m_XAutoScale_IQ.DefaultValue = true;
            m_XAutoScale_IQ.Value = true;
            m_XAutoScale_IQ.SaveRecallType = SaveRecallType.Mode;
            // Uses a private 50 Ω impedance rather than the common one, with volts as the internal
            // unit.
            m_YRefLevel_IQ = new AmplitudeParameter();
            m_YRefLevel_IQ.Key = "WAV_YRefLevel_IQ";
            m_YRefLevel_IQ.DisplayName = "Ref Level";
            m_YRefLevel_IQ.Impedance = new ImpedanceParameter();
            m_YRefLevel_IQ.Impedance.Value = 50.0;
            m_YRefLevel_IQ.InternalUnit = AntennaAmplitudeUnit.V;
            // The as-cast yields null when the parsing adapter is some other type, and the unit
            // preset is then skipped without error.
            SAQuantityUIAdapter uiAdapter = m_YRefLevel_IQ.ParsingUIAdapter as SAQuantityUIAdapter;
            if (uiAdapter != null)
            {
                uiAdapter.UnitDataElement.Value = AntennaAmplitudeUnit.V;
            }
            m_YRefLevel_IQ.Reference = 1E-3;
            // Only dBm and V can be chosen for this parameter. The unit itself comes from
            // m_unitsIQ, which defaults to volts.
            m_YRefLevel_IQ.SetEnabledUnits(new AntennaAmplitudeUnit[] { AntennaAmplitudeUnit.dBm, AntennaAmplitudeUnit.V });
            m_YRefLevel_IQ.AmplitudeUnit = m_unitsIQ;
            m_YRefLevel_IQ.FormatString = "{0:A4}V";
            m_YRefLevel_IQ.FormattedValue = "0.1 V";
            m_YRefLevel_IQ.MaxValue = 250.0;
            m_YRefLevel_IQ.MinValue = -250.0;
            m_YRefLevel_IQ.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_YRefLevel_IQ.DefaultValue = 0.0;
            m_YRefLevel_IQ.Value = 0.0;
            m_YRefLevel_IQ.SaveRecallType = SaveRecallType.Mode;
            // Shares m_CommonImpedance, so a change to that impedance also affects the RF envelope
            // Y reference level.
            m_YScalePerDiv_IQ = new AmplitudeParameter();
            m_YScalePerDiv_IQ.Key = "WAV_YScalePerDiv_IQ";
            m_YScalePerDiv_IQ.DisplayName = SoftpanelResources.ScalePerDiv;
            m_YScalePerDiv_IQ.Impedance = m_CommonImpedance;
            m_YScalePerDiv_IQ.Impedance.Value = m_CommonImpedance.Value;
            m_YScalePerDiv_IQ.InternalUnit = AntennaAmplitudeUnit.V;
            SAQuantityUIAdapter uiAdapter2 = m_YScalePerDiv_IQ.ParsingUIAdapter as SAQuantityUIAdapter;
            if (uiAdapter2 != null)
            {
                uiAdapter2.UnitDataElement.Value = AntennaAmplitudeUnit.V;
            }
            m_YScalePerDiv_IQ.Reference = 1E-3;
            m_YScalePerDiv_IQ.SetEnabledUnits(new AntennaAmplitudeUnit[] { AntennaAmplitudeUnit.V });
            // A local unit parameter with volts as its only enabled unit. It is reachable only
            // through m_YScalePerDiv_IQ.AmplitudeUnit, because no field holds it.
            IAmplitudeUnitParameter units = new AmplitudeUnitParameter(null);
            units.Key = "WAV_YScalePerDiv_IQ_Unit";
            units.DefaultValue = AntennaAmplitudeUnit.V;
            units.Value = units.DefaultValue;
            m_YScalePerDiv_IQ.AmplitudeUnit = units;
            m_YScalePerDiv_IQ.FormatString = "{0:A4}V";
            m_YScalePerDiv_IQ.MaxValue = 20.0;
            m_YScalePerDiv_IQ.MinValue = 1E-9;
            m_YScalePerDiv_IQ.StepProvider = new ThreePPDStepProvider();
            m_YScalePerDiv_IQ.RpgProvider = new ScalePdivRpgProvider(data);
            m_YScalePerDiv_IQ.RpgTicksPerRevolution = m_scalePdivRpgRate;
            // 100 mV per division by default, in a range of 1E-9 to 20. The IQ reference-level
            // step and knob read this value.
            m_YScalePerDiv_IQ.DefaultValue = 100E-3;
            m_YScalePerDiv_IQ.Value = 100E-3;
            m_YScalePerDiv_IQ.SaveRecallType = SaveRecallType.Mode;
            // The IQ Y reference defaults to Center, while the RF envelope Y reference defaults to
            // Top.
            m_YRefPosition_IQ = new EnumParameter<YRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            ((EnumParameter<YRefPosition>)m_YRefPosition_IQ).Key = "WAV_YRefPosition_IQ";
            ((EnumParameter<YRefPosition>)m_YRefPosition_IQ).DefaultValue = YRefPosition.Center;
            ((EnumParameter<YRefPosition>)m_YRefPosition_IQ).Value = YRefPosition.Center;
            m_YRefPosition_IQ.SaveRecallType = SaveRecallType.Mode;
            m_YAutoScale_IQ = new BooleanParameter();
            m_YAutoScale_IQ.Key = "WAV_YAutoScale_IQ";
            m_YAutoScale_IQ.DisplayName = SoftpanelResources.AutoScaling;
            m_YAutoScale_IQ.DefaultValue = false;
            m_YAutoScale_IQ.Value = m_YAutoScale_IQ.DefaultValue;
            m_YAutoScale_IQ.SaveRecallType = SaveRecallType.Mode;
            m_DoYAutoScale_IQ = new BooleanParameter();
            m_DoYAutoScale_IQ.Key = "WAV_DoYAutoScale_IQ";
            m_DoYAutoScale_IQ.DefaultValue = false;
            m_DoYAutoScale_IQ.Value = m_DoYAutoScale_IQ.DefaultValue;
            m_DoYAutoScale_IQ.SaveRecallType = SaveRecallType.Mode;
            // Linear by default. No SaveRecallType is set on it here, and it has no SCPI binding.
            m_YScaleType = new EnumParameter<ScaleType>();
            m_YScaleType.Key = "Y Scale Type";
            m_YScaleType.Value = m_YScaleType.DefaultValue = BriroDor.Types.ScaleType.Linear;
            #endregion

            // Off by default. Its SCPI path in SetupScpiCommand is a SENSe path that is not placed
            // under the display node.
            m_NCPTrace = new BooleanParameter();
            m_NCPTrace.Key = "WAV_NCPTrace";
            m_NCPTrace.Value = m_NCPTrace.DefaultValue = false;
            m_NCPTrace.SaveRecallType = SaveRecallType.Mode;

            #region View
            // Starts on the RF envelope view. m_ViewTypeNum below is limited to 1 or 2 and starts
            // at 1.
            m_ViewType = new EnumParameter<ViewType>();
            m_ViewType.Key = "WAV_ViewType";
            m_ViewType.DefaultValue = ViewType.RFENVELOPE;
            m_ViewType.Value = ViewType.RFENVELOPE;
            m_ViewType.SaveRecallType = SaveRecallType.Mode;
            m_ViewTypeNum = new IntParameter();
            m_ViewTypeNum.Key = "WAV_ViewTypeNum";
            m_ViewTypeNum.MinValue = 1;
            m_ViewTypeNum.MaxValue = 2;
            m_ViewTypeNum.DefaultValue = 1;
            m_ViewTypeNum.Value = 1;
            m_ViewTypeNum.SaveRecallType = SaveRecallType.Mode;
            // Both flags start false and use SaveRecallType.None, so they are left out of saved
            // state.
            m_ResultsUpdated = new BooleanParameter();
            m_ResultsUpdated.Key = "WAV_ResultsUpdated";
            m_ResultsUpdated.DefaultValue = false;
            m_ResultsUpdated.Value = m_ResultsUpdated.DefaultValue;
            m_ResultsUpdated.SaveRecallType = SaveRecallType.None;
            m_PendingUpdateUI = new BooleanParameter();
            m_PendingUpdateUI.Key = "WAV_PendingUpdateUI";
            m_PendingUpdateUI.DefaultValue = false;
            m_PendingUpdateUI.Value = m_PendingUpdateUI.DefaultValue;
            m_PendingUpdateUI.SaveRecallType = SaveRecallType.None;
            m_blank = new StringParameter();
            m_blank.Key = "WAV_Blank";
            m_blank.Value = m_blank.DefaultValue = string.Empty;
            m_blank.SaveRecallType = SaveRecallType.None;
            #endregion

            // The providers keep a reference to the scale parameter, not a copy of its value. A
            // later change to scale per division therefore changes the reference-level step size
            // at once, with no rewiring.
            m_YRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(m_YScalePerDiv_RfEnv);
            m_YRefLevel_IQ.StepProvider = new RefLevelStepProvider(m_YScalePerDiv_IQ);
            m_YRefLevel_RfEnv.RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_RfEnv);
            m_YRefLevel_IQ.RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_IQ);

            // Runs last so that every parameter passed to SetScpiCommand already exists.
            Initialize();
        }

        private void Initialize()
        {
            // Common prefix for all display paths. VIEW1 and VIEW2 are appended below.
            string node = ":DISPlay:WAVeform";
            SetupScpiCommand(node);
        }

        /// <summary>
        /// VIEW1 paths bind the RF envelope parameters and VIEW2 paths bind the IQ ones. Each kind
        /// of setting maps to a leaf: RLEVel for reference level, PDIVision for scale, RPOSition
        /// for position and COUPle for auto-scale. Both trailing flags are passed unchanged to the
        /// base SetScpiCommand.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            SetScpiCommand(m_XRefLevel_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel", true, true);
            SetScpiCommand(m_XScalePerDiv_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision", true, true);
            SetScpiCommand(m_XRefPosition_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition", true, true);
            SetScpiCommand(m_XAutoScale_RfEnv, node + ":VIEW1:WINDow:TRACe:X[:SCALe]:COUPle", true, true);
            SetScpiCommand(m_YRefLevel_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel", true, true);
            SetScpiCommand(m_YScalePerDiv_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision", true, true);
            SetScpiCommand(m_YRefPosition_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition", true, true);
            SetScpiCommand(m_YAutoScale_RfEnv, node + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle", true, true);
            SetScpiCommand(m_XRefLevel_IQ, node + ":VIEW2:WINDow:TRACe:X[:SCALe]:RLEVel", true, true);
            SetScpiCommand(m_XScalePerDiv_IQ, node + ":VIEW2:WINDow:TRACe:X[:SCALe]:PDIVision", true, true);
            SetScpiCommand(m_XRefPosition_IQ, node + ":VIEW2:WINDow:TRACe:X[:SCALe]:RPOSition", true, true);
            SetScpiCommand(m_XAutoScale_IQ, node + ":VIEW2:WINDow:TRACe:X[:SCALe]:COUPle", true, true);
            SetScpiCommand(m_YRefLevel_IQ, node + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RLEVel", true, true);
            SetScpiCommand(m_YScalePerDiv_IQ, node + ":VIEW2:WINDow:TRACe:Y[:SCALe]:PDIVision", true, true);
            SetScpiCommand(m_YRefPosition_IQ, node + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RPOSition", true, true);
            SetScpiCommand(m_YAutoScale_IQ, node + ":VIEW2:WINDow:TRACe:Y[:SCALe]:COUPle", true, true);
            // An absolute path, not prefixed with the node.
            SetScpiCommand(m_NCPTrace, "[:SENSe]:WAVeform:NCPTrace", true, true);
            // View selection lives under VIEW1: the enum uses [:SELect] and the number uses
            // NSELect.
            SetScpiCommand(m_ViewType, node + ":VIEW1[:SELect]", true, true);
            SetScpiCommand(m_ViewTypeNum, node + ":VIEW1:NSELect", true, true);
        }

        #region RefLevel/Scale Step/RPG providers
        /// <summary>
        /// Knob provider for scale per division. Each tick scales the current value by one tenth,
        /// so the result equals curVal × (1 + numTicks/10).
        /// </summary>
        [DesignerCategory("")]
        public class ScalePdivRpgProvider : INumericStepProvider<double>
        {
            public ScalePdivRpgProvider(IDataDictionary state) { }

            /// <summary>
            /// Example: 10 dB with −2 ticks gives 10 + (−2 × 1) = 8 dB. Exactly −10 ticks yields 0
            /// for any starting value, and more negative tick counts give a result below zero.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                double curunit = curVal/10;
                double unitVal = numTicks * curunit;
                double val = curVal + unitVal;

                return val;
            }
        }

        /// <summary>
        /// Step-key provider for reference level. Each step moves by one full division of the
        /// linked scale parameter.
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelStepProvider : INumericStepProvider<double>
        {
            private IDoubleParameter m_ScaleDiv;
            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Only the sign of stepCount is used, so a count of 3 moves one division just like a
            /// count of 1. Zero takes the increment branch. Example: reference 10 dBm with a 10 dB
            /// scale steps up to 20 or down to 0.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                // Read at each call, so the step always follows the current scale per division.
                double unit = m_ScaleDiv.Value;
                double value = 0;
                if (stepCount < 0)    // decrement Ref Level
                {
                    value = curVal - (unit );
                }
                else                            // increment Ref Level
                {
                    value = curVal + (unit );
                }
                return value;
            }
        }

        /// <summary>
        /// Knob provider for reference level. Each tick moves a tenth of a division, taken from the
        /// linked scale parameter at call time.
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelRpgProvider : INumericStepProvider<double>
        {
            private IDoubleParameter m_ScaleDiv;

            public RefLevelRpgProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Example: a scale of 10 dB with 3 ticks adds 3 × 1 = 3, so 10 becomes 13. For IQ with
            /// a 0.1 V scale, each tick adds 0.01 V, and negative ticks subtract in the same way.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                double curunit = m_ScaleDiv.Value / 10;
                double unitVal = numTicks * curunit;
                double val = curVal + unitVal;

                return (val);
            }
        }
        #endregion
    }
}
