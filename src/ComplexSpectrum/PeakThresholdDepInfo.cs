/*
 * Dependency node for the PeakThreshold amplitude, with the two reference-level nodes as
 * superiors. Its first change turns both the threshold and its line on. Adjust then keeps the
 * threshold's allowed range at 200 below YRefValue up to YRefValue.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class takes care of the amplitude value when it changes.
    /// </summary>
    public class PeakThresholdDepInfo : DataObjDepInfo
    {
        IAmplitudeParameter _pkThreshold;
        IAmplitudeParameter _refLevel;
        IAmplitudeParameter _refLevelIQ;
        IBooleanParameter _lineState;
        IBooleanParameter _threshState;
        private static Type[] _superiors =
            {
                typeof (YScaleRefLevelDepInfo),
                typeof (YScaleRefLevelIQDepInfo)
            };

        public PeakThresholdDepInfo(IDataDictionary info)
            : base(info.SafeGet<IAmplitudeParameter>("PeakThreshold"), info, _superiors)
        {
            _pkThreshold = _externalObj as IAmplitudeParameter;
            _refLevel = _data.SafeGet<IAmplitudeParameter>("YRefValue");
            _refLevelIQ = _data.SafeGet<IAmplitudeParameter>("SPEC_YRefLevelIQ");
            _lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            _threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            _lineState.Value = true;
            _threshState.Value = true;
        }

        public override void Adjust()
        {
            // For example, a reference level of -10 gives a range of -210 to -10.
            double refLevel = _refLevel.Value;
            double minVal = refLevel - 200.0;
            // The order of the two writes depends on where the new level lies. When it is below
            // the current minimum, the minimum moves down first. Otherwise the maximum is set
            // first. At no step is the maximum set below the current minimum, or the minimum set
            // above the current maximum.
            if (refLevel < _pkThreshold.MinValue) // refLevel changing to lower value than current minimum hanging around
            {
                _pkThreshold.MinValue = minVal;
                _pkThreshold.MaxValue = refLevel;
            }
            else
            {
                _pkThreshold.MaxValue = refLevel;
                _pkThreshold.MinValue = minVal;
            }
        }
    }
}
