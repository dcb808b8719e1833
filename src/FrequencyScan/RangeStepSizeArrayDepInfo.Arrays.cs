using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Registers the range step array without any extra rule.
    /// </summary>
    public class RangeStepSizeArrayDepInfo : ParameterArrayDepInfo
    {
        public RangeStepSizeArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeStep])
        {
        }
    }
}
