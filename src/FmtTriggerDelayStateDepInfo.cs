using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency Info for the fmt trigger delay state parameter.
    /// </summary>
    public class FmtTriggerDelayStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Depends on the criteria so the delay state is rechecked whenever the criteria change.
        /// </summary>
        private static string[] m_sups = new string[] { "FmtTriggerCriteriaDepInfo" };
        private IEnumParameter m_fmtTrigCriteria;

        /// <summary>
        /// Instantiates an instance of FmtTriggerDelayStateDepInfo from an incoming data dictionary.
        /// </summary>
        public FmtTriggerDelayStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("FmtTriggerDelayState"), dict, m_sups, "FmtTriggerDelayStateDepInfo")
        {
            m_fmtTrigCriteria = dict.SafeGet<IEnumParameter>("FmtTriggerCriteria");
        }

        private void CheckForLockout()
        {
            // The trigger delay cannot be used with either entirely-inside or entirely-outside
            // criteria.
            if (m_fmtTrigCriteria.Value.Equals(FmtMaskTrigCriteria.EntirelyInsidePattle) ||
                m_fmtTrigCriteria.Value.Equals(FmtMaskTrigCriteria.EntirelyOutsidePattle))
            {                
                // Only an enabled delay is turned off, so the advisory is posted once, not on
                // every pass.
                if ((bool)_externalObj.Value)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    // With no message service the delay is still turned off; only the advisory is
                    // skipped.
                    if (messageService != null)
                    {
                        string message = string.Format(ApplicationResourceHelper.GetMessage(CommonResources.WarningMessageCommonPattleCriteriaNotAvailable));
                        messageService.PostAdvisoryMsg(message);
                    }
                    _externalObj.Value = false; // Effectively triggers this dep info again.
                }
            }
        }

        /// <summary>
        /// Determines if the trigger delay should be set.
        /// </summary>
        public override void Adjust()
        {
            // Rechecked on adjust so a criteria change switches off a delay already on.
            CheckForLockout();
        }

        /// <summary>
        /// Determines whether or not the trigger delay should be set
        /// when a new depinfo is added.
        /// </summary>
        public override void FirstChange()
        {
            // Also checked on first change, so turning the delay on under those criteria is undone
            // at once.
            CheckForLockout();
        }
    }
}
