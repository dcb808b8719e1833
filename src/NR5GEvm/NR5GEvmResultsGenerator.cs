/*
 * Builds sixteen per-carrier result objects over one data dictionary and array manager, and holds
 * them in the base class's _resultsList. Error-summary requests are then passed by index to the
 * matching carrier object.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using Keysight.SA.Data;
using BriroDor.MAC;
using System.Security;


namespace BriroDor.Measurements.NR5GEvm
{
    public class NR5GEvmResultsGenerator : MccMeasResultsGenerator
    {
        public NR5GEvmResultsGenerator(IDataDictionary data, ArrayManagerObserver arrayManager)
        {
           NR5GEvmCcResults[] measCcResults = new NR5GEvmCcResults[16];
           // Each carrier gets its index i, and objects are appended in index order.
           for (int i = 0; i < 16; i++)
           {
              measCcResults[i] = new NR5GEvmCcResults(data, arrayManager, i);
              _resultsList.Add(measCcResults[i]);
           }
           
        }

        public SAListValue<double> GetErrorSummaryResults(int index)
        {
            // The list entry is cast back to NR5GEvmCcResults to reach its carrier-specific
            // error-summary method.
            NR5GEvmCcResults nr5GEvmResults = _resultsList[index] as NR5GEvmCcResults;
            return nr5GEvmResults.GetErrorSummaryResults();
        }
    }  
}
