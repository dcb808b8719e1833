using System.ComponentModel;
using System.Linq;

using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;
using BriroDor.Dsp;
using BriroDor.Vsa.Interfaces;

using BriroDor.Utils;

namespace BriroDor.Measurements.TxPower
{
    #region StateFactoryDisplay

    //------------------------------------------------------------------
    // StateFactoryDisplay
    //------------------------------------------------------------------
    [DesignerCategory("")]
    public class StateFactoryDisplay : StateFactoryBase
    {
        // RPG ticks per revolution for Reference level
        private static int m_refLevelRpgRate = 24;

        #region Private displayed members

        // Fields for RF Env manual plot
        private IImpedanceParameter m_CommonImpedance;
        private ITimeParameter m_XRefLevel_RfEnv;
        private ITimeParameter m_XScalePerDiv_RfEnv;
        private IEnumParameter m_XRefPosition_RfEnv;
        private IBooleanParameter m_XAutoScale_RfEnv;
        private IAmplitudeParameter m_YRefLevel_RfEnv;
        private IRelativeAmplitudeParameter m_YScalePerDiv_RfEnv;
        private IEnumParameter m_YRefPosition_RfEnv;
        private IBooleanParameter m_YAutoScale_RfEnv;
        private IBooleanParameter m_BarGraphState;
        private IBooleanParameter m_MaxHoldState;
        private IBooleanParameter m_MinHoldState;
        private IBooleanParameter m_DoYAutoScale_RfEnv;
        private IBooleanParameter m_ResultsUpdated;

        private IBooleanParameter m_TdscdmaTxpBarDisplay;
        #endregion


