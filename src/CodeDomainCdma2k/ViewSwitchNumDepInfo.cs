using Common;
using Keysight.SA.Data;
using Common.DR;
using System;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class ViewSwitchNumDepInfo : DataObjDepInfo {
        IIntParameter _walshCodeQOF;
        IEnumParameter _viewSwitch;
        IIntParameter _viewSwitchNum;
        IEnumParameter _radioDevice;

        public ViewSwitchNumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum,IIntParameter walshCodeQOF, IEnumParameter radioDevice)
            : base(viewSwitchNum, new Type[] { typeof(ViewSwitchDepInfo), typeof(WalshCodeQOFDepInfo) }) {
                  _walshCodeQOF=walshCodeQOF;
            _viewSwitch=viewSwitch;
                  _viewSwitchNum=viewSwitchNum;
                  _radioDevice=radioDevice;
        }

        /// <summary>
        /// Mirrors ViewSwitchDepInfo. Number 1 is the CDP and Metrics view.
        /// </summary>
        public override void FirstChange() {
            base.FirstChange();

            if ((RadioDevice)_radioDevice.Value == RadioDevice.Mobile && _walshCodeQOF.Value != 0) {

                // If Quasi-Orthogonal Functions is on, force to set ViewSwitch to "CDP and Metrics"
                // to warn user the Reference Waveform is not normal
                _viewSwitchNum.Value = 1;
            }
        }

        public override void Adjust() {
            if ((RadioDevice)_radioDevice.Value == RadioDevice.Mobile && _walshCodeQOF.Value != 0) {

                // If Quasi-Orthogonal Functions is on, force to set ViewSwitch to "CDP and Metrics"
                // to warn user the Reference Waveform is not normal
                _viewSwitchNum.Value = 1;
            }
            else {
                // Otherwise the number follows the selected view. Unknown views give 1.
                _viewSwitchNum.Value = GetViewSwitchNum((ViewSelect)_viewSwitch.Value);
            }
        }

        /// <summary>
        /// Inverse of GetViewSwitch. Both tables must change together.
        /// </summary>
        public static int GetViewSwitchNum(ViewSelect viewSelect){

            switch(viewSelect){
                case ViewSelect.CdpAndMetricsView: return 1;
                case ViewSelect.CdpAndCdeView: return 2;
                case ViewSelect.IqErrorView: return 3;
                case ViewSelect.IqSymbolPolarView: return 4;
                case ViewSelect.DemodBitsView: return 5;
                default : return 1;
            }
            
        }
        
    }
}
