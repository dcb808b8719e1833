/*
 * Sets the averaging parameters held by the base factory to their starting state: exponential
 * mode, averaging off, and a count of 10 limited to the range 1 through 10000.
 */
using System.ComponentModel;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EdgeEvm
{
    [DesignerCategory("")]
    public class EdgeEvmAverageStateFactory : AverageStateFactory
    {
        public EdgeEvmAverageStateFactory(BriroDor.InstInterfaces.IDataDictionary parent, string measNode)
            : base(parent, measNode, null)
        {
            // Runs after the base constructor, so the values set here replace whatever the base
            // assigned to these parameters.
            Initialize();
        }

        void Initialize()
        {
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.EXPonential;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.EXPonential;

            _averageState.DefaultValue = false;
            _averageState.Value = false;

            _averageNumber.DefaultValue = 10;
            _averageNumber.Value = 10;
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.StepProvider = new ConstantStepProvider(10);
            _averageNumber.RpgProvider = new ConstantStepProvider(10);

            // This is copied only after MaxValue is set on the count, so the counter's ceiling
            // follows the 10000 limit rather than an earlier value.
            _averageCounter.MaxValue = _averageNumber.MaxValue;
        }
    }
}
