/*
 * Gives CCDF markers the time-domain marker handling of MarkerDataHandlerTimeDomain, except that a
 * marker's default x position is 0.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application;

namespace BriroDor.Measurements.Ccdf
{
    internal class CcdfMarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        public CcdfMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }

        protected override double MarkerDefaultPosition()
        {
            return 0;
        }
    }
}
