/*
 * Keeps the enabled trigger sources of the "TriggerSource" parameter matched to the active IF
 * database when IFPathSelectionFromIFTypesDepInfo triggers it. Adjust reads the supported and full
 * RF trigger source lists from "ActiveIFDB" and passes them, with the default captured at
 * construction, to TriggerUtils.UpdateEnabledTrigSrcList. It then sets disabled messages through
 * the supplied message factory. The constructor also subscribes to the dictionary's Presetting
 * event, which restores the default if it has drifted.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Class defines the dependency between IF path selection and enabled trigger source list.
    /// </summary>
    public class TriggerSourceEnabledStateDepInfo : DataObjDepInfo
    { 
        private static Type[] _superiors = new Type[] {
            typeof (IFPathSelectionFromIFTypesDepInfo),
        };

        private TriggerSourceSetParameter _triggerSourceSetParameter;

        /// <summary>
        /// Captured once at construction. Presetting puts DefaultValue back to this value whenever
        /// it differs.
        /// </summary>
        private BriroDor.Types.TriggerSource _defaultTrigSrc;

        private Func<String> _getTriggerNotAvalilableMsg;

        public TriggerSourceEnabledStateDepInfo(IDataDictionary dic, Func<String> getGetTriggerNotAvailableMsg)
            : base(dic.SafeGet<IParameter>("TriggerSource"), dic, _superiors)
        {
            // The as cast yields null for any other type, so the next line requires the
            // TriggerSource entry to be a TriggerSourceSetParameter.
            _triggerSourceSetParameter = _externalObj as TriggerSourceSetParameter;
            _defaultTrigSrc = _triggerSourceSetParameter.DefaultValue;
            _getTriggerNotAvalilableMsg = getGetTriggerNotAvailableMsg;
            dic.Presetting += OnDataPresetting;
        }

        private void OnDataPresetting(object sender, EventArgs e)
        {
            // When DefaultValue still equals the captured default, nothing is re-enabled or
            // written.
            if (_triggerSourceSetParameter.DefaultValue != _defaultTrigSrc)
            {
                // Re-run setup query to refresh set value.
                TriggerUtils.EnableTrigSource(_triggerSourceSetParameter, _defaultTrigSrc);
                _triggerSourceSetParameter.DefaultValue = _defaultTrigSrc;
            }
        }
        
        /// <summary>
        /// Adjusts the enabled state of the TriggerSource data object
        /// </summary> 
        public override void Adjust()
        {
            ActiveIFDatabase db = _data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // This is the same dictionary entry that the constructor cast into
            // _triggerSourceSetParameter.
            TriggerSourceSetParameter ts = _data.SafeGet<TriggerSourceSetParameter>("TriggerSource");

            List<TriggerSource> trigSrcListSupported = db.GetSupportedTrigSourceList();
            List<TriggerSource> trigSrcListRfAll = db.TrigSrcListRfAll;

            TriggerUtils.UpdateEnabledTrigSrcList(ts, _defaultTrigSrc, trigSrcListSupported, trigSrcListRfAll);

            // Runs after the enabled list is updated.
            TriggerUtils.SetDisabledMessagesForIFPathSelection(_data, _getTriggerNotAvalilableMsg);
        }
    }
}
