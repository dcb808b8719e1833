/*
 * Rejects a periodic timer sync source that the platform does not provide. The constructor copies
 * five availability flags from the platform database. FirstChange compares the newly set source
 * against those flags; when the chosen source is unavailable, it posts a hardware-missing error
 * and restores the previous value. Any source other than External1 to External4 and Pxi is not
 * checked.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;


namespace BriroDor.Measurements
{
    public class PeriodicTriggerSyncSourceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Availability flags are filled once by the constructor; because they are protected,
        /// derived classes can read or change them.
        /// </summary>
        protected bool m_ext1Allowed;
        protected bool m_ext2Allowed;
        protected bool m_ext3Allowed;
        protected bool m_ext4Allowed;
        protected bool m_pxiAllowed;

        public PeriodicTriggerSyncSourceDepInfo(IDataDictionary dict) :
            base(dict["Periodic Timer Sync Source"], dict, m_sups, null)
        {
            // Each (bool) cast unboxes the table entry, so a missing key (null) or a non-boolean
            // value throws during construction.
            Hashtable h = dict.SafeGet<Hashtable>("PlatformDatabase");
            m_ext1Allowed = (bool)h["External1 Trigger Available"];
            m_ext2Allowed = (bool)h["External2 Trigger Available"];
            m_ext3Allowed = (bool)h["External3 Trigger Available"];
            m_ext4Allowed = (bool)h["External4 Trigger Available"];
            m_pxiAllowed = (bool)h["Pxi Backplane Trigger Available"];
        }

        /// <summary>
        /// The checks run in order and each reads the current value. A value restored by an earlier
        /// block is therefore re-tested only by the blocks that follow it, since the earlier ones
        /// have already run.
        /// </summary>
        public override void FirstChange()
        {
            if ((PeriodTrigSyncSource)_externalObj.Value == PeriodTrigSyncSource.External1 && !m_ext1Allowed)
            {
                IMessageService mess = InstrumentServiceProvider.GetService<IMessageService>();
                mess.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.HARDWARE_MISSING, ResourceCatalog.files.Common.CommonResources.PeriodicTimerSyncE1NotAvail);
                // Restoring PreviousValue undoes the rejected setting. For example, moving from
                // External1 to an unavailable External2 leaves External1 in place.
                _externalObj.Value = _externalObj.PreviousValue;
            }

            if ((PeriodTrigSyncSource)_externalObj.Value == PeriodTrigSyncSource.External2 && !m_ext2Allowed)
            {
                IMessageService mess = InstrumentServiceProvider.GetService<IMessageService>();
                mess.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.HARDWARE_MISSING, ResourceCatalog.files.Common.CommonResources.PeriodicTimerSyncE1NotAvail);
                _externalObj.Value = _externalObj.PreviousValue;
            }

            if ((PeriodTrigSyncSource)_externalObj.Value == PeriodTrigSyncSource.External3 && !m_ext3Allowed)
            {
                IMessageService mess = InstrumentServiceProvider.GetService<IMessageService>();
                mess.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.HARDWARE_MISSING, ResourceCatalog.files.Common.CommonResources.PeriodicTimerSyncE1NotAvail);
                _externalObj.Value = _externalObj.PreviousValue;
            }

            if ((PeriodTrigSyncSource)_externalObj.Value == PeriodTrigSyncSource.External4 && !m_ext4Allowed)
            {
                IMessageService mess = InstrumentServiceProvider.GetService<IMessageService>();
                mess.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.HARDWARE_MISSING, ResourceCatalog.files.Common.CommonResources.PeriodicTimerSyncE1NotAvail);
                _externalObj.Value = _externalObj.PreviousValue;
            }

            if ((PeriodTrigSyncSource)_externalObj.Value == PeriodTrigSyncSource.Pxi && !m_pxiAllowed)
            {
                IMessageService mess = InstrumentServiceProvider.GetService<IMessageService>();
                mess.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.HARDWARE_MISSING, ResourceCatalog.files.Common.CommonResources.PeriodicTimerSyncE1NotAvail);
                _externalObj.Value = _externalObj.PreviousValue;
            }
        }

        static Type[] m_sups = new Type[] { };
    }
}
