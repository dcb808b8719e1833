/*
 * Creates the noise figure result parameters, all saved with the measurement except the
 * calibration-interpolation flag, and fills them with placeholder data: traceNum result traces of
 * 11 points at negative infinity, a 61-point meter trace also at negative infinity, and two
 * 11-point frequency lists of zeros.
 */
using BriroDor.Application;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    [System.ComponentModel.DesignerCategory("")]
    public class NoiseFigureResultStateFactory : StateFactoryBase
    {   
        SAListParameterArray<double> m_traceArray;
        SAListParameter<double> m_MeterNfigTrace;
        IListParameter m_measFreqList;
        IListParameter m_displayFreqList;
        IBooleanParameter m_CalDataInterpolated;
   
        public NoiseFigureResultStateFactory(int traceNum) : base("NoiseFigureResultStateFactory")
        {

            m_traceArray = new SAListParameterArray<double>(); 
            m_traceArray.Key = "ResultTraceArray"; 
            // Size is set before the loop so that each index from 0 to traceNum−1 exists when its
            // value is assigned; with traceNum 0 the loop does nothing and no trace gets a value.
            m_traceArray.Size = traceNum; 
            m_traceArray.SaveRecallType = SaveRecallTypes.ByMeasurement;
            for (int index = 0; index < traceNum; index++)
            {
                // Each trace receives its own new 11-element array, matching the 11 default sweep
                // points, so no two traces are built from the same array.
                m_traceArray[index].Value = new SAListValue<double>(new double[]{double.NegativeInfinity, double.NegativeInfinity,double.NegativeInfinity,
                                                                      double.NegativeInfinity, double.NegativeInfinity,double.NegativeInfinity,
                                                                      double.NegativeInfinity, double.NegativeInfinity,double.NegativeInfinity,
                                                                      double.NegativeInfinity, double.NegativeInfinity});
            }

            // Negative infinity marks every meter-trace point as having no data yet, and the 61
            // points are independent of the sweep point count.
            double[] nfigTrace = new double[61];
            for (int point = 0; point< nfigTrace.Length; point++ )
            {
                nfigTrace[point]=double.NegativeInfinity;
            }

            m_MeterNfigTrace = new SAListParameter<double>();
            m_MeterNfigTrace.Key = NameStrings.NfigMeterTrace;   
            m_MeterNfigTrace.SaveRecallType = SaveRecallTypes.ByMeasurement;
            m_MeterNfigTrace.DefaultValue = new SAListValue<double>(nfigTrace);
            m_MeterNfigTrace.Value = m_MeterNfigTrace.DefaultValue;

            m_measFreqList = new ListParameter();
            m_measFreqList.Key = NameStrings.MeasFreqList;
            m_measFreqList.DefaultValue = new ListValue(new double[11]);
            m_measFreqList.Value = m_measFreqList.DefaultValue;
            m_measFreqList.SaveRecallType = SaveRecallTypes.ByMeasurement;

            m_displayFreqList = new ListParameter();
            m_displayFreqList.Key = NameStrings.DisplayFreqList;
            m_displayFreqList.DefaultValue = new ListValue(new double[11]);
            m_displayFreqList.Value = m_displayFreqList.DefaultValue;
            m_displayFreqList.SaveRecallType = SaveRecallTypes.ByMeasurement;
            m_displayFreqList.DisplayName = "Frequency";

            m_CalDataInterpolated = new BooleanParameter();
            m_CalDataInterpolated.Key = "CalDataInterpolated";
            m_CalDataInterpolated.DefaultValue = false;
            // Only the default is set for this flag, and it is saved with the calibration set
            // rather than with the measurement.
            m_CalDataInterpolated.SaveRecallType = SaveRecallTypes.ByInstCalset;
        }   
    }
}
