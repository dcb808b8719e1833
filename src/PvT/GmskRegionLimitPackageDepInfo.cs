/*
 * Passes MeasMode.GMSK to GsmStandardRegionLimitPackageDepInfo, which does all the work, so the
 * standard mask it copies into the regions uses GMSK mode.
 */
using BriroDor.Types;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class GmskRegionLimitPackageDepInfo : GsmStandardRegionLimitPackageDepInfo
    {
        public GmskRegionLimitPackageDepInfo(ArrayList regParams, IDataDictionary data, int maxNumOfRegions)
            : base(regParams, data, maxNumOfRegions, MeasMode.GMSK)
        {
        }

    }
}
