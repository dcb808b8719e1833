using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// CtrSubChannelV Dependence Information
    /// </summary>
    public class CtrSubChannelVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// CtrSubChannelV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public CtrSubChannelVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<int>>("Vector-Center SubChannel"), data)
        {
        }

    }
}
