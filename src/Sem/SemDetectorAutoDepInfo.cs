/*
 * Wraps a detector-auto boolean parameter as a dependency node and gives it the name the caller
 * supplies.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class SemDetectorAutoDepInfo : DataObjDepInfo
    {
        public SemDetectorAutoDepInfo(string name, IBooleanParameter detectorAuto)
            : base(detectorAuto)
        {
            _name = name;
        }
    }
}
