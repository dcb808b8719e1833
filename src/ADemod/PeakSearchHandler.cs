/*
 * Runs marker peak searches against the dictionary given at construction, building a new
 * ExecutePeakSearch for every call; the max and min searches differ only in the first flag passed.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    public class PeakSearchHandler
    {
        private IDataDictionary _data;

        public PeakSearchHandler(IDataDictionary data)
        {
            _data = data;
        }

        //-----------------------------------------------------------------
        public void MarkerMaxPeakSearch(int mkrNum)
        {
            var PkSearch = new ExecutePeakSearch(_data);
            PkSearch.ExecuteMaxMinSearchFixed(mkrNum, true, false);
        }

        //-----------------------------------------------------------------
        public void MarkerMinPeakSearch(int mkrNum)
        {
            var PkSearch = new ExecutePeakSearch(_data);
            PkSearch.ExecuteMaxMinSearchFixed(mkrNum, false, false);
        }

        //-----------------------------------------------------------------
        public void MarkerPeakToPeakSearch(int mkrNum)
        {
            var PkSearch = new ExecutePeakSearch(_data);
            // Peak-to-peak has its own ExecutePeakSearch method instead of the fixed max/min one.
            PkSearch.ExecutePeakToPeakSearch(mkrNum);
        }

        //-----------------------------------------------------------------
        public void MarkerNextPeakSearch(int mkrNum)
        {
            // Marker numbers are 1-based, so marker 1 reads element 0. In PositionAndValue mode a
            // next-peak request runs a max search instead.
            var markerMode = (IEnumParameterArray)DDUtil.NullCheck(_data, "MarkerMode");
            if ((MarkerMode)markerMode[mkrNum - 1].Value == MarkerMode.PositionAndValue)
            {
                MarkerMaxPeakSearch(mkrNum);
                return;
            }
            var PkSearch = new ExecutePeakSearch(_data);
            PkSearch.ExecuteNextPeakSearch(mkrNum);
        }
    }
}
