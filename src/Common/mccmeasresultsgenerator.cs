/*
 * Holds one result object per component carrier and forwards allocation, release and per-carrier
 * processing to them. The list starts empty and is filled by subclasses. Go indexes it by ccindex
 * directly, so an index outside the list throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using BriroDor.MAC;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Common
{
    public class MccMeasResultsGenerator
    {
        protected List<MccMeasCcResult> _resultsList;
        public MccMeasResultsGenerator()
        {
            _resultsList = new List<MccMeasCcResult>();
        }

        public void AllocArraySegments()
        {
            for (int i = 0; i < _resultsList.Count; i++)
            {
                _resultsList[i].AllocArraySegments();
            }
        }

        public void ClearArraySegmentReference()
        {
            for (int i = 0; i < _resultsList.Count; i++)
            {
                _resultsList[i].ClearArraySegmentReference();
            }
        }

        public void Go(MacIQMeasBase macMeas,int ccindex)
        {
            _resultsList[ccindex].Go(macMeas);
        }

    }
}
