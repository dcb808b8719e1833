/*
 * Step-key stepping for the start/stop UI frequencies: takes one center-frequency step in the
 * direction of the count, then applies the start/stop limits, posting an advisory if the value is
 * clamped.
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
    public class StartStopStepProvider : StartStopLimitProvider
    {
        public StartStopStepProvider(IDataDictionary state, WhichFreq freqParam)
            : base(state, freqParam)
        {

        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            double rawResult = base.GetNextValue(curVal, stepCount);
            return LimitValue(rawResult);
        }
    }

}
