using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// ModPerLayerV Dependence Information
    /// </summary>
    public class ModPerLayerVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// ModPerLayerV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public ModPerLayerVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<int>>("Modulation Per Layer"), data)
        {
        }

    }
}
