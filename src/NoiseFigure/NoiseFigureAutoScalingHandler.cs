/*
 * Sets the Y scale per division and the reference value of two noise figure traces and the meter
 * view so that each trace's finite data fits a ten-division grid. Each scale is a mantissa from a
 * fixed sequence times a power of ten. Execute picks the traces from the layout and the per-trace
 * update states, loads one trace's parameters into shared fields through InitAutoScaleParameters,
 * then runs DoAutoScale on them. Per-trace flags in the data dictionary tell DoAutoScale whether
 * to compute from scratch or to check an existing scale for growing or shrinking. Handlers on the
 * scale and reference parameters turn a trace's autoscale switch off when those values change
 * outside Execute and outside a recall.
 */
using System;
using BriroDor.Types;
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureAutoScalingHandler
    {
        /// <summary>
        /// Result traces: entries 0 and 1 are scaled as traces 1 and 2, and Size bounds the trace
        /// loop in Execute.
        /// </summary>
        private SAListParameterArray<double> m_TraceArray;
        private SAListParameter<double> m_MeterViewTrace;
        private IEnumParameter m_Layout;
        /// <summary>
        /// Execute autoscales trace i only while entry i is true.
        /// </summary>
        private IBooleanParameterArray m_TraceUpdateStateArray;
        private IDataDictionary m_DataDictionary;
        /// <summary>
        /// This field, m_CurrentTrace, the mantissa, exponent and flag fields,
        /// m_CurrentRefPosition, m_RefValue and m_ScalePerDiv describe the one trace being scaled.
        /// InitAutoScaleParameters fills them and DoAutoScale reads and writes them, so they must
        /// be loaded before each DoAutoScale call.
        /// </summary>
        private bool m_CurrentAutoScale;
        private SAListParameter<double> m_CurrentTrace;
        private IDoubleParameter m_MantissaPart;
        /// <summary>
        /// Holds the power of ten itself (for example 0.1 or 100), not the exponent; times
        /// m_MantissaPart it gives the scale per division.
        /// </summary>
        private IDoubleParameter m_ExponentPart;
        /// <summary>
        /// Persistent per-trace flag: false makes the next DoAutoScale compute from scratch, true
        /// means a scale was already set and is only checked.
        /// </summary>
        private IBooleanParameter m_CurrentAutoScaleFlag;
        private NoiseFigureEnums.RefPosition m_CurrentRefPosition;
        private IDoubleParameter m_RefValue;
        private IDoubleParameter m_ScalePerDiv;
        private IEnumParameter m_Trace1DataType;
        private IEnumParameter m_Trace2DataType;
        private IEnumParameter m_MeterViewDataType;

        //store scalePerDiv refValue and autoScaleEnable of trace1 trace2 and meterviewTrace
        private AutoScalingPair[] m_AutoScalingPairs;
        /// <summary>
        /// While true, YScaleRangeChanged leaves autoscale switches alone. It is true from
        /// construction until the end of the first Execute and during every Execute, so values
        /// written here are not taken as edits that switch autoscale off.
        /// </summary>
        private bool m_StopUpdateAutoScaleState;

        private bool m_IsRecalling;
        /// <summary>
        /// While set, YScaleRangeChanged ignores scale and reference changes, so recalled autoscale
        /// switches are kept.
        /// </summary>
        public bool IsRecalling
        {
            get { return m_IsRecalling; }
            set { m_IsRecalling = value; }
        }
        /// <summary>
        /// InitializeDataObject must run first because InitializeAutoScalingPairs and ConnectEvents
        /// read the data type parameters it fetches.
        /// </summary>
        public NoiseFigureAutoScalingHandler(IDataDictionary data)
        {
            m_StopUpdateAutoScaleState = true;
            m_DataDictionary = data;
            InitializeDataObject();
            InitializeAutoScalingPairs();
            ConnectEvents();
        }
        private void InitializeDataObject()
        {
            m_TraceArray = m_DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_Layout = m_DataDictionary.SafeGet<IEnumParameter>(NameStrings.Layout);
            m_TraceUpdateStateArray = m_DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            m_MeterViewTrace = m_DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.NfigMeterTrace);
            m_DataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            m_Trace1DataType = m_DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            m_Trace2DataType = m_DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            m_MeterViewDataType = m_DataDictionary.SafeGet<IEnumParameter>(NameStrings.MeterViewTraceDataType);
        }
        /// <summary>
        /// Slots 0 and 1 take the scale and reference parameters of each trace's current data type;
        /// slot 2 takes the meter view's fixed parameters.
        /// </summary>
        private void InitializeAutoScalingPairs()
        {
            m_AutoScalingPairs = new AutoScalingPair[3];
            IDoubleParameter scalePerDiv = NoiseFigureAmptUtil.GetScalePerDiv(m_DataDictionary, (NFTraceDataType)m_Trace1DataType.Value);
            IDoubleParameter refValue = NoiseFigureAmptUtil.GetRefValue(m_DataDictionary, (NFTraceDataType)m_Trace1DataType.Value);
            IBooleanParameter autoScale = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling1);
            m_AutoScalingPairs[0] = new AutoScalingPair(scalePerDiv, refValue, autoScale);

            scalePerDiv = NoiseFigureAmptUtil.GetScalePerDiv(m_DataDictionary, (NFTraceDataType)m_Trace2DataType.Value);
            refValue = NoiseFigureAmptUtil.GetRefValue(m_DataDictionary, (NFTraceDataType)m_Trace2DataType.Value);
            autoScale = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling2);
            m_AutoScalingPairs[1] = new AutoScalingPair(scalePerDiv, refValue, autoScale);

            scalePerDiv = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.meterViewYScalePerDiv);
            refValue = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.meterViewYRefValue);
            autoScale = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingMeterView);
            m_AutoScalingPairs[2] = new AutoScalingPair(scalePerDiv, refValue, autoScale);

        }
        /// <summary>
        /// Subscribes to the scale and reference parameters of every NFTraceDataType, not only
        /// those shown now, so changes are still seen after a trace switches data type;
        /// YScaleRangeChanged decides by sender whether a change belongs to a shown view.
        /// </summary>
        public void ConnectEvents()
        {
            m_Trace1DataType.ValueChanged += new EventHandler(DataTypeValueChanged);
            m_Trace2DataType.ValueChanged += new EventHandler(DataTypeValueChanged);

            EventHandler eventYScaleRangeChanged = new EventHandler(YScaleRangeChanged);
            Type type = typeof(NFTraceDataType);
            System.Array vals = System.Enum.GetValues(type);
            foreach (NFTraceDataType itemTraceDataType in vals)
            {
                IDoubleParameter scalePerDiv = NoiseFigureAmptUtil.GetScalePerDiv(m_DataDictionary, itemTraceDataType);
                IDoubleParameter refValue = NoiseFigureAmptUtil.GetRefValue(m_DataDictionary, itemTraceDataType);

                scalePerDiv.ValueChanged += eventYScaleRangeChanged;
                refValue.ValueChanged += eventYScaleRangeChanged;
            }

            IDoubleParameter meterViewscalePerDiv = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.meterViewYScalePerDiv);
            meterViewscalePerDiv.ValueChanged += eventYScaleRangeChanged;
            IDoubleParameter meterViewrefValue = m_DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.meterViewYRefValue);
            meterViewrefValue.ValueChanged += eventYScaleRangeChanged;
        }
        /// <summary>
        /// Switches off autoscale for each pair whose current scale or reference parameter raised
        /// the event; parameters of data types not shown match no pair and are ignored.
        /// </summary>
        private void YScaleRangeChanged(object sender, EventArgs e)
        {
            if (IsRecalling)
            {
                return;
            }
            //if amplitude is changed, autoscale need be set to false
            for (int i = 0; i < m_AutoScalingPairs.Length; i++)
            {
                if (m_AutoScalingPairs[i].IsMatch(sender))
                {
                    if (!m_StopUpdateAutoScaleState)
                    {
                        m_AutoScalingPairs[i].SetAutoScale(false);
                    }
                }
            }

        }
        /// <summary>
        /// Repoints pairs 0 and 1 at the parameters of the newly selected data types and keeps
        /// their autoscale switches; the meter view pair does not depend on data type and is left
        /// alone.
        /// </summary>
        private void DataTypeValueChanged(object sender, EventArgs e)
        {

            IDoubleParameter scalePerDiv = NoiseFigureAmptUtil.GetScalePerDiv(m_DataDictionary, (NFTraceDataType)m_Trace1DataType.Value);
            IDoubleParameter refValue = NoiseFigureAmptUtil.GetRefValue(m_DataDictionary, (NFTraceDataType)m_Trace1DataType.Value);
            m_AutoScalingPairs[0].Update(scalePerDiv, refValue);

            scalePerDiv = NoiseFigureAmptUtil.GetScalePerDiv(m_DataDictionary, (NFTraceDataType)m_Trace2DataType.Value);
            refValue = NoiseFigureAmptUtil.GetRefValue(m_DataDictionary, (NFTraceDataType)m_Trace2DataType.Value);
            m_AutoScalingPairs[1].Update(scalePerDiv, refValue);
        }
        /// <summary>
        /// Index 2 is the meter view. For an index other than 0, 1 or 2 the branch fields keep the
        /// previous call's values and only reference and scale are re-fetched for NoiseRfOnOff.
        /// </summary>
        private void InitAutoScaleParameters(int traceIndex)
        {
            NFTraceDataType currentTraceDataType = NFTraceDataType.NoiseRfOnOff;
            if (traceIndex == 0)
            {
                m_CurrentAutoScale = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling1).Value;

                currentTraceDataType = (NFTraceDataType)m_Trace1DataType.Value;
                m_CurrentTrace = m_TraceArray[0];
                m_MantissaPart = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AutoScaling1MantissaPart);
                m_ExponentPart = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AutoScaling1ExponentPart);
                m_CurrentAutoScaleFlag = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling1Flag);
                m_CurrentRefPosition = (NoiseFigureEnums.RefPosition)NoiseFigureAmptUtil.GetRefPosition(m_DataDictionary, currentTraceDataType).Value;
            }
            else if (traceIndex == 1)
            {
                m_CurrentAutoScale = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling2).Value;

                currentTraceDataType = (NFTraceDataType)m_Trace2DataType.Value;
                m_CurrentTrace = m_TraceArray[1];
                m_MantissaPart = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AutoScaling2MantissaPart);
                m_ExponentPart = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AutoScaling2ExponentPart);
                m_CurrentAutoScaleFlag = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling2Flag);
                m_CurrentRefPosition = (NoiseFigureEnums.RefPosition)NoiseFigureAmptUtil.GetRefPosition(m_DataDictionary, currentTraceDataType).Value;
            }
            else if (traceIndex == 2)
            {
                m_CurrentAutoScale = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingMeterView).Value;

                currentTraceDataType = (NFTraceDataType)m_MeterViewDataType.Value;
                m_CurrentTrace = m_MeterViewTrace;
                m_MantissaPart = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AutoScalingMeterViewMantissaPart);
                m_ExponentPart = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AutoScalingMeterViewExponentPart);
                m_CurrentAutoScaleFlag = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingMeterViewFlag);
                // The meter view has no reference position setting and is always scaled as
                // bottom-referenced.
                m_CurrentRefPosition = NoiseFigureEnums.RefPosition.Btm;
            }

            InitRefAndScalePerDiv(traceIndex, currentTraceDataType);

        }
        /// <summary>
        /// The meter view uses its own fixed parameters; traces use those NoiseFigureAmptUtil
        /// returns for their data type.
        /// </summary>
        private void InitRefAndScalePerDiv(int traceIndex, NFTraceDataType currentTraceDataType)
        {
            if (traceIndex == 2)
            {
                m_RefValue = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.meterViewYRefValue);
                m_ScalePerDiv = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.meterViewYScalePerDiv);
            }
            else
            {
                m_RefValue = NoiseFigureAmptUtil.GetRefValue(m_DataDictionary, currentTraceDataType);
                m_ScalePerDiv = NoiseFigureAmptUtil.GetScalePerDiv(m_DataDictionary, currentTraceDataType);
            }
        }
        /// <summary>
        /// In Trace layout each trace with a true update state is scaled in index order; in Meter
        /// layout only the meter view; other layouts change nothing.
        /// </summary>
        public void Execute()
        {
            m_StopUpdateAutoScaleState = true;

            if ((NoiseFigureEnums.Layout)m_Layout.Value == NoiseFigureEnums.Layout.Trace)
            {
                for (int i = 0; i < m_TraceArray.Size; i++)
                {
                    if (m_TraceUpdateStateArray[i].Value)
                    {
                        InitAutoScaleParameters(i);
                        DoAutoScale();
                    }
                }
            }
            else if ((NoiseFigureEnums.Layout)m_Layout.Value == NoiseFigureEnums.Layout.Meter)
            {
                InitAutoScaleParameters(2);
                DoAutoScale();
            }

            m_StopUpdateAutoScaleState = false;
        }

        /// <summary>
        /// Does nothing unless the current switch is on. Writes go to the parameters loaded by
        /// InitAutoScaleParameters.
        /// </summary>
        private void DoAutoScale()
        {
            if (!m_CurrentAutoScale)
            {
                return;
            }
            // Sentinels: if the trace is empty or holds only NaN and infinities they stay
            // unchanged, the range test below fails and nothing is written.
            double maxTraceValue = double.MinValue;
            double minTraceValue = double.MaxValue;

            //traverse the current trace to get the max value and min value
            foreach (double val in m_CurrentTrace.Value.ToArray())
            {
                //skip value NaN, -inf and +inf
                if (double.IsNaN(val) || double.IsNegativeInfinity(val) || double.IsPositiveInfinity(val))
                {
                    continue;
                }
                maxTraceValue = Math.Max(maxTraceValue, val);
                minTraceValue = Math.Min(minTraceValue, val);
            }
            #region auto scale
            double scalePerDiv = 10.0;
            double refVal = 0.0;
            double expScale = 0.0;
            double mantScale = 0.0;

            if (maxTraceValue < double.MaxValue && maxTraceValue > double.MinValue &&
                minTraceValue > double.MinValue && minTraceValue < double.MaxValue)
            {
                //first autoscaling
                if (!m_CurrentAutoScaleFlag.Value)
                {
                    //get the exponentPart and mantissaPart
                    CalScalePerDiv(maxTraceValue, minTraceValue, ref expScale, ref mantScale);

                    //get the mid point
                    double fmidpt = CalculateMidPoint(maxTraceValue, minTraceValue, ref expScale, ref mantScale);

                    //calculate according to mid point and expScale and mantScale
                    scalePerDiv = expScale * mantScale;
                    // refVal is the top of a ten-division grid centred on the midpoint; the switch
                    // converts it to the value at the reference position. Example: min 2, max 12
                    // gives scale 1.5 and midpoint 7, so refVal is 14.5 and reference is 14.5 at
                    // Top, 7 at Ctr and -0.5 at Btm.
                    refVal = fmidpt + scalePerDiv * 5.0;
                    double reference = refVal;
                    switch (m_CurrentRefPosition)
                    {
                        case NoiseFigureEnums.RefPosition.Top:
                            reference = refVal;
                            break;
                        case NoiseFigureEnums.RefPosition.Ctr:
                            reference = refVal - scalePerDiv * 5.0;
                            break;
                        case NoiseFigureEnums.RefPosition.Btm:
                            reference = refVal - scalePerDiv * 10.0;
                            break;
                        default:
                            break;
                    }
                    // On NaN nothing is written and the flag stays false, so the next call starts
                    // from scratch again.
                    if (!Double.IsNaN(reference))
                    {
                        m_RefValue.Value = reference;
                        m_ScalePerDiv.Value = scalePerDiv;
                        m_MantissaPart.Value = mantScale;
                        m_ExponentPart.Value = expScale;
                        m_CurrentAutoScaleFlag.Value = true;
                    }
                }
                else
                {
                    // The "e" format splits the stored scale, for example 3 gives "3.000000e+000",
                    // mantissa 3 and power 1; Sequence values and 1 parse back exactly, which the
                    // Equals tests below need.
                    string scalePerDivString = m_ScalePerDiv.Value.ToString("e");

                    int index = scalePerDivString.IndexOf('e');
                    //get the mantissaPart from scalePerDivString
                    string mantString = scalePerDivString.Substring(0, index);
                    mantScale = Double.Parse(mantString);

                    string exponentString = scalePerDivString.Substring(index + 1);
                    //get the exponentPart from scalePerDivString 
                    double exponentVal = Double.Parse(exponentString);

                    expScale = Math.Pow(10, exponentVal);
                    m_ExponentPart.Value = expScale;
                    m_MantissaPart.Value = mantScale;

                    //calc the max and min value of previous step according to scalePerDiv and refValue
                    double calculateRef = 0.0;
                    // calculateRef is the grid centre: a Top reference sits five divisions above
                    // it, Btm five below, Ctr on it; max and min are then the grid's top and
                    // bottom.
                    switch (m_CurrentRefPosition)
                    {
                        case NoiseFigureEnums.RefPosition.Top:
                            calculateRef = m_RefValue.Value - m_ScalePerDiv.Value * 5.0;
                            break;
                        case NoiseFigureEnums.RefPosition.Ctr:
                            calculateRef = m_RefValue.Value;
                            break;
                        case NoiseFigureEnums.RefPosition.Btm:
                            calculateRef = m_RefValue.Value + m_ScalePerDiv.Value * 5.0;
                            break;
                        default:
                            break;
                    }
                    double max = calculateRef + m_ScalePerDiv.Value * 5.0;
                    double min = calculateRef - m_ScalePerDiv.Value * 5.0;

                    //check if concurrent step should be done
                    if (maxTraceValue > max || minTraceValue < min)
                    {
                        m_CurrentAutoScaleFlag.Value = false;
                        DoAutoScale();
                        return;
                    }
                    // Steps the mantissa down one notch: 1 becomes 7 at a tenth of the power, 1.5
                    // becomes 1, any other Sequence value becomes the one before it. The 1.5 test
                    // precedes the Sequence match, so Sequence[i - 1] is never read at i = 0. A
                    // mantissa neither 1 nor in Sequence stays unchanged.
                    for (int i = 0; i < Sequence.Length; i++)
                    {
                        if (mantScale.Equals(1))
                        {
                            mantScale = 7;
                            expScale = m_ExponentPart.Value / 10;
                            break;
                        }
                        if (mantScale.Equals(1.5))
                        {
                            mantScale = 1;
                            break;
                        }
                        if (Sequence[i].Equals(mantScale))
                        {
                            mantScale = Sequence[i - 1];
                            break;
                        }
                    }

                    // If the trace fits within four smaller divisions either side of the centre,
                    // recompute from scratch so the grid shrinks. Example: Ctr reference 10, scale
                    // 3, trace 8 to 12: mantissa steps to 2, bounds 2 and 18, the trace fits and
                    // the scale is recomputed as 0.5.
                    max = calculateRef + 4 * mantScale * expScale;
                    min = calculateRef - 4 * mantScale * expScale;
                    if (maxTraceValue < max && minTraceValue > min)
                    {
                        m_CurrentAutoScaleFlag.Value = false;
                        DoAutoScale();
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Aims for the span to fill about 95% of ten divisions, then rounds the mantissa up to the
        /// next Sequence entry. Example: span 10 gives 1.0526, "1.052632e+000", mantissa 1.5 with
        /// power 1. A zero span parses as mantissa 0 and power 1, so it also gets 1.5.
        /// </summary>
        private void CalScalePerDiv(double maxTraceValue, double minTraceValue, ref double exponentPart, ref double mantissaPart)
        {
            double traceSpan = maxTraceValue - minTraceValue;
            double tmpScalePerDiv = traceSpan / 0.95 / 10.0; ///< use the current amplitude span set the scale per div
            double tmpMantissa;
            //convert the scalePerDiv to manPart*10^expPart format
            string scalePerDivString = tmpScalePerDiv.ToString("e");

            int index = scalePerDivString.IndexOf('e');
            //get the mantissaPart from scalePerDivString
            string mantString = scalePerDivString.Substring(0, index);
            tmpMantissa = Double.Parse(mantString);

            string exponentString = scalePerDivString.Substring(index + 1);
            //get the exponentPart from scalePerDivString 
            double exponentVal = Double.Parse(exponentString);
            exponentPart = Math.Pow(10, exponentVal);
            for (int i = 0; i < Sequence.Length; i++)
            {
                if (tmpMantissa <= Sequence[i])
                {
                    tmpMantissa = Sequence[i];
                    break;
                }
            }
            mantissaPart = tmpMantissa;
            // A mantissa above 7 rounds up to 10, rolled over to 1 at the next power of ten.
            if (10.0 == mantissaPart)
            {
                exponentPart = exponentPart * 10.0;
                mantissaPart = 1.0;
            }
            // tmpVar uses the mantissa before any rollover. Below 0.1 the scale is forced to 1 ×
            // 0.1: span 0.5 gives 0.0526, rounded to 7 × 0.01 = 0.07, which becomes 0.1.
            double tmpVar = tmpMantissa * exponentPart;
            if (tmpVar < 0.1)
            {
                exponentPart = 0.1;
                mantissaPart = 1.0;
            }
        }
        /// <summary>
        /// Rounds the centre to a multiple of exponentPart and checks the trace lies within 4.9
        /// divisions each side; if not, raises the mantissa to the next strictly greater Sequence
        /// entry, and on reaching 10 rolls over to 1 at the next power and checks again. Changes
        /// return through the ref parameters; the returned midpoint is the one rounded with the
        /// starting exponent, as the recursive result is not used. Example: min 0.95, max 19.95,
        /// scale 2: midpoint 10, window 0.2 to 19.8, max falls outside, mantissa becomes 3, 10 is
        /// returned.
        /// </summary>
        private double CalculateMidPoint(double maxTraceValue, double minTraceValue, ref double exponentPart, ref double mantissaPart)
        {
            double scalePerDiv = mantissaPart * exponentPart;
            double tempMidPoint = CalTempMidPoint(maxTraceValue, minTraceValue, exponentPart);

            double midMaxValue = tempMidPoint + scalePerDiv * 10.0 * 0.49;
            double midMinValue = tempMidPoint - scalePerDiv * 10.0 * 0.49;

            //if maxTraceValue is bigger than I1,IN Y-Axix range change until maxTraceValue < I1
            if (maxTraceValue > midMaxValue || minTraceValue < midMinValue)
            {
                //according to the current Sequence
                for (int i = 0; i < Sequence.Length; i++)
                {
                    if (mantissaPart < Sequence[i])
                    {
                        mantissaPart = Sequence[i];
                        break;
                    }
                }
                if (mantissaPart.Equals(10.0))
                {
                    mantissaPart = 1.0;
                    exponentPart = exponentPart * 10;
                    CalculateMidPoint(maxTraceValue, minTraceValue, ref exponentPart, ref mantissaPart);
                }
                else
                {
                    return tempMidPoint;
                }
            }
            return tempMidPoint;
        }

        //if max value is larger than I1,In; min value is less than II,IN
        private double CalTempMidPoint(double maxTraceValue, double minTraceValue, double exponentPart)
        {
            double Statistic = (maxTraceValue + minTraceValue) / 2.0;
            double quote = (Statistic) / (exponentPart) + 0.5;
            return Math.Floor(quote) * exponentPart;
        }

        /// <summary>
        /// Ascending and without 1: a mantissa of 1 arises only from rollover or the 0.1 floor,
        /// which is why the down-step tests 1 and 1.5 separately.
        /// </summary>
        private static double[] Sequence = new double[] { 1.5,2.0, 3.0, 5.0, 7.0, 10.0 };
        /// <summary>
        /// Links the scale and reference parameters a view currently shows to its autoscale switch,
        /// so a change to either can be traced back to that switch.
        /// </summary>
        private class AutoScalingPair
        {
            private IDoubleParameter m_ScalePerDiv;
            private IDoubleParameter m_RefValue;
            private IBooleanParameter m_AutoScale;

            public AutoScalingPair(IDoubleParameter scalePerDiv, IDoubleParameter refValue, IBooleanParameter autoScale)
            {
                m_ScalePerDiv = scalePerDiv;
                m_RefValue = refValue;
                m_AutoScale = autoScale;
            }
            public void Update(IDoubleParameter scalePerDiv, IDoubleParameter refValue)
            {
                m_ScalePerDiv = scalePerDiv;
                m_RefValue = refValue;
            }
            public bool IsMatch(object value)
            {
                // Reference comparison with the event sender; another object holding the same
                // value does not match.
                if (value == m_ScalePerDiv || value == m_RefValue)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            public void SetAutoScale(bool value)
            {
                m_AutoScale.Value = value;
            }
        }
    }
}
