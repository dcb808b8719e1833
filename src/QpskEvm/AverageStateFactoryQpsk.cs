/*
 * Sets the averaging defaults for this measurement. The constructor passes null as the base
 * factory's third argument, then overrides the inherited parameters: averaging is on with mode
 * Arms and a count of 10, allowed from 1 to 10000.
 */
using Keysight.SA.Data;
using System.ComponentModel;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.QpskEvm
{
    [DesignerCategory("")]
    public class AverageStateFactoryQpsk : AverageStateFactory
    {
        public AverageStateFactoryQpsk(IDataDictionary parent, string measNode) : base(parent, measNode, null)
        {
            Initialize();
        }

        private void Initialize()
        {
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Arms;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Arms;

            _averageState.DefaultValue = true;
            _averageState.Value = true;

            _averageNumber.DefaultValue = 10;
            _averageNumber.Value = 10;
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            // Both providers use a constant step of 10, so one step moves the count from 10 to 20.
            _averageNumber.StepProvider = new ConstantStepProvider(10);
            _averageNumber.RpgProvider = new ConstantStepProvider(10);
            // This reads the maximum set above, so it must stay after that assignment; it lets the
            // counter reach 10000.
            _averageCounter.MaxValue = _averageNumber.MaxValue;
        }
    }
}
