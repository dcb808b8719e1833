using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependents: AvgType.
    /// </summary>
    public class AcpAverageStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the AcpAverageStateDepInfo class.
        /// </summary>
        public AcpAverageStateDepInfo(IBooleanParameter averageState)
            : base(averageState)
        {
            // The generic average state name is reused, so this instance is registered under that
            // name.
            _name = typeof(AverageStateDepInfo).Name;
        }
    }
}
