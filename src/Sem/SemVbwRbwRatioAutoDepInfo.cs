/*
 * Extends the automatic VBW/RBW ratio dependency to mirror a change of the auto flag into the BTS
 * channel when copying is enabled. After the base FirstChange, the BTS auto flag takes this one's
 * state. If auto is now on, the BTS ratio is reset to 1.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class SemVbwRbwRatioAutoDepInfo : VbwRbwRatioAutoDepInfo
    {
        private readonly IDoubleParameter _vbwRbwRatioBts;
        private readonly IBooleanParameter _vbwRbwRatioAutoBts;
        private readonly IBooleanParameter _copyMsToBts;

        public SemVbwRbwRatioAutoDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto, string name,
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
                _vbwRbwRatioAutoBts.Value = VbwRbwRatioAuto;
                if (_vbwRbwRatioAutoBts.Value)
                {
                    // A ratio of 1 means the BTS VBW equals its RBW while auto is on.
                    _vbwRbwRatioBts.Value = 1;
                }
            }
        }
    }
}
