using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// SegNumPerSuperSegV Dependence Information
    /// </summary>
    public class SegNumPerSuperSegVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// SegNumPerSuperSegV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public SegNumPerSuperSegVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg"), data)
        {
        }

    }
}
