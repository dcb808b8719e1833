using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Tells whether the IF path selection must force the RF burst trigger to wideband.
    /// </summary>
    public class RfBurstBandwidthHelper
    {
        private IEnumParameter m_ifSelection;
        private bool m_allowNarrowOnWbdif;

        public RfBurstBandwidthHelper(IDataDictionary data)
        {
            m_ifSelection = data["IFPathSelection"] as IEnumParameter;

            Hashtable h = data.SafeGet<Hashtable>("PlatformDatabase");
            m_allowNarrowOnWbdif = (bool)h["RfBurstTriggerNarrowAllowedOnWbdif"];
        }

        public bool MustForceWideband()
        {
            bool forceWide = false;
            // Forcing can happen only when the platform flag is not set and the measurement has an IF
            // path parameter; otherwise the result is always false.
            if (!m_allowNarrowOnWbdif && m_ifSelection != null)
            {
                var pathSelection = (IFPathSelection)m_ifSelection.Value;

                // Only these three wideband IF paths force Wide; every other path returns false.
                switch (pathSelection)
                {
                    case IFPathSelection.Wb10mhzor20mhzor35mhz:
                    case IFPathSelection.WbIf10mhz:
                    case IFPathSelection.WbIf20mhzor35mhz:
                        forceWide = true;
                        break;
                }
            }
            return forceWide;
        }
    }
}
