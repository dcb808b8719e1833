/*
 * Binds one view and display group to the shared parameters in a measurement's state dictionary.
 * The constructor keeps the dictionary and the measurement's engine and fetches each parameter by
 * its string key. It then wires the spectrogram hue auto-adjust action to a routine that gets the
 * hue, both hue positions, reference level and scale per division. Each parameter must already be
 * present in the dictionary under the key used here.
 */
using System;

using BriroDor.InstInterfaces;
using BriroDor.GPSA.Deps;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.Physics;

namespace BriroDor.GPSA
{
    public class ViewDisplayGroup
    {
        // local parameters

        #region DisplayLines

        private IAmplitudeParameter _displayLineVal;
        private IBooleanParameter _displayLineState;
        private IBooleanParameter _driState;
        private IEnumParameter _viewMenu;
        private IEnumParameter _viewType;
        private IBooleanParameter _sweptMeasViewOn;
        private IBooleanParameter _sweptMeasResult;
        private IBooleanParameter _spectrogramViewOn;
        private IBooleanParameter _spectrogramResultState;
        private IDoubleParameter _hue;
        private IIntParameter _refHuePosition;
        private IIntParameter _bottomHuePosition;
        private IBooleanParameter _coupleTraceMarker;
        private IEnumParameter _traceSelectionAxisType;
        private IAmplitudeParameter _refLevel;
        private IRelativeAmplitudeParameter _scalePdiv;
        private IBooleanParameter _traceZoomOn;
        private IBooleanParameter _traceZoomState;
        private IBooleanParameter _traceZoomWindowActive;
        private IBooleanParameter _sourceCalcViewState; 
        private IBooleanParameter _histogramOn;
        private IBooleanParameter _frequencyAnnotationVisible; 
        private ImmediateAction _autoAdjustHuePosition;
        private IBooleanParameter _colorBarUpdate;

        #endregion
        /// <summary>
        /// Every parameter field above is looked up in this dictionary by string key, so renaming a
        /// key where the dictionary is filled needs the same change here.
        /// </summary>
        IDataDictionary _state;
        GpsaEngine _engine;
        #region constructor

        /// <summary>
        /// this method instantiates and initializes the local parameters
        /// </summary>
        public ViewDisplayGroup(GPSAMeasurement gpsaMeas, IDataDictionary state)
        {
            _state = state;
            _engine = gpsaMeas.Engine;
            bool advancedDisplayLicensed = ViewDisplayCommon.IsAdvancedDisplayLicensed(state);
 
            _displayLineVal = _state.SafeGet<IAmplitudeParameter> ("DisplayLineValue");
            _displayLineState = _state.SafeGet<IBooleanParameter> ("DisplayLineState");
            _driState = _state.SafeGet<IBooleanParameter>("DRIState");
            _viewMenu = _state.SafeGet<IEnumParameter>("ViewMenu");
            _viewType = _state.SafeGet<IEnumParameter>("ViewType");
            _sweptMeasViewOn = _state.SafeGet<IBooleanParameter>("SweptMeasViewOn");
            _sweptMeasResult = _state.SafeGet<IBooleanParameter>("SweptMeasResult");
            _spectrogramViewOn = _state.SafeGet<IBooleanParameter>("SpectrogramViewOn");
            _spectrogramResultState = _state.SafeGet<IBooleanParameter>("SpectrogramResultState");
            _hue = _state.SafeGet<IDoubleParameter>("SpectrogramHue");
            _refHuePosition = _state.SafeGet<IIntParameter>("SpectrogramRefHuePosition");
            _bottomHuePosition = _state.SafeGet<IIntParameter>("SpectrogramBottomHuePosition");
            _refLevel = _state.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            _scalePdiv = _state.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            _autoAdjustHuePosition = _state.SafeGet<ImmediateAction>("SpectrogramAutoAdjustHuePosition");
            // The lambda reads the fields when the action fires, not when it is created, so it
            // uses whatever parameters the fields hold at that moment; all five it needs are
            // assigned above this line.
            _autoAdjustHuePosition.CallbackDelegate = (Action)(() =>
            {
                // Arguments follow the order hue, reference hue position, bottom hue position,
                // reference level, scale per division, which must match the parameter order of
                // AutoAdjustHuePositions.
                HueAutoAdjust.AutoAdjustHuePositions(gpsaMeas, 0,
                           _hue, _refHuePosition, _bottomHuePosition,
                           _refLevel, _scalePdiv);
            });
            _traceSelectionAxisType = _state.SafeGet<IEnumParameter>("TraceSelectionAxisType");
            _coupleTraceMarker = _state.SafeGet<IBooleanParameter>("CoupleTraceMarker");
            _traceZoomOn = _state.SafeGet<IBooleanParameter>("TraceZoom");
            // This reads through the constructor argument rather than the field, but both refer to
            // the same dictionary, assigned at the top of the constructor.
            _traceZoomState = state.SafeGet<IBooleanParameter>("TraceZoomState");
            _traceZoomWindowActive = _state.SafeGet<IBooleanParameter>("TraceZoomWindowActive");
            _sourceCalcViewState = _state.SafeGet<IBooleanParameter>("SourceCalcViewState");
            _histogramOn = _state.SafeGet<IBooleanParameter>("HistogramOn");
            // The test compares exact runtime types, so a measurement whose class derives from
            // GPSAMeasurement skips this lookup and the field stays null.
            if (gpsaMeas.GetType() == typeof(GPSAMeasurement))
				_frequencyAnnotationVisible = this._state["FrequencyAnnotationVisible"] as IBooleanParameter;
            _colorBarUpdate = _state.SafeGet<IBooleanParameter>("SpectrogramColorBarUpdate");
        }

        #endregion
    }
} // namespace BriroDor.GPSA
