using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// SuperSegTypeV Dependence Information
    /// </summary>
    public class SuperSegTypeVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// SuperSegTypeV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public SuperSegTypeVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<int>>("SuperSeg Type"), data)
        {
        }

    }
}
