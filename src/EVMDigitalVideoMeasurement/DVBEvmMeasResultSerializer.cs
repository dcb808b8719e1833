/*
 * Feeds this measurement's results to the base serializer, one entry per index of the float vector
 * list taken from the data dictionary when the object is built.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;
using BriroDor.Measurements.EVMDigitalVideoMeasurement;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public class DVBEvmMeasResultSerializer : MeasResultSerializerBase
    {
        SAListParameterArray<float> m_resultsVectors;
        EVMDigitalVideoMeasurement m_meas;

        public DVBEvmMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, EVMDigitalVideoMeasurement theMeas, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            m_resultsVectors = dic.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            m_meas = theMeas;
        }

        protected override void AddResults()
        {
            // With a list of size 3, index 0 adds nothing, index 1 adds the measurement's freshly
            // updated scalar results instead of its stored vector, and index 2 adds its stored
            // vector; a list of size 0 or 1 adds nothing.
            for (int index = 0; index < m_resultsVectors.Size; index++)
            {
                if (index == 0)
                {
                    continue;
                }
                else if (index == 1)
                {
                    base.AddMeasResult(1, m_meas.UpdateScalarResults());
                }
                else
                {
                    base.AddMeasResult(index, m_resultsVectors[index].Value);
                }
            }
        }
    }
}
