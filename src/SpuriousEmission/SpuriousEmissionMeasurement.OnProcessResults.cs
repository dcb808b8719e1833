using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
    {
        /// <summary>
        /// Builds the spur list of a good sweep from the engine's range results, in the selected report
        /// mode, once the last range has been swept, and publishes it with the limit test result, the
        /// number of spurs and the marker on the worst spur.
        /// </summary>
        protected override void OnProcessResults()
        {
            lock (DisplaySyncRoot)
            {
                if (_numSetPoints.Value != _setPointCounter.Value && _numSetPoints.Value != 1)
                {
                    return;
                }
                var reportMode = (ReportMode)DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ReportModeSelection).Value;
                SpuriousResults spuriousResults = GetSpuriousResults(reportMode);
                lock (ResultRecords.SyncRoot)
                {
                    ResultRecords.Clear();
                    ResultRecords.AddRange(spuriousResults.Records);
                }
                m_limitTestResult.Value = spuriousResults.LimitTestResult;
                DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = !spuriousResults.LimitTestResult;
                DataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.NumberOfSpur).Value = ResultRecords.Count;
                UpdateMarkerDisplayRangeNumAndSpurNum(spuriousResults.WorstRangeNum, spuriousResults.WorstSpurFreq, spuriousResults.WorstSpurNum);
                m_messageService.ClearMsgLine();
                m_inExecute.Value = false;
                m_isResultsReady = true;
                _dirtyMarker.Value = false;
            }
        }
    }
}
