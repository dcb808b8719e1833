using Common.DR;
using IDictionary = BriroDor.InstInterfaces.IDataDictionary;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Y scale ref position dependency info
    /// </summary>
    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        #region Constructor

        /// <summary>
        /// Initialize new instance of YScaleRefPosRfEnvDependencyInfo
        /// </summary>
        /// <param name="data"></param>
        public YScaleRefPosRfEnvDepInfo(IDictionary data)
            : base(data.SafeGet<IEnumParameter>("LPS_YRefPosition_RfEnv"), data)
        { }

        #endregion
    }
}
