using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// PeakThresholdLineState Dependence Information
    /// </summary>
    public class PeakThresholdLineStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// PeakThresholdLineState Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public PeakThresholdLineStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PeakThreshLineState"), data)
        {
        }
    }
}
