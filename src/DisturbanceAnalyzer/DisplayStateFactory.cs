/*
 * Sets up the X-axis display parameters of the disturbance analyzer measurement, along with a Full
 * Scale action. The parameters cover dwell time, max duration, duration and remaining time, X
 * reference position and level, auto scale, scale per division, segment counts and acquisition
 * points. The constructor gives each parameter its key, limits, default, step and knob providers
 * and save/recall type. Duration, X reference, scale/div and Full Scale are bound to SCPI paths
 * that splice measNode between ":DISPlay:" and ":VIEW". DoFullScale uses max duration to rescale
 * scale/div and clears the X reference. TimeOfDayStepProvider steps numbers packed as
 * hour*10000+minute*100+second by one second.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The name "XScaleStateFactory" goes to the base class, and the dictionary is kept so Full
        /// Scale can be registered in it.
        /// </summary>
        public DisplayStateFactory(IDataDictionary data, string measNode)
            : base("XScaleStateFactory")
        {
            m_data = data;

            //Dwell Time
            m_measTime = new TimeParameter();
            m_measTime.Key = NameStrings.MeasTime;
            m_measTime.DisplayName = "Dwell Time";
            // Value and DefaultValue both start at 0.0005 s, which is also the minimum, so dwell
            // time starts at its lower limit.
            m_measTime.Value = m_measTime.DefaultValue = 0.0005;
            m_measTime.MinValue = 0.0005;//databases
            m_measTime.MaxValue = 100;//databases

            m_danMaxDuration = new DoubleParameter();
            m_danMaxDuration.Key = NameStrings.DanMaxDuration;
            m_danMaxDuration.DisplayName = "Max Duration";
            m_danMaxDuration.MaxValue = 7200;//current code
            m_danMaxDuration.MinValue = 0.2;//databases
            m_danMaxDuration.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            m_danMaxDuration.RpgTicksPerRevolution = 48;
            m_danMaxDuration.RpgProvider = new DigitStepProvider(2, 1);
            // The default of 300 s lies inside the 0.2 to 7200 range set above.
            m_danMaxDuration.Value = m_danMaxDuration.DefaultValue = 300;
            m_danMaxDuration.SaveRecallType = SaveRecallType.Instr;

            // Stepping goes through TimeOfDayStepProvider, which reads the number as HHMMSS, so
            // the default 500 (0 h 5 min 0 s) steps up to 501 and down to 459.
            m_duration = new TimeOfDayParameter(false, false);
            m_duration.Key = NameStrings.Duration;
            m_duration.DisplayName = "Duration";
            m_duration.FormatString = "{0:F0}";
            m_duration.MaxValue = 20000;//20000s overrun the segments.
            m_duration.MinValue = 1;//same as segment length
            m_duration.StepProvider = new TimeOfDayStepProvider();
            m_duration.RpgTicksPerRevolution = 48;
            m_duration.RpgProvider = new TimeOfDayStepProvider();
            m_duration.Value = m_duration.DefaultValue = 500;
            m_duration.SaveRecallType = SaveRecallType.Instr;		

            SetScpiCommand(m_duration, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:MAX:DURation");

            m_remainingTime = new TimeOfDayParameter(false, false);
            m_remainingTime.Key = NameStrings.RemainingTime;
            m_remainingTime.DisplayName = "Remaining Time";
            m_remainingTime.FormatString = "{0:F0}";
            m_remainingTime.MaxValue = 20000;//20000s overrun the segments.
            m_remainingTime.MinValue = 1;//same as segment length
            // Remaining time starts equal to the duration default, 500, and has no SCPI binding.
            m_remainingTime.Value = m_remainingTime.DefaultValue = m_duration.DefaultValue;
            //remain time don't need scpi

            // X Ref Position
            m_refPosition = new EnumParameter<XRefPosition>(true, null);
            m_refPosition.Key = NameStrings.XRefPosition;
            // The reference position starts at Right.
            m_refPosition.Value = m_refPosition.DefaultValue = XRefPosition.Right;
            m_refPosition.SaveRecallType = SaveRecallType.Instr;            

            // X Ref Level
            m_refValue = new TimeParameter();
            m_refValue.Key = NameStrings.XRefLevel;
            m_refValue.FormatString = "{0:F2}s";
            m_refValue.FormattedValue = "1.0 s";
            m_refValue.DisplayName = "X Ref";
            // The step and knob providers get the dictionary and the scale/div key.
            m_refValue.StepProvider = new RefValueStepProvider(data, NameStrings.XScalePerDiv );
            m_refValue.RpgTicksPerRevolution = 48;
            m_refValue.RpgProvider = new RefLevelRpgProvider(data, NameStrings.XScalePerDiv, 0.1);
            m_refValue.MaxValue = 7199.8;
            m_refValue.MinValue = 0;
            m_refValue.Value = m_refValue.DefaultValue = 0;
            m_refValue.SaveRecallType = SaveRecallType.Instr;
            SetScpiCommand(m_refValue, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:RLEVel");

            // Auto Scale
            m_xAutoScale = new BooleanParameter();
            m_xAutoScale.Key = NameStrings.XAutoScale;
            m_xAutoScale.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.AutoScaling;
            // Auto scaling starts switched on.
            m_xAutoScale.Value = m_xAutoScale.DefaultValue = true;
            m_xAutoScale.SaveRecallType = SaveRecallType.Instr;		

            // X Scale Per Division
            m_scalePerDiv = new TimeParameter();
            m_scalePerDiv.Key = NameStrings.XScalePerDiv;
            m_scalePerDiv.DisplayName = "X Scale/Div";
            m_scalePerDiv.FormatString = "{0:F2}s";
            m_scalePerDiv.FormattedValue = "1.00 s";
            m_scalePerDiv.MaxValue = 720;//databases
            m_scalePerDiv.MinValue = 0.02;
            m_scalePerDiv.StepProvider = new ThreePPDStepProvider();
            m_scalePerDiv.RpgTicksPerRevolution = 48;
            m_scalePerDiv.RpgProvider = new DigitStepProvider(2, 1E-2);
            // The default is 1 s per division, inside the 0.02 to 720 range.
            m_scalePerDiv.Value = m_scalePerDiv.DefaultValue = 1;
            m_scalePerDiv.SaveRecallType = SaveRecallType.Instr;		
            SetScpiCommand(m_scalePerDiv, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:PDIVision");

            // Full Scale
            this.m_fullScale = new ImmediateAction();
            m_fullScale.CustomerVisible = true;
            m_fullScale.DisabledErrorMessage = "";
            m_fullScale.IsArray = true;
            m_fullScale.MethodParameters = null;
            m_fullScale.ScpiParameters = null;
            // The action goes into the dictionary under the FullScale key before its callback is
            // set on the next line.
            m_data.Add(NameStrings.FullScale, m_fullScale);
            // The callback wraps DoFullScale in the nested parameterless ImmediateActionDelegate
            // type.
            m_fullScale.CallbackDelegate = new ImmediateActionDelegate(this.DoFullScale);

            // the calback is too late to keep the SCPI queue in order;
            // replacing it with a custom SCPI command that launches the callback from the queue.
            SetScpiCommand(m_fullScale, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:FULL");

            //total segment
            m_totalSegment = new IntParameter();
            m_totalSegment.Key = NameStrings.TotalSegment;
            m_totalSegment.MinValue = 0;
            // The integer cast truncates the quotient of max duration and dwell time, both read at
            // construction: 300 / 0.0005 gives 600000.
            m_totalSegment.Value = m_totalSegment.DefaultValue = (int)(m_danMaxDuration.Value / m_measTime.Value);
            m_totalSegment.SaveRecallType = SaveRecallType.Instr;
            
            // The actual segment counting for each trace
            m_currentSegment = new IntParameterArray();
            m_currentSegment.CustomerVisible = false;
            m_currentSegment.DisabledErrorMessage = "";
            m_currentSegment.Key = NameStrings.CurrentSegment;
            m_currentSegment.SaveRecallType = SaveRecallType.Instr;
            // There is one element per trace, sized by DanMeasurement.TRACE_NUM, and the loop
            // starts each element at 1.
            m_currentSegment.Size = DanMeasurement.TRACE_NUM;
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                m_currentSegment[i].CustomerVisible = true;
                m_currentSegment[i].DisabledErrorMessage = "";
                m_currentSegment[i].DisplayName = "";
                m_currentSegment[i].FormatProvider = null;
                m_currentSegment[i].Key = "";
                m_currentSegment[i].Value = m_currentSegment[i].DefaultValue = 1;
            }

            //acqPoints
            m_acqPoints = new IntParameter();
            m_acqPoints.Key = NameStrings.AcqPoints;
            m_acqPoints.DisplayName = "Acq Points";
            m_acqPoints.MinValue = 1;
            m_acqPoints.MaxValue = 20001;//< XScale/(measTime + overhead), 100 + 0.008/0.02, 0.3+0.008/0.1, DIG
            // The value starts at 1 within 1 to 20001, and the parameter is then disabled so it
            // cannot be edited.
            m_acqPoints.Value = m_acqPoints.DefaultValue = 1;
            m_acqPoints.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            //disable it directly
            m_acqPoints.Enabled = false;

        }

        private IDataDictionary m_data;

        /// <summary>
        /// The maximum must be updated before scale/div is assigned, so that the assignment uses
        /// the new limit. With max duration 300, MaxValue becomes 30, X Ref becomes 0 and scale/div
        /// becomes 30 s. This also replaces the 720 limit set in the constructor.
        /// </summary>
        public void DoFullScale()
        {
            // Max scale/div is total time divided by 10 divisions
            m_scalePerDiv.MaxValue = m_danMaxDuration.Value / 10;

            // Zero the X-Ref
            m_refValue.Value = 0;

            // Set scale/div to max
            m_scalePerDiv.Value = m_scalePerDiv.MaxValue;
        }

        /// <summary>
        /// This parameterless delegate is the type the constructor uses to hand DoFullScale to the
        /// Full Scale action.
        /// </summary>
        public delegate void ImmediateActionDelegate();

        // Parameters
        private ITimeParameter m_refValue;
        private ITimeParameter m_scalePerDiv;
		
        private IBooleanParameter m_xAutoScale;
        private IIntParameter m_totalSegment;
        private IIntParameterArray m_currentSegment;
        private IEnumParameter m_refPosition;
        private ITimeParameter m_measTime;//dwell time.
        private IIntParameter m_acqPoints;//not an intuitive input
        private ImmediateAction m_fullScale;

        // These parameters can't be put into Softpanel, because they are only used for dependency calculation between scale/div and duration and dwell time
        private ITimeOfDayParameter m_duration;
        private ITimeOfDayParameter m_remainingTime;
        private IDoubleParameter m_danMaxDuration;
    }
	
    [DesignerCategory("")]
    public class TimeOfDayStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        /// <summary>
        /// The value is unpacked into hour, minute and second and placed on today's date. It then
        /// moves exactly one second: forward when stepCount is positive, back when stepCount is
        /// zero or negative, whatever the step's size. The result is packed again as HHMMSS.
        /// Crossing midnight wraps around, so 235959 stepped up returns 0, and 0 stepped down
        /// returns 235959.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            // The cast applies before the division, so this is integer division. For 13045, hour
            // is 1, minute is 30 and second is 45.
            int hour = (int)currentValue / 10000;
            int minute = (int)(currentValue - hour * 10000) / 100;
            int second = (int)(currentValue - hour * 10000 - minute * 100);

            TimeSpan IncStep = new TimeSpan(0, 0, 1);
            // Any field out of range, such as 99 in the seconds digits, makes the DateTime
            // constructor throw ArgumentOutOfRangeException.
            DateTime newDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);

            if (stepCount > 0)
                newDate += IncStep;
            else
                newDate -= IncStep;

            return newDate.Hour * 10000 + newDate.Minute * 100 + newDate.Second;
        }
    }
}
