using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This dependency class supports satisfying the  measure time limits.
    /// </summary>
    public class BargraphMeasTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for this class
        /// </summary>
        public BargraphMeasTimeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<ITimeParameter>(Names.MeasTime))
        {
        }
    }
}//end namespace BriroDor.Measurements.FrequencyScan
