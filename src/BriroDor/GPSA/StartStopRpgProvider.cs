/*
 * Knob stepping for the start/stop UI frequencies: moves by the raw tick count times the FreqRpg
 * step, forces the result to an even whole number of hertz, then applies the start/stop limits.
 */
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    public class StartStopRpgProvider : StartStopLimitProvider
    {
        public StartStopRpgProvider(IDataDictionary state, WhichFreq freqParam)
            : base(state, freqParam)
        {

        }

        public override double GetNextValue(double curVal, int rawTicks)
        {
            double stepSize = ((IFrequencyParameter)m_parms["FreqRpg"]).Value;
            // Casting to long truncates toward zero.
            long result = (long)(curVal + rawTicks * stepSize);

            // An odd result is raised by one whatever its sign: 1000001 becomes 1000002, and -3
            // becomes -2.
            long evenResult = (result / 2) * 2;
            if (result != evenResult)
                result += 1;

            return LimitValue(result);
        }
    }
}
