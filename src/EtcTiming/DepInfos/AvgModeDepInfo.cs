using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    ///<summary>
    ///dependency infor for Average Mode Data object.
    ///</summary>
    public class AvgModeDepInfo : DataObjDepInfo
    {
        public AvgModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Mode"), data)
        {
        }
    }
}
