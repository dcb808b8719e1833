using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Keeps the reference hue at least the minimum delta above the bottom hue, and resets it when
    /// the Y scale type changes.
    /// </summary>
    public class PowergramRefHueDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter _refHue;
        private IIntParameter _bottomHue;
        private static Type[] _sups = new Type[] { typeof(PowergramBottomHueDepInfo), typeof(YScaleTypeDepInfo) };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public PowergramRefHueDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("PowergramRefHuePosition"), data, _sups)
        {
            _refHue = _externalObj as IIntParameter;
            _bottomHue = data.SafeGet<IIntParameter>("PowergramBottomHuePosition");
        }
        /// <summary>
        /// FirstChange is called when the Amplitude/Ref Level is changed using the front panel knob or RF > Amplitude/Ref Level Softkey
        /// </summary>
        public override void FirstChange()
        {
            // When the reference hue moves, the reference itself is pushed up, so the user's
            // bottom hue is left unchanged.
            AdjustHuePosition();
        }
        /// <summary>
        /// Adjust is called when changes are made using Y Axis Scale Info menu
        /// </summary>
        public override void Adjust()
        {
            // Only a Y scale type change resets the hue; changes from the bottom hue dependency
            // are ignored here.
            if (Instigator is BriroDor.GPSA.Deps.YScaleTypeDepInfo)
            {
                _refHue.Value = _refHue.DefaultValue;
            }
        }
        /// <summary>
        /// Adjust hue position 
        /// </summary>
        protected virtual void AdjustHuePosition()
        {
            // A negative delta, reference below bottom, also counts as too small and is corrected.
            int hueDelta = _refHue.Value - _bottomHue.Value;
            if (hueDelta < PowergramHueUtility.MinimumHueDelta)
                _refHue.Value = _bottomHue.Value + PowergramHueUtility.MinimumHueDelta;
        }

    }
}
