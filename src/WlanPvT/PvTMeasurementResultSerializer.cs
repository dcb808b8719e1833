/*
 * Packages one power-versus-time measurement's results for output. Initialize stores the results
 * generator, and AddResults later reads the scalar results and three traces from it, converts each
 * trace array into a list value and adds the four items as results 1 to 4. Initialize must run
 * before AddResults, which uses the stored generator without a null check.
 */
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.WlanPvT
{
    public class PvTMeasurementResultSerializer : MeasResultSerializerBase
    {
        private ResultsGenerator m_ResultsGenerator;

        public PvTMeasurementResultSerializer(
            object measSyncObject,
            string[] keys,
            DataDictionary dic,
            string appName,
            string measName)
            : base(
               measSyncObject,
               keys,
               dic,
               appName,
               measName)
            {}

        public void Initialize(ResultsGenerator resultsGenerator)
        {
            m_ResultsGenerator = resultsGenerator;
        }

        protected override void AddResults()
        {
            double[] scpi1ResultValues = m_ResultsGenerator.ScpiIndex1Results;
            SAListValue rfEnvelope = Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_ResultsGenerator.RawIQDataArray_Copy);
            SAListValue maxHold = Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_ResultsGenerator.MaxHoldTrace);
            SAListValue minHold = Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_ResultsGenerator.MinHoldTrace);

            AddMeasResult(1, scpi1ResultValues);
            AddMeasResult(2, rfEnvelope);
            AddMeasResult(3, maxHold);
            AddMeasResult(4, minHold);
        }
    }
}
