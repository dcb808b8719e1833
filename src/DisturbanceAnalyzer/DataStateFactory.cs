/*
 * Declares the trace-data parameters of the disturbance analyzer measurement: an array of float
 * traces, a parallel array holding their lengths, one smoothed trace and a partial-trace point
 * count. Both arrays are sized to DanMeasurement.TRACE_NUM, so a trace and its length share the
 * same index. Every slot starts as an empty list with length 0. Only the point count gets a SCPI
 * path, built from measNode.
 */
using BriroDor.Application;
using System.ComponentModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    public class DataStateFactory : StateFactoryBase
    {
        private SAListParameterArray<float> m_dataTrace;
        private IIntParameterArray m_dataTraceLength;
        private SAListParameter<float> m_smoothTrace;
        private IIntParameter _partialTracePoint;
        /// <summary>
        /// Unlike the amplitude factory, the base name is fixed, and measNode is used only in the
        /// SCPI path.
        /// </summary>
        public DataStateFactory(string measNode) : base("DataStateFactory")
        {
            m_dataTrace = new SAListParameterArray<float>();
            m_dataTrace.Key = NameStrings.DataTrace;
            m_dataTrace.CustomerVisible = true;
            m_dataTrace.DisabledErrorMessage = "";
            m_dataTrace.SaveRecallType = SaveRecallType.Meas;
            m_dataTrace.Size = DanMeasurement.TRACE_NUM;
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                m_dataTrace[i].Key = "";
                m_dataTrace[i].DisplayName = "";
                m_dataTrace[i].FormatProvider = null;
                m_dataTrace[i].SaveRecallType = SaveRecallType.Meas;
                m_dataTrace[i].DefaultValue = new SAListValue<float>(new float[] { });
            }

            m_smoothTrace = new SAListParameter<float>();
            m_smoothTrace.Key = NameStrings.SmoothTrace;
            m_smoothTrace.CustomerVisible = true;
            m_smoothTrace.DisabledErrorMessage = "";
            // Unlike the per-trace arrays, the smoothed trace uses SaveRecallType.None.
            m_smoothTrace.SaveRecallType = SaveRecallType.None;
            m_smoothTrace.DefaultValue = new SAListValue<float>(new float[] { });

            //This is the length of each array
            m_dataTraceLength = new IntParameterArray();
            m_dataTraceLength.Key = NameStrings.DataTraceLength;
            m_dataTraceLength.SaveRecallType = SaveRecallType.Meas;
            m_dataTraceLength.Size = DanMeasurement.TRACE_NUM;
            for(int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                m_dataTraceLength[i].Key = "";
                m_dataTraceLength[i].DisplayName = "";
                m_dataTraceLength[i].FormatProvider = null;
                m_dataTraceLength[i].DefaultValue = 0;
            }

            // The point count runs from 10001 to 1000001 and starts at its minimum.
            _partialTracePoint = new IntParameter
            {
                DefaultValue = 10001,
                Value = 10001,
                MinValue = 10001,
                MaxValue = 1000001,
                Key = "PartialTracePoint",
                SaveRecallType = SaveRecallType.Meas
            };
			SetScpiCommand(_partialTracePoint, ":TRACe<>:" + measNode + ":PARTial:POINts");
        }
    }
}
