using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    ///<summary>
    ///dependency infor for Average Number Data object.
    ///</summary>
    public class AvgNumberDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Watches the "Average Number" integer setting so that dependents can react when it
        /// changes.
        /// </summary>
        public AvgNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Average Number"), data)
        {
        }
    }
}
