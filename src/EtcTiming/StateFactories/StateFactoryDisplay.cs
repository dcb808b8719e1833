/*
 * Builds the display parameters of the timing measurement: Y-axis scaling, reference position,
 * view selection, two status flags and the connect-points switch. The constructor creates each
 * parameter and gives it its defaults, then calls Initialize, which registers SCPI commands under
 * ":DISPlay:TIMing" for the view and connect-points parameters. The nested provider classes decide
 * how knob turns and step keys move values. The reference level moves by amounts read from the
 * live scale-per-division parameter, so that parameter has to exist before the reference-level
 * providers are attached. Scale per division changes in proportion to its own value.
 */
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.EtcTiming.Enums;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.MAC.PhysicsEnums;
using System.ComponentModel;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
        //************* State Factory Root in MAC **************************************
        //****** This factory defines the states (i.e. parameters) ********************
        //****** These will be part of the publicly exposed device model ***********      
        [DesignerCategory("")]
        public class StateFactoryDisplay : StateFactoryBase
        {
            /// <summary>
            /// Impedance shared with the reference-level parameter, so it is built first in the
            /// constructor and then passed to that parameter.
            /// </summary>
            private IImpedanceParameter _CommonImpedance;
            private IBooleanParameter _IsDirty;       //used for overlays; 
            private IBooleanParameter _ResultsUpdated;  //used alert the UI that measurent results have been updated

            // Overlays
            private IEnumParameter _ViewType; //  Result display selection
            /// <summary>
            /// View number whose minimum and maximum are both 1, so 1 is the only value it accepts,
            /// matching the single member of the view enum.
            /// </summary>
            private IIntParameter _ViewTypeNum;


            // Amplitude
            private IBooleanParameter _DoYAutoScale_Timing; // scales Y axis for best fit on click
            private IBooleanParameter _YAutoScale_Timing; // to enable / disable auto scaling every measurement time
            private IAmplitudeParameter _YRefLevel_Timing; // determines highest value in y axis
            private IEnumParameter _YRefPosition_Timing; // position of reference in y axis; top center bottom
            private IRelativeAmplitudeParameter _YScalePerDiv_Timing; // scale/div for y axis 
            IOnOffParameter _ConnectDisplayPoints; // for "Connect Display Points" setting in display menu

            /// <summary>
            /// Knob ticks per revolution for the reference level and scale/div parameters. Both are
            /// static and shared by every instance.
            /// </summary>
            private static int _RefLevelRpgRate = 24;
            private static int _ScalePdivRpgRate = 24;
            #region constructor


            /// <summary>
            /// Constructor for the State Factory
            /// </summary>
            /// <param name="data">data dictionary</param>
            public StateFactoryDisplay(IDataDictionary data)
                : base("StateFactoryDisplay")
            {


                // Created before the reference level because that parameter takes this object as
                // its impedance.
                _CommonImpedance = new ImpedanceParameter();
                _CommonImpedance.Key = "TIM_CommonImpedance";
                _CommonImpedance.FormatString = "{0:A5}Ω";
                _CommonImpedance.DefaultValue = 50;
                _CommonImpedance.Value = 50;

                // Amplitude
                _YRefLevel_Timing = new AmplitudeParameter();
                _YRefLevel_Timing.Key = "TIM_YRefLevel_Timing";
                _YRefLevel_Timing.DisplayName = "Ref Value";
                _YRefLevel_Timing.Impedance = _CommonImpedance;
                _YRefLevel_Timing.FormatString = "{0:A4}dBm";
                _YRefLevel_Timing.FormattedValue = "-10.000 dBm";
                // Reference level is limited to -250 to +250 and starts at 10. Its step and knob
                // providers are attached only after scale/div exists.
                _YRefLevel_Timing.MaxValue = 250;
                _YRefLevel_Timing.MinValue = -250;
                _YRefLevel_Timing.RpgTicksPerRevolution = StateFactoryDisplay._RefLevelRpgRate;
                _YRefLevel_Timing.DefaultValue = 10;
                _YRefLevel_Timing.Value = 10;
                _YRefLevel_Timing.SaveRecallType = SaveRecallType.DataSetSim;


                _YScalePerDiv_Timing = new RelativeAmplitudeParameter();
                _YScalePerDiv_Timing.Key = "TIM_YScalePerDiv_Timing";
                _YScalePerDiv_Timing.DisplayName = "Scale/Div";
                _YScalePerDiv_Timing.FormatString = "{0:A4}dB";
                _YScalePerDiv_Timing.MaxValue = 20;
                // Scale/div is limited to 0.1 to 20 dB. Step keys use the ThreePPDStepProvider,
                // and knob turns use ScalePdivRpgProvider, which changes the value by a tenth of
                // itself per tick.
                _YScalePerDiv_Timing.MinValue = 0.1;
                _YScalePerDiv_Timing.StepProvider = new ThreePPDStepProvider();
                _YScalePerDiv_Timing.RpgProvider = new ScalePdivRpgProvider(data);
                _YScalePerDiv_Timing.RpgTicksPerRevolution = StateFactoryDisplay._ScalePdivRpgRate;
                _YScalePerDiv_Timing.DefaultValue = 10;
                _YScalePerDiv_Timing.Value = 10;
                _YScalePerDiv_Timing.SaveRecallType = SaveRecallType.DataSetSim;
                

                _YRefPosition_Timing = new EnumParameter<YRefPosition>();
                _YRefPosition_Timing.Key = "TIM_YRefPosition_Timing";
                // Each member pairs an enum value with a display name, a SCPI-style keyword and an
                // index.
                _YRefPosition_Timing.Members.Add(new EnumMemberInfo(YRefPosition.Top, "Top", "TOP", 0));
                _YRefPosition_Timing.Members.Add(new EnumMemberInfo(YRefPosition.Center, "Center", "CENTer", 1));
                _YRefPosition_Timing.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, "Bottom", "BOTTom", 2));
                _YRefPosition_Timing.DefaultValue = YRefPosition.Top;
                _YRefPosition_Timing.Value = YRefPosition.Top;
                _YRefPosition_Timing.SaveRecallType = SaveRecallType.DataSetSim;


                _YAutoScale_Timing = new BooleanParameter();
                _YAutoScale_Timing.Key = "TIM_YAutoScale_Timing";
                _YAutoScale_Timing.DisplayName = "Auto Scaling";
                _YAutoScale_Timing.DefaultValue = false;
                _YAutoScale_Timing.Value = _YAutoScale_Timing.DefaultValue;
                _YAutoScale_Timing.SaveRecallType = SaveRecallType.DataSetSim;


                _DoYAutoScale_Timing = new BooleanParameter();
                _DoYAutoScale_Timing.Key = "TIM_DoYAutoScale_Timing";
                _DoYAutoScale_Timing.DefaultValue = false;
                _DoYAutoScale_Timing.Value = _DoYAutoScale_Timing.DefaultValue;
                _DoYAutoScale_Timing.SaveRecallType = SaveRecallType.DataSetSim;            

                
                _ViewType = new EnumParameter<ViewType>();
                _ViewType.Key = "TIM_ViewType";
                // Timing is the only view member, so the selection has one choice. This agrees
                // with the 1..1 range of the view number.
                _ViewType.Members.Add(new EnumMemberInfo(ViewType.Timing, "Timing", "TIM", 0));
                _ViewType.DefaultValue = ViewType.Timing;
                _ViewType.Value = ViewType.Timing;
                _ViewType.SaveRecallType = SaveRecallType.DataSetSim;             

                _ViewTypeNum = new IntParameter();
                _ViewTypeNum.Key = "TIM_ViewTypeNum";
                _ViewTypeNum.MinValue = 1;
                _ViewTypeNum.MaxValue = 1;
                _ViewTypeNum.DefaultValue = 1;
                _ViewTypeNum.Value = 1;
                _ViewTypeNum.SaveRecallType = SaveRecallType.DataSetSim;
                

                // Dirty Marker
                _IsDirty = new BooleanParameter();
                // The dirty and results-updated flags are the only parameters here with no
                // SaveRecallType set. Both start false.
                _IsDirty.Key = "TIM_DirtyMarker";
                _IsDirty.DefaultValue = false;
                _IsDirty.Value = _IsDirty.DefaultValue;

                // Results Updated
                _ResultsUpdated = new BooleanParameter();
                _ResultsUpdated.Key = "TIM_ResultsUpdated";
                _ResultsUpdated.DefaultValue = false;
                _ResultsUpdated.Value = _ResultsUpdated.DefaultValue;

                //assign the refLevel step/rpg providers as soon as the scalePdiv object is ready
                _YRefLevel_Timing.StepProvider = new RefLevelStepProvider(_YScalePerDiv_Timing);
                // Both providers keep the scale/div parameter object and read its Value on every
                // call, so later scale changes alter the step size without re-attaching anything.
                _YRefLevel_Timing.RpgProvider = new RefLevelRpgProvider(_YScalePerDiv_Timing);
      

                _ConnectDisplayPoints = new OnOffParameter();
                _ConnectDisplayPoints.Key = "TIM_ConnectDisplayPoints";
                _ConnectDisplayPoints.DefaultValue = OnOffValue.On;
                _ConnectDisplayPoints.Value = _ConnectDisplayPoints.DefaultValue;
                _ConnectDisplayPoints.DisplayName = "Connect Display Points";
                _ConnectDisplayPoints.SaveRecallType = SaveRecallType.DataSetSim;



                // Runs last because SCPI registration takes the parameter objects, which must
                // already be built.
                Initialize();
            }
            #endregion constructor

            #region Initialization

            private void Initialize()
            {
                // Prefix for every command registered below; for example, connect-points becomes
                // ":DISPlay:TIMing:CPOints".
                string node = ":DISPlay:TIMing";
                SetupScpiCommand(node);


            }
            #endregion Initialization

            #region commands
            /// <summary>
            /// Registers the SCPI commands for the display parameters.
            /// </summary>
            protected void SetupScpiCommand(string node)
            {
                // Only the view type, view number and connect-points parameters get SCPI commands.
                // The amplitude parameters get none here.
                SetScpiCommand(_ViewType, node + ":VIEW[:SELect]", true, true);
                SetScpiCommand(_ViewTypeNum, node + ":VIEW:NSELect", true, true);
                SetScpiCommand(_ConnectDisplayPoints, node + ":CPOints", true, true);
            }
            #endregion

            #region defining scale/div providers, step and rpg
            [DesignerCategory("")]
            public class RefLevelRpgProvider : INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
            {
                /// <summary>
                /// Scale/div parameter whose current value sets the size of a knob move.
                /// </summary>
                private IDoubleParameter _ScaleDiv;


                public RefLevelRpgProvider(IDoubleParameter scaleDiv)
                {
                    _ScaleDiv = scaleDiv;
                }

                public double GetNextValue(double curVal, int numTicks)
                {
                        // Each tick moves one tenth of a division. With scale/div at 10 dB and 3
                        // ticks, deltaY is 3 and the level rises by 3. Negative ticks move it
                        // down.
                        double deltaY = numTicks * _ScaleDiv.Value / 10;
                    
                    return curVal + deltaY;
                }
            }


            [DesignerCategory("")]
            public class RefLevelStepProvider : INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
            {
                private IDoubleParameter _ScaleDiv;

                public RefLevelStepProvider(IDoubleParameter scaleDiv)
                {
                    _ScaleDiv = scaleDiv; // assigns paramter to the scale/div parameter
                }

                /// <summary>
                /// Only the sign of stepCount matters, and each step moves exactly one division.
                /// </summary>
                public double GetNextValue(double curVal, int stepCount)
                {
                    double value = _ScaleDiv.Value;
                   

                    // Any negative count moves down one division, while zero or a positive count
                    // moves up one. With curVal 10 and scale 10, the result is 0 or 20.
                    if (stepCount < 0)
                    {

                        return curVal - value;
                    }
                    return curVal + value;
                }
            }


            [DesignerCategory("")]
            public class ScalePdivRpgProvider : INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
            {
                /// <summary>
                /// The state argument is accepted and not stored.
                /// </summary>
                public ScalePdivRpgProvider(IDataDictionary state)
                {

                }

                public double GetNextValue(double curVal, int numTicks)
                {
                    // The change is proportional to the current value. For example, from 10 with 2
                    // ticks: deltaY is 2, giving 12, and -1 tick gives 9. No limits are applied
                    // here.
                    double deltaY = numTicks * curVal / 10;
                    return curVal + deltaY;                    
                }
            }
            #endregion defining scale/div providers, step and rpg
        }
}
