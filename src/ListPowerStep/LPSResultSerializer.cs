using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Result Serializer for List Power Step measurement
    /// </summary>
    public class LPSResultSerializer : MeasResultSerializerBase
    {
        #region Construction & Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="measSyncObject">Measurement synchronization object</param>
        /// <param name="keys">Keys of parameters which need to be serialized</param>
        /// <param name="dic">SA data dictionary</param>
        /// <param name="appName">measurement application name</param>
        /// <param name="measName">measurement name</param>
        public LPSResultSerializer(object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        /// <summary>
        /// Initialize this measurement result serializer
        /// </summary>
        /// <param name="resultsGenerator">LPSResultsGenerator used for access to the SCPI index 1 results</param>
        /// <param name="sweptResultsGenerator">LPSSweptResultsGenerator used for access to the SCPI index 1 results</param>
        /// <remarks>LPSResultsGenerator and LPSSweptResultsGenerator are intended to be short-lived:  They refer to the memory that
        /// one block of the bi-directionally-tied-to-MAC behavior is processing, and that memory is multiple-use (but sometimes shared).
        /// So NONE of these can hold onto objects/memory for the duration of the life of LPSResultsSerializer.  The ChannelResult holds
        /// on to the money, and we'll just hand it over to that as soon as we can in AddResults().</remarks>
        public void Initialize(LPSResultsGenerator resultsGenerator, LPSSweptResultsGenerator sweptResultsGenerator)
        {
            // Only references are stored here; the generators' segments are reused memory, so the
            // data must be handed on in AddResults rather than kept.
            m_ResultsGenerator = resultsGenerator;
            m_SweptResultsGenerator = sweptResultsGenerator;
        }
        #endregion

        #region Data Members
        private LPSResultsGenerator m_ResultsGenerator;
        private LPSSweptResultsGenerator m_SweptResultsGenerator;
        #endregion

        #region Overrides
        /// <summary>
        /// Add measurement results to the result list
        /// </summary>
        protected override void AddResults()
        {
            // The acquisition mode picks which generator supplies the results, so both generators
            // must be set through Initialize before results are added.
            var acqMode = (IEnumParameter)_dataDictionary.SafeGet("DataAcqMode");

            global::Common.MemoryManager.ArraySegmentEx<double> indexResult;
            global::Common.MemoryManager.ArraySegmentEx<float> rfTrace;

            if (acqMode.Value.Equals(DataAcqMode.IqCapture))
            {
                // The IQ capture path reads from the LPSResultsGenerator; every other mode uses
                // the swept generator.
                indexResult = m_ResultsGenerator.ScpiIndex1Results;
                rfTrace = m_ResultsGenerator.RfEnvelopeTrace_Copy;
            }
            else
            {
                indexResult = m_SweptResultsGenerator.ScpiIndex1Results;
                rfTrace = m_SweptResultsGenerator.RfEnvelopeTrace_Copy;
            }

            // Add the index1 results
            AddMeasResult(1, indexResult);

            // for LPS, wire the RfEnvelope trace so that the MAC can automatically put this in the spectrum
            // since there's no add-on measurement presenter for LPS.
            AddMeasResult(2, rfTrace);
        }
        #endregion
    }
}
