namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using Keysight.SA.Data;
    using BriroDor.Application;
    using Keysight.SA.InstConfInterfaces;
    using InstConfiguration;

    /// <summary>
    /// Class is used to serialize results from TransmitAnalysis measurement
    /// </summary>
    public class TransmitAnalysisMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// keep track of parent measurement object
        /// </summary>
        protected TransmitAnalysisMeasurement m_Measurement;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="measSyncObject">measurement syncObject</param>
        /// <param name="keys">string array of keys where outputs are stored</param>
        /// <param name="dic">dictionary used to store in memory results</param>
        /// <param name="appName">name of the app that created this class</param>
        /// <param name="measName">name of the measurement that created this class</param>
        /// <param name="theMeas">parent measurement object</param>
        public TransmitAnalysisMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, TransmitAnalysisMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Kept so AddResults can pull each output from the parent measurement; a null here
            // fails on the first AddMeasResult call.
            m_Measurement = theMeas;
        }

        /// <summary>
        /// Adds the results to the serializer.
        /// </summary>
        protected override void AddResults()
        {
            // Each AddMeasResult call here sets the value in the DataDictionary.  They use an index so the order is very important.
            // It is set based off the number (0 based index) of the corresponding readable output property.

            AddMeasResult(0, m_Measurement.UpdateMeasReadFetchData(0));
            // Index 1 must stay paired with fetch index 1; the store is keyed by position, so
            // swapping the two arguments on any line moves that output to a different remote query
            // without any error.
            AddMeasResult(1, m_Measurement.UpdateMeasReadFetchData(1));
            // Indices 0 to 5 cover the six readable outputs; adding an output needs a new line
            // with the next index in both arguments.
            AddMeasResult(2, m_Measurement.UpdateMeasReadFetchData(2));
            AddMeasResult(3, m_Measurement.UpdateMeasReadFetchData(3));
            AddMeasResult(4, m_Measurement.UpdateMeasReadFetchData(4));
            AddMeasResult(5, m_Measurement.UpdateMeasReadFetchData(5));
        }
    }
}
