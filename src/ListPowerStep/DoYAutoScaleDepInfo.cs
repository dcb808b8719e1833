using Common.DR;
using IDictionary = BriroDor.InstInterfaces.IDataDictionary;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Class that represents the DoYAutoScale parameter
    /// </summary>
    public class DoYAutoScaleDepInfo : DataObjDepInfo
    {
        #region Constructor

        /// <summary>
        /// Initialize new instance of DoYAutoScaleDepInfo class
        /// </summary>
        /// <param name="data"></param>
        public DoYAutoScaleDepInfo(IDictionary data)
                : base(data.SafeGet<IBooleanParameter>("LPS_DoYAutoScale_RfEnv"), data) { }

        #endregion
    }
}
