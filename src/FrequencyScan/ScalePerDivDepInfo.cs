using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This dependency class supports dependency on the YScalePerDiv parameter.
    /// </summary>
    public class ScalePerDivDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Exists so grid level dependencies can name the scale per division as a superior.
        /// </summary>
        public ScalePerDivDepInfo(IDataDictionary info)
            : base(info["YScalePerDiv"] as IRelativeAmplitudeParameter)
        {
        }
    }//end ScalePerDivDepInfo class
}
