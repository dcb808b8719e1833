using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics.RealTimeSA;

using Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the PvtSweepTimeAuto dependency.
    /// </summary>
    public class PvtSweepTimeAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data">The data diction</param>
        public PvtSweepTimeAutoDepInfo(IDataDictionary data) :
            base(data["PvtSweepTimeAuto"], data, new Type[] { })
        {

        }

    }
}
