/*
 * Keeps the periodic timer RF burst trigger bandwidth in line with its auto flag, the centre
 * frequency, the span and the IF path. A user edit turns the auto flag off in FirstChange. Adjust
 * then leaves the value alone unless auto is on or the IF path forces wideband. The narrow/wide
 * choice reuses RfBurstTriggerBandwidthDepInfo.AutoRule with an absolute level type, so its
 * threshold is the static switchover that the constructor of that class reads.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class PeriodicTriggerSyncBandwidthDepInfo : DataObjDepInfo
    {
        public PeriodicTriggerSyncBandwidthDepInfo(IDataDictionary dict):
            base(dict.SafeGet<IParameter>("Period Timer RfBurst Trigger Bandwidth"), m_sups)
        {
            // The auto flag read here is the periodic timer one, so a manual edit here turns off
            // periodic timer auto.
            m_auto = dict.SafeGet<IBooleanParameter>("Period Timer RfBurst Trigger Bandwidth Auto");
            m_cf = dict["Center Frequency"] as IFrequencyParameter;
            m_span = dict["Span"] as IFrequencyParameter;
            Hashtable h = dict.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxing throws if the platform database lacks this entry. When the entry is false,
            // Adjust never changes the bandwidth.
            m_bandwidthAvail = (bool)h["RfBurstTriggerBandwidthAvail"];
            var l_autoWide = dict.SafeGet<IBooleanParameter>("RFBurst Trigger Bandwidth Auto Wide");
            // Read once here, so later changes to the auto-wide parameter do not reach Adjust.
            m_alwaysWide = l_autoWide.Value;
            m_overrideHelper = new RfBurstBandwidthHelper(dict);
        }

        public override void FirstChange()
        {
            m_auto.Value = false;
        }

        public override void Adjust()
        {
            bool mustForceWideband = m_overrideHelper.MustForceWideband();
            if (!m_bandwidthAvail || (!m_auto.Value && !mustForceWideband))
                return;

            RfBurstTriggerBandwidth target;
            if (m_alwaysWide || mustForceWideband)
            {
                target = RfBurstTriggerBandwidth.Wide;
            }
            else
            {
                target = RfBurstTriggerBandwidthDepInfo.AutoRule(m_cf, m_span, RfBurstTriggerLevelType.Absolute);
            }

            // Writing only on a difference avoids setting the parameter to the value it already
            // holds.
            if (target != (RfBurstTriggerBandwidth)_externalObj.Value)
                _externalObj.Value = target;
        }

        static string[] m_sups = new string[]
            {
                "CenterFreqDepInfo", "CenterFrequencyDepInfo", "SpanDepInfo",
                "PeriodicTriggerSyncBandwidthAutoDepInfo", "IFPathSelectionDepInfo"
            };

        IBooleanParameter m_auto;
        IFrequencyParameter m_cf;
        IFrequencyParameter m_span;
        bool m_bandwidthAvail;
        bool m_alwaysWide;
        private RfBurstBandwidthHelper m_overrideHelper;
    }
}
