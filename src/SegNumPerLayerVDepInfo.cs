using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// SegNumPerLayerV Dependence Information
    /// </summary>
    public class SegNumPerLayerVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// SegNumPerLayerV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public SegNumPerLayerVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer"), data)
        {
        }

    }
}
