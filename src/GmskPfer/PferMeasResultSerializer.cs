/*
 * Turns the per-timeslot result traces stored under "ResultTraceArray" in the data dictionary into
 * measurement results, passing each trace to the base class's AddMeasResult with its timeslot
 * index as the key.
 */
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application;

namespace BriroDor.Measurements.GmskPfer
{
    public class PferMeasResultSerializer : MeasResultSerializerBase
    {
        SAListParameterArray<double> m_resultsVectors;

        // constructor        
        public PferMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName) : base(measSyncObject, keys, dic, appName, measName)
        {
            m_resultsVectors = dic.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
        }

        protected override void AddResults()
        {
            // Skip timeslot 0
            for (int iTimeSlot = 0; iTimeSlot < m_resultsVectors.Size; ++iTimeSlot)
            {
                // Index 0 is passed over, so an array of 8 traces yields results for indices 1
                // through 7, and an array of size 0 or 1 adds nothing.
                if (iTimeSlot != 0)
                {
                    AddMeasResult(iTimeSlot, m_resultsVectors[iTimeSlot].Value);
                }
            }
        }
    }
}
