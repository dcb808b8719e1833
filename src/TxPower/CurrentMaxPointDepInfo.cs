using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info class for the current max point in the trace.  Super simply
    /// provides information to other Dependency Objects like the absolute amplitude
    /// threshold limit.
    /// </summary>
    public class CurrentMaxPointDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public CurrentMaxPointDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("TXP_CurrentMaxPoint"), data)
        {
        }
    }
}
