/*
 * Sets up the display parameters for a power-versus-time view, which has three windows: an RF
 * envelope window, a rise window and a fall window. Each window has an X and a Y reference level,
 * a scale per division, a reference position and an auto-scale switch, and there are also trace
 * hold, limit mask, overlay line and view selection switches. The constructor first creates each
 * parameter with its key, range, default and format. It then links every windowed reference level
 * to the scale-per-division parameter of the same axis, using the nested step providers. Those
 * providers keep a reference to the scale parameter and read its Value on each call, so the size
 * of a reference-level step follows whatever scale is current. Last, SetupScpiCommand registers a
 * primary command path and alias paths for the parameters, under a display node built from the
 * measurement node string.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
    using BriroDor.Application;
    using System.ComponentModel;

    /// <summary>
    /// An empty DesignerCategory keeps design-time tooling from treating this component class as
    /// something to open in a visual designer. The nested providers carry the same attribute.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryDisplay : StateFactoryBase
    {
        /// <summary>
        /// Ticks per full knob revolution, applied to the RF envelope X reference level. That
        /// parameter gets its knob provider from LinearSequenceProvider(0.000001) and its step
        /// provider from LinearSequenceProvider(0.0002). The field is static, so every instance of
        /// the factory shares this value.
        /// </summary>
        private static int m_refLevelRpgRate = 24;

        /// <summary>
        /// Knob provider whose increment is one tenth of the current value, so the step grows and
        /// shrinks with the setting itself. It keeps no state, and a current value of zero stays at
        /// zero whatever the tick count.
        /// </summary>
        [DesignerCategory("")]
        public class ScalePdivRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            public ScalePdivRpgProvider()
            {
            }

            /// <summary>
            /// Adds numTicks tenths of curVal. For curVal 10 and 3 ticks, the step is 1, the offset
            /// 3 and the result 13; for -2 ticks the result is 8. Each call scales by the value it
            /// is given, so going forward and then back by the same count does not return to the
            /// start: 10 goes to 13, then 3 ticks back give 13 - 3.9 = 9.1.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                double tickStep = curVal / 10.0;
                double offset = numTicks * tickStep;
                return (curVal + offset);
            }
        }

        /// <summary>
        /// Step provider for a reference level. Each call moves the value by exactly one division
        /// of the paired scale parameter, however large the step count is. The constructor pairs
        /// each reference level with the scale-per-division parameter of the same window and axis,
        /// so at a 10 dB Y scale the Y reference moves 10 dB per step.
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// Scale-per-division parameter whose current Value sets the step size. It is held as
            /// an interface reference and read on every call, so a later change of scale affects
            /// the next step.
            /// </summary>
            IDoubleParameter m_ScaleDiv;

            /// <summary>
            /// The scale parameter must be non-null by the first step, because GetNextValue
            /// dereferences it without a check.
            /// </summary>
            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Only the sign of stepCount matters: -3 and -1 both subtract one division, and a
            /// count of zero or more adds one. With a scale of 10 and curVal -10, a negative count
            /// gives -20 and any other count gives 0.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {

                // The scale is read when the step happens, so the step size tracks the window's
                // division size at that moment.
                double scaleDiv = m_ScaleDiv.Value;
                double newVal = 0;

                if (stepCount < 0)
                {
                    newVal = curVal - scaleDiv;
                }
                else
                {
                    newVal = curVal + scaleDiv;
                }
                return newVal;
            }
        }

        /// <summary>
        /// Knob provider for a reference level. Each tick moves the value by one tenth of a
        /// division of the paired scale parameter, and the offset grows linearly with the tick
        /// count, so ten ticks equal one step from RefLevelStepProvider.
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// Holds the same kind of scale reference as RefLevelStepProvider and is likewise read
            /// on every call.
            /// </summary>
            IDoubleParameter m_ScaleDiv;

            public RefLevelRpgProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// With a scale of 10 µs/div the tick step is 1 µs, so 5 ticks move curVal from 0 to 5
            /// µs and -5 ticks move it to -5 µs. Unlike the step provider, the size of the count
            /// matters here, and zero ticks return curVal unchanged.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                // Because the scale is read fresh on each call, changing the scale between knob
                // turns resizes the next tick at once.
                double scaleDiv = m_ScaleDiv.Value;
                double tickStep = scaleDiv / 10.0;
                double offset = numTicks * tickStep;
                return (curVal + offset);
            }
        }

        /// <summary>
        /// Builds each display parameter in turn; every block sets key, display name, format,
        /// range, default and value on a newly created object. The reference-level step and knob
        /// providers are assigned only after all scale-per-division parameters exist, because each
        /// provider captures its scale parameter when it is constructed. Assigning them earlier
        /// would hand the providers fields that are still null. measNode is used only by the
        /// SetupScpiCommand call at the end.
        /// </summary>
        public StateFactoryDisplay(IDataDictionary data, string measNode)
            : base("StateFactoryDisplay")
        {
                // The common impedance created below is 50 Ω. The same object is given to the RF
                // envelope Y reference level as its Impedance, so both refer to one instance.
                IAmplitudeUnitParameter amplitudeUnit = new AmplitudeUnitParameter(null);

                //Common
                m_CommonImpedance = new ImpedanceParameter();
                ((ISetting)m_CommonImpedance).Key = "PVT_CommonImpedance";
                ((IDataObject)m_CommonImpedance).FormatString = "{0:A5}Ω";
                ((IParameter<double>)m_CommonImpedance).DefaultValue = 50;
                ((IParameter<double>)m_CommonImpedance).Value = 50;

                ////View RF Env
                m_XRefLevel_RfEnv = new TimeParameter();
                ((ISetting)m_XRefLevel_RfEnv).Key = "PVT_XRefLevel_RfEnv";
                ((IDataObject)m_XRefLevel_RfEnv).FormatString = "{0:A5}s";
                ((IParameter)m_XRefLevel_RfEnv).FormattedValue = "1.000 s";
                ((IDataObject)m_XRefLevel_RfEnv).DisplayName = "X Ref";
                ((INumericParameter)m_XRefLevel_RfEnv).StepProvider =  new LinearSequenceProvider(0.0002);
                ((INumericParameter)m_XRefLevel_RfEnv).RpgProvider = new LinearSequenceProvider(0.000001);
                ((INumericParameter)m_XRefLevel_RfEnv).RpgTicksPerRevolution = m_refLevelRpgRate;
                ((INumericParameter<double>)m_XRefLevel_RfEnv).MaxValue = 10;
                ((INumericParameter<double>)m_XRefLevel_RfEnv).MinValue = -10;
                ((IParameter<double>)m_XRefLevel_RfEnv).DefaultValue = -.0001;
                ((IParameter<double>)m_XRefLevel_RfEnv).Value = ((IParameter<double>)m_XRefLevel_RfEnv).DefaultValue;
                ((ISetting)m_XRefLevel_RfEnv).SaveRecallType = (SaveRecallType)22;

                // RF envelope X scale per division, ranged 1 ns to 1 s with a 1 ms default. Steps
                // come from ThreePPDStepProvider, and the knob provider is
                // LinearSequenceProvider(0.001).
                m_XScalePerDiv_RfEnv = new TimeParameter();
                ((ISetting)m_XScalePerDiv_RfEnv).Key = "PVT_XScalePerDiv_RfEnv";
                ((IDataObject)m_XScalePerDiv_RfEnv).DisplayName = "X Scale/Div";
                ((IDataObject)m_XScalePerDiv_RfEnv).FormatString = "{0:A5}s";
                ((IParameter)m_XScalePerDiv_RfEnv).FormattedValue = "1.0 s";
                ((INumericParameter<double>)m_XScalePerDiv_RfEnv).MaxValue = 1;
                ((INumericParameter<double>)m_XScalePerDiv_RfEnv).MinValue = 0.000000001;
                ((INumericParameter)m_XScalePerDiv_RfEnv).StepProvider = new ThreePPDStepProvider();
                ((INumericParameter)m_XScalePerDiv_RfEnv).RpgProvider = new LinearSequenceProvider(0.001);
                ((IParameter<double>)m_XScalePerDiv_RfEnv).DefaultValue = 0.001;	
                ((IParameter<double>)m_XScalePerDiv_RfEnv).Value = ((IParameter<double>)m_XScalePerDiv_RfEnv).DefaultValue;
                ((ISetting)m_XScalePerDiv_RfEnv).SaveRecallType = (SaveRecallType)22;

                // Reference position of the RF envelope X axis. This version lists its three
                // members explicitly, each with a display name, a mixed-case mnemonic and an index
                // from 0 to 2; the default is Left. The rise and fall position parameters are
                // instead built through the constructor that takes true.
                m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>();
                ((ISetting)m_XRefPosition_RfEnv).Key = "PVT_XRefPosition_RfEnv";
                m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BriroDor.Measurements.LtePvT.XRefPosition.Left, "Left", "LEFT", 0, true, true));
                m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BriroDor.Measurements.LtePvT.XRefPosition.Center, "Center", "CENTer", 1, true, true));
                m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BriroDor.Measurements.LtePvT.XRefPosition.Right, "Right", "RIGHt", 2, true, true));
                ((IDataObject)m_XRefPosition_RfEnv).DefaultValue = XRefPosition.Left;
                ((IDataObject)m_XRefPosition_RfEnv).Value = ((IDataObject)m_XRefPosition_RfEnv).DefaultValue;
                ((ISetting)m_XRefPosition_RfEnv).SaveRecallType = (SaveRecallType)22;

                // X auto-scale for the RF envelope window, on by default and saved with the same
                // save/recall type as the other window settings.
                m_XAutoScale_RfEnv = new BooleanParameter();
                ((ISetting)m_XAutoScale_RfEnv).Key = "PVT_XAutoScale_RfEnv";
                ((IDataObject)m_XAutoScale_RfEnv).DisplayName = "Auto Scaling";
                ((IParameter<bool>)m_XAutoScale_RfEnv).DefaultValue = true;
                ((IParameter<bool>)m_XAutoScale_RfEnv).Value = true;
                ((ISetting)m_XAutoScale_RfEnv).SaveRecallType = (SaveRecallType)22;

                // RF envelope Y reference level in dBm, limited to ±250 with a default of 10. Its
                // step and knob providers are assigned near the end of the constructor, once the Y
                // scale below exists. At the default 10 dB/div this gives a 10 dB step and a 1 dB
                // knob tick.
                m_YRefLevel_RfEnv = new AmplitudeParameter();
                ((ISetting)m_YRefLevel_RfEnv).Key = "PVT_YRefLevel_RfEnv";
                ((IDataObject)m_YRefLevel_RfEnv).DisplayName = "Y Ref";
                ((IAmplitudeBaseParameter)m_YRefLevel_RfEnv).Impedance = m_CommonImpedance;
                ((IDataObject)m_YRefLevel_RfEnv).FormatString = "{0:A5}dBm";
                ((IParameter)m_YRefLevel_RfEnv).FormattedValue = "-10.000 dBm";
                ((INumericParameter<double>)m_YRefLevel_RfEnv).MaxValue = 250;
                ((INumericParameter<double>)m_YRefLevel_RfEnv).MinValue = -250;
                ((IParameter<double>)m_YRefLevel_RfEnv).DefaultValue = 10;
                ((IParameter<double>)m_YRefLevel_RfEnv).Value = 10;
                ((ISetting)m_YRefLevel_RfEnv).SaveRecallType = (SaveRecallType)22;

                // RF envelope Y scale per division, ranged 0.1 to 20 dB with a 10 dB default.
                // Steps use ThreePPDStepProvider and the knob uses LinearSequenceProvider(0.1).
                // This is the parameter that RefLevelStepProvider and RefLevelRpgProvider read for
                // the RF envelope Y reference level.
                m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
                ((ISetting)m_YScalePerDiv_RfEnv).Key = "YScalePerDiv";
                ((IDataObject)m_YScalePerDiv_RfEnv).DisplayName = "Y Scale/Div";
                ((IDataObject)m_YScalePerDiv_RfEnv).FormatString = "{0:A4}dB";
                ((INumericParameter<double>)m_YScalePerDiv_RfEnv).MaxValue = 20;
                ((INumericParameter<double>)m_YScalePerDiv_RfEnv).MinValue = 0.1;
                ((INumericParameter<double>)m_YScalePerDiv_RfEnv).MinValue = 0.1;
                ((INumericParameter)m_YScalePerDiv_RfEnv).StepProvider = new ThreePPDStepProvider();
                ((INumericParameter)m_YScalePerDiv_RfEnv).RpgProvider = new LinearSequenceProvider(0.1);
                ((IParameter<double>)m_YScalePerDiv_RfEnv).DefaultValue = 10;
                ((IParameter<double>)m_YScalePerDiv_RfEnv).Value = 10;
                ((ISetting)m_YScalePerDiv_RfEnv).SaveRecallType = (SaveRecallType)22;

                // Y reference position for the RF envelope window. Top, Center and Bottom are
                // listed explicitly as indices 0 to 2, and Top is the default.
                m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>();
                ((ISetting)m_YRefPosition_RfEnv).Key = "PVT_YRefPosition_RfEnv";
                m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BriroDor.Measurements.LtePvT.YRefPosition.Top, "Top", "TOP", 0, true, true));
                m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BriroDor.Measurements.LtePvT.YRefPosition.Center, "Center", "CENTer", 1, true, true));
                m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BriroDor.Measurements.LtePvT.YRefPosition.Bottom, "Bottom", "BOTTom", 2, true, true));
                ((IDataObject)m_YRefPosition_RfEnv).DefaultValue = YRefPosition.Top;
                ((IDataObject)m_YRefPosition_RfEnv).Value = YRefPosition.Top;
                ((ISetting)m_YRefPosition_RfEnv).SaveRecallType = (SaveRecallType)22;

                // Y auto-scale for the RF envelope window, on by default.
                m_YAutoScale_RfEnv = new BooleanParameter();
                ((ISetting)m_YAutoScale_RfEnv).Key = "PVT_YAutoScale_RfEnv";
                ((IDataObject)m_YAutoScale_RfEnv).DisplayName = "Auto Scaling";
                ((IParameter<bool>)m_YAutoScale_RfEnv).DefaultValue = true;
                ((IParameter<bool>)m_YAutoScale_RfEnv).Value = true;
                ((ISetting)m_YAutoScale_RfEnv).SaveRecallType = (SaveRecallType)22;

                // Max-hold trace switch, off by default, bound to a VIEW1 MAXHold path in
                // SetupScpiCommand.
                m_MaxHoldState = new BooleanParameter();
                ((ISetting)m_MaxHoldState).Key = "PVT_MaxHoldState";
                ((IDataObject)m_MaxHoldState).DisplayName = "MaxHoldState";
                ((IParameter<bool>)m_MaxHoldState).DefaultValue = false;
                ((IParameter<bool>)m_MaxHoldState).Value = ((IParameter<bool>)m_MaxHoldState).DefaultValue;
                ((ISetting)m_MaxHoldState).SaveRecallType = (SaveRecallType)22;

                // Min-hold counterpart of the max-hold switch, also off by default.
                m_MinHoldState = new BooleanParameter();
                ((ISetting)m_MinHoldState).Key = "PVT_MinHoldState";
                ((IDataObject)m_MinHoldState).DisplayName = "MinHoldState";
                ((IParameter<bool>)m_MinHoldState).DefaultValue = false;
                ((IParameter<bool>)m_MinHoldState).Value = ((IParameter<bool>)m_MinHoldState).DefaultValue;
                ((ISetting)m_MinHoldState).SaveRecallType = (SaveRecallType)22;

                // Off by default. Like m_AllowToShowLimitMask, it uses save/recall type 0 rather
                // than the 22 used by the display settings, and SetupScpiCommand gives it no
                // command path.
                m_DoYAutoScale_RfEnv = new BooleanParameter();
                ((ISetting)m_DoYAutoScale_RfEnv).Key = "PVT_DoYAutoScale_RfEnv";
                ((IParameter<bool>)m_DoYAutoScale_RfEnv).DefaultValue = false;
                ((IParameter<bool>)m_DoYAutoScale_RfEnv).Value = ((IParameter<bool>)m_DoYAutoScale_RfEnv).DefaultValue;
                ((ISetting)m_DoYAutoScale_RfEnv).SaveRecallType = (SaveRecallType)0;

                // Limit mask switch, on by default. It answers to a VIEW1 path and to the fixed
                // :DISPlay:PVTime:LIMit:MASK alias.
                m_LimitMaskState = new BooleanParameter();
                ((ISetting)m_LimitMaskState).Key = "PVT_LimitMaskState";
                ((IDataObject)m_LimitMaskState).DisplayName = "LimitMaskState";
                ((IParameter<bool>)m_LimitMaskState).DefaultValue = true;
                ((IParameter<bool>)m_LimitMaskState).Value = ((IParameter<bool>)m_LimitMaskState).DefaultValue;
                ((ISetting)m_LimitMaskState).SaveRecallType = (SaveRecallType)22;

                // Off by default. It shares save/recall type 0 with m_DoYAutoScale_RfEnv and
                // likewise gets no command path in SetupScpiCommand.
                m_AllowToShowLimitMask = new BooleanParameter();
                ((ISetting)m_AllowToShowLimitMask).Key = "PVT_AllowToShowLimitMask";
                ((IDataObject)m_AllowToShowLimitMask).DisplayName = "AllowToShowLimitMask";
                ((IParameter<bool>)m_AllowToShowLimitMask).DefaultValue = false;
                ((IParameter<bool>)m_AllowToShowLimitMask).Value = ((IParameter<bool>)m_AllowToShowLimitMask).DefaultValue;
                ((ISetting)m_AllowToShowLimitMask).SaveRecallType = (SaveRecallType)0;

                // Trigger line switch, off by default. It is reachable through a VIEW1 path and
                // through a fixed PVTime alias.
                m_TriggerLineState = new BooleanParameter();
                ((ISetting)m_TriggerLineState).Key = "PVT_TriggerLineState";
                ((IDataObject)m_TriggerLineState).DisplayName = "TriggerLineState";
                ((IParameter<bool>)m_TriggerLineState).DefaultValue = false;
                ((IParameter<bool>)m_TriggerLineState).Value = ((IParameter<bool>)m_TriggerLineState).DefaultValue;
                ((ISetting)m_TriggerLineState).SaveRecallType = (SaveRecallType)22;

                // Burst line switch, off by default, with the same VIEW1 path plus fixed alias
                // arrangement as the trigger line.
                m_BurstLineState = new BooleanParameter();
                ((ISetting)m_BurstLineState).Key = "PVT_BurstLineState";
                ((IDataObject)m_BurstLineState).DisplayName = "BurstLineState";
                ((IParameter<bool>)m_BurstLineState).DefaultValue = false;
                ((IParameter<bool>)m_BurstLineState).Value = ((IParameter<bool>)m_BurstLineState).DefaultValue;
                ((ISetting)m_BurstLineState).SaveRecallType = (SaveRecallType)22;

                // Ramp line switch, off by default, bound like the trigger and burst lines.
                m_RampLineState = new BooleanParameter();
                ((ISetting)m_RampLineState).Key = "PVT_RampLineState";
                ((IDataObject)m_RampLineState).DisplayName = "RampLineState";
                ((IParameter<bool>)m_RampLineState).DefaultValue = false;
                ((IParameter<bool>)m_RampLineState).Value = ((IParameter<bool>)m_RampLineState).DefaultValue;
                ((ISetting)m_RampLineState).SaveRecallType = (SaveRecallType)22;

                //Rise time
                m_XRefLevel_Rise = new TimeParameter();
                ((IScpiFactoryObject)m_XRefLevel_Rise).CustomerVisible = true;
                ((IParameter<double>)m_XRefLevel_Rise).DefaultValue = 0;
                ((IScpiFactoryObject)m_XRefLevel_Rise).DisabledErrorMessage = "";
                ((IDataObject)m_XRefLevel_Rise).DisplayName = "X Ref";
                ((IDynamicMinMax<double, IDoubleParameter>)m_XRefLevel_Rise).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_XRefLevel_Rise).DynamicMin = null;
                ((INumericParameter)m_XRefLevel_Rise).EntryQuantizer = null;
                ((IDataObject)m_XRefLevel_Rise).FormatString = "{0:A3}s";
                ((IParameter)m_XRefLevel_Rise).FormattedValue = "0.00 s";
                ((ISetting)m_XRefLevel_Rise).Key = "PVT_XRefLevel_Rise";
                ((INumericParameter<double>)m_XRefLevel_Rise).MaxValue = 1;
                ((INumericParameter<double>)m_XRefLevel_Rise).MinValue = -1;
                ((IFloatingPointParameter<double>)m_XRefLevel_Rise).NanAllowed = false;
                ((ISetting)m_XRefLevel_Rise).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_XRefLevel_Rise).Value = 0;

                // Rise window X scale per division, ranged 1 ns to 1 s with a 10 µs default and
                // the SixPPD knob and step providers. The rise X reference level created just
                // above (range ±1 s, default 0) gets its providers from this parameter at the end
                // of the constructor. At the default, each reference step is therefore 10 µs and
                // each knob tick 1 µs.
                m_XScalePerDiv_Rise = new TimeParameter();
                ((IScpiFactoryObject)m_XScalePerDiv_Rise).CustomerVisible = true;
                ((IParameter<double>)m_XScalePerDiv_Rise).DefaultValue = 0.00001;
                ((IScpiFactoryObject)m_XScalePerDiv_Rise).DisabledErrorMessage = "";
                ((IDataObject)m_XScalePerDiv_Rise).DisplayName = "X Scale/Div";
                ((IDynamicMinMax<double, IDoubleParameter>)m_XScalePerDiv_Rise).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_XScalePerDiv_Rise).DynamicMin = null;
                ((INumericParameter)m_XScalePerDiv_Rise).EntryQuantizer = null;
                ((IDataObject)m_XScalePerDiv_Rise).FormatString = "{0:A3}s";
                ((IParameter)m_XScalePerDiv_Rise).FormattedValue = "10.0 µs";
                ((ISetting)m_XScalePerDiv_Rise).Key = "PVT_XScalePerDiv_Rise";
                ((INumericParameter<double>)m_XScalePerDiv_Rise).MaxValue = 1;
                ((INumericParameter<double>)m_XScalePerDiv_Rise).MinValue = 0.000000001;
                ((IFloatingPointParameter<double>)m_XScalePerDiv_Rise).NanAllowed = false;
                ((INumericParameter)m_XScalePerDiv_Rise).RpgProvider = new SixPPDRpgProvider();
                ((INumericParameter)m_XScalePerDiv_Rise).StepProvider = new SixPPDStepProvider();
                ((ISetting)m_XScalePerDiv_Rise).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_XScalePerDiv_Rise).Value = 0.00001;

                // Rise X reference position, defaulting to Center. No members are added to it in
                // this constructor, unlike the RF envelope position parameters.
                m_XRefPosition_Rise = new EnumParameter<XRefPosition>(true);
                ((IDataObject)m_XRefPosition_Rise).DefaultValue = XRefPosition.Center;
                ((ISetting)m_XRefPosition_Rise).Key = "PVT_XRefPosition_Rise";
                ((ISetting)m_XRefPosition_Rise).SaveRecallType = (SaveRecallType)22;
                ((IDataObject)m_XRefPosition_Rise).Value = XRefPosition.Center;

                // Rise X auto-scale switch, on by default with WrapAround set to true. The fall X
                // and both Y auto-scale switches of the edge windows are set up the same way.
                m_XAutoScale_Rise = new BooleanParameter();
                ((IScpiFactoryObject)m_XAutoScale_Rise).CustomerVisible = true;
                ((IParameter<bool>)m_XAutoScale_Rise).DefaultValue = true;
                ((IScpiFactoryObject)m_XAutoScale_Rise).DisabledErrorMessage = "";
                ((IDataObject)m_XAutoScale_Rise).DisplayName = "";
                ((IDataObject)m_XAutoScale_Rise).FormatProvider = null;
                ((IParameter)m_XAutoScale_Rise).FormattedValue = "On";
                ((ISetting)m_XAutoScale_Rise).Key = "PVT_XAutoScale_Rise";
                ((ISetting)m_XAutoScale_Rise).SaveRecallType = (SaveRecallType)22;
                ((IParameter<bool>)m_XAutoScale_Rise).Value = true;
                ((IWrapAround)m_XAutoScale_Rise).WrapAround = true;

                //Fall time
                m_XRefLevel_Fall = new TimeParameter();
                ((IScpiFactoryObject)m_XRefLevel_Fall).CustomerVisible = true;
                ((IParameter<double>)m_XRefLevel_Fall).DefaultValue = 0;
                ((IScpiFactoryObject)m_XRefLevel_Fall).DisabledErrorMessage = "";
                ((IDataObject)m_XRefLevel_Fall).DisplayName = "X Ref";
                ((IDynamicMinMax<double, IDoubleParameter>)m_XRefLevel_Fall).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_XRefLevel_Fall).DynamicMin = null;
                ((INumericParameter)m_XRefLevel_Fall).EntryQuantizer = null;
                ((IDataObject)m_XRefLevel_Fall).FormatString = "{0:A3}s";
                ((IParameter)m_XRefLevel_Fall).FormattedValue = "543 µs";
                ((ISetting)m_XRefLevel_Fall).Key = "PVT_XRefLevel_Fall";
                ((INumericParameter<double>)m_XRefLevel_Fall).MaxValue = 1;
                ((INumericParameter<double>)m_XRefLevel_Fall).MinValue = -1;
                ((IFloatingPointParameter<double>)m_XRefLevel_Fall).NanAllowed = false;
                ((ISetting)m_XRefLevel_Fall).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_XRefLevel_Fall).Value = 0;

                // Fall window X scale per division, configured like the rise one: 1 ns to 1 s, 10
                // µs default, SixPPD providers. The fall X reference level just above (range ±1 s,
                // default value 0) takes its step and knob sizes from this parameter.
                m_XScalePerDiv_Fall = new TimeParameter();
                ((IScpiFactoryObject)m_XScalePerDiv_Fall).CustomerVisible = true;
                ((IParameter<double>)m_XScalePerDiv_Fall).DefaultValue = 0.00001;
                ((IScpiFactoryObject)m_XScalePerDiv_Fall).DisabledErrorMessage = "";
                ((IDataObject)m_XScalePerDiv_Fall).DisplayName = "X Scale/Div";
                ((IDynamicMinMax<double, IDoubleParameter>)m_XScalePerDiv_Fall).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_XScalePerDiv_Fall).DynamicMin = null;
                ((INumericParameter)m_XScalePerDiv_Fall).EntryQuantizer = null;
                ((IDataObject)m_XScalePerDiv_Fall).FormatString = "{0:A3}s";
                ((IParameter)m_XScalePerDiv_Fall).FormattedValue = "10.0 µs";
                ((ISetting)m_XScalePerDiv_Fall).Key = "PVT_XScalePerDiv_Fall";
                ((INumericParameter<double>)m_XScalePerDiv_Fall).MaxValue = 1;
                ((INumericParameter<double>)m_XScalePerDiv_Fall).MinValue = 0.000000001;
                ((IFloatingPointParameter<double>)m_XScalePerDiv_Fall).NanAllowed = false;
                ((INumericParameter)m_XScalePerDiv_Fall).RpgProvider = new SixPPDRpgProvider();
                ((INumericParameter)m_XScalePerDiv_Fall).StepProvider = new SixPPDStepProvider();
                ((ISetting)m_XScalePerDiv_Fall).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_XScalePerDiv_Fall).Value = 0.00001;

                // Fall X reference position, defaulting to Center like the rise one.
                m_XRefPosition_Fall = new EnumParameter<XRefPosition>(true);
                ((IDataObject)m_XRefPosition_Fall).DefaultValue = XRefPosition.Center;
                ((ISetting)m_XRefPosition_Fall).Key = "PVT_XRefPosition_Fall";
                ((ISetting)m_XRefPosition_Fall).SaveRecallType = (SaveRecallType)22;
                ((IDataObject)m_XRefPosition_Fall).Value = XRefPosition.Center;

                // Fall X auto-scale switch, on by default with WrapAround enabled.
                m_XAutoScale_Fall = new BooleanParameter();
                ((IScpiFactoryObject)m_XAutoScale_Fall).CustomerVisible = true;
                ((IParameter<bool>)m_XAutoScale_Fall).DefaultValue = true;
                ((IScpiFactoryObject)m_XAutoScale_Fall).DisabledErrorMessage = "";
                ((IDataObject)m_XAutoScale_Fall).DisplayName = "";
                ((IDataObject)m_XAutoScale_Fall).FormatProvider = null;
                ((IParameter)m_XAutoScale_Fall).FormattedValue = "On";
                ((ISetting)m_XAutoScale_Fall).Key = "PVT_XAutoScale_Fall";
                ((ISetting)m_XAutoScale_Fall).SaveRecallType = (SaveRecallType)22;
                ((IParameter<bool>)m_XAutoScale_Fall).Value = true;
                ((IWrapAround)m_XAutoScale_Fall).WrapAround = true;

                // Rise Y reference level in dBm with a LogMilliwatt internal unit, ranged ±250 and
                // defaulting to 0, with NanAllowed off. Unlike the RF envelope Y reference, it is
                // not given the common impedance.
                m_YRefLevel_Rise = new AmplitudeParameter();
                ((IScpiFactoryObject)m_YRefLevel_Rise).CustomerVisible = true;
                ((IParameter<double>)m_YRefLevel_Rise).DefaultValue = 0;
                ((IScpiFactoryObject)m_YRefLevel_Rise).DisabledErrorMessage = "";
                ((IDataObject)m_YRefLevel_Rise).DisplayName = "Y Ref";
                ((IDynamicMinMax<double, IDoubleParameter>)m_YRefLevel_Rise).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_YRefLevel_Rise).DynamicMin = null;
                ((INumericParameter)m_YRefLevel_Rise).EntryQuantizer = null;
                ((IDataObject)m_YRefLevel_Rise).FormatString = "{0:A5}dBm";
                ((IAmplitudeBaseParameter)m_YRefLevel_Rise).InternalUnit = AntennaAmplitudeUnit.LogMilliwatt;
                ((ISetting)m_YRefLevel_Rise).Key = "PVT_YRefLevel_Rise";
                ((INumericParameter<double>)m_YRefLevel_Rise).MaxValue = 250;
                ((INumericParameter<double>)m_YRefLevel_Rise).MinValue = -250;
                ((IFloatingPointParameter<double>)m_YRefLevel_Rise).NanAllowed = false;
                ((ISetting)m_YRefLevel_Rise).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_YRefLevel_Rise).Value = 0;

                // Rise Y scale per division, ranged 0.1 to 20 dB with a 10 dB default. It sets no
                // step or knob provider of its own, but the rise Y reference level's providers
                // read it, giving a 10 dB step and a 1 dB tick at the default.
                m_YScalePerDiv_Rise = new RelativeAmplitudeParameter();
                ((IScpiFactoryObject)m_YScalePerDiv_Rise).CustomerVisible = true;
                ((IParameter<double>)m_YScalePerDiv_Rise).DefaultValue = 10;
                ((IScpiFactoryObject)m_YScalePerDiv_Rise).DisabledErrorMessage = "";
                ((IDataObject)m_YScalePerDiv_Rise).DisplayName = "Y Scale/Div";
                ((IDynamicMinMax<double, IDoubleParameter>)m_YScalePerDiv_Rise).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_YScalePerDiv_Rise).DynamicMin = null;
                ((INumericParameter)m_YScalePerDiv_Rise).EntryQuantizer = null;
                ((IDataObject)m_YScalePerDiv_Rise).FormatString = "{0:A5}dB";
                ((IParameter)m_YScalePerDiv_Rise).FormattedValue = "10.000 dB";
                ((ISetting)m_YScalePerDiv_Rise).Key = "PVT_YScalePerDiv_Rise";
                ((INumericParameter<double>)m_YScalePerDiv_Rise).MaxValue = 20;
                ((INumericParameter<double>)m_YScalePerDiv_Rise).MinValue = 0.1;
                ((IFloatingPointParameter<double>)m_YScalePerDiv_Rise).NanAllowed = false;
                ((ISetting)m_YScalePerDiv_Rise).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_YScalePerDiv_Rise).Value = 10;

                // Rise Y reference position, defaulting to Top.
                m_YRefPosition_Rise = new EnumParameter<YRefPosition>(true);
                ((IDataObject)m_YRefPosition_Rise).DefaultValue = YRefPosition.Top;
                ((ISetting)m_YRefPosition_Rise).Key = "PVT_YRefPosition_Rise";
                ((ISetting)m_YRefPosition_Rise).SaveRecallType = (SaveRecallType)22;
                ((IDataObject)m_YRefPosition_Rise).Value = YRefPosition.Top;

                // Rise Y auto-scale switch, on by default with WrapAround enabled.
                m_YAutoScale_Rise = new BooleanParameter();
                ((IScpiFactoryObject)m_YAutoScale_Rise).CustomerVisible = true;
                ((IParameter<bool>)m_YAutoScale_Rise).DefaultValue = true;
                ((IScpiFactoryObject)m_YAutoScale_Rise).DisabledErrorMessage = "";
                ((IDataObject)m_YAutoScale_Rise).DisplayName = "";
                ((IDataObject)m_YAutoScale_Rise).FormatProvider = null;
                ((IParameter)m_YAutoScale_Rise).FormattedValue = "On";
                ((ISetting)m_YAutoScale_Rise).Key = "PVT_YAutoScale_Rise";
                ((ISetting)m_YAutoScale_Rise).SaveRecallType = (SaveRecallType)22;
                ((IParameter<bool>)m_YAutoScale_Rise).Value = true;
                ((IWrapAround)m_YAutoScale_Rise).WrapAround = true;

                // Fall Y reference level, set up like the rise one: dBm, ±250, default 0,
                // LogMilliwatt internal unit, and no common impedance.
                m_YRefLevel_Fall = new AmplitudeParameter();
                ((IScpiFactoryObject)m_YRefLevel_Fall).CustomerVisible = true;
                ((IParameter<double>)m_YRefLevel_Fall).DefaultValue = 0;
                ((IScpiFactoryObject)m_YRefLevel_Fall).DisabledErrorMessage = "";
                ((IDataObject)m_YRefLevel_Fall).DisplayName = "Y Ref";
                ((IDynamicMinMax<double, IDoubleParameter>)m_YRefLevel_Fall).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_YRefLevel_Fall).DynamicMin = null;
                ((INumericParameter)m_YRefLevel_Fall).EntryQuantizer = null;
                ((IDataObject)m_YRefLevel_Fall).FormatString = "{0:A5}dBm";
                ((IAmplitudeBaseParameter)m_YRefLevel_Fall).InternalUnit = AntennaAmplitudeUnit.LogMilliwatt;
                ((ISetting)m_YRefLevel_Fall).Key = "PVT_YRefLevel_Fall";
                ((INumericParameter<double>)m_YRefLevel_Fall).MaxValue = 250;
                ((INumericParameter<double>)m_YRefLevel_Fall).MinValue = -250;
                ((IFloatingPointParameter<double>)m_YRefLevel_Fall).NanAllowed = false;
                ((ISetting)m_YRefLevel_Fall).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_YRefLevel_Fall).Value = 0;

                // Fall Y scale per division, ranged 0.1 to 20 dB with a 10 dB default. It
                // determines the step and knob sizes of the fall Y reference level.
                m_YScalePerDiv_Fall = new RelativeAmplitudeParameter();
                ((IScpiFactoryObject)m_YScalePerDiv_Fall).CustomerVisible = true;
                ((IParameter<double>)m_YScalePerDiv_Fall).DefaultValue = 10;
                ((IScpiFactoryObject)m_YScalePerDiv_Fall).DisabledErrorMessage = "";
                ((IDataObject)m_YScalePerDiv_Fall).DisplayName = "Y Scale/Div";
                ((IDynamicMinMax<double, IDoubleParameter>)m_YScalePerDiv_Fall).DynamicMax = null;
                ((IDynamicMinMax<double, IDoubleParameter>)m_YScalePerDiv_Fall).DynamicMin = null;
                ((INumericParameter)m_YScalePerDiv_Fall).EntryQuantizer = null;
                ((IDataObject)m_YScalePerDiv_Fall).FormatString = "{0:A5}dB";
                ((IParameter)m_YScalePerDiv_Fall).FormattedValue = "10.000 dB";
                ((ISetting)m_YScalePerDiv_Fall).Key = "PVT_YScalePerDiv_Fall";
                ((INumericParameter<double>)m_YScalePerDiv_Fall).MaxValue = 20;
                ((INumericParameter<double>)m_YScalePerDiv_Fall).MinValue = 0.1;
                ((IFloatingPointParameter<double>)m_YScalePerDiv_Fall).NanAllowed = false;
                ((ISetting)m_YScalePerDiv_Fall).SaveRecallType = (SaveRecallType)22;
                ((IParameter<double>)m_YScalePerDiv_Fall).Value = 10;

                // Fall Y reference position, defaulting to Top.
                m_YRefPosition_Fall = new EnumParameter<YRefPosition>(true);
                ((IDataObject)m_YRefPosition_Fall).DefaultValue = YRefPosition.Top;
                ((ISetting)m_YRefPosition_Fall).Key = "PVT_YRefPosition_Fall";
                ((ISetting)m_YRefPosition_Fall).SaveRecallType = (SaveRecallType)22;
                ((IDataObject)m_YRefPosition_Fall).Value = YRefPosition.Top;

                // Fall Y auto-scale switch, on by default with WrapAround enabled.
                m_YAutoScale_Fall = new BooleanParameter();
                ((IScpiFactoryObject)m_YAutoScale_Fall).CustomerVisible = true;
                ((IParameter<bool>)m_YAutoScale_Fall).DefaultValue = true;
                ((IScpiFactoryObject)m_YAutoScale_Fall).DisabledErrorMessage = "";
                ((IDataObject)m_YAutoScale_Fall).DisplayName = "";
                ((IDataObject)m_YAutoScale_Fall).FormatProvider = null;
                ((IParameter)m_YAutoScale_Fall).FormattedValue = "On";
                ((ISetting)m_YAutoScale_Fall).Key = "PVT_YAutoScale_Fall";
                ((ISetting)m_YAutoScale_Fall).SaveRecallType = (SaveRecallType)22;
                ((IParameter<bool>)m_YAutoScale_Fall).Value = true;
                ((IWrapAround)m_YAutoScale_Fall).WrapAround = true;

                // Selected view, defaulting to Burst and bound to the VIEW1[:SELect] path.
                m_ViewSwitch = new EnumParameter<ViewSelect>(true);
                ((IDataObject)m_ViewSwitch).DefaultValue = ViewSelect.Burst;
                ((ISetting)m_ViewSwitch).Key = "ViewSwitch";
                ((IDataObject)m_ViewSwitch).Value = ViewSelect.Burst;

                // Numeric form of the view selection, limited to 1 or 2 and starting at 1, bound
                // to VIEW1:NSELect.
                m_ViewSwitchNum = new IntParameter();
                ((IParameter<int>)m_ViewSwitchNum).DefaultValue = 1;
                ((ISetting)m_ViewSwitchNum).Key = "ViewSwitchNum";
                ((INumericParameter<int>)m_ViewSwitchNum).MaxValue = 2;
                ((INumericParameter<int>)m_ViewSwitchNum).MinValue = 1;
                ((IParameter<int>)m_ViewSwitchNum).Value = 1;

                //
                // assign step provide
                //
                ((INumericParameter)m_XRefLevel_Rise).StepProvider = new RefLevelStepProvider(m_XScalePerDiv_Rise);
                ((INumericParameter)m_XRefLevel_Rise).RpgProvider = new RefLevelRpgProvider(m_XScalePerDiv_Rise);
                ((INumericParameter)m_XRefLevel_Fall).StepProvider = new RefLevelStepProvider(m_XScalePerDiv_Fall);
                ((INumericParameter)m_XRefLevel_Fall).RpgProvider = new RefLevelRpgProvider(m_XScalePerDiv_Fall);
                ((INumericParameter)m_YRefLevel_Rise).StepProvider = new RefLevelStepProvider(m_YScalePerDiv_Rise);
                ((INumericParameter)m_YRefLevel_Rise).RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_Rise);
                ((INumericParameter)m_YRefLevel_Fall).StepProvider = new RefLevelStepProvider(m_YScalePerDiv_Fall);
                ((INumericParameter)m_YRefLevel_Fall).RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_Fall);

                ((INumericParameter)m_YRefLevel_RfEnv).StepProvider = new RefLevelStepProvider(m_YScalePerDiv_RfEnv);
                ((INumericParameter)m_YRefLevel_RfEnv).RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_RfEnv);

                // The command setup comes last because it passes every parameter field, so each
                // must already exist. The assignments just above pair the X and Y reference levels
                // of the rise and fall windows, and the RF envelope Y reference level, with the
                // scale of their own window and axis. The RF envelope X reference level keeps the
                // linear providers set earlier.
                SetupScpiCommand(measNode);
        }
        /// <summary>
        /// Single impedance object, also set as the Impedance of the RF envelope Y reference level.
        /// </summary>
        IImpedanceParameter m_CommonImpedance;
        #region Rf Env Display Members
        /// <summary>
        /// RF envelope window X axis: reference level, scale per division, reference position and
        /// auto-scale. The same four-part layout repeats for Y and for the rise and fall windows.
        /// </summary>
        ITimeParameter m_XRefLevel_RfEnv;
        ITimeParameter m_XScalePerDiv_RfEnv;
        IEnumParameter m_XRefPosition_RfEnv;
        IBooleanParameter m_XAutoScale_RfEnv;

        /// <summary>
        /// RF envelope Y axis. The reference level's step and knob providers read
        /// m_YScalePerDiv_RfEnv.
        /// </summary>
        IAmplitudeParameter m_YRefLevel_RfEnv;
        IRelativeAmplitudeParameter m_YScalePerDiv_RfEnv;
        IEnumParameter m_YRefPosition_RfEnv;
        IBooleanParameter m_YAutoScale_RfEnv;

        #endregion Rf Env Display Members

        #region Rise Display Members
        /// <summary>
        /// Rise window members. Each reference level is tied to the scale per division of the same
        /// axis through the nested providers.
        /// </summary>
        ITimeParameter m_XRefLevel_Rise;
        ITimeParameter m_XScalePerDiv_Rise;
        IEnumParameter m_XRefPosition_Rise;
        IBooleanParameter m_XAutoScale_Rise;

        IAmplitudeParameter m_YRefLevel_Rise;
        IRelativeAmplitudeParameter m_YScalePerDiv_Rise;
        IEnumParameter m_YRefPosition_Rise;
        IBooleanParameter m_YAutoScale_Rise;

        #endregion Rise Display Members

        #region Fall Display Members
        /// <summary>
        /// Fall window members, built like the rise ones but bound under VIEW2:WINDow2.
        /// </summary>
        ITimeParameter m_XRefLevel_Fall;
        ITimeParameter m_XScalePerDiv_Fall;
        IEnumParameter m_XRefPosition_Fall;
        IBooleanParameter m_XAutoScale_Fall;

        IAmplitudeParameter m_YRefLevel_Fall;
        IRelativeAmplitudeParameter m_YScalePerDiv_Fall;
        IEnumParameter m_YRefPosition_Fall;
        IBooleanParameter m_YAutoScale_Fall;

        #endregion Fall Display Members

        /// <summary>
        /// Window-wide trace and overlay switches. Most have a command path under VIEW1, and four
        /// also have a fixed PVTime alias.
        /// </summary>
        IBooleanParameter m_MaxHoldState;
        IBooleanParameter m_MinHoldState;
        IBooleanParameter m_DoYAutoScale_RfEnv;
        IBooleanParameter m_LimitMaskState;
        IBooleanParameter m_AllowToShowLimitMask;
        IBooleanParameter m_TriggerLineState;
        IBooleanParameter m_BurstLineState;
        IBooleanParameter m_RampLineState;

        /// <summary>
        /// Protected, so derived factories can reach the view selection.
        /// </summary>
        protected IEnumParameter m_ViewSwitch;
        protected IIntParameter m_ViewSwitchNum;

        /// <summary>
        /// Registers a primary command path for each bound parameter, then alias paths. Primary
        /// paths sit under VIEW1 for the RF envelope window, and under VIEW2 for the rise window
        /// (WINDow) and the fall window (WINDow2). In SCPI, square brackets mark optional nodes, so
        /// X:RLEVel and X:SCALe:RLEVel name the same command.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            // The node string is used as given. For a node of PVTime the prefix is
            // :DISPlay:PVTime, so the first binding below becomes :DISPlay:PVTime:VIEW1[:SELect].
            string displayNode = ":DISPlay:" + node;

            // Both forms of view selection share the VIEW1 prefix: the enum parameter under SELect
            // and the integer under NSELect.
            SetScpiCommand(m_ViewSwitch, displayNode + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewSwitchNum, displayNode +":VIEW1:NSELect"); 


            //View1 RF Envelope
            SetScpiCommand(m_XRefLevel_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel");
            // RF envelope bindings follow one pattern: VIEW1:WINDow:TRACe, then the axis letter,
            // the optional SCALe node and the setting.
            SetScpiCommand(m_XScalePerDiv_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition");
            // Auto-scale switches on both axes are bound to COUPle paths.
            SetScpiCommand(m_XAutoScale_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_YRefLevel_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScalePerDiv_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPosition_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScale_RfEnv, displayNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");

            // The hold switches sit under TRACe. The limit mask, trigger, burst and ramp switches
            // hang directly off VIEW1:WINDow.
            SetScpiCommand(m_MaxHoldState, displayNode + ":VIEW1:WINDow:TRACe:MAXHold[:STATe]");
            SetScpiCommand(m_MinHoldState, displayNode + ":VIEW1:WINDow:TRACe:MINHold[:STATe]");
            SetScpiCommand(m_LimitMaskState, displayNode + ":VIEW1:WINDow:LIMit:MASk");
            SetScpiCommand(m_TriggerLineState, displayNode + ":VIEW1:WINDow:TRIGger[:STATe]");
            SetScpiCommand(m_BurstLineState, displayNode + ":VIEW1:WINDow:BLINes[:STATe]");
            SetScpiCommand(m_RampLineState, displayNode + ":VIEW1:WINDow:RAMP[:STATe]");

            //View2 Rise
            SetScpiCommand(m_XRefLevel_Rise, displayNode + ":VIEW2:WINDow:TRACe:X[:SCALe]:RLEVel");
            // Rise window bindings use VIEW2 with the plain WINDow node.
            SetScpiCommand(m_XScalePerDiv_Rise, displayNode + ":VIEW2:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_Rise, displayNode + ":VIEW2:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScale_Rise, displayNode + ":VIEW2:WINDow:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_YRefLevel_Rise, displayNode + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScalePerDiv_Rise, displayNode + ":VIEW2:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPosition_Rise, displayNode + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScale_Rise, displayNode + ":VIEW2:WINDow:TRACe:Y[:SCALe]:COUPle");

            //View2 Fall
            SetScpiCommand(m_XRefLevel_Fall, displayNode + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel");
            // Fall window bindings differ from the rise ones only by using WINDow2 under VIEW2.
            SetScpiCommand(m_XScalePerDiv_Fall, displayNode + ":VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_Fall, displayNode + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScale_Fall, displayNode + ":VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_YRefLevel_Fall, displayNode + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScalePerDiv_Fall, displayNode + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPosition_Fall, displayNode + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScale_Fall, displayNode + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle");

            // These four overlay switches also accept a fixed :DISPlay:PVTime path that does not
            // use the node argument, so they keep this path whatever node was passed in.
            SetScpiCommandAlias(m_LimitMaskState, ":DISPlay:PVTime:LIMit:MASK");
            SetScpiCommandAlias(m_TriggerLineState, ":DISPlay:PVTime:TRIGger[:STATe]");
            SetScpiCommandAlias(m_BurstLineState, ":DISPlay:PVTime:BLINes[:STATe]");
            SetScpiCommandAlias(m_RampLineState, ":DISPlay:PVTime:RAMP[:STATe]");

                 
            // These shorter aliases drop the VIEW level and number the windows in sequence: the RF
            // envelope window as WINDow, rise as WINDow2, fall as WINDow3. Because the rise
            // primary path uses VIEW2:WINDow and the fall one VIEW2:WINDow2, the window numbers
            // differ between the two forms.
            SetScpiCommandAlias(m_XRefLevel_RfEnv, displayNode + ":WINDow:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_XScalePerDiv_RfEnv, displayNode + ":WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_XRefPosition_RfEnv, displayNode + ":WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_XAutoScale_RfEnv, displayNode + ":WINDow:TRACe:X[:SCALe]:COUPle");
            SetScpiCommandAlias(m_YRefLevel_RfEnv, displayNode + ":WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_YScalePerDiv_RfEnv, displayNode + ":WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_YRefPosition_RfEnv, displayNode + ":WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_YAutoScale_RfEnv, displayNode + ":WINDow:TRACe:Y[:SCALe]:COUPle");

            // Rise window short aliases under WINDow2, which is the node that names the fall
            // window in the VIEW2 primary paths.
            SetScpiCommandAlias(m_XRefLevel_Rise, displayNode + ":WINDow2:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_XScalePerDiv_Rise, displayNode + ":WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_XRefPosition_Rise, displayNode + ":WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_XAutoScale_Rise, displayNode + ":WINDow2:TRACe:X[:SCALe]:COUPle");
            SetScpiCommandAlias(m_YRefLevel_Rise, displayNode + ":WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_YScalePerDiv_Rise, displayNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_YRefPosition_Rise, displayNode + ":WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_YAutoScale_Rise, displayNode + ":WINDow2:TRACe:Y[:SCALe]:COUPle");

            // Fall window short aliases under WINDow3, while its primary path uses WINDow2.
            SetScpiCommandAlias(m_XRefLevel_Fall, displayNode + ":WINDow3:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_XScalePerDiv_Fall, displayNode + ":WINDow3:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_XRefPosition_Fall, displayNode + ":WINDow3:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_XAutoScale_Fall, displayNode + ":WINDow3:TRACe:X[:SCALe]:COUPle");
            SetScpiCommandAlias(m_YRefLevel_Fall, displayNode + ":WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_YScalePerDiv_Fall, displayNode + ":WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_YRefPosition_Fall, displayNode + ":WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_YAutoScale_Fall, displayNode + ":WINDow3:TRACe:Y[:SCALe]:COUPle");


            //alias
            SetScpiCommandAlias(m_XRefLevel_RfEnv, "[:SENSe]:PVTime:XSCale:XRValue");
            // The RF envelope X scale and X position also answer under [:SENSe]:PVTime:XSCale,
            // like the X reference level alias just above. These paths do not use the node
            // argument either.
            SetScpiCommandAlias(m_XScalePerDiv_RfEnv, "[:SENSe]:PVTime:XSCale:XPDivision");
            SetScpiCommandAlias(m_XRefPosition_RfEnv, "[:SENSe]:PVTime:XSCale:XRPosition");
        }

    }
}
