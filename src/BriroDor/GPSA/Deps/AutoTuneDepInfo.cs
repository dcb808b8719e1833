/*
 * Keeps the auto-tune action unavailable while source tracking is on. Adjust reads the tracking
 * flag and enables or disables the auto-tune action. The tracking dependency is declared as this
 * class's only superior.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Utils;
using BriroDor.Graph;
using BriroDor.Types;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class AutoTuneDepInfo : DependencyInfo
    {
        public AutoTuneDepInfo(IDataDictionary info)
            : base(_superiors)
        {
            _escTrackingEnabled = info.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            _autoTune = info.SafeGet<ImmediateAction>("m_autoTune");
        }

        public override void Adjust()
        {
            // The base adjustment runs before the tracking flag is read.
            base.Adjust();

            if (_escTrackingEnabled.Value.Equals(true))
            {
                // The message is set only on the disabling path and is left in place when the
                // action is enabled again.
                _autoTune.Enabled = false;
                _autoTune.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ESG_Tracking_Tune_Disable_Message);
            }
            else
            {
                _autoTune.Enabled = true;
            }
        }

        #region Fields
        /// <summary>
        /// This is static because it is passed to the base constructor, where instance fields
        /// cannot be used yet.
        /// </summary>
        static Type[] _superiors =
            new Type[]
            {
                typeof(Measurements.EscTrackingEnabledDepInfo)
            };

        IBooleanParameter _escTrackingEnabled;
        ImmediateAction _autoTune;

        #endregion Fields

    }
}
