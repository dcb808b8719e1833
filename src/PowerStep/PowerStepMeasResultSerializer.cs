/*
 * Publishes the power step results by adding them to the base serializer's output in a fixed table
 * order. List results are read from the shared data dictionary using NameString keys, while the RF
 * envelope and phase traces come from a ResultsGenerator. Initialize must supply that generator
 * before AddResults runs, because AddResults dereferences it.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// Supplies the measurement-specific result list to the base class through the AddResults
    /// override.
    /// </summary>
    public class PowerStepMeasResultSerializer : MeasResultSerializerBase
    {

        /// <summary>
        /// Set only by Initialize and null until that call.
        /// </summary>
        private ResultsGenerator m_resultsGenerator;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="measSyncObject">Synchronize object.</param>
        /// <param name="keys">The keys of the cooperation data dictionarys.</param>
        /// <param name="dic">Data dictionary.</param>
        /// <param name="appName">Application name.</param>
        /// <param name="measName">Measurement name.</param>
        public PowerStepMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        { }


        /// <summary>
        /// Kept separate from the constructor so the generator can be supplied after the base
        /// serializer is built. A later call replaces the earlier generator.
        /// </summary>
        public void Initialize(ResultsGenerator resultsGenerator)
        {
            this.m_resultsGenerator = resultsGenerator;
        }


        /// <summary>
        /// Add all results which will be output out of the block.
        /// </summary>
        protected override void AddResults()
        {
            // Each lookup is cast directly, so an entry that is not an IListParameter throws
            // InvalidCastException here, before any result has been added.
            IListParameter scpiIndex1 = (IListParameter)_dataDictionary[NameString.SCPIIndex1];

            IListParameter slotAbsResults = (IListParameter)_dataDictionary[NameString.SlotAbsResults];
            IListParameter pRACHPowerResults = (IListParameter)_dataDictionary[NameString.PRACHPowerResults];
            IListParameter slotDeltaResultsResults = (IListParameter)_dataDictionary[NameString.SlotDeltaResults];
            IListParameter slotRelResultsResults = (IListParameter)_dataDictionary[NameString.SlotRelResults];

            IListParameter slotPhaseDisconResults = (IListParameter)_dataDictionary[NameString.SlotPhaseDisconResults];
            IListParameter slotPhaseErrResults = (IListParameter)_dataDictionary[NameString.SlotPhaseErrResults];

            IListParameter rmsevmResults = (IListParameter)_dataDictionary[NameString.RMSEVMResults];
            IListParameter rmsMagErrResults = (IListParameter)_dataDictionary[NameString.RMSMagErrResults];
            IListParameter rmsPhaseErrResults = (IListParameter)_dataDictionary[NameString.RMSPhaseErrResults];
            IListParameter iQOffsetResults = (IListParameter)_dataDictionary[NameString.IQOffsetResults];
            IListParameter frequencyErrResults = (IListParameter)_dataDictionary[NameString.FreqErrResults];
         
            // Sequently add measurement result one by one

            #region Add each Scalar values
            AddMeasResult(ResultTableIndex.ScpiIndex1, scpiIndex1.Value);


            //
            // Add each of Trace values
            //

            AddMeasResult(ResultTableIndex.RfEnvelopeTrace, m_resultsGenerator.RfEnvelopeTrace);

            // Each ResultTableIndex is paired with the Value of the matching key. The calls run in
            // table order, so dictionary values and generator traces are interleaved.
            AddMeasResult(ResultTableIndex.SlotABSResults, slotAbsResults.Value);
            AddMeasResult(ResultTableIndex.PRACHPowerResults, pRACHPowerResults.Value);
            AddMeasResult(ResultTableIndex.SlotDeltaResults, slotDeltaResultsResults.Value);
            AddMeasResult(ResultTableIndex.SlotRelResults, slotRelResultsResults.Value);

            // Both phase traces are read from the generator at the moment of this call.
            AddMeasResult(ResultTableIndex.PhaseTrace, m_resultsGenerator.PhaseTrace);
            AddMeasResult(ResultTableIndex.PhaseBestFitTrace, m_resultsGenerator.PhaseBestFitTrace);

            AddMeasResult(ResultTableIndex.SlotPhaseDisconResults, slotPhaseDisconResults.Value);
            AddMeasResult(ResultTableIndex.SlotPhaseErrResults, slotPhaseErrResults.Value);

            AddMeasResult(ResultTableIndex.RMSEVMResults, rmsevmResults.Value);
            AddMeasResult(ResultTableIndex.RMSMagErrResults, rmsMagErrResults.Value);
            AddMeasResult(ResultTableIndex.RMSPhaseErrResults, rmsPhaseErrResults.Value);
            AddMeasResult(ResultTableIndex.IQOffsetResults, iQOffsetResults.Value);
            AddMeasResult(ResultTableIndex.FreqErrResults, frequencyErrResults.Value);
            
            #endregion Add each Trace values

        }

    }

}
