using Common;
using Keysight.SA.Data;
using Common.DR;
using System;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class ViewSwitchDepInfo : DataObjDepInfo {
        IIntParameter _walshCodeQOF;
        IEnumParameter _viewSwitch;
        IIntParameter _viewSwitchNum;
        IEnumParameter _radioDevice;
            
        public ViewSwitchDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum, IIntParameter walshCodeQOF, IEnumParameter radioDevice)
            : base(viewSwitch, new Type[] { typeof(ViewSwitchNumDepInfo), typeof(WalshCodeQOFDepInfo)}) {
           _walshCodeQOF=walshCodeQOF;
            _viewSwitch=viewSwitch;
            _viewSwitchNum=viewSwitchNum;
            _radioDevice=radioDevice;
        }

        /// <summary>
        /// For a mobile with quasi-orthogonal functions on, the view is always forced to CDP and
        /// Metrics.
        /// </summary>
        public override void FirstChange() {
            base.FirstChange();

            if ((RadioDevice)_radioDevice.Value == RadioDevice.Mobile && _walshCodeQOF.Value != 0) {
                
                // If Quasi-Orthogonal Functions is on, force to set ViewSwitch to "CDP and Metrics"
                // to warn user the Reference Waveform is not normal
                _viewSwitch.Value = ViewSelect.CdpAndMetricsView;
            }

            return;

        }

        public override void Adjust() {
            if ((RadioDevice)_radioDevice.Value == RadioDevice.Mobile && _walshCodeQOF.Value != 0) {
                // If Quasi-Orthogonal Functions is on, force to set ViewSwitch to "CDP and Metrics"
                // to warn user the Reference Waveform is not normal
                _viewSwitch.Value = ViewSelect.CdpAndMetricsView;
            }
            else {
                // Otherwise the view follows its numeric form. Unknown numbers fall back to CDP
                // and Metrics.
                _viewSwitch.Value = (ViewSelect)GetViewSwitch(_viewSwitchNum.Value);
               
            }
            return;
        }

        /// <summary>
        /// Maps 1 to 5 onto the views. This must stay the inverse of GetViewSwitchNum.
        /// </summary>
        public static ViewSelect GetViewSwitch(int viewSwitchNum){

            switch(viewSwitchNum){
                case 1: return ViewSelect.CdpAndMetricsView;
                case 2: return ViewSelect.CdpAndCdeView;
                case 3: return ViewSelect.IqErrorView;
                case 4: return ViewSelect.IqSymbolPolarView;
                case 5: return ViewSelect.DemodBitsView;
                default : return ViewSelect.CdpAndMetricsView;
            }
            
        }
       
    }
}
