using System;

using Keysight.SA.Data;

using BriroDor.Types;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    public class VbwDepInfo : DataObjDepInfo {

        #region Construction
        /// <summary>
        /// Registers with a null string superior list, so only the type list s_sups sets what
        /// resolves before VBW.
        /// </summary>
        public VbwDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info["Video Bandwidth"], info, s_sups, (string)null) {
            _vbw = (IFrequencyParameter)_externalObj;
            _vbwMode = info.SafeGet<IBooleanParameter>("VbwMode");
            _vbwSavedWbw = _data.SafeGetIfExists<IFrequencyParameter>("VbwSavedWbw");
            _vbwModeSavedWbw = _data.SafeGetIfExists<IBooleanParameter>("WbwModeSavedWbw");
            _det = info.SafeGet<IEnumParameterArray>("Detector");
            _traceUpdate = info.SafeGet<IBooleanParameterArray>("Trace Update");
            // Events that touch the data are connected once, after all the fields are bound.
            ConnectDataTouchedEvent();
        }

        #endregion

        #region Override base properties

        /// <summary>
        /// Any direct user change to VBW switches it to manual, so later Adjust calls return early
        /// and keep the user value.
        /// </summary>
        public override void FirstChange() {
            _vbwMode.Value = false;
        }

        static Type[] s_sups = new Type[] {
            typeof(DetectorDepInfo), 
            typeof(TraceUpdateDepInfo),
            typeof(RbwDepInfo),
            typeof(VbwRbwRatioDepInfo),
            typeof(VbwModeDepInfo)
        };

        /// <summary>
        /// Both the saved holders may come from SafeGetIfExists, yet the swap uses them whenever
        /// wide bandwidth changes.
        /// </summary>
        public override void Adjust() {
            // Device 217514, MXA, PSA, EXA VBW readback not valid unless it's an actual number
            // On the instrument's side we should always make it so, but when a user loads an older instState
            // VBW could still be on in coupled mode. If we let the VBW widgets handle the event, then
            // the endless loop issue comes back.
            // This is to prevent that.
            if (WideBandwidthDepInfo.HasWideBandwidthChanged(Instigator, _data)) {
                // Save off VBW
                double savedVbw = _vbwSavedWbw.Value;
                // Both saved values are read before any write, so the swap does not lose either
                // pair.
                bool savedVbwMode = _vbwModeSavedWbw.Value;
                // Update VBW values
                _vbwSavedWbw.Value = _vbw.Value;
                _vbwModeSavedWbw.Value = _vbwMode.Value;
                // Restore VBW.
                _vbw.Value = savedVbw;
                // Mode is restored last; if it comes back false, the coupling below is skipped.
                _vbwMode.Value = savedVbwMode;
            }

            if (!_vbwMode.Value)
                return;

            // Any trace that is updating with a positive-peak detector sets the external object to
            // 1 before the coupled value is computed.
            bool posVideo = false;
            for (int i = 0; i < _traceUpdate.Size; i++) {
                if (_traceUpdate[i].Value && (Detector)_det[i].Value == Detector.PeakPos)
                    posVideo = true;
            }

            if (posVideo) {
                ((IDataObject)_externalObj).Value = 1d;
            }

            double gauss = _data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            double ratio = _data.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio").Value;

            // Coupled VBW equals the Gaussian 3 dB RBW times the ratio, e.g. 1 MHz times 3 gives 3
            // MHz, which stays at or below the 3e6 limit.
            double setVal = gauss * ratio;

            // Above 3 MHz the value is snapped: ratio 3 gives 8 MHz and ratio 10 or more gives 50
            // MHz; other ratios keep the product.
            if (setVal > 3e6) {
                if (ratio == 3.0) {
                    setVal = 8e6;
                }
                else if (ratio >= 10.0) {
                    setVal = 5e7;
                }
            }

            // Setting only when the value differs avoids firing another dependency pass for no
            // change.
            ParamSetter.SetIfDifferent(_vbw, setVal);
        }

        #endregion
        #region private fields
        private IBooleanParameter _vbwMode;
        private IEnumParameterArray _det;
        private IFrequencyParameter _vbw;
        private IBooleanParameterArray _traceUpdate;
        private IFrequencyParameter _vbwSavedWbw;
        private IBooleanParameter _vbwModeSavedWbw;
        #endregion
    }
}
