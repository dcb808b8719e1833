/*
 * Serializes demodulation measurement results by numbered slot. Slot 1 holds the scalar results,
 * slot 2 holds pass/fail results, and every later slot up to the highest vector result index holds
 * the vector results for that index.
 */
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class DDemodMeasResultSerializer : MeasResultSerializerBase
    {
        public DDemodMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary data, string appName, string measName)           
            : base(measSyncObject, keys, data, appName, measName) { }
        
        protected override void AddResults()
        {
            // If this maximum is below 1, the loop does not run and no results are added.
            int maxResultNum = DDemodResultUtils.GetMaxVectorResultIndex(_dataDictionary);
            for(int i = 1; i <= maxResultNum; i++)
            {
                if(i == 1)
                {
                    AddMeasResult(i, DDemodResultUtils.GetScalarResultsList(_dataDictionary));
                }
                else if(i == 2)
                {
                    AddMeasResult(i, DDemodResultUtils.GetPassFailResultsList(_dataDictionary));
                }
                else
                {
                    // For example, a maximum of 4 puts scalars in slot 1, pass/fail results in
                    // slot 2, and vector results in slots 3 and 4.
                    AddMeasResult(i, DDemodResultUtils.GetVectorResultsList(i, _dataDictionary));
                }              
            }
        }
    }
}
