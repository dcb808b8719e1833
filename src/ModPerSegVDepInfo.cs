using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// ModPerSegV Dependence Information
    /// </summary>
    public class ModPerSegVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// ModPerSegV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public ModPerSegVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<int>>("Modulation Per Seg"), data)
        {
        }

    }
}
