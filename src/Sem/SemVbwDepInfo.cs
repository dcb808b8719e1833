/*
 * Extends the VBW dependency so that a manual VBW change can also be copied to the BTS channel.
 * When the copy flag is set, the BTS VBW gets this value and its auto is turned off. The copy runs
 * after the base FirstChange has processed the change.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class SemVbwDepInfo : VbwDepInfo
    {
        private readonly IFrequencyParameter _vbwBts;
        private readonly IBooleanParameter _isVbwAutoBts;
        private readonly IBooleanParameter _copyMsToBts;

        public SemVbwDepInfo(IFrequencyParameter vbw, IDoubleParameter vbwRbwRatio, IFrequencyParameter rbw,
            IBooleanParameter isVbwAuto, string[] superiorNames, string name, IFrequencyParameter vbwBts, IBooleanParameter isVbwAutoBts, IBooleanParameter copyMsToBts)
            : base(vbw, vbwRbwRatio, rbw, isVbwAuto, superiorNames, name)
        {
            _vbwBts = vbwBts;
            _isVbwAutoBts = isVbwAutoBts;
            _copyMsToBts = copyMsToBts;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // A null copyMsToBts disables copying entirely.
            if (_copyMsToBts != null && _copyMsToBts.Value)
            {
                _isVbwAutoBts.Value = false;
                _vbwBts.Value = ((IFrequencyParameter)_externalObj).Value;
            }
        }
    }
}
