/*
 * Extends the EMC standard dependency for the EMI receiver. A first change sets the EMC standard
 * monitor flag, and Adjust runs the shared standard changes. Those changes enable the time-domain
 * scan type when a standard is chosen and the platform reports TdsAvailable. When the standard is
 * None, they force a swept scan and disable time domain with an error message. All of this is
 * skipped while MAM is active or FM or remeasure is running.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This class supports the "EMC Standard" used by the EMI Receiver measurement.
    /// </summary>
    public class EmcStandardDepInfo : EMCStdDepInfo
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public EmcStandardDepInfo(IDataDictionary info)
            : base(info, sups)
        {
            ConnectDataTouchedEvent();
            m_mamActive = _data.SafeGet<IBooleanParameter>("MAMActive");
            m_isFMStopped = _data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            m_isRemeasStopped = _data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            m_emcSelectionMonitor = _data.SafeGet<IBooleanParameter>(Names.EmcStandardMonitor);
        }
        /// <summary>
        /// Do when this dependency info is first changed.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            m_emcSelectionMonitor.Value = true;

        }
        /// <summary>
        /// Adjust method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            CommonEmcStdChanges();
        }//end Adjust method

        /// <summary>
        /// Common EMC standard between bar graph and scan receiver.
        /// </summary>
        public override void CommonEmcStdChanges()
        {
            // Returning here also skips base.CommonEmcStdChanges, so nothing in the shared
            // standard handling runs while any of these conditions holds.
            if (m_mamActive.Value
                || !m_isFMStopped.Value
                || !m_isRemeasStopped.Value)
                return;

            EmcStandard emcStandard = (EmcStandard)_externalObj.Value;
            System.Collections.Hashtable _platformDb = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            if (emcStandard != EmcStandard.None)
            {
                // If a standard is set but TdsAvailable is false, time domain is neither enabled
                // nor disabled here, so its earlier enable state remains.
                if (_platformDb.SafeGet<bool>("TdsAvailable"))
                {
                    _data.SafeGet<IEnumParameter>(NameStrings.ScanType).Members[ScanType.TimeDomain].Enabled = true;
                }
            }
            else
            {
                 IEnumParameter scanType = _data.SafeGet<IEnumParameter>(NameStrings.ScanType);
                 // The value is moved to Swept before TimeDomain is disabled, so the parameter is
                 // not left on the member being turned off.
                 if ((ScanType)_data.SafeGet<IEnumParameter>(NameStrings.ScanType).Value == ScanType.TimeDomain)
                 {
                     scanType.Value = ScanType.Swept;
                 }
                 scanType.Members[ScanType.TimeDomain].Enabled = false;

                 ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                 ISAResourceManager m_resources = factory.GetResourceManager("EMIReceiver");
                 // The text shown for the disabled TimeDomain member comes from the EMIReceiver
                 // resource manager.
                 scanType.GetEnumMemberInfo(ScanType.TimeDomain).DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.TimeDomainUnavailable");
            }
            // The base changes run after the scan type is settled, whether or not a standard is
            // chosen.
            base.CommonEmcStdChanges();
        }
        /// <summary>
        /// The superiors
        /// </summary>
        private static System.Type[] sups = new System.Type[] {typeof(DetectorDepInfo), typeof(TraceUpdateDepInfo), typeof(MeterStateDepInfo)};
        private IBooleanParameter m_mamActive = null;
        private IBooleanParameter m_isRemeasStopped = null;
        private IBooleanParameter m_isFMStopped = null;
        private IBooleanParameter m_emcSelectionMonitor = null;
    }//end EmcStandardDepInfo class
}
