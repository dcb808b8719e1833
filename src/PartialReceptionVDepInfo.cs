using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// PartialReceptionV Dependence Information
    /// </summary>
    public class PartialReceptionVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// PartialReceptionV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public PartialReceptionVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<bool>>("Vector-Partial Reception"), data)
        {
        }

    }
}
