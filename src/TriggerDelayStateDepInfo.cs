/*
 * Ties the main trigger delay state to per-source delay-state parameters through a MuxDep keyed by
 * TriggerSource. The constructor uses Add to register each state object found in the dictionary.
 * It then uses AddSub to attach, under the same key, the matching delay value object for that
 * source. FirstChange hands the main state value to SetAllValues, and Adjust passes the resolver's
 * instigator to HandleChange. Unlike TriggerDelayDepInfo, there are no limits to update and no
 * negative-delay check.
 */
using System;
using Common.DR;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.SmiTools;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Trigger Delay State. This is a multiplexer
    /// driven by "Trigger Source" that picks the state for the right delay to manipulate.
    /// </summary>
    // ************************************************************************
    public class TriggerDelayStateDepInfo : DataObjDepInfo
    {
        #region Fields
        /// <summary>
        /// Types given to the base constructor when BBIQ triggers are not used: the trigger source
        /// and the non-BBIQ per-source state types. Unlike in TriggerDelayDepInfo, this list holds
        /// Type objects rather than names, and it has no span, sweep type or wide bandwidth
        /// entries.
        /// </summary>
        private static Type[] m_sups = new[]
        {
            typeof(TriggerSourceDepInfo), typeof(VideoTriggerDelayStateDepInfo),
            typeof(LineTriggerDelayStateDepInfo), typeof(RfBurstTriggerDelayStateDepInfo),
            typeof(External1TriggerDelayStateDepInfo), typeof(External2TriggerDelayStateDepInfo), 
            typeof(External3TriggerDelayStateDepInfo), typeof(External4TriggerDelayStateDepInfo), 
            typeof(PeriodicTriggerDelayStateDepInfo),
            typeof(ProtocolEventDelayStateDepInfo),
            typeof(ProtocolChanDetDelayStateDepInfo),
            typeof(ProtocolFrameDelayStateDepInfo),
            typeof(FmtTriggerDelayStateDepInfo),
            typeof(PxiBackplaneTriggerDelayStateDepInfo),
            typeof(InternalTriggerDelayStateDepInfo)
        };

        /// <summary>
        /// BBIQ state types, merged in only when the constructor is told to use BBIQ triggers.
        /// </summary>
        private static Type[] m_bbiqOnlySups = new[]
        {
            typeof (BbiqMagTriggerDelayStateDepInfo), typeof(BbiqIDemodTriggerDelayStateDepInfo),
            typeof(BbiqQDemodTriggerDelayStateDepInfo), typeof(BbiqIInputTriggerDelayStateDepInfo),
            typeof(BbiqQInputTriggerDelayStateDepInfo), typeof(BbiqAuxMagTriggerDelayStateDepInfo ),
        };

        /// <summary>
        /// Static initializers run in textual order, so this line must follow both arrays it
        /// merges. Otherwise it would read them while they are still null.
        /// </summary>
        private static Type[] m_bbiqSups = GenerateMergedSuperiors(m_sups, m_bbiqOnlySups);
        /// <summary>
        /// Filled only in the constructor. It holds the state object for each source and, as subs,
        /// the delay object for each source.
        /// </summary>
        private MuxDep m_mux;
        #endregion

        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public TriggerDelayStateDepInfo(IDataDictionary dict, bool useBbiqTriggers, string myName = "Trigger Delay State", string sourceName = "TriggerSource", string depName = null)
            : base(dict[myName], dict, useBbiqTriggers ? m_bbiqSups : m_sups, depName)
        {
            // The multiplexer pairs the main state with the source selector named by sourceName.
            // Together, myName and sourceName let the same class serve another state and source
            // pair.
            m_mux = new MuxDep(_externalObj,
                               dict.SafeGet<IDataObject>(sourceName));
            // Lookups use as, so a state entry that is null or not an IDataObject leaves that
            // source out of the multiplexer.
            IDataObject video = dict["Video Trigger Delay State"] as IDataObject;
            if (video != null)
            {
                // Video and Gated share one state object, matching the shared video delay that is
                // added as a sub further down.
                m_mux.Add(TriggerSource.Video, video);
                m_mux.Add(TriggerSource.Gated, video);
            }
            // This state is registered only under TriggerSource.Line.
            // LineTriggerDelayDepInfo.FirstChange sets this same entry to true.
            IDataObject line = dict["Line Trigger Delay State"] as IDataObject;
            if (line != null)
            {
                m_mux.Add(TriggerSource.Line, line);
            }
            IDataObject rfburst = dict["RFBurst Trigger Delay State"] as IDataObject;
            if (rfburst != null)
            {
                m_mux.Add(TriggerSource.RfChannel, rfburst);
            }
            // External1 maps to ExternalSma and External2 maps to ExternalBnc; External3 and
            // External4 map to their numbered sources.
            IDataObject external = dict["External1 Trigger Delay State"] as IDataObject;
            if (external != null)
            {
                m_mux.Add(TriggerSource.ExternalSma, external);
            }
            IDataObject external2 = dict["External2 Trigger Delay State"] as IDataObject;
            if (external2 != null)
            {
                m_mux.Add(TriggerSource.ExternalBnc, external2);
            }
            IDataObject external3 = dict["External3 Trigger Delay State"] as IDataObject;
            if (external3 != null)
            {
                m_mux.Add(TriggerSource.External3, external3);
            }
            IDataObject external4 = dict["External4 Trigger Delay State"] as IDataObject;
            if (external4 != null)
            {
                m_mux.Add(TriggerSource.External4, external4);
            }
            IDataObject bbiqmag = dict["BBIQ Mag Trigger Delay State"] as IDataObject;
            if (bbiqmag != null)
            {
                m_mux.Add(TriggerSource.BBIQMagTrigger, bbiqmag);
            }
            IDataObject bbiqI = dict["BBIQ I Trigger Delay State"] as IDataObject;
            if (bbiqI != null)
            {
                m_mux.Add(TriggerSource.BBIQIdemodTrigger, bbiqI);
            }
            IDataObject bbiqQ = dict["BBIQ Q Trigger Delay State"] as IDataObject;
            if (bbiqQ != null)
            {
                m_mux.Add(TriggerSource.BBIQQdemodTrigger, bbiqQ);
            }
            IDataObject bbiqI2 = dict["BBIQ I Input Trigger Delay State"] as IDataObject;
            if (bbiqI2 != null)
            {
                m_mux.Add(TriggerSource.BBIQIinputTrigger, bbiqI2);
            }
            IDataObject bbiqQ2 = dict["BBIQ Q Input Trigger Delay State"] as IDataObject;
            if (bbiqQ2 != null)
            {
                m_mux.Add(TriggerSource.BBIQQinputTrigger, bbiqQ2);
            }
            IDataObject bbiqaux = dict["BBIQ Aux Mag Trigger Delay State"] as IDataObject;
            if (bbiqaux != null)
            {
                m_mux.Add(TriggerSource.BBIQAuxMagTrigger, bbiqaux);
            }
            IDataObject periodic = dict["Periodic Timer Trigger Delay State"] as IDataObject;
            if (periodic != null)
            {
                m_mux.Add(TriggerSource.PeriodicTimer, periodic);
            }
            IDataObject protocolEventDelay = dict["Protocol Event Delay State"] as IDataObject;
            if (protocolEventDelay != null)
            {
                m_mux.Add(TriggerSource.ProtocolEvent, protocolEventDelay);
            }
            IDataObject protocolChanDetEventDelay = dict["Protocol ChanDetection Event Delay State"] as IDataObject;
            if (protocolChanDetEventDelay != null)
            {
                m_mux.Add(TriggerSource.ProtocolChanDetEvent, protocolChanDetEventDelay);
            }
            IDataObject protocolFrameEventDelay = dict["Protocol FrameAligned Event Delay State"] as IDataObject;
            if (protocolFrameEventDelay != null)
            {
                m_mux.Add(TriggerSource.ProtocolFrameAlignedEvent, protocolFrameEventDelay);
            }
            // This key is written without spaces, as its delay counterpart "FmtTriggerDelay" is.
            // Fmt gets a state entry here but no AddSub pairing below.
            IDataObject fmt = dict["FmtTriggerDelayState"] as IDataObject;
            if (fmt != null)
            {
                m_mux.Add(TriggerSource.Fmt, fmt);
            }
            IDataObject pxiBackplane = dict["Pxi Backplane Trigger Delay State"] as IDataObject;
            if (pxiBackplane != null)
            {
                m_mux.Add(TriggerSource.PxiBackplane, pxiBackplane);
            }
            IDataObject internalTrig = dict["Internal Trigger Delay State"] as IDataObject;
            if (internalTrig != null)
            {
                // Unlike the delay multiplexer, no entry is registered here for
                // TriggerSource.None.
                m_mux.Add(TriggerSource.Internal, internalTrig);
            }

            // From here on, each source's delay value object is attached with AddSub under the
            // same TriggerSource key as its state. The dictionary names match those read by
            // TriggerDelayDepInfo.
            IDataObject videoSub = dict["Video Trigger Delay"] as IDataObject;
            if (videoSub != null)
            {
                // Gated gets the same video delay as Video, as in the Add section above.
                m_mux.AddSub(TriggerSource.Video, videoSub);
                m_mux.AddSub(TriggerSource.Gated, videoSub);
            }
            IDataObject lineSub = dict["Line Trigger Delay"] as IDataObject;
            if (lineSub != null)
            {
                m_mux.AddSub(TriggerSource.Line, lineSub);
            }
            IDataObject rfburstSub = dict["RFBurst Trigger Delay"] as IDataObject;
            if (rfburstSub != null)
            {
                m_mux.AddSub(TriggerSource.RfChannel, rfburstSub);
            }
            IDataObject externalSub = dict["External1 Trigger Delay"] as IDataObject;
            if (externalSub != null)
            {
                m_mux.AddSub(TriggerSource.ExternalSma, externalSub);
            }
            IDataObject external2Sub = dict["External2 Trigger Delay"] as IDataObject;
            if (external2Sub != null)
            {
                m_mux.AddSub(TriggerSource.ExternalBnc, external2Sub);
            }
            IDataObject external3Sub = dict["External3 Trigger Delay"] as IDataObject;
            if (external3Sub != null)
            {
                m_mux.AddSub(TriggerSource.External3, external3Sub);
            }
            IDataObject external4Sub = dict["External4 Trigger Delay"] as IDataObject;
            if (external4Sub != null)
            {
                m_mux.AddSub(TriggerSource.External4, external4Sub);
            }
            IDataObject bbiqmagSub = dict["BBIQ Mag Trigger Delay"] as IDataObject;
            if (bbiqmagSub != null)
            {
                m_mux.AddSub(TriggerSource.BBIQMagTrigger, bbiqmagSub);
            }
            IDataObject bbiqISub = dict["BBIQ I Trigger Delay"] as IDataObject;
            if (bbiqISub != null)
            {
                m_mux.AddSub(TriggerSource.BBIQIdemodTrigger, bbiqISub);
            }
            IDataObject bbiqQSub = dict["BBIQ Q Trigger Delay"] as IDataObject;
            if (bbiqQSub != null)
            {
                m_mux.AddSub(TriggerSource.BBIQQdemodTrigger, bbiqQSub);
            }
            IDataObject bbiqI2Sub = dict["BBIQ I Input Trigger Delay"] as IDataObject;
            if (bbiqI2Sub != null)
            {
                m_mux.AddSub(TriggerSource.BBIQIinputTrigger, bbiqI2Sub);
            }
            IDataObject bbiqQ2Sub = dict["BBIQ Q Input Trigger Delay"] as IDataObject;
            if (bbiqQ2Sub != null)
            {
                m_mux.AddSub(TriggerSource.BBIQQinputTrigger, bbiqQ2Sub);
            }
            IDataObject bbiqauxSub = dict["BBIQ Aux Mag Trigger Delay"] as IDataObject;
            if (bbiqauxSub != null)
            {
                m_mux.AddSub(TriggerSource.BBIQAuxMagTrigger, bbiqauxSub);
            }
            IDataObject periodicSub = dict["Periodic Timer Trigger Delay"] as IDataObject;
            if (periodicSub != null)
            {
                m_mux.AddSub(TriggerSource.PeriodicTimer, periodicSub);
            }
            IDataObject protocolEventDelaySub = dict["Protocol Event Delay"] as IDataObject;
            if (protocolEventDelaySub != null)
            {
                m_mux.AddSub(TriggerSource.ProtocolEvent, protocolEventDelaySub);
            }
            IDataObject protocolChanDetEventDelaySub = dict["Protocol ChanDetection Event Delay"] as IDataObject;
            if (protocolChanDetEventDelaySub != null)
            {
                m_mux.AddSub(TriggerSource.ProtocolChanDetEvent, protocolChanDetEventDelaySub);
            }
            IDataObject protocolFrameEventDelaySub = dict["Protocol FrameAligned Event Delay"] as IDataObject;
            if (protocolFrameEventDelaySub != null)
            {
                m_mux.AddSub(TriggerSource.ProtocolFrameAlignedEvent, protocolFrameEventDelaySub);
            }
            IDataObject pxiBackplaneSub = dict["Pxi Backplane Trigger Delay"] as IDataObject;
            if (pxiBackplaneSub != null)
            {
                m_mux.AddSub(TriggerSource.PxiBackplane, pxiBackplaneSub);
            }
            // A missing or non-IDataObject delay drops only the sub. The state added above for
            // that source stays registered.
            IDataObject internalSub = dict["Internal Trigger Delay"] as IDataObject;
            if (internalSub != null)
            {
                m_mux.AddSub(TriggerSource.Internal, internalSub);
            }
        }

        #region Overrides of DataObjDepInfo
        // ********************************************************************
        /// <summary>
        /// Sets all of the constituent delays to the same delay value, as
        /// pegged in the measurement dictionary.
        /// </summary>
        // ********************************************************************
        public override void FirstChange()
        {
            // The main state's value goes to SetAllValues. Unlike in the delay counterpart, no
            // negative-delay check is made here.
            m_mux.SetAllValues(_externalObj.Value);
        }

        // ********************************************************************
        /// <summary>
        /// Update the multiplexer as before if trigger delay state was the instigator.
        /// </summary>
        // ********************************************************************
        public override void Adjust()
        {
            // as yields null when there is no instigator or when it is not a DataObjDepInfo.
            // HandleChange receives that null as it is.
            DataObjDepInfo instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            m_mux.HandleChange(instigator);
        }

        #endregion

    }
}
