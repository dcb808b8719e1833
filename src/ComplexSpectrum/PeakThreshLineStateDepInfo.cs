/*
 * Links the threshold line state and the threshold on/off state. Turning the line on turns the
 * threshold on, and Adjust forces the line off whenever the threshold is off.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class keeps the peak threshold line state in step with the peak threshold state.
    /// </summary>
    public class PeakThreshLineStateDepInfo : DataObjDepInfo
    {
        IBooleanParameter _lineState;
        IBooleanParameter _threshState;
        /// <summary>
        /// PeakThresholdStateDepInfo is the node built on PeakThresholdOn.
        /// </summary>
        private static Type[] _superiors =
            {
                typeof (PeakThresholdStateDepInfo)
            };

        public PeakThreshLineStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PeakThreshLineState"), data, _superiors)
        {
            _lineState = _externalObj as IBooleanParameter;
            _threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Turning the line on while the threshold is off turns the threshold on. Turning the
            // line off leaves the threshold unchanged.
            if (_lineState.Value && !_threshState.Value)
            {
                _threshState.Value = true;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // When the threshold is on, the line keeps whatever state it has.
            if (!_threshState.Value)
            {
                _lineState.Value = false;
            }
        }
    }
}
