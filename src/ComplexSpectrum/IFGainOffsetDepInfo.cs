/*
 * Controls whether the IF gain offset can be edited and rejects user changes when the hardware
 * option is missing. On a direct change, FirstChange posts a missing-option error and resets the
 * value to its default if the offset is unavailable. Adjust (after IF path selection changes) and
 * the post-preset handler both recompute the enabled state from the active IF path.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.Utils;



namespace BriroDor.Measurements.ComplexSpectrum
{
    public class IFGainOffsetDepInfo : DataObjDepInfo
    {
        public IFGainOffsetDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IRelativeAmplitudeParameter>("IFGainOffset"),
            data,
            _superiors)
        {
            data.Presetted += new EventHandler(OnData_Presetted);
        }

        // Needs to be done in Presetted, otherwise value could be overwritten later when switching from Spec to Wv
        void OnData_Presetted(object sender, EventArgs e)
        {
            CheckEnabled();
        }



        #region DependencyInfo Overrides

        public override void FirstChange()
        {
            base.FirstChange();
            if (!IFPathStateHelpers.IsIFGainOffsetAvailable)
            {
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                // Restoring the default replaces the user's entry, so an unavailable offset is not
                // kept as the value.
                _externalObj.Value = _externalObj.DefaultValue;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            CheckEnabled();
        }
        #endregion

        /// <summary>
        /// Base-specific enabling of the if gain offset
        /// </summary>
        private void CheckEnabled()
        {
            _externalObj.Enabled = IFPathStateHelpers.IsIFGainOffsetActive(_data);
        }

        private static Type[] _superiors = new Type[] { 
            typeof(IFPathSelectionDepInfo) };
    }
}
