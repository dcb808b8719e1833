/*
 * Exposes the second-detector enum array through ParameterArrayDepInfo, adding nothing beyond the
 * base constructor.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    public class SpurRangeDetector2ArrayDepInfo : ParameterArrayDepInfo {

        public SpurRangeDetector2ArrayDepInfo(IEnumParameterArray rangeDetector2Array) : base(rangeDetector2Array) {
        }
    }
}
