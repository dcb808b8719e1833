/*
 * Extends the VBW/RBW ratio dependency so that a manual ratio change is copied to the BTS channel
 * after the base FirstChange, when copyMsToBts is set and true.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class SemVbwRbwRatioDepInfo : VbwRbwRatioDepInfo
    {
        private readonly IDoubleParameter _vbwRbwRatioBts;
        private readonly IBooleanParameter _vbwRbwRatioAutoBts;
        private readonly IBooleanParameter _copyMsToBts;

        public SemVbwRbwRatioDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto, string name,
            IDoubleParameter vbwRbwRatioBts, IBooleanParameter vbwRbwRatioAutoBts, IBooleanParameter copyMsToBts)
            : base(vbwRbwRatio, vbwRbwRatioAuto, name)
        {
            _vbwRbwRatioBts = vbwRbwRatioBts;
            _vbwRbwRatioAutoBts = vbwRbwRatioAutoBts;
            _copyMsToBts = copyMsToBts;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            if (_copyMsToBts != null && _copyMsToBts.Value)
            {
                // The BTS auto is turned off first so that the copied ratio is treated as a manual
                // setting, matching this channel.
                _vbwRbwRatioAutoBts.Value = false;
                _vbwRbwRatioBts.Value = VbwRbwRatio;
            }
        }
    }
}
