using System;

using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedFixWimax
{
    /// <summary>
    /// Serializes the measurement's result trace array.
    /// </summary>
    public class CFixWimaxMeasResultSerializer : Application.MeasResultSerializerBase
    {
        /// <summary>
        /// Initializes a new instance of the CFixWimaxMeasResultSerializer class.
        /// </summary>
        /// <param name="measSyncObject">
        /// measurement synchronization Object
        /// </param>
        /// <param name="keys">measurement's target keys to be serialized</param>
        /// <param name="dic">
        /// measurement's data dictionary from which the serializer gets the target
        /// keys' results
        /// </param>
        /// <param name="appName">measurement's associated application name</param>
        /// <param name="measName">measurement's name</param>
        public CFixWimaxMeasResultSerializer(object measSyncObject, string[] keys,
                                    DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

       #region Overrides of DataSerializerBase.
        /// <summary>
        /// Adds results to be serialized.
        /// </summary>
        protected override void AddResults()
        {
        	// Entry 0 of the trace array is not serialized; results are keyed by their array index
        	// starting at 1.
        	SAListParameterArray<float> traceArray = (SAListParameterArray<float>)_dataDictionary["ResultTraceArray"];
        	
            // Starts at 1 because slot 0 is never filled by ResultsGenerator, which writes slots 1
            // through 6.
            for (int i = 1; i < traceArray.Size; i++)
            {
                AddMeasResult(i, traceArray[i].Value);
            }
        }
        #endregion
    }
}
