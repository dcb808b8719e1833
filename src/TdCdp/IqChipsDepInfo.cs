/*
 * Caps the IQ chip count at 704 divided by the spread code length, rechecking on its own change
 * and after CdpSpreadCodeLengthDepInfo adjusts. It only ever lowers the value.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.TdCdp
    {
    public class IqChipsDepInfo : DataObjDepInfo
        {
        private readonly IIntParameter _iqChips;
        private readonly IIntParameter _spreadCodeLen;

        public IqChipsDepInfo(IIntParameter iqChips, IIntParameter spreadCodeLen):
            base(iqChips, new Type[] { typeof(CdpSpreadCodeLengthDepInfo)}) {
            this._iqChips = iqChips;
            this._spreadCodeLen = spreadCodeLen;
            }

        #region OverrideMethod
        public override void FirstChange() {
            base.FirstChange();
            AdjustMaxValue();
            }
        public override void Adjust() {
            AdjustMaxValue();
            }
        #endregion
        private void AdjustMaxValue() {
            // With a length of 8 the cap is 88, so 100 chips become 88; ChipOffsetDepInfo runs
            // after this and uses the capped count.
            if (704 / (int)_spreadCodeLen.Value < _iqChips.Value) {
                _iqChips.Value = (int)(704 / (int)_spreadCodeLen.Value);
                }
            }
        }
    }