        /// <summary>
        /// TxP StateFactoryDisplay
        /// Intializes a new instance of the <see/>StateFactoryDisplay class
        /// </summary>
        /// <param name="data">Data dictionary</param>
        /// <param name="theMeas">The Meas</param>
        public StateFactoryDisplay(IDataDictionary data, TxPowerMeas theMeas)
            : base("StateFactoryDisplay")
        {
            // The measurement's remote name becomes part of every display command path built
            // below.
            string node = theMeas.ScpiName;

            // The Y reference level takes its impedance from this parameter, so it must exist
            // before the Y reference is built.
            m_CommonImpedance = new ImpedanceParameter();
            m_CommonImpedance.Key = "TXP_CommonImpedance";
            m_CommonImpedance.FormatString = "{0:A5}Ω";
            m_CommonImpedance.DefaultValue = 50;
            m_CommonImpedance.Value = 50;


            // X Ref Level
            m_XRefLevel_RfEnv = new TimeParameter();
            m_XRefLevel_RfEnv.Key = "TXP_XRefLevel_RfEnv";
            m_XRefLevel_RfEnv.FormatString = "{0:A5}s";
            m_XRefLevel_RfEnv.FormattedValue = "1.000 s";
            m_XRefLevel_RfEnv.DisplayName = "X Ref";
            m_XRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(64e-6);   //= 64us  
            m_XRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(200e-6);   // = 200us 
            // Shared with any other parameter using this static rate; changing it affects the knob
            // feel of all of them.
            m_XRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_RfEnv.MaxValue = 10;
            m_XRefLevel_RfEnv.MinValue = -10;
            m_XRefLevel_RfEnv.DefaultValue = 0;
            m_XRefLevel_RfEnv.Value = m_XRefLevel_RfEnv.DefaultValue;
            m_XRefLevel_RfEnv.SaveRecallType = SaveRecallType.Instance; //save reference level

            // X Scale per Div
            m_XScalePerDiv_RfEnv = new TimeParameter();
            m_XScalePerDiv_RfEnv.Key = "TXP_XScalePerDiv_RfEnv";
            m_XScalePerDiv_RfEnv.DisplayName = "X Scale/Div";
            m_XScalePerDiv_RfEnv.FormatString = "{0:A5}s";
            m_XScalePerDiv_RfEnv.FormattedValue = "1.0 s";
            m_XScalePerDiv_RfEnv.MaxValue = 1;
            m_XScalePerDiv_RfEnv.MinValue = 1e-9;
            m_XScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_XScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider();
            // Reads the sweep time once at construction, so the default scale spans the sweep over
            // ten divisions. Example: a 10 ms sweep gives 1 ms/div. Later sweep time changes do
            // not move this default.
            double sweepTime = data.SafeGet<ITimeParameter>("TXP_SweepTime").Value; //query sweep time 
            m_XScalePerDiv_RfEnv.DefaultValue = sweepTime / 10;
            m_XScalePerDiv_RfEnv.Value = m_XScalePerDiv_RfEnv.DefaultValue;
            m_XScalePerDiv_RfEnv.SaveRecallType = SaveRecallType.Instance; //save x scale per div

            // X Ref Position
            m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            m_XRefPosition_RfEnv.Key = "TXP_XRefPosition_RfEnv";
            m_XRefPosition_RfEnv.DefaultValue = XRefPosition.Left;
            m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;
            m_XRefPosition_RfEnv.SaveRecallType = SaveRecallType.Instance;

            // X Auto Scale
            m_XAutoScale_RfEnv = new BooleanParameter();
            m_XAutoScale_RfEnv.Key = "TXP_XAutoScale_RfEnv";
            m_XAutoScale_RfEnv.DisplayNameGetMethod = delegate
            {
                return BriroDor.Application.ResourceCatalog.SoftpanelResources.AutoScaling;
            };
            m_XAutoScale_RfEnv.DefaultValue = true;
            m_XAutoScale_RfEnv.Value = true; // Default is to start up Auto
            m_XAutoScale_RfEnv.SaveRecallType = SaveRecallType.Instance;

            // Y Ref Level
            m_YRefLevel_RfEnv = new AmplitudeParameter();
            // These Y keys carry no TXP prefix, unlike the X keys, so any lookup by name must use
            // them exactly as written.
            m_YRefLevel_RfEnv.Key = "YRefValue";
            m_YRefLevel_RfEnv.DisplayName = "Y Ref";
            m_YRefLevel_RfEnv.Impedance = m_CommonImpedance;
            m_YRefLevel_RfEnv.FormatString = "{0:A4}dBm";
            m_YRefLevel_RfEnv.FormattedValue = "-10.000 dBm";
            m_YRefLevel_RfEnv.MaxValue = 250;
            m_YRefLevel_RfEnv.MinValue = -250;
            m_YRefLevel_RfEnv.DefaultValue = 10;
            m_YRefLevel_RfEnv.Value = 10;
            m_YRefLevel_RfEnv.SaveRecallType = SaveRecallType.Instance; //save reference level

            // Y Scale per Div
            m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            m_YScalePerDiv_RfEnv.Key = "YScalePerDiv";
            m_YScalePerDiv_RfEnv.DisplayName = "Y Scale/Div";
            m_YScalePerDiv_RfEnv.FormatString = "{0:A4}dB";
            m_YScalePerDiv_RfEnv.MaxValue = 20;
            m_YScalePerDiv_RfEnv.MinValue = .1;
            // Repeats the assignment just above; the effective minimum is still 0.1 dB.
            m_YScalePerDiv_RfEnv.MinValue = .1;
            m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_YScalePerDiv_RfEnv.RpgProvider = new LinearSequenceProvider(.1);
            m_YScalePerDiv_RfEnv.DefaultValue = 10;
            m_YScalePerDiv_RfEnv.Value = 10;
            m_YScalePerDiv_RfEnv.SaveRecallType = SaveRecallType.Instance;

            // Y Ref Position
            m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            m_YRefPosition_RfEnv.Key = "YRefPosition";
            m_YRefPosition_RfEnv.DefaultValue = YRefPosition.Top;
            m_YRefPosition_RfEnv.Value = YRefPosition.Top;
            m_YRefPosition_RfEnv.SaveRecallType = SaveRecallType.Instance;


            // Y Auto Scale
            m_YAutoScale_RfEnv = new BooleanParameter();
            m_YAutoScale_RfEnv.Key = "TXP_YAutoScale_RfEnv";
            m_YAutoScale_RfEnv.DisplayNameGetMethod = delegate
            {
                return BriroDor.Application.ResourceCatalog.SoftpanelResources.AutoScaling;
            };
            m_YAutoScale_RfEnv.DefaultValue = true;
            m_YAutoScale_RfEnv.Value = true; // Default is to start up Auto	
            m_YAutoScale_RfEnv.SaveRecallType = SaveRecallType.Instance;

            // Bar graph, max hold and min hold all start off and are saved per instance.
            m_BarGraphState = new BooleanParameter();
            m_BarGraphState.Key = "TXP_BarGraphState";
            m_BarGraphState.DisplayName = "BarGraphState";
            m_BarGraphState.DefaultValue = false;
            m_BarGraphState.Value = m_BarGraphState.DefaultValue;
            m_BarGraphState.SaveRecallType = SaveRecallType.Instance;


            m_MaxHoldState = new BooleanParameter();
            m_MaxHoldState.Key = "TXP_MaxHoldState";
            m_MaxHoldState.DisplayName = "MaxHoldState";
            m_MaxHoldState.DefaultValue = false;
            m_MaxHoldState.Value = m_MaxHoldState.DefaultValue;
            m_MaxHoldState.SaveRecallType = SaveRecallType.Instance;


            m_MinHoldState = new BooleanParameter();
            m_MinHoldState.Key = "TXP_MinHoldState";
            m_MinHoldState.DisplayName = "MinHoldState";
            m_MinHoldState.DefaultValue = false;
            m_MinHoldState.Value = m_MinHoldState.DefaultValue;
            m_MinHoldState.SaveRecallType = SaveRecallType.Instance;

            // Y Auto Scale
            m_DoYAutoScale_RfEnv = new BooleanParameter();
            m_DoYAutoScale_RfEnv.Key = "TXP_DoYAutoScale_RfEnv";
            m_DoYAutoScale_RfEnv.DefaultValue = false;
            m_DoYAutoScale_RfEnv.Value = m_DoYAutoScale_RfEnv.DefaultValue;
            m_DoYAutoScale_RfEnv.SaveRecallType = SaveRecallType.Instance;

            // Results Has Been Updated
            m_ResultsUpdated = new BooleanParameter();
            // Not given a save/recall type, unlike the other display settings here.
            m_ResultsUpdated.Key = "TXP_ResultsUpdated";
            m_ResultsUpdated.DefaultValue = false;
            m_ResultsUpdated.Value = m_ResultsUpdated.DefaultValue;

            // These providers are attached only after the Y scale/div parameter exists, since both
            // read its live value on every step, so a later change to scale/div changes how far
            // the reference level moves.
            m_YRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(m_YScalePerDiv_RfEnv);
            m_YRefLevel_RfEnv.RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_RfEnv);

