/*
 * Builds the result and threshold parameter objects for a measurement's result state, all in the
 * constructor. Each object gets a key, and most also get a display format, bounds, a default, a
 * save/recall policy and a starting value equal to that default. Two private builders run one
 * after the other and fill disjoint sets of fields, so neither relies on the other's output. No
 * measurement arithmetic happens here; the file only fixes each parameter's shape and initial
 * state.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.Data;

namespace BriroDor.Measurements.CombinedWlan
{
    [DesignerCategory("")] // indicates that this form is not supposed be displayed in the window form designer, see ms-help://MS.VSCC.v90/MS.MSDNQTR.v90.en/MS.MSDN.v90/MS.WinDDN.v10.en/cpdsngn7/html/a8f12a5d-24e7-4107-8c3f-32689a0020f9.htm
    public class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Paired trace list arrays of double and float, each sized to eight slots by the trace
        /// builder and kept out of save/recall.
        /// </summary>
        SAListParameterArray<double> m_traceArray = null;
        SAListParameterArray<float> m_traceArrayFloat = null;
        SAListParameter<float> m_RfEnvelopeTrace = null;
        /// <summary>
        /// Pass/fail flag stored as an internal preference, unlike the trace containers around it.
        /// </summary>
        IBooleanParameter m_PassFail = null;

        IIntParameter m_RfEnvTraceLength = null;
        ITimeParameter m_ActualAcqTime = null;
        ITimeParameter m_ActualSampleInterval = null;
        IFrequencyParameter m_ActualIFBW = null;
        IIntParameter m_ActualNumOfSamples = null;
        IAmplitudeParameter m_ThresholdLevel = null;
        IEnumParameter m_ThresholdType = null;
        /// <summary>
        /// Thresholds come as input-buffer and applied pairs for absolute and relative modes; only
        /// the buffers and the threshold level get step and RPG providers.
        /// </summary>
        IAmplitudeParameter m_AbsAmpThresholdInputBuffer = null;
        IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer = null;
        IAmplitudeParameter m_AbsAmpThreshold = null;
        IRelativeAmplitudeParameter m_RelAmpThreshold = null;

        // mod accuracy
        IDoubleParameterArray m_OutputPwr = null;
        /// <summary>
        /// Sized to 144 * 3 = 432 values, three for each of the 144 slots in m_OutputPwr.
        /// </summary>
        IDoubleParameterArray m_OutputSemPwr = null;
        IDoubleParameterArray m_ModScalerReslutsArray = null;
        ITimeParameter m_FullBurstWidth = null;
        ITimeParameter m_MeasuredBurstWidth = null;
        /// <summary>
        /// Point counts share the same wide signed range and a -999 default.
        /// </summary>
        IIntParameter m_AboveThresholdPts = null;
        IIntParameter m_MeasuredBurstPts = null;
        IIntParameter m_SingleTimeSlotPts = null;
        IIntParameter m_MeasureTimeSlots = null;
        IAmplitudeParameter m_CurrentOutputPwr = null;
        IAmplitudeParameter m_CurrentMaxPoint = null;
        IAmplitudeParameter m_CurrentMinPoint = null;
        IAmplitudeParameter m_MaxPwrInLastAcqOrAutoAtten = null;
        /// <summary>
        /// Boolean flag with no save/recall policy set here, so it keeps whatever the parameter
        /// type defaults to.
        /// </summary>
        IBooleanParameter m_IsDirty = null;

        /// <summary>
        /// Creating the factory is enough to have every parameter exist with its starting value.
        /// </summary>
        public ResultStateFactory()
            : base("ResultStateFactory")
        {
            // Neither builder reads a field set by the other, so swapping these two calls only
            // changes creation order.
            DefineDataObjectsPvt();
            DefineDataObjectsMA();
        }

        #region Methods
        /// <summary>
        /// Builds the trace containers and the pass/fail flag; none of these get bounds or display
        /// formats.
        /// </summary>
        void DefineDataObjectsMA()
        {
            m_traceArray = new SAListParameterArray<double>();
            m_traceArray.Key = "ResultTraceArray";
            // Size is set before save/recall policy; both arrays use eight entries so float and
            // double traces line up slot for slot.
            m_traceArray.Size = 8;
            m_traceArray.SaveRecallType = SaveRecallTypes.NOT_SAVED;
            m_traceArrayFloat = new SAListParameterArray<float>();
            m_traceArrayFloat.Key = "ResultTraceArrayFloat";
            m_traceArrayFloat.Size = 8;
            m_traceArrayFloat.SaveRecallType = SaveRecallTypes.NOT_SAVED;

            m_RfEnvelopeTrace = new SAListParameter<float>();
            m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_RfEnvelopeTrace.SaveRecallType = SaveRecallTypes.NOT_SAVED;

            m_PassFail = new BooleanParameter();
            m_PassFail.Key = "PassFail";
            // The only object in this builder kept as an internal preference.
            m_PassFail.SaveRecallType = SaveRecallTypes.INTERNAL_PREF;
            m_PassFail.DefaultValue = false;
            m_PassFail.Value = m_PassFail.DefaultValue;
        }

        /// <summary>
        /// Builds acquisition readbacks, threshold settings and modulation results; most follow the
        /// pattern key, format, bounds, default, then Value = DefaultValue so the live value starts
        /// at the default.
        /// </summary>
        void DefineDataObjectsPvt()
        {
            m_RfEnvTraceLength = new IntParameter();
            m_RfEnvTraceLength.Key = "RfEnvTraceLength";
            // A trace length below zero is rejected by the lower bound; it starts at 0.
            m_RfEnvTraceLength.MinValue = 0;
            m_RfEnvTraceLength.DefaultValue = 0;
            m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
            m_RfEnvTraceLength.SaveRecallType = SaveRecallTypes.NOT_SAVED;

            m_ActualAcqTime = new TimeParameter();
            m_ActualAcqTime.Key = "ActualAcqTime";
            // Acquisition time and sample interval share the same five-digit seconds format and
            // are never saved.
            m_ActualAcqTime.FormatString = "{0:A5}s";
            m_ActualAcqTime.SaveRecallType = SaveRecallTypes.NOT_SAVED;

            m_ActualSampleInterval = new TimeParameter();
            m_ActualSampleInterval.Key = "ActualSampleInterval";
            m_ActualSampleInterval.FormatString = "{0:A5}s";
            m_ActualSampleInterval.SaveRecallType = SaveRecallTypes.NOT_SAVED;

            m_ActualIFBW = new FrequencyParameter();
            m_ActualIFBW.Key = "SampleInterval";
            m_ActualIFBW.FormatString = "{0:A5}Hz";
            m_ActualIFBW.SaveRecallType = SaveRecallTypes.NOT_SAVED;

            m_ActualNumOfSamples = new IntParameter();
            m_ActualNumOfSamples.Key = "ActualNumOfSamples";
            m_ActualNumOfSamples.FormatString = "{0:D}";
            m_ActualNumOfSamples.SaveRecallType = SaveRecallTypes.NOT_SAVED;
            
            #region threshold
            // threshold
            m_ThresholdType = new EnumParameter<eThresholdType>(false, null);
            m_ThresholdType.Key = "TXP_ThresholdType";
            // Relative is given index 0 and Absolute index 1, so member order matches those
            // indices.
            m_ThresholdType.Members.Add(new EnumMemberInfo(eThresholdType.Relative, "Relative", "RELative", 0, true, true));
            m_ThresholdType.Members.Add(new EnumMemberInfo(eThresholdType.Absolute, "Absolute", "ABSolute", 1, true, true));
            // Relative is the starting mode.
            m_ThresholdType.DefaultValue = eThresholdType.Relative;
            m_ThresholdType.Value = m_ThresholdType.DefaultValue;

            {
                // Threshold level bounded to -100.0..100.0 with a -30.0 default.
                m_ThresholdLevel = new AmplitudeParameter();
                m_ThresholdLevel.Key = "TXP_ThresholdLevel";
                m_ThresholdLevel.DisplayName = "Threshold Lvl";
                m_ThresholdLevel.FormatString = "{0:A5}dBm";
                m_ThresholdLevel.FormattedValue = "-10.000 dBm";
                m_ThresholdLevel.MaxValue = 100.0;
                m_ThresholdLevel.MinValue = -100.0;
                // Linear increments of 10.0 per step and 0.1 per RPG notch: from -30.0, one step
                // gives -20.0 or -40.0, one notch -29.9 or -30.1.
                m_ThresholdLevel.StepProvider = new LinearSequenceProvider(10.0);
                m_ThresholdLevel.RpgProvider = new LinearSequenceProvider(0.1);
                m_ThresholdLevel.DefaultValue = -30.0;
                m_ThresholdLevel.Value = m_ThresholdLevel.DefaultValue;
            }

            {
                // Absolute input buffer has no MinValue or MaxValue set here, and formats with
                // four digits where the applied absolute threshold uses five.
                m_AbsAmpThresholdInputBuffer = new AmplitudeParameter();
                m_AbsAmpThresholdInputBuffer.Key = "TXP_AbsAmpThresholdInputBuffer";
                m_AbsAmpThresholdInputBuffer.DisplayName = "Abs Threshold Lvl";
                m_AbsAmpThresholdInputBuffer.FormatString = "{0:A4}dBm";
                m_AbsAmpThresholdInputBuffer.FormattedValue = "-10.00 dBm";
                m_AbsAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider(10.0);
                m_AbsAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);
                m_AbsAmpThresholdInputBuffer.DefaultValue = -30.0;
                m_AbsAmpThresholdInputBuffer.Value = m_AbsAmpThresholdInputBuffer.DefaultValue;
            }

            
            {
                m_RelAmpThresholdInputBuffer = new RelativeAmplitudeParameter();
                m_RelAmpThresholdInputBuffer.Key = "TXP_RelAmpThresholdInputBuffer";
                // Relative buffer is shown with two fixed decimal places and bounded to
                // -100.0..100.0.
                m_RelAmpThresholdInputBuffer.Accuracy = AccuracyFactory.Fixed(2);
                m_RelAmpThresholdInputBuffer.DisplayName = "Rel Threshold Lvl";
                m_RelAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider(10.0);
                m_RelAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);
                m_RelAmpThresholdInputBuffer.MaxValue = 100.0;
                m_RelAmpThresholdInputBuffer.MinValue = -100.0;
                m_RelAmpThresholdInputBuffer.DefaultValue = -30.0;
                m_RelAmpThresholdInputBuffer.Value = m_RelAmpThresholdInputBuffer.DefaultValue;
            }


            {
                // Applied thresholds carry only key, name, format and default; they have no bounds
                // or step providers of their own.
                m_AbsAmpThreshold = new AmplitudeParameter();
                m_AbsAmpThreshold.Key = "TXP_AbsAmpThreshold";
                m_AbsAmpThreshold.DisplayName = "Abs Threshold Lvl";
                m_AbsAmpThreshold.FormatString = "{0:A5}dBm";
                m_AbsAmpThreshold.FormattedValue = "-10.000 dBm";
                m_AbsAmpThreshold.DefaultValue = -30.0;
                m_AbsAmpThreshold.Value = m_AbsAmpThreshold.DefaultValue;
            }
            
            {
                m_RelAmpThreshold = new RelativeAmplitudeParameter();
                m_RelAmpThreshold.Key = "TXP_RelAmpThreshold";
                m_RelAmpThreshold.DisplayName = "Rel Threshold Lvl";
                m_RelAmpThreshold.DefaultValue = -30.0;
                m_RelAmpThreshold.Value = m_RelAmpThreshold.DefaultValue;
            }
            #endregion

            // MOD
            m_OutputPwr = new DoubleParameterArray();
            m_OutputPwr.Key = "OutputPwr";
            // 144 entries kept as an internal preference, so values persist between uses rather
            // than being reset.
            m_OutputPwr.Size = 144;
            m_OutputPwr.SaveRecallType = SaveRecallTypes.INTERNAL_PREF;

            m_OutputSemPwr = new DoubleParameterArray();
            m_OutputSemPwr.Key = "OutputSemPwr";
            m_OutputSemPwr.Size = 144 * 3;
            m_OutputSemPwr.SaveRecallType = SaveRecallTypes.INTERNAL_PREF;

            m_FullBurstWidth = new TimeParameter();
            m_FullBurstWidth.Key = "TXP_FullBurstWidth";
            m_FullBurstWidth.DisplayName = "FullBurstWidth";
            m_FullBurstWidth.FormatString = "{0:A5}s";
            m_FullBurstWidth.FormattedValue = "1.0 s";
            // Burst widths are bounded to -999.0..999.0 and start at the lower bound, -999.0.
            m_FullBurstWidth.MaxValue = 999.0;
            m_FullBurstWidth.MinValue = -999.0;
            m_FullBurstWidth.DefaultValue = -999.0;
            m_FullBurstWidth.Value = m_FullBurstWidth.DefaultValue;

            m_MeasuredBurstWidth = new TimeParameter();
            m_MeasuredBurstWidth.Key = "TXP_MeasuredBurstWidth";
            m_MeasuredBurstWidth.DisplayName = "MeasuredBurstWidth";
            m_MeasuredBurstWidth.FormatString = "{0:A5}s";
            m_MeasuredBurstWidth.FormattedValue = "1.0 s";
            m_MeasuredBurstWidth.MaxValue = 999.0;
            m_MeasuredBurstWidth.MinValue = -999.0;
            m_MeasuredBurstWidth.DefaultValue = -999.0;
            m_MeasuredBurstWidth.Value = m_MeasuredBurstWidth.DefaultValue;

            m_AboveThresholdPts = new IntParameter();
            m_AboveThresholdPts.Key = "TXP_AboveThresholdPts";
            m_AboveThresholdPts.DisplayName = "ThresholdPts";
            m_AboveThresholdPts.MaxValue = Int32.MaxValue;
            // -Int32.MaxValue is -2147483647, so the range is symmetric and excludes
            // Int32.MinValue; the -999 default lies inside it.
            m_AboveThresholdPts.MinValue = -Int32.MaxValue;
            m_AboveThresholdPts.DefaultValue = -999;
            m_AboveThresholdPts.Value = m_AboveThresholdPts.DefaultValue;

            m_MeasuredBurstPts = new IntParameter();
            m_MeasuredBurstPts.Key = "TXP_MeasuredBurstPts";
            m_MeasuredBurstPts.DisplayName = "ThresholdPts";
            m_MeasuredBurstPts.MaxValue = Int32.MaxValue;
            m_MeasuredBurstPts.MinValue = -Int32.MaxValue;
            m_MeasuredBurstPts.DefaultValue = -999;
            m_MeasuredBurstPts.Value = m_MeasuredBurstPts.DefaultValue;

            m_SingleTimeSlotPts = new IntParameter();
            m_SingleTimeSlotPts.Key = "TXP_SingleTimeSlotPts";
            m_SingleTimeSlotPts.DisplayName = "ThresholdPts";
            m_SingleTimeSlotPts.MaxValue = Int32.MaxValue;
            m_SingleTimeSlotPts.MinValue = -Int32.MaxValue;
            m_SingleTimeSlotPts.DefaultValue = -999;
            m_SingleTimeSlotPts.Value = m_SingleTimeSlotPts.DefaultValue;
            
            m_MeasureTimeSlots = new IntParameter();
            m_MeasureTimeSlots.Key = "TXP_MeasureTimeSlots"; 
            m_MeasureTimeSlots.DisplayName = "Meas Interval";
            // Number of time slots measured is limited to 1..18.
            m_MeasureTimeSlots.MaxValue = 18;
            m_MeasureTimeSlots.MinValue = 1;
            m_MeasureTimeSlots.DefaultValue = 1;
            m_MeasureTimeSlots.Value = 1; //don't restore measureTimeslots from prefence

            // Output power, max point and min point share one layout: dBm format, -999.0..999.0
            // bounds, starting at -999.0.
            m_CurrentOutputPwr = new AmplitudeParameter();
            m_CurrentOutputPwr.Key = "TXP_CurrentOutputPwr";
            m_CurrentOutputPwr.DisplayName = "OutputPwr";
            m_CurrentOutputPwr.FormatString = "{0:A5}dBm";
            m_CurrentOutputPwr.FormattedValue = "-10.000 dBm";
            m_CurrentOutputPwr.MaxValue = 999.0;
            m_CurrentOutputPwr.MinValue = -999.0;
            m_CurrentOutputPwr.DefaultValue = -999.0;
            m_CurrentOutputPwr.Value = m_CurrentOutputPwr.DefaultValue;

            m_CurrentMaxPoint = new AmplitudeParameter();
            m_CurrentMaxPoint.Key = "TXP_CurrentMaxPoint";
            m_CurrentMaxPoint.DisplayName = "OutputPwr";
            m_CurrentMaxPoint.FormatString = "{0:A5}dBm";
            m_CurrentMaxPoint.FormattedValue = "-10.000 dBm";
            m_CurrentMaxPoint.MaxValue = 999.0;
            m_CurrentMaxPoint.MinValue = -999.0;
            m_CurrentMaxPoint.DefaultValue = -999.0;
            m_CurrentMaxPoint.Value = m_CurrentMaxPoint.DefaultValue;

            m_CurrentMinPoint = new AmplitudeParameter();
            m_CurrentMinPoint.Key = "TXP_CurrentMinPoint";
            m_CurrentMinPoint.DisplayName = "OutputPwr";
            m_CurrentMinPoint.FormatString = "{0:A5}dBm";
            m_CurrentMinPoint.FormattedValue = "-10.000 dBm";
            m_CurrentMinPoint.MaxValue = 999.0;
            m_CurrentMinPoint.MinValue = -999.0;
            m_CurrentMinPoint.DefaultValue = -999.0;
            m_CurrentMinPoint.Value = m_CurrentMinPoint.DefaultValue;

            m_MaxPwrInLastAcqOrAutoAtten = new AmplitudeParameter();
            m_MaxPwrInLastAcqOrAutoAtten.Key = "TXP_MaxPwrInLastAcqOrAutoAtten";
            m_MaxPwrInLastAcqOrAutoAtten.DisplayName = "MaxPwrInLastAcqOrAutoAtten";
            m_MaxPwrInLastAcqOrAutoAtten.FormatString = "{0:A5}dBm";
            m_MaxPwrInLastAcqOrAutoAtten.FormattedValue = "-999.00 dBm";
            // The only amplitude parameter here whose internal unit is set explicitly to dBm.
            m_MaxPwrInLastAcqOrAutoAtten.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_MaxPwrInLastAcqOrAutoAtten.MaxValue = 999.0;
            m_MaxPwrInLastAcqOrAutoAtten.MinValue = -999.0;
            m_MaxPwrInLastAcqOrAutoAtten.DefaultValue = -999.0;
            m_MaxPwrInLastAcqOrAutoAtten.Value = m_MaxPwrInLastAcqOrAutoAtten.DefaultValue;

            m_ModScalerReslutsArray = new DoubleParameterArray();
            // 396 scalar results, set to size before the key and never saved.
            m_ModScalerReslutsArray.Size = 396;
            m_ModScalerReslutsArray.Key = "ModScalerReslutsArray";
            m_ModScalerReslutsArray.SaveRecallType = SaveRecallTypes.NOT_SAVED;
            // Only DefaultValue is assigned here; unlike the scalar parameters, no Value
            // assignment follows.
            m_ModScalerReslutsArray.DefaultValue = -999.0;

            m_IsDirty = new BooleanParameter();
            m_IsDirty.Key = "TXP_IsDirty";
            m_IsDirty.DefaultValue = false;
            m_IsDirty.Value = m_IsDirty.DefaultValue;
        }


        #endregion
    }
}
