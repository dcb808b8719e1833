/*
 * Builds the fetched EVM result set by walking the MeasReadFetch vector list and handing each slot
 * to the base serializer by index.
 */
using BriroDor.Application;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class ISDBTEvmMeasResultSerializer : MeasResultSerializerBase
    {
        private readonly SAListParameterArray<float> m_resultsVectors;
        private readonly ISDBTEvmMeasurement m_meas;

        public ISDBTEvmMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, ISDBTEvmMeasurement theMeas, string appName, string measName):
            base(measSyncObject, keys, dic, appName, measName)
        {
            m_resultsVectors = dic.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            m_meas = theMeas;
        }

        protected override void AddResults()
        {
            // The I-component Y data slot is left out entirely. The scalar slot is rebuilt from
            // the measurement by UpdateScalarResults instead of using its stored vector. Every
            // other slot passes its stored values through under its original index.
            for (int i = 0; i < m_resultsVectors.Size; i++)
            {
                if (i != (int)ISDBTAnalyzeEvmSerialized.YData_I)
                {
                    if (i == (int)ISDBTAnalyzeEvmSerialized.ScalarResults)
                    {
                        AddMeasResult((int)ISDBTAnalyzeEvmSerialized.ScalarResults, m_meas.UpdateScalarResults());
                    }
                    else
                    {
                        AddMeasResult(i, m_resultsVectors[i].Value);
                    }
                }
            }
        }
    }
}
