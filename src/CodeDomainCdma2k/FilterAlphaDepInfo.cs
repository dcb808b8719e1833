/*
 * After the base first-change handling, a newly entered filter alpha is snapped to 0.05, 0.1, 0.15
 * or 0.2. Values up to 0.2 go to the nearer of their two grid points, and a midpoint goes up.
 * Values above 0.2 are left as entered.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class FilterAlphaDepInfo : DataObjDepInfo {
        
        private IDoubleParameter _filterAlpha;

        public FilterAlphaDepInfo(IDoubleParameter FilterAlpha)
            : base(FilterAlpha) {
            _filterAlpha = FilterAlpha;
        }

        public override void FirstChange() {
            base.FirstChange();
            // Example: 0.13 falls in the second band and is at least 0.125, so it becomes 0.15.
            if (_filterAlpha.Value <= 0.1) {
                if (_filterAlpha.Value >= 0.075) {
                    _filterAlpha.Value = 0.1;
                }
                else {
                    // Any value below 0.075, including zero or a negative value, becomes 0.05.
                    _filterAlpha.Value = 0.05;
                }
            } else if (_filterAlpha.Value <= 0.15) {
                if (_filterAlpha.Value >= 0.125) {
                    _filterAlpha.Value = 0.15;
                } else {
                    _filterAlpha.Value = 0.1;
                }
            } else if (_filterAlpha.Value <= 0.2) {
                if (_filterAlpha.Value >= 0.175) {
                    _filterAlpha.Value = 0.2;
                } else {
                    _filterAlpha.Value = 0.15;
                }
            }
        }
    }
}
