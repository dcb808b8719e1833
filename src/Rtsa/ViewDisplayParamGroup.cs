/*
 * Wires the Rtsa view's powergram hue controls to a measurement's data dictionary. The constructor
 * looks up the hue, the reference and bottom hue positions, the reference level, the scale per
 * division and the color-bar update parameters once. It then attaches a callback to the
 * auto-adjust action, so that triggering the action hands those same parameter objects to
 * HueAutoAdjust. Most of the fields exist to be captured by that callback.
 */
using System;

using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Rtsa
{
    public class ViewDisplayParamGroup
    {
        private IMeasurement _measurement;
        private IDataDictionary _state;

        private ImmediateAction _autoAdjustHue;
        private IDoubleParameter _powergramHue;
        private IIntParameter _powergramRefHuePosition;
        private IIntParameter _powergramBottomHuePosition;
        private IBooleanParameter _powergramColorBarUpdate;
        private IAmplitudeParameter _refLevel;
        private IRelativeAmplitudeParameter _scalePdiv;

        public ViewDisplayParamGroup(IMeasurement meas)
        {
            _measurement = meas;
            _state = meas.DataDictionary;
            #region Powergram Hue

            _powergramHue = _state.SafeGet<IDoubleParameter>("PowergramHue");
            _powergramRefHuePosition = _state.SafeGet<IIntParameter>("PowergramRefHuePosition");
            _powergramBottomHuePosition = _state.SafeGet<IIntParameter>("PowergramBottomHuePosition");
            _refLevel = _state.SafeGet<IAmplitudeParameter>("PvtReferenceLevelUI");
            _scalePdiv = _state.SafeGet<IRelativeAmplitudeParameter>("PvtScalePerDivison");
            _autoAdjustHue = _state.SafeGet<ImmediateAction>("PowergramAutoAdjustHuePosition");
            // The lambda reads the fields when it runs, so HueAutoAdjust gets the parameter
            // objects held in the dictionary rather than values copied at construction.
            _autoAdjustHue.CallbackDelegate = new Action(() =>
            {
                // The cast through object to GPSAMeasurement throws InvalidCastException when the
                // action fires if the measurement is not that type, not when the group is
                // constructed.
                HueAutoAdjust.AutoAdjustHuePositions(
                    (GPSAMeasurement)(object)_measurement,                  //measurement
                    6,                                                      // Max number of adjust times
                    _powergramHue,                                          //hue
                    _powergramRefHuePosition,                               //refHuePosition
                    _powergramBottomHuePosition,                            //bottomHuePosition
                    _refLevel,                                              //refLevel
                    _scalePdiv                                              //scalePerDiv
                    );
            });
            _powergramColorBarUpdate = _state.SafeGet<IBooleanParameter>("PowergramColorBarUpdate");

            #endregion
        }
    }
}
