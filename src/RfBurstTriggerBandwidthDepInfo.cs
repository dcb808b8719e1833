/*
 * Drives the RF burst trigger bandwidth between Narrow and Wide. The constructor gathers the auto
 * flag, frequency, span, level type and platform settings. FirstChange turns auto off when the
 * user edits the bandwidth. Adjust picks the target when auto is on or when the IF path forces
 * wideband. AutoRule is public and static so that the periodic timer variant can share it.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class RfBurstTriggerBandwidthDepInfo : DataObjDepInfo
    {
        public RfBurstTriggerBandwidthDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("RFBurst Trigger Bandwidth"), m_sups)
        {
            m_auto = dict.SafeGet<IBooleanParameter>("RFBurst Trigger Bandwidth Auto");
            m_cf = dict["Center Frequency"] as IFrequencyParameter;
            m_span = dict["Span"] as IFrequencyParameter;
		    m_burstType = dict.SafeGet<IEnumParameter>("RFBurst Trigger Level Type");
        
            Hashtable h = dict.SafeGet<Hashtable>("PlatformDatabase");
            m_bandwidthAvail = (bool)h["RfBurstTriggerBandwidthAvail"];
            // This is stored in a static field, so every instance and every AutoRule caller uses
            // the value read by the most recently constructed instance.
            s_bandwidthSwitchover = (double)h["RFBurstTriggerBandwidthSwitchover"];
            var l_autoWide = dict.SafeGet<IBooleanParameter>("RFBurst Trigger Bandwidth Auto Wide");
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
            // Nothing changes when the bandwidth option is unavailable. Otherwise, a forced
            // wideband IF path overrides a manual setting where auto is off.
            if (!m_bandwidthAvail || (!m_auto.Value && !mustForceWideband))
                return;

            RfBurstTriggerBandwidth target;
            if (m_alwaysWide || mustForceWideband)
            {
                target =  RfBurstTriggerBandwidth.Wide;
            }
            else
            {
                target = AutoRule(m_cf, m_span,(RfBurstTriggerLevelType)  m_burstType.Value);
            }

            if (target != (RfBurstTriggerBandwidth)_externalObj.Value)
                _externalObj.Value = target;
        }

        /// <summary>
        /// A Relative level type or a missing centre frequency gives Wide. Otherwise the lower span
        /// edge is used: cf minus half the span, or cf alone when there is no span. Narrow is
        /// chosen when that edge is below the switchover. With cf 1.5e9 and span 1e9 the edge is
        /// 1e9, so a switchover of 2e9 gives Narrow.
        /// </summary>
        public static RfBurstTriggerBandwidth AutoRule(IFrequencyParameter cfp, IFrequencyParameter spanp, RfBurstTriggerLevelType rfType)
        { 
            if (rfType == RfBurstTriggerLevelType.Relative)
                return RfBurstTriggerBandwidth.Wide;
            
            if (cfp == null)
                return RfBurstTriggerBandwidth.Wide;

            RfBurstTriggerBandwidth target; 

            double start;
            double cf = cfp.Value;
            if (spanp != null)
                start = cf - spanp.Value / 2.0;
            else
                start = cf;

            if (start < s_bandwidthSwitchover)
            {
                target = RfBurstTriggerBandwidth.Narrow;
            }
            else
            {
                target = RfBurstTriggerBandwidth.Wide;
            }
            return target;
        }
        
        static string[] m_sups = new[] { "CenterFreqDepInfo", "CenterFrequencyDepInfo", "SpanDepInfo",
                                         "RfBurstTriggerLevelTypeDepInfo", "RfBurstTriggerBandwidthAutoDepInfo", "IFPathSelectionDepInfo" };
        
        IBooleanParameter m_auto;
        IFrequencyParameter m_cf;
        IFrequencyParameter m_span;
	    IEnumParameter m_burstType;
        RfBurstBandwidthHelper m_overrideHelper;
        bool m_bandwidthAvail;
        bool m_alwaysWide;

        static double s_bandwidthSwitchover;
    }
}
