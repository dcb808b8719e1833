/*
 * Builds eight carrier result objects with indexes 0 to 7 and appends them in order to the
 * inherited _resultsList. This order lets GetErrorSummaryResults look up a carrier's error summary
 * by using the carrier index as its list position.
 */
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Common;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfmdResultsGenerator : MccMeasResultsGenerator
    {
        public CustomOfmdResultsGenerator(IDataDictionary data, ArrayManagerObserver arrManObserver)
        {
            var ccResults = new CustomOfmdCcResults[8];
            for (int index = 0; index < 8; ++index)
            {
                ccResults[index] = (new CustomOfmdCcResults(data, arrManObserver, index));
                _resultsList.Add(ccResults[index]);
            }
        }

        public SAListValue<double> GetErrorSummaryResults(int index)
        {
            CustomOfmdCcResults results = this._resultsList[index] as CustomOfmdCcResults;
            return results.GetErrorSummaryResults();
        }
    }
}
