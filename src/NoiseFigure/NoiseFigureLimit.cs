/*
 * Checks one limit line against a result trace and keeps the verdict in PassFail. The constructor
 * ties the limit to a slot in the data dictionary. CheckPassFail reads that slot's limit type, X
 * points and upper or lower values, the shared display frequency list, and the result trace chosen
 * by TraceNum. It walks both curves with linear interpolation, so a breach between points on
 * either curve is caught. XY and Trace hold curves that other classes build; this class only
 * stores them.
 */
using System;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using Keysight.SA.Data;
using Ccl = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureLimit
    {
        private int m_LimitNum;
        private int m_TraceNum;
        private XYList m_Xy;
        private bool m_Upper;
        private bool m_On;
        private bool m_LogFreq;
        private bool m_LogAmpl;
        /// <summary>
        /// Set by the constructor, On and SetTraceNum; only the Changed property reads or clears
        /// it.
        /// </summary>
        private bool m_Changed;

        private IDataDictionary m_data;
        /// <summary>
        /// Starts as Fail, so a limit that has never completed a check reports failure.
        /// </summary>
        private LimitPassEnum m_LimitPass = LimitPassEnum.Fail;
        
        public bool Changed
        {
            get { return m_Changed; }
            set { m_Changed = value; }
        }
        public bool LogAmpl
        {
            get { return m_LogAmpl; }
            set { m_LogAmpl = value; }
        }
        public bool LogFreq
        {
            get { return m_LogFreq; }
            set { m_LogFreq = value; }
        }
        public LimitPassEnum PassFail
        {
            get { return m_LimitPass; }
        }
        public bool On
        {
            get { return m_On; }
            set
            {
                // Only a real change of state marks the limit as changed.
                if (m_On != value)
                {
                    m_On = value;
                    m_Changed = true;
                }
            }
        }
        public int TraceNum
        {
            get { return m_TraceNum; }
        }
        
        public void SetTraceNum(int trace)
        {
            m_TraceNum = trace;
            Changed = true;
        }
        public bool Upper
        {
            get { return m_Upper; }
            set
            {
                if (m_Upper != value)
                {
                    m_Upper = value;
                }
            }
        }
        public XYList XY
        {
            get { return m_Xy; }
            set { m_Xy = value; }
        }
        public XYList Trace { get; set; }

        public NoiseFigureLimit(IDataDictionary dd, int limitNum)
        {
            m_data = dd;
            m_LimitNum = limitNum;
            // Integer division makes two limits share each trace slot: limits 0 and 1 map to trace
            // 0, and limits 2 and 3 map to trace 1.
            m_TraceNum = limitNum / 2;
            m_LogFreq = false;
            m_LogAmpl = true;

            m_Upper = true;
            m_On = false;
            m_Changed = true;
        }


        public void CheckPassFail()
        {
            var calculated_X_variable = m_data.SafeGet<IListParameter>(NameStrings.DisplayFreqList) as IParameter<Ccl.ListValue>;
            var x = calculated_X_variable.Value.ToArray() as double[];

            SAListParameterArray<double> r_Array = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
                // TraceNum indexes the result trace array, so it must be a valid index there.
                Ccl.ListValue r_List = r_Array[m_TraceNum].Value as Ccl.ListValue;
                double[] y = r_List.ToArray() as double[];


            LimitUpperLower limitType = (LimitUpperLower)((IDataObject)m_data.SafeGet<IEnumParameterArray>("LimitType")[m_LimitNum]).Value;



            var limitX_param = m_data.SafeGet <IListParameterArray>("LimitX") as IListParameterArray;

            var limitX_variable = limitX_param[m_LimitNum].Value as Ccl.ListValue;
            var limitX = limitX_variable.ToArray() as double[];


            // Only the list matching the stored type is compared; the other list is ignored.
            double[] limits = limitType == LimitUpperLower.Upper ?
                m_data.SafeGet<IListParameterArray>("LimitUpper")[m_LimitNum].Value.ToArray() as double[] :
                m_data.SafeGet<IListParameterArray>("LimitLower")[m_LimitNum].Value.ToArray() as double[];
                


            // On mismatched lengths the method returns without touching m_LimitPass, so the
            // previous verdict stands.
            if (x.Length != y.Length)
                return;

            if (limitX.Length != limits.Length)
                return;

            // Check data limits against limit lines
            int size = x.Length;
            // First pass: for each pair of neighbouring data points, every limit point whose X
            // lies in that closed range is compared with the data interpolated there. Example:
            // data (1, 2) and (3, 4) give 3 at X 2. An upper limit of 3 there gives delta 0, which
            // passes, since only a positive delta fails.
            for (int i = 1; i < size; i++)
            {
                double[] limitXIndices = GetArrayIndicesBetweenX1andX2(x[i - 1], x[i], limitX);
                foreach (double point in limitXIndices)
                {
                    int index = (int)point;
                    double amplitudeAtFreq = GetAmplitudeAtFrequency(x[i - 1], y[i - 1], x[i],
                        y[i], limitX[index]);
                    double delta = amplitudeAtFreq - limits[index];
                    // Flipping the sign lets one test serve both types: for a lower limit, data
                    // below the limit gives a positive delta.
                    if (limitType == LimitUpperLower.Lower)
                    {
                        delta = -delta;
                    }
                    if (delta > 0)
                    {
                        m_LimitPass = LimitPassEnum.Fail;
                        return;
                    }
                }
            }
            // Check limit lines against data limits
            size = limitX.Length;
            // Second pass: the limit is interpolated at each data point that falls between
            // neighbouring limit points, catching data peaks that lie between limit points.
            for (int i = 1; i < size; i++)
            {
                double[] dataXindices = GetArrayIndicesBetweenX1andX2(limitX[i - 1], limitX[i], x);
                foreach (double point in dataXindices)
                {
                    int index = (int)point;
                    // A NaN data value inside the limit's span fails the test outright; in the
                    // first pass a NaN delta never exceeds zero.
                    if (double.IsNaN(y[index]))
                    {
                        m_LimitPass = LimitPassEnum.Fail;
                        return;
                    }

                    double amplitudeAtFreq = GetAmplitudeAtFrequency(limitX[i - 1], limits[i - 1], limitX[i],
                            limits[i], x[index]);
                    double delta = y[index] - amplitudeAtFreq;
                    if (limitType == LimitUpperLower.Lower)
                    {
                        delta = -delta;
                    }
                    if (delta > 0)
                    {
                        m_LimitPass = LimitPassEnum.Fail;
                        return;
                    }
                }
            }
            // Reached only when no comparison in either pass failed.
            m_LimitPass = LimitPassEnum.Pass;
            return;
        }

        /// <summary>
        /// Straight line through (x1, y1) and (x2, y2), evaluated at limitX; for example (0, 0) and
        /// (2, 4) give 3 at 1.5.
        /// </summary>
        private double GetAmplitudeAtFrequency(double x1, double y1, double x2, double y2, double limitX) //Get amplitude value at given frequency
        {
            double value;
            double slope = (y2 - y1) / (x2 - x1);
            double yIntercut = y1 - slope * x1;
            value = slope * limitX + yIntercut;

            return value;
        }

        /// <summary>
        /// Returns the positions, as doubles and in ascending index order, of every element inside
        /// the closed range [x1, x2], growing the result one element at a time. Both ends are
        /// inclusive, so a value equal to a shared boundary is returned for both adjacent ranges
        /// and checked twice. Example: x1 1 and x2 2 over {1.5, 2, 2.5} give {0, 1}.
        /// </summary>
        private double[] GetArrayIndicesBetweenX1andX2(double x1, double x2, double[] limitX)
        {
            double[] indices = new double[0];
            for (int i = 0; i < limitX.Length; i++)
            {
                if (limitX[i] >= x1 && limitX[i] <= x2)
                {
                    double[] tempIndices = new double[indices.Length + 1];
                    indices.CopyTo(tempIndices, 0);
                    tempIndices[indices.Length] = i;
                    indices = tempIndices;
                }
            }
            return indices;
        }
    }
}
