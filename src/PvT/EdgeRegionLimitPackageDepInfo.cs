/*
 * Passes MeasMode.EDGE to GsmStandardRegionLimitPackageDepInfo, which does all the work, so the
 * standard mask it copies into the regions is built for EDGE.
 */
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Plugin;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.PvT
{
    public class EdgeRegionLimitPackageDepInfo : GsmStandardRegionLimitPackageDepInfo
    {
        public EdgeRegionLimitPackageDepInfo(ArrayList regParams, IDataDictionary data, int maxNumOfRegions)
            : base(regParams, data, maxNumOfRegions, MeasMode.EDGE)
        {
        }
    }
}
