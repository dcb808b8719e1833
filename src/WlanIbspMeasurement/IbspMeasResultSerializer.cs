/*
 * Supplies the IBSP measurement's results to the base serializer: AddResults registers result 1 as
 * the measurement's ScpiChannelNum and results 2 and 3 as its ScpiRes1 and ScpiRes2. These values
 * are read from the measurement object each time the base class calls AddResults.
 */
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class IbspMeasResultSerializer : MeasResultSerializerBase
    {
        private IbspMeasurement m_Measurement;


        public IbspMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, IbspMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            m_Measurement = theMeas;
        }

        protected override void AddResults()
        {
            this.AddMeasResult(1, m_Measurement.ScpiChannelNum);
            this.AddMeasResult(2, m_Measurement.ScpiRes1);
            this.AddMeasResult(3, m_Measurement.ScpiRes2);

        }

    }
}
