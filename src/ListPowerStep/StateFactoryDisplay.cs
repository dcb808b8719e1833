/*
 * Builds the display settings for the list power step measurement: axis scaling for the RF
 * envelope view, bar geometry arrays, a view selector, per-step result enable flags and a result
 * calculation type. The constructor gives each parameter its key, limits and default, wires the Y
 * reference level's step and RPG providers to the live Y scale-per-division parameter, and finally
 * calls Initialize to bind SCPI paths under :DISPlay:LPSTep. The three nested providers compute
 * the next value when a parameter is stepped or turned by RPG ticks, each deriving its increment
 * from a current value rather than a fixed size.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;
using BriroDor.BackusDsp;
using BriroDor.Hooks;
using BriroDor.Types;
using Agilent.TMFrameworkInternal;

using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;
using System;


namespace BriroDor.Measurements.ListPowerStep
{
    [DesignerCategory("")]
    public class StateFactoryDisplay :
        StateFactoryBase
    {
        /// <summary>
        /// Every field must be assigned before Initialize runs at the end, because SetupScpiCommand
        /// hands the field references to the base class; moving that call earlier would register
        /// unassigned fields.
        /// </summary>
        public StateFactoryDisplay(IDataDictionary data) : base("StateFactoryDisplay")
        {
            // Created first because the Y reference level below takes this same object as its
            // impedance, so both always report the same 50 Ω value.
            this.m_CommonImpedance = new ImpedanceParameter();
            this.m_CommonImpedance.Key = "LPS_CommonImpedance";
            this.m_CommonImpedance.FormatString = "{0:A5}Ω";
            this.m_CommonImpedance.DefaultValue = 50;
            this.m_CommonImpedance.Value = 50;

           
            
            // X reference level is a time value limited to -1 s through 10 s and defaults to 0 s.
            this.m_XRefLevel_RfEnv = new TimeParameter();
            this.m_XRefLevel_RfEnv.Key = "LPS_XRefLevel_RfEnv";
            this.m_XRefLevel_RfEnv.FormatString = "{0:A4}s";
            this.m_XRefLevel_RfEnv.FormattedValue = "-10.000 s";
            this.m_XRefLevel_RfEnv.DisplayName = SpanXStr+SoftpanelResources.RefValue;
            this.m_XRefLevel_RfEnv.MaxValue = 10.0;
            this.m_XRefLevel_RfEnv.MinValue = -1.0;
            // Each step or RPG increment moves the X reference by a fixed 200 µs, independent of
            // the current X scale.
            this.m_XRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(200.0 / 1000.0 / 1000.0);//200us
            this.m_XRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(200.0 / 1000.0 / 1000.0); //200us
            this.m_XRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
            this.m_XRefLevel_RfEnv.DefaultValue = 0.000;
            this.m_XRefLevel_RfEnv.Value = this.m_XRefLevel_RfEnv.DefaultValue;
            this.m_XRefLevel_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;

            // X scale per division spans 1 ns to 1 s and defaults to 1 ms; its RPG increment is
            // proportional to the current value (see ScalePdivRpgProvider).
            this.m_XScalePerDiv_RfEnv = new TimeParameter();
            this.m_XScalePerDiv_RfEnv.Key = "LPS_XScalePerDiv_RfEnv";
            this.m_XScalePerDiv_RfEnv.DisplayName = SpanXStr + SoftpanelResources.ScalePerDiv;
            this.m_XScalePerDiv_RfEnv.FormatString = "{0:A4}s";
            this.m_XScalePerDiv_RfEnv.FormattedValue = "1.0 s";
            this.m_XScalePerDiv_RfEnv.MaxValue = 1.0;
            this.m_XScalePerDiv_RfEnv.MinValue = 1e-9;
            this.m_XScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            this.m_XScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
            this.m_XScalePerDiv_RfEnv.RpgTicksPerRevolution = m_scalePdivRpgRate;
            this.m_XScalePerDiv_RfEnv.DefaultValue = 0.001;
            this.m_XScalePerDiv_RfEnv.Value = this.m_XScalePerDiv_RfEnv.DefaultValue;
            this.m_XScalePerDiv_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;

            this.m_XRefPosition_RfEnv = new EnumParameter<XRefPositionIQ>(true, null);
            this.m_XRefPosition_RfEnv.Key = "LPS_XRefPosition_RfEnv";
            this.m_XRefPosition_RfEnv.DisplayName = SpanXStr + SoftpanelResources.ReferencePosition;
            this.m_XRefPosition_RfEnv.DefaultValue = XRefPositionIQ.MIDDLE;
            this.m_XRefPosition_RfEnv.Value = this.m_XRefPosition_RfEnv.DefaultValue;
            this.m_XRefPosition_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;


            // X auto scaling starts on, while Y auto scaling below starts off.
            this.m_XAutoScale_RfEnv = new BooleanParameter();
            this.m_XAutoScale_RfEnv.Key = "LPS_XAutoScale_RfEnv";
            this.m_XAutoScale_RfEnv.DisplayName = SpanXStr + SoftpanelResources.AutoScaling;
            this.m_XAutoScale_RfEnv.DefaultValue = true;
            this.m_XAutoScale_RfEnv.Value = this.m_XAutoScale_RfEnv.DefaultValue;
            this.m_XAutoScale_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;


            this.m_YRefLevel_RfEnv = new AmplitudeParameter();
            this.m_YRefLevel_RfEnv.Key = "LPS_YRefLevel_RfEnv";
            this.m_YRefLevel_RfEnv.DisplayName = AmplitudeYStr+SoftpanelResources.RefValue;
            // Shares m_CommonImpedance rather than owning a copy.
            this.m_YRefLevel_RfEnv.Impedance = this.m_CommonImpedance;
            this.m_YRefLevel_RfEnv.FormatString = "{0:A4}dBm";
            this.m_YRefLevel_RfEnv.FormattedValue = "-10.000 dBm";
            this.m_YRefLevel_RfEnv.MaxValue = 250.0;
            this.m_YRefLevel_RfEnv.MinValue = -250.0;
            this.m_YRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
            this.m_YRefLevel_RfEnv.DefaultValue = 10.0;
            this.m_YRefLevel_RfEnv.Value = this.m_YRefLevel_RfEnv.DefaultValue;
            this.m_YRefLevel_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;

            // Y scale per division is limited to 0.1 dB through 20 dB and defaults to 10 dB; the
            // reference level's providers read this parameter's current value on every step.
            this.m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            this.m_YScalePerDiv_RfEnv.Key = "LPS_YScalePerDiv_RfEnv";
            this.m_YScalePerDiv_RfEnv.DisplayName = AmplitudeYStr + SoftpanelResources.ScalePerDiv;
            this.m_YScalePerDiv_RfEnv.FormatString = "{0:A4}dB";
            this.m_YScalePerDiv_RfEnv.MaxValue = 20.0;
            this.m_YScalePerDiv_RfEnv.MinValue = 0.1;
            this.m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            this.m_YScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
            this.m_YScalePerDiv_RfEnv.RpgTicksPerRevolution = m_scalePdivRpgRate;
            this.m_YScalePerDiv_RfEnv.DefaultValue = 10.0;
            this.m_YScalePerDiv_RfEnv.Value = this.m_YScalePerDiv_RfEnv.DefaultValue;
            this.m_YScalePerDiv_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;

            this.m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(true, null);
            this.m_YRefPosition_RfEnv.Key = "LPS_YRefPosition_RfEnv";
            this.m_YRefPosition_RfEnv.DisplayName = AmplitudeYStr + SoftpanelResources.ReferencePosition;
            this.m_YRefPosition_RfEnv.DefaultValue = YRefPosition.MIDDLE;
            this.m_YRefPosition_RfEnv.Value = this.m_YRefPosition_RfEnv.DefaultValue;
            this.m_YRefPosition_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;

            this.m_YAutoScale_RfEnv = new BooleanParameter();
            this.m_YAutoScale_RfEnv.Key = "LPS_YAutoScale_RfEnv";
            this.m_YAutoScale_RfEnv.DisplayName = AmplitudeYStr + SoftpanelResources.AutoScaling;
            this.m_YAutoScale_RfEnv.DefaultValue = false;
            this.m_YAutoScale_RfEnv.Value = this.m_YAutoScale_RfEnv.DefaultValue;
            this.m_YAutoScale_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;

            // Has no display name and no SCPI path in this file, unlike the Y auto scale flag
            // above.
            this.m_DoYAutoScale_RfEnv = new BooleanParameter();
            this.m_DoYAutoScale_RfEnv.Key = "LPS_DoYAutoScale_RfEnv";
            this.m_DoYAutoScale_RfEnv.DefaultValue = false;
            this.m_DoYAutoScale_RfEnv.Value = this.m_DoYAutoScale_RfEnv.DefaultValue;
            this.m_DoYAutoScale_RfEnv.SaveRecallType = SaveRecallTypeEnum.SetupOnly;

            // Bar state and start arrays each hold 5000 entries and, like the bar width, use
            // SaveRecallTypeEnum.All where the axis settings use SetupOnly.
            this.m_BarStateArray = new BooleanParameterArray();
            this.m_BarStateArray.Key = "LPS_BarStateArray";
            this.m_BarStateArray.Size = 5000;
            this.m_BarStateArray.DefaultValue = false;
            this.m_BarStateArray.SaveRecallType = SaveRecallTypeEnum.All;

            this.m_BarXStartArray = new TimeParameterArray();
            this.m_BarXStartArray.Key = "LPS_BarXStartArray";
            this.m_BarXStartArray.Size = 5000;
            this.m_BarXStartArray.DefaultValue = 0;
            this.m_BarXStartArray.SaveRecallType = SaveRecallTypeEnum.All;

           

            this.m_BarWidth = new TimeParameter();
            this.m_BarWidth.Key = "LPS_BarWidth";
            this.m_BarWidth.DefaultValue = 0;
            this.m_BarWidth.Value = this.m_BarWidth.DefaultValue;
            this.m_BarWidth.SaveRecallType = SaveRecallTypeEnum.All;

            // The allowed range runs from the integer value of Meas_Results to that of Waveform,
            // so the Graph default holds only while its enum value lies between those two.
            this.m_ViewTypeNum = new IntParameter();
            this.m_ViewTypeNum.Key = "LPS_ViewTypeNum";
            this.m_ViewTypeNum.MinValue = (int)LPS_ViewType.Meas_Results;
            this.m_ViewTypeNum.MaxValue = (int)LPS_ViewType.Waveform;
            this.m_ViewTypeNum.DefaultValue = (int)LPS_ViewType.Graph;
            this.m_ViewTypeNum.Value = (int)LPS_ViewType.Graph;
            this.m_ViewTypeNum.SaveRecallType = SaveRecallTypeEnum.SetupOnly;



            // Gets neither a SaveRecallType nor a SCPI path here, so it keeps the library's own
            // defaults for both.
            this.m_TraceResultEnable = new BooleanParameter();
            this.m_TraceResultEnable.Key = "TraceResultEnable";
            this.m_TraceResultEnable.DefaultValue = true;
            this.m_TraceResultEnable.Value = this.m_TraceResultEnable.DefaultValue;

            // Fifty arrays of 100 flags each give 5000 result enable flags, keyed
            // StepPowerResultEnable0 through StepPowerResultEnable49.
            this.m_MeasResultEnableArray = new BooleanParameterArray[50];
            for (int i = 0; i < 50; i++)
            {
                this.m_MeasResultEnableArray[i] = new BooleanParameterArray();
                this.m_MeasResultEnableArray[i].Key = String.Format("StepPowerResultEnable{0}", i);

                // Size is set before the inner loop, which indexes elements 0 through 99 of the
                // array.
                this.m_MeasResultEnableArray[i].Size = 100;
                for (int j = 0; j < 100; j++)
                {
                    this.m_MeasResultEnableArray[i][j].Value = false;
                    this.m_MeasResultEnableArray[i][j].DefaultValue = false;
                }

                // Only these enable arrays are added to the data dictionary in this constructor;
                // each key is distinct because it embeds the loop index.
                data.Add(this.m_MeasResultEnableArray[i].Key, this.m_MeasResultEnableArray[i]);
            }
            // After every flag has been cleared, the first flag of the first array alone is turned
            // on, as both its value and its default.
            this.m_MeasResultEnableArray[0][0].Value = true;
            this.m_MeasResultEnableArray[0][0].DefaultValue = true;

          
            // Result type defaults to Rms and is exposed through the :VIEW1:RESType SCPI path.
            this.m_MeasResultCalcType = new EnumParameter<CalcType>(true, null);
            this.m_MeasResultCalcType.Key = "MeasResultCalcType";
            this.m_MeasResultCalcType.DefaultValue = CalcType.Rms;
            this.m_MeasResultCalcType.Value = this.m_MeasResultCalcType.DefaultValue;
            this.m_MeasResultCalcType.SaveRecallType = SaveRecallTypeEnum.SetupOnly;
            this.m_MeasResultCalcType.DisplayName = "Result Type";

            




            // Assigned here rather than with the other Y reference settings because both providers
            // hold a reference to m_YScalePerDiv_RfEnv, which must already exist; from then on a
            // change of Y scale immediately changes the reference level's step size.
            this.m_YRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_RfEnv);
            this.m_YRefLevel_RfEnv.RpgProvider = new RefLevelRpgProvider(this.m_YScalePerDiv_RfEnv);

            // Initialize our SCPI commands
            this.Initialize();
        }

        /// <summary>
        /// Impedance shared by the amplitude parameters, fixed at 50 Ω by the constructor.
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
        /// Per-bar on/off states and start times, 5000 entries each.
        /// </summary>
        private IBooleanParameterArray m_BarStateArray;
        private ITimeParameterArray m_BarXStartArray;

        private ITimeParameter m_BarWidth;
  

        private IIntParameter m_ViewTypeNum;
        private IBooleanParameter m_TraceResultEnable;

        /// <summary>
        /// Fifty enable arrays, indexed first by array and then by flag position 0 through 99.
        /// </summary>
        private IBooleanParameterArray[] m_MeasResultEnableArray;
        private IEnumParameter m_MeasResultCalcType;

        private const string AmplitudeYStr = "Amptd/Y ";
        private const string SpanXStr = "Span/X ";
        /// <summary>
        /// RPG ticks per revolution for the reference level parameters; the scale-per-division
        /// parameters use the separate rate below, currently the same 24.
        /// </summary>
        private static int m_refLevelRpgRate = 24;
        private static int m_scalePdivRpgRate = 24;

        //Node names for x and y scale
        private const string ViewWindowScpiNode = ":VIEW1:WINDow";
        /// <summary>
        /// Second window node; every axis parameter is registered under both this node and
        /// ViewWindowScpiNode.
        /// </summary>
        private const string Window4ScpiNode = ":WINDow4";
        private const string XRefScpiNode = ":TRACe:X[:SCALe]:RLEVel";
        private const string XPDivScpiNode = ":TRACe:X[:SCALe]:PDIVision";
        private const string XRPosScpiNode = ":TRACe:X[:SCALe]:RPOSition";
        private const string XAutoScpiNode = ":TRACe:X[:SCALe]:COUPle";
        private const string YRefScpiNode = ":TRACe:Y[:SCALe]:RLEVel";
        private const string YPDivScpiNode = ":TRACe:Y[:SCALe]:PDIVision";
        private const string YRPosScpiNode = ":TRACe:Y[:SCALe]:RPOSition";
        private const string YAutoScpiNode = ":TRACe:Y[:SCALe]:COUPle";
        #region Demo Code

        /// <summary>
        /// Sets ":DISPlay:LPSTep" as the root under which every SCPI path in this class is built.
        /// </summary>
        private void Initialize()
        {
            // Create our basic SCPI command and our state factory
            String scpiPath = ":DISPlay:LPSTep"; 
            this.SetupScpiCommand(scpiPath);
        }


        /// <summary>
        /// Registers each of the eight axis parameters twice, once per window node, so two SCPI
        /// paths reach the same parameter object; for example
        /// ":DISPlay:LPSTep:VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel" and
        /// ":DISPlay:LPSTep:WINDow4:TRACe:X[:SCALe]:RLEVel" both address m_XRefLevel_RfEnv. Only
        /// those eight, the view selector and the result type get paths here.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            this.SetScpiCommandsForXScale(node, StateFactoryDisplay.ViewWindowScpiNode);
            this.SetScpiCommandsForXScale(node, StateFactoryDisplay.Window4ScpiNode);

            this.SetScpiCommandsForYScale(node, StateFactoryDisplay.ViewWindowScpiNode);
            this.SetScpiCommandsForYScale(node, StateFactoryDisplay.Window4ScpiNode);

            
            // Unlike the axis registrations, these two pass two extra true arguments to the base
            // SetScpiCommand.
            base.SetScpiCommand(this.m_ViewTypeNum, node + ":VIEW1:NSELect",
                true, true);

            base.SetScpiCommand(this.m_MeasResultCalcType, node + ":VIEW1:RESType",
                            true, true);

            
        }

        /// <summary>
        /// This function is based on WindowControlSupport.SetupXScaleScpiCommands. It is 
        /// introduced to make use of the parameter X scal coupling state independent. To be reused 
        /// for ACP and SEM with multiple windows.        
        /// </summary>
        private void SetScpiCommandsForXScale(string node, string viewWindowNode)
        {
            // Paths are plain concatenations of root, window node and axis suffix, so node must
            // not end with a colon or the result would contain a doubled separator.
            base.SetScpiCommand(this.m_XRefLevel_RfEnv, node + viewWindowNode + XRefScpiNode);

            base.SetScpiCommand(this.m_XScalePerDiv_RfEnv, node + viewWindowNode + XPDivScpiNode);

            base.SetScpiCommand(this.m_XRefPosition_RfEnv, node + viewWindowNode + XRPosScpiNode);

            base.SetScpiCommand(this.m_XAutoScale_RfEnv, node + viewWindowNode + XAutoScpiNode);

        }

        /// <summary>
        /// This function is based on WindowControlSupport.SetupXScaleScpiCommands. It is 
        /// introduced to make use of the parameter y scal coupling state independent. To be reused 
        /// for ACP and SEM with multiple windows.     
        /// </summary>
        private void SetScpiCommandsForYScale(string node, string viewWindowNode)
        {
            // The Y reference level bound here carries the scale-dependent step and RPG providers
            // set at the end of the constructor.
            base.SetScpiCommand(this.m_YRefLevel_RfEnv, node + viewWindowNode + YRefScpiNode);

            base.SetScpiCommand(this.m_YScalePerDiv_RfEnv, node + viewWindowNode + YPDivScpiNode);

            base.SetScpiCommand(this.m_YRefPosition_RfEnv, node + viewWindowNode + YRPosScpiNode);

            base.SetScpiCommand(this.m_YAutoScale_RfEnv, node + viewWindowNode + YAutoScpiNode);

        }

        #endregion


        #region Delegate Implementation
        /// <summary>
        /// Used as the RPG provider for both scale-per-division parameters; the data dictionary
        /// passed to its constructor is not stored or read.
        /// </summary>
        [DesignerCategory("")]
        public class ScalePdivRpgProvider : INumericStepProvider<double>
        {
            public ScalePdivRpgProvider(IDataDictionary state)
            {
            }

            /// <summary>
            /// Provides next value in the sequence based on the current value.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                // Each tick changes the value by a tenth of its current size: from 10 dB, 2 ticks
                // give 10 + 2 × 1 = 12 dB and -5 ticks give 10 - 5 × 1 = 5 dB.
                double dB_per1Div = curVal / 10;
                double dB_Incre = numTicks * dB_per1Div;

                // The increment is computed from the value before the turn, so a multi-tick turn
                // is linear in ticks rather than compounding per tick.
                return curVal + dB_Incre;
         
            }
        }

      
        /// <summary>
        /// Step provider for the Y reference level: each step moves exactly one division of the
        /// current Y scale.
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelStepProvider : INumericStepProvider<double>
        {
            private IDoubleParameter m_ScaleDiv;
            
            //Y axis Scale in per Div value
            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            ///  Uses a function to advance from the current value to the next value.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                // Read on every call, so the step tracks the Y scale as it is at that moment
                // rather than when the provider was built.
                double scaleDiv = m_ScaleDiv.Value;

                double refLevelStepSize = 0.0;

                // Only the sign of stepCount matters; its magnitude is ignored, and zero is
                // treated as an upward step. With scale 10 dB and reference 10 dBm, a down step
                // gives 0 dBm and an up step gives 20 dBm.
                if (stepCount < 0)
                {
                    refLevelStepSize = curVal - scaleDiv;
                }
                else
                {
                    refLevelStepSize = curVal + scaleDiv;
                }

                return refLevelStepSize;
            }

        }

        /// <summary>
        /// provides next Ref Level value per number of clicks in RPG interface
        /// </summary>
        [DesignerCategory("")]
        public class RefLevelRpgProvider : INumericStepProvider<double>
        {
            /// <summary>
            /// Holds the Y scale-per-division parameter whose current value sets the size of each
            /// RPG tick.
            /// </summary>
            private IDoubleParameter m_ScaleDiv;
            //Y axis Scale in per Div value
            public RefLevelRpgProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Provides next value in the sequence based on the current value.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                // One tick moves a tenth of a division: with 10 dB per division and 3 ticks, 10
                // dBm becomes 10 + 3 × 1 = 13 dBm, and -3 ticks give 7 dBm.
                double scaleDiv = m_ScaleDiv.Value/10; // The same as Trace/Cal

                double refLevelStepSize = numTicks * scaleDiv;


                return curVal + refLevelStepSize;
            }


        }
        #endregion
    }
}
