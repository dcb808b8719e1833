using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Class for dealing with dependencies that relate to the threshold level type parameter.
    /// </summary>
    public class ThresholdTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public ThresholdTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TXP_ThresholdType"), data)
        {
        }
    }
}