            // Construct SCPI commands
            SetupScpiCommand(node);

            m_TdscdmaTxpBarDisplay = new BooleanParameter();
            m_TdscdmaTxpBarDisplay.Key = "TXP_TdscdmaTxpBarDisplay";
            m_TdscdmaTxpBarDisplay.DisplayName = "TXP_TdscdmaTxpBarDisplay";
            m_TdscdmaTxpBarDisplay.DefaultValue = false;
            m_TdscdmaTxpBarDisplay.Value = false;
            m_TdscdmaTxpBarDisplay.SaveRecallType = SaveRecallType.Instance;
        }

        protected void SetupScpiCommand(string node)
        {
            // Example: a node of TXP produces ":DISPlay:TXP[:VIEW]:WINDow:TRACe:X[:SCALe]:RLEVel"
            // for the X reference level.
            string channel = ":DISPlay:" + node;

            SetScpiCommand(m_XRefLevel_RfEnv, channel + "[:VIEW]:WINDow:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScalePerDiv_RfEnv, channel + "[:VIEW]:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_RfEnv, channel + "[:VIEW]:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScale_RfEnv, channel + "[:VIEW]:WINDow:TRACe:X[:SCALe]:COUPle");

            SetScpiCommand(m_YRefLevel_RfEnv, channel + "[:VIEW]:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScalePerDiv_RfEnv, channel + "[:VIEW]:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPosition_RfEnv, channel + "[:VIEW]:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScale_RfEnv, channel + "[:VIEW]:WINDow:TRACe:Y[:SCALe]:COUPle");

            // The bar graph path omits the view, window and trace levels that the hold commands
            // include.
            SetScpiCommand(m_BarGraphState, channel + ":BARGraph[:STATe]");
            SetScpiCommand(m_MaxHoldState, channel + "[:VIEW]:WINDow:TRACe:MAXHold[:STATe]");
            SetScpiCommand(m_MinHoldState, channel + "[:VIEW]:WINDow:TRACe:MINHold[:STATe]");
        }

        /// <summary>
        /// The ScalePdivRpgProvider class designer category.
        /// Designed to return an rpg value
        /// </summary>
        [DesignerCategory("")]
        public class ScalePdivRpgProvider : INumericStepProvider<double>
        {
            /// <summary>
            /// Get next value to the provider.
            /// </summary>
            /// <param name="curVal"><see cref="IParameter.Value"/></param>
            /// <param name="numTicks">The num ticks</param>
            /// <returns>The next value</returns>
            public double GetNextValue(double curVal, int numTicks)
            {
                // Calculate the scale per division value.
                // The scale per division value is the current value devided by 10.
                double scalePerDivision = curVal / 10;

                // The new value is the current value plus one scale per division step per tick.
                double tmpValue = numTicks * scalePerDivision;
                // Each tick adds a tenth of the current value, compounding over ticks. Example: 1
                // ms with 2 ticks gives 1.2 ms; a negative tick count shrinks the value, and -10
                // ticks gives zero, below the 1 ns minimum.
                return curVal + tmpValue;
            }
        }

        /// <summary>
        /// The RefLevelStepProvider class provides the step value for reference level
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelStepProvider : INumericStepProvider<double>
        {
            // Data members
            private IDoubleParameter m_ScaleDiv;

            /// <summary>
            /// Intializes a new instance of the <see cref="RefLevelStepProvider"/> class
            /// </summary>
            /// <param name="scaleDiv">the scale div parametrer</param>
            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Get the next value from the reference level
            /// </summary>
            /// <param name="curVal">Value to get the next value from</param>
            /// <param name="stepCount">The step coount</param>
            /// <returns>The next value</returns>
            public double GetNextValue(double curVal, int stepCount)
            {
                // One step always moves by exactly one division regardless of the step count; only
                // its sign matters, so a count of 0 steps upward. Example: at 10 dB/div, -3 steps
                // takes -10 dBm to -20 dBm.
                double scaleDiv = m_ScaleDiv.Value;
                double val = 0;
                if (stepCount < 0)
                {
                    val = curVal - scaleDiv;
                }
                else
                {
                    val = curVal + scaleDiv;
                }
                return val;
            }
        }

        /// <summary>
        /// The RefLevelRpgProvider provides the step value for reference level.
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelRpgProvider : INumericStepProvider<double>
        {
            // Data members
            private IDoubleParameter m_ScaleDiv;

            /// <summary>
            /// Intializes a new instance of the <see cref="RefLevelRpgProvider"/> class
            /// </summary>
            /// <param name="scaleDiv">the scale div parametrer</param>
            public RefLevelRpgProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Get the next value for reference level
            /// </summary>
            /// <param name="curVal">Value to get the next value from</param>
            /// <param name="numTicks">The number of ticks from Rpg spinner</param>
            /// <returns>The next value</returns>
            public double GetNextValue(double curVal, int numTicks)
            {
                // Each knob tick moves a tenth of a division. Example: at 10 dB/div, 5 ticks move
                // the reference level by 5 dB.
                double scaleDiv = m_ScaleDiv.Value / 10; //ref level value is 10% of the Y scale/div value
                double tmpValue = numTicks * scaleDiv;
                return curVal + tmpValue;
            }
        }
    }

    #endregion
}
