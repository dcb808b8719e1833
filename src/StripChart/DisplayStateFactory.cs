/*
 * Builds the strip chart's X-axis parameters: maximum chart duration, scale per division,
 * reference value and position, autoscaling, segment counts and acquisition points. The duration,
 * scale and reference are bound to SCPI commands under the given measurement node. Their limits
 * are derived from one another at construction. A full-scale action, reused from the data
 * dictionary when present, later stretches the scale to cover the current duration.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;

namespace BriroDor.Measurements.StripChart
{
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        #region Private Member variables
        private ITimeParameter m_refValue;
        private ITimeParameter m_scalePerDiv;
        private ITimeParameter m_schMaxDuration;
        private IBooleanParameter m_xAutoScale;
        private IIntParameter m_totalSegment;
        private IIntParameterArray m_currentSegment;
        private IEnumParameter m_refPosition;
        private ITimeParameter m_measTime;
        private IIntParameter m_acqPoints;
        private ImmediateAction m_fullScale;
        /// <summary>
        /// Shared dictionary that supplies the measurement time and the full-scale action, and
        /// receives that action when it is missing.
        /// </summary>
        private IDataDictionary m_data;
        private ScpiExtender m_scpiExtender;
        #endregion

        /// <summary>
        /// The dictionary must already hold an ITimeParameter under Names.MeasTime, since the
        /// segment count below divides by its Value.
        /// </summary>
        public DisplayStateFactory(IDataDictionary data, string measNode, ScpiExtender scpiExtender)
            : base("XScaleStateFactory")
        {
            m_data = data;
            m_scpiExtender = scpiExtender;
            m_measTime = m_data[Names.MeasTime] as ITimeParameter;

            // Its initial 500 s Value also seeds the reference floor and the segment count below.
            m_schMaxDuration = new TimeParameter();
            m_schMaxDuration.Key = NameStrings.SchMaxDuration;
            m_schMaxDuration.DisplayName = "Strip Chart Max Duration";
            m_schMaxDuration.FormatString = "{0:A3}s";
            m_schMaxDuration.FormattedValue = "1.00 s";
            m_schMaxDuration.MaxValue = 7200; //comma 424 is hit due to hardware error when trying to acq for a time > 7227
            m_schMaxDuration.MinValue = 0.2; //a smallest value so you don't hit comma -222:Integer value required error at FP 11/28/12
            m_schMaxDuration.StepProvider = new LinearSequenceProvider(1);
            m_schMaxDuration.RpgTicksPerRevolution = 48;
            m_schMaxDuration.RpgProvider = new DigitStepProvider(2, 1);
            m_schMaxDuration.DefaultValue = m_schMaxDuration.Value = 500; //5e2 sec for rpg, not key pad
            m_schMaxDuration.SaveRecallType = eDeviceSaveRecallType.State;
            SetScpiCommand(m_schMaxDuration, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:MAX:DURation");

            // Reference position starts at Right and, like autoscaling below, gets no SCPI command
            // in this constructor.
            m_refPosition = new EnumParameter<XRefPosition>();
            m_refPosition.Key = NameStrings.XRefPosition;
            m_refPosition.DefaultValue = m_refPosition.Value = XRefPosition.Right;
            m_refPosition.SaveRecallType = eDeviceSaveRecallType.State;

            m_xAutoScale = new BooleanParameter();
            m_xAutoScale.Key = NameStrings.XAutoScale;
            m_xAutoScale.DisplayName = SoftpanelResources.AutoScaling;
            m_xAutoScale.DefaultValue = m_xAutoScale.Value = true;
            m_xAutoScale.SaveRecallType = eDeviceSaveRecallType.State;

            m_scalePerDiv = new TimeParameter();
            m_scalePerDiv.Key = NameStrings.XScalePerDiv;
            m_scalePerDiv.DisplayName = "X Scale/Div";
            m_scalePerDiv.FormatString = "{0:F2}s";
            m_scalePerDiv.FormattedValue = "1.00 s";
            // Ten divisions span the chart, so the 7200 s ceiling caps X Scale/Div at 720 s.
            m_scalePerDiv.MaxValue = m_schMaxDuration.MaxValue / 10;
            m_scalePerDiv.MinValue = 0.02; //a smallest value so you don't hit comma -222:Integer value required error at FP 11/28/12
            m_scalePerDiv.StepProvider = new ThreePPDStepProvider();
            m_scalePerDiv.RpgTicksPerRevolution = 48;
            m_scalePerDiv.RpgProvider = new DigitStepProvider(2, 0.01); //both key and rpg are the same
            m_scalePerDiv.DefaultValue = m_scalePerDiv.Value = 1;//1e0 sec for rpg, not key pad
            m_scalePerDiv.SaveRecallType = eDeviceSaveRecallType.State;
            SetScpiCommand(m_scalePerDiv, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:PDIVision");

            m_refValue = new TimeParameter();
            m_refValue.Key = NameStrings.XRefLevel;
            m_refValue.FormatString = "{0:F2}s";
            m_refValue.FormattedValue = "1.0 s";
            m_refValue.DisplayName = "X Ref";
            // Both step providers get the dictionary and the scale-per-division key instead of a
            // fixed step size.
            m_refValue.StepProvider = new RefValueStepProvider(data, NameStrings.XScalePerDiv);
            m_refValue.RpgTicksPerRevolution = 48;
            m_refValue.RpgProvider = new RefLevelRpgProvider(data, NameStrings.XScalePerDiv, 0.1);
            m_refValue.MaxValue = 0;
            // Computed once from the initial values, -(500 - 1 × 10) = -490 s, so the reference
            // ranges from -490 to 0.
            m_refValue.MinValue = -(m_schMaxDuration.Value - m_scalePerDiv.Value * 10); //sch time range - acq time range
            m_refValue.DefaultValue = m_refValue.Value = 0;
            m_refValue.SaveRecallType = eDeviceSaveRecallType.State;
            SetScpiCommand(m_refValue, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:RLEVel");

            m_fullScale = m_data[NameStrings.FullScale] as ImmediateAction;

            // Only a missing action is created, registered and bound to DoFullScale; one already
            // in the dictionary keeps its own callback, while the SCPI command below is attached
            // either way.
            if (m_fullScale == null)
            {
                m_fullScale = new ImmediateAction();
                m_fullScale.CustomerVisible = true;
                m_fullScale.DisabledErrorMessage = "";
                m_fullScale.IsArray = true;
                m_fullScale.MethodParameters = null;
                m_fullScale.ScpiParameters = null;
                m_data.Add(NameStrings.FullScale, m_fullScale);
                m_fullScale.CallbackDelegate = new ImmediateActionDelegate(DoFullScale);
            }
            m_scpiExtender.SetImmediateActionCommand(m_fullScale, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:X[:SCALe]:FULL");

            m_totalSegment = new IntParameter();
            m_totalSegment.Key = NameStrings.TotalSegment;
            m_totalSegment.MinValue = 0;
            // Counts the whole measurements that fit in the maximum duration: with a 2 s
            // measurement time, 500 / 2 = 250, and any fraction is dropped by the int cast.
            m_totalSegment.DefaultValue = m_totalSegment.Value = (int)(m_schMaxDuration.Value / m_measTime.Value);
            m_totalSegment.SaveRecallType = eDeviceSaveRecallType.State;
            
            // One counter per trace, each starting at 1, marked Volatile where the other
            // parameters use State.
            m_currentSegment = new IntParameterArray();
            m_currentSegment.CustomerVisible = false;
            m_currentSegment.DisabledErrorMessage = "";
            m_currentSegment.Key = NameStrings.CurrentSegment;
            m_currentSegment.SaveRecallType = eDeviceSaveRecallType.Volatile;
            m_currentSegment.Size = StripChartMeasurement.TRACE_NUM;
            for (int i = 0; i < StripChartMeasurement.TRACE_NUM; ++i)
            {
                m_currentSegment[i].CustomerVisible = true;
                m_currentSegment[i].DisabledErrorMessage = "";
                m_currentSegment[i].DisplayName = "";
                m_currentSegment[i].FormatProvider = null;
                m_currentSegment[i].Key = "";
                m_currentSegment[i].DefaultValue = m_currentSegment[i].Value = 1;
            }

            // Range 1 to 20001, starts disabled, and gets neither a save-recall type nor a SCPI
            // command here.
            m_acqPoints = new IntParameter();
            m_acqPoints.Key = NameStrings.AcqPoints;
            m_acqPoints.DisplayName = "Acq Points";
            m_acqPoints.MinValue = 1;
            m_acqPoints.MaxValue = 20001;
            m_acqPoints.DefaultValue = m_acqPoints.Value = 1;
            m_acqPoints.StepProvider = new LinearSequenceProvider(1);
            m_acqPoints.Enabled = false;
        }

        /// <summary>
        /// No arguments and no result, matching DoFullScale.
        /// </summary>
        public delegate void ImmediateActionDelegate();

        /// <summary>
        /// Takes the scale ceiling from the current duration rather than the 7200 s limit used at
        /// construction; with 500 s, ceiling and scale both become 50 s/div, so ten divisions cover
        /// all 500 s.
        /// </summary>
        public void DoFullScale()
        {
            m_scalePerDiv.MaxValue = m_schMaxDuration.Value / 10;
            // because RefValue max value is 0, if set scaleperdiv first, in one cycle refvalue will be 0
            m_refValue.Value = 0;
            m_scalePerDiv.Value = m_scalePerDiv.MaxValue;
        }
    }
}
