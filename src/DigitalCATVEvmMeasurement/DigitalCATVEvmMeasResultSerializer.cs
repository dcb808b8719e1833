using System;
using System.Linq;
using BriroDor.Serialize;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// Export/Import Measurement Results
    /// </summary>
    public class DigitalCATVEvmMeasResultSerializer : MeasResultSerializerBase
    {
        private IListParameterArray m_resultsVectors;
        private DigitalCATVEvmMeasurement m_meas;

        /// <summary>
        /// Constructor. String keys [] controls what data parameter strings are serialized 
        /// and read from the config file. 
        /// </summary>
        /// <param name="measSyncObject">measSyncObject</param>
        /// <param name="keys">keys</param>
        /// <param name="dic">dic</param>
        /// <param name="theMeas">theMeas</param>
        /// <param name="appName">appName</param>
        /// <param name="measName">measName</param>
        public DigitalCATVEvmMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, DigitalCATVEvmMeasurement theMeas, String appName, String measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Results list is taken from the data dictionary once; later edits to that entry's
            // contents are seen at export time.
            m_resultsVectors = (IListParameterArray)(object)dic["MeasReadFetchResults"];
            m_meas = theMeas;
        }

        /// <summary>
        /// Override this method to add all results for the given measurement.
        /// </summary>
        protected override void AddResults()
        {
            // Access map from key to value and add that KVP to the base class's hash table:
            for (int x = 0; x < m_resultsVectors.Size; x++)
            {
                // Index 0 is skipped, so it is never exported.
                if (x != 0)
                {
                    // Index 1 is rebuilt from the measurement's current scalar results instead of
                    // the stored vector, so exported scalars are refreshed at export time.
                    if (x == 1)
                    {
                        //update common scalars
                        AddMeasResult(x, m_meas.UpdateScalarResults());
                    }
                    else
                    {
                        // Every other index exports the stored result vector as it stands.
                        AddMeasResult(x, m_resultsVectors[x].Value);
                    }
                }
            }
        }
    }
}
