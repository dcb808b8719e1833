using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    ///<summary>
    ///dependency infor for Average State Data object.
    ///</summary>
    public class AvgStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Watches the "Average State" boolean; the dirty marker reads it to decide whether
        /// averaging changes count.
        /// </summary>
        public AvgStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Average State"), data)
        {
        }
    }
}
