/*
 * Supplies an ACP measurement's results to the serializer base by registering three numbered
 * results: result 1 is the SCPI channel number, and results 2 and 3 come from
 * UpdateMeasReadFetchData with arguments 1 and 2.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace BriroDor.Measurements.AcpMeasurement
{
    public class AcpMeasResultSerializer : MeasResultSerializerBase
    {
        protected AcpMeasurement m_Measurement;

        public AcpMeasResultSerializer(object measSyncObject
            , string[] keys
            , DataDictionary dic
            , string appName
            , string measName
            , AcpMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // The measurement is kept so that AddResults can read from it each time the base class
            // asks for results.
            m_Measurement = theMeas;
        }

        /// <summary>
        /// The numbers fix each result's position; the base class decides when this override runs.
        /// </summary>
        protected override void AddResults()
        {
            AddMeasResult(1, m_Measurement.ScpiChannelNum);
            AddMeasResult(2, m_Measurement.UpdateMeasReadFetchData(1));
            AddMeasResult(3, m_Measurement.UpdateMeasReadFetchData(2));
        }
    }

} // namespace
