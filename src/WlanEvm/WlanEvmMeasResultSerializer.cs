/*
 * Gathers results from a WlanEvmMeasurement into the shared serializer base. AddResults pulls each
 * entry from the measurement and passes it on under the same index, so entry n of the measurement
 * becomes result n. Indices 0 through 23 are requested, then 29 and 30.
 */
namespace BriroDor.Measurements.WlanEvm
{
    using BriroDor.Application;
    using Keysight.SA.Data;

    /// <summary>
    /// Serializes the measurement results
    /// </summary>
    public class WlanEvmMeasResultSerializer : MeasResultSerializerBase
    {
        // used to get results
        private WlanEvmMeasurement m_Measurement;

        /// <summary>
        /// Initializes a new instance of the WlanEvmMeasResultSerializer class.
        /// </summary>
        public WlanEvmMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, WlanEvmMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // The only link to the measurement; if this is null, the first call in AddResults
            // throws NullReferenceException.
            m_Measurement = theMeas;
        }

        /// <summary>
        /// Fetches each index in ascending order and adds it immediately, so every fetch happens
        /// just before its own AddMeasResult call.
        /// </summary>
        protected override void AddResults()
        {
            // The index passed to UpdateMeasReadFetchData and to AddMeasResult is the same number
            // on every line, which keeps each result under the slot it was read from.
            AddMeasResult(0, m_Measurement.UpdateMeasReadFetchData(0));
            AddMeasResult(1, m_Measurement.UpdateMeasReadFetchData(1));
            AddMeasResult(2, m_Measurement.UpdateMeasReadFetchData(2));
            AddMeasResult(3, m_Measurement.UpdateMeasReadFetchData(3));
            AddMeasResult(4, m_Measurement.UpdateMeasReadFetchData(4));
            AddMeasResult(5, m_Measurement.UpdateMeasReadFetchData(5));
            AddMeasResult(6, m_Measurement.UpdateMeasReadFetchData(6));
            AddMeasResult(7, m_Measurement.UpdateMeasReadFetchData(7));
            AddMeasResult(8, m_Measurement.UpdateMeasReadFetchData(8));
            AddMeasResult(9, m_Measurement.UpdateMeasReadFetchData(9));
            AddMeasResult(10, m_Measurement.UpdateMeasReadFetchData(10));
            AddMeasResult(11, m_Measurement.UpdateMeasReadFetchData(11));
            AddMeasResult(12, m_Measurement.UpdateMeasReadFetchData(12));
            AddMeasResult(13, m_Measurement.UpdateMeasReadFetchData(13));
            AddMeasResult(14, m_Measurement.UpdateMeasReadFetchData(14));
            AddMeasResult(15, m_Measurement.UpdateMeasReadFetchData(15));
            AddMeasResult(16, m_Measurement.UpdateMeasReadFetchData(16));
            AddMeasResult(17, m_Measurement.UpdateMeasReadFetchData(17));
            AddMeasResult(18, m_Measurement.UpdateMeasReadFetchData(18));
            AddMeasResult(19, m_Measurement.UpdateMeasReadFetchData(19));
            AddMeasResult(20, m_Measurement.UpdateMeasReadFetchData(20));
            AddMeasResult(21, m_Measurement.UpdateMeasReadFetchData(21));
            AddMeasResult(22, m_Measurement.UpdateMeasReadFetchData(22));
            AddMeasResult(23, m_Measurement.UpdateMeasReadFetchData(23));
            // Indices 24 through 28 are not requested, so those slots get no call from this
            // serializer.
            AddMeasResult(29, m_Measurement.UpdateMeasReadFetchData(29));
            AddMeasResult(30, m_Measurement.UpdateMeasReadFetchData(30));
        }
    }
}
