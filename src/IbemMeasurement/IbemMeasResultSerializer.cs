using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// This class provides a infrastructure for meas results serialization.
    /// It is used by MeasResultSerializer to create all onHand measurements results
    /// </summary>
    public class IbemMeasResultSerializer : MeasResultSerializerBase
    {
        protected IbemMeasurement m_Measurement;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="keys">parameter key array</param>
        /// <param name="dic">the state data that the meas owns</param>
        public IbemMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName,
            IbemMeasurement theMeas) : base(measSyncObject, keys, dic, appName, measName)
        {
            m_Measurement = theMeas;
        }

        /// <summary>
        /// Add each result to SCPI data structure
        /// </summary>
        protected override void AddResults()
        {
            // Result indices are the fetch numbers used over SCPI: 1 returns the channel number, 2
            // and 3 the data sets for those indices.
            AddMeasResult(1, m_Measurement.ScpiChannelNum);
            AddMeasResult(2, m_Measurement.UpdateMeasReadFetchData(1));
            AddMeasResult(3, m_Measurement.UpdateMeasReadFetchData(2));
        }        
    }

}
