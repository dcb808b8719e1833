/*
 * Keeps the peak threshold, display line and reference level in step with the reference level
 * offset. The UI offset parameter holds the effective offset, which is the offset while the offset
 * state is on and 0 otherwise. Every adjustment moves the peak threshold and display line by the
 * change in that UI value. AdjustRefValueMaxMin then rebuilds the reference level limits from the
 * Y reference level UI limits, the effective offset and the external preamp gain. When FirstChange
 * or Adjust asks for it, the same method also shifts the reference level itself.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using System.Windows.Forms;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RefLevelOffsetDepInfo : DataObjDepInfo
    {
        private IAmplitudeParameter _pkThreshold;
        private IRelativeAmplitudeParameter _refLevelOffset;
        private IBooleanParameter _refLevelOffsetState;
        private IRelativeAmplitudeParameter _refLevelOffsetUI;
        private IAmplitudeParameter _displayLineValue;

        /// <summary>
        /// The offset parameter is passed to the base as the external object and read back from
        /// _externalObj; the preamp gain and offset state dependency types are the superiors.
        /// </summary>
        public RefLevelOffsetDepInfo(IDataDictionary data) 
            : base ((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset"), data, m_superiors)
        {          
            _refLevelOffset = _externalObj as IRelativeAmplitudeParameter;
            _pkThreshold = data.SafeGet<IAmplitudeParameter>("PeakThreshold");
            _refLevelOffsetState = data.SafeGet<IBooleanParameter>("ReferenceLevelOffsetState");
            _refLevelOffsetUI = data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            _displayLineValue = data.SafeGet<IAmplitudeParameter>("DisplayLineValue");
        }

        /// <summary>
        /// FirstChange
        /// </summary>
        public override void FirstChange()
        {
            // refLevelOffset != 0, refeLevelOffsetState = true
            if (_refLevelOffset.Value != 0)
            {
                // A nonzero offset at first change turns the offset state on, so the effective
                // offset computed next includes it.
                _refLevelOffsetState.Value = true;
            }

            AdjustDispLineandPeakThreshold();
            // Adjust Ref value max / min
            AdjustRefValueMaxMin(true);
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            AdjustDispLineandPeakThreshold();

            // An offset state change shifts the reference level together with its limits, and a
            // resolve with no instigator only resets the limits. Any other instigator, such as the
            // preamp gain dependency, leaves both unchanged here.
            if (_dependencyResolver.Instigator is RefLevelOffsetStateDepInfo)
            {
                // Adjust Ref value max / min
                AdjustRefValueMaxMin(true);
            }
            else if (_dependencyResolver.Instigator == null)
            {
                AdjustRefValueMaxMin(false);
            }
        }

        /// <summary>
        /// UpdateRefLevelOffsetUI
        /// </summary>
        protected void UpdateRefLevelOffsetUI()
        {
            if (_refLevelOffsetUI != null && _refLevelOffsetState != null)
            {
                _refLevelOffsetUI.Value = _refLevelOffsetState.Value ? _refLevelOffset.Value : 0;
            }
        }

        /// <summary>
        /// AdjustDispLineandPeakThreshold
        /// </summary>
        private void AdjustDispLineandPeakThreshold()
        {
            // Example: with the state on and the UI value going from 0 to 10 dB, Value is 10 and
            // PreviousValue 0, so a peak threshold of -80 becomes -70 and the display line rises
            // by the same 10 dB; turning the state off moves both back.
            _refLevelOffsetUI.Value = _refLevelOffsetState.Value ? _refLevelOffset.Value : 0;

            double peakThreshold = _pkThreshold.Value;
            _pkThreshold.Value = peakThreshold + _refLevelOffsetUI.Value - _refLevelOffsetUI.PreviousValue;


            double displayLineValue = _displayLineValue.Value;
            _displayLineValue.Value = displayLineValue + _refLevelOffsetUI.Value - _refLevelOffsetUI.PreviousValue;
        }

        /// <summary>
        /// AdjustRefValueMaxMin
        /// </summary>
        private void AdjustRefValueMaxMin(bool adjustRefLevel)
        {
            IRelativeAmplitudeParameter refParam = ExternalObject as IRelativeAmplitudeParameter;
            IAmplitudeParameter refLevel = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            IAmplitudeParameter yRefLevelUi = _data.SafeGet<IAmplitudeParameter>(NameStrings.YReferenceLevelUI);
            IRelativeAmplitudeParameter extPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");

            // Example: Y UI limits of 30 and -170 dBm, an effective offset of 10 dB and an
            // external preamp gain of 20 dB give a reference level range of -180 to 20 dBm.
            double refLevelValue = refLevel.Value;

            // max and min value in reference level
            double refMaxValue = yRefLevelUi.MaxValue + _refLevelOffsetUI.Value - extPreampDb.Value;
            double refMinValue = yRefLevelUi.MinValue + _refLevelOffsetUI.Value - extPreampDb.Value;

            // When the new range lies wholly below the current minimum, the minimum is lowered
            // first; otherwise the maximum is set first. Either order keeps the minimum at or
            // below the maximum between the two assignments.
            if (refMaxValue < refLevel.MinValue)
            {
                refLevel.MinValue = refMinValue;
                refLevel.MaxValue = refMaxValue;
            }
            else
            {
                refLevel.MaxValue = refMaxValue;
                refLevel.MinValue = refMinValue;
            }

            //// Adjust ref level
            if (adjustRefLevel)
            {
                // Shifts the level by the same effective offset change applied to the threshold
                // and display line, starting from the value read before the limits were rewritten.
                refLevel.Value = refLevelValue + _refLevelOffsetUI.Value - _refLevelOffsetUI.PreviousValue;
            }
        }

        private static Type[] m_superiors = new Type[]{
            typeof(ExtGainPreampDepInfo), 
            typeof(RefLevelOffsetStateDepInfo)
        };
    }
}
