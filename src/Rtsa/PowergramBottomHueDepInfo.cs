using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Depinfo for PowergramBottomHue
    /// </summary>
    public class PowergramBottomHueDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter _refHue;
        private IIntParameter _bottomHue;
        private static Type[] _sups = new Type[] { typeof(PowergramRefHueDepInfo), typeof(YScaleTypeDepInfo) };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public PowergramBottomHueDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("PowergramBottomHuePosition"), data, _sups)
        {
            // The bottom hue is this object's own parameter; the reference hue is read from the
            // dictionary.
            _bottomHue = _externalObj as IIntParameter;
            _refHue = data.SafeGet<IIntParameter>("PowergramRefHuePosition");
        }
        /// <summary>
        /// FirstChange is called when the Amplitude/Ref Level is changed using the front panel knob or RF > Amplitude/Ref Level Softkey
        /// </summary>
        public override void FirstChange()
        {
            // When the bottom hue moves, the bottom is pushed down, so the reference hue the user
            // set is kept.
            AdjustHuePosition();
        }
        /// <summary>
        /// Adjust is called when changes are made using Y Axis Scale Info menu
        /// </summary>
        public override void Adjust()
        {
            // Only a Y scale type change resets the hue to its default.
            if (Instigator is BriroDor.GPSA.Deps.YScaleTypeDepInfo)
            {
                _bottomHue.Value = _bottomHue.DefaultValue;
            }
        }
        /// <summary>
        /// Adjust hue position as required
        /// </summary>
        protected virtual void AdjustHuePosition()
        {
            // For example reference 50 and bottom 45 gives delta 5, so bottom becomes 40.
            int hueDelta = _refHue.Value - _bottomHue.Value;
            if (hueDelta < PowergramHueUtility.MinimumHueDelta)
                _bottomHue.Value = _refHue.Value - PowergramHueUtility.MinimumHueDelta;
        }
    }
}
