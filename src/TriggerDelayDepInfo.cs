/*
 * Ties one main trigger delay parameter to a set of per-source delay parameters, and posts an
 * advisory when a negative delay meets a nonzero, non-streaming sweep. The constructor registers
 * with a MuxDep each per-source delay found in the dictionary under its TriggerSource value, plus
 * a new zero-valued TimeParameter for None. FirstChange hands the main value to the multiplexer's
 * SetAllValues and runs the negative-delay check. Adjust first rescales min/max limits from Span
 * and Sweep Type, then passes the resolver's instigator to the multiplexer. The static
 * CheckNegDelay overloads are also called by the Line and Video delay objects, and all callers
 * share one posted-message flag.
 */
using System;
using System.Collections;
using System.Linq;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.SmiTools;
using BriroDor.Types;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Trigger Delay. This is a multiplexer
    /// driven by "Trigger Source" that picks the right delay to manipulate.
    /// </summary>
    // ************************************************************************
    public class TriggerDelayDepInfo : DataObjDepInfo
    {
        #region fields
        /// <summary>
        /// Type names given to the base constructor when BBIQ triggers are not used: the trigger
        /// source, the per-source delay types other than BBIQ, and three entries written as literal
        /// strings for span, sweep type and wide bandwidth.
        /// </summary>
        private static string[] m_sups = new []
        {
            typeof (TriggerSourceDepInfo).Name, typeof (VideoTriggerDelayDepInfo).Name,
            typeof (LineTriggerDelayDepInfo).Name, typeof (RfBurstTriggerDelayDepInfo).Name,
            typeof (External1TriggerDelayDepInfo).Name, typeof (External2TriggerDelayDepInfo).Name,
            typeof(External3TriggerDelayDepInfo).Name,  typeof(External4TriggerDelayDepInfo).Name,
            typeof(PeriodicTriggerDelayDepInfo).Name,
            typeof(ProtocolEventDelayDepInfo).Name,
            typeof(ProtocolChanDetDelayDepInfo).Name,
            typeof(ProtocolFrameDelayDepInfo).Name,
            typeof(FmtTriggerDelayDepInfo).Name,
            typeof(PxiBackplaneTriggerDelayDepInfo).Name,
            typeof(InternalTriggerDelayDepInfo).Name,
            "SpanDepInfo",
            "SweepTypeDepInfo",
            "WideBandwidthDepInfo"
        };

        /// <summary>
        /// BBIQ delay type names, which are added only when the constructor is asked for BBIQ
        /// triggers.
        /// </summary>
        private static string [] m_bbiqOnlySups = new[]
        {
            typeof (BbiqMagTriggerDelayDepInfo).Name, typeof (BbiqIDemodTriggerDelayDepInfo).Name, 
            typeof (BbiqQDemodTriggerDelayDepInfo).Name, typeof (BbiqIInputTriggerDelayDepInfo).Name, 
            typeof (BbiqQInputTriggerDelayDepInfo).Name, typeof (BbiqAuxMagTriggerDelayDepInfo).Name
        };

        /// <summary>
        /// Static initializers run in textual order, so this line must stay below both arrays it
        /// merges. If it were moved above them, it would read them while they are still null.
        /// </summary>
        private static string[] m_bbiqSups = GenerateMergedSuperiors(m_sups, m_bbiqOnlySups);

        /// <summary>
        /// Maps TriggerSource values to delay parameters. It is filled only in the constructor.
        /// </summary>
        private MuxDep m_mux;
        /// <summary>
        /// Min/max pairs read from the platform database; Item1 is the minimum and Item2 the
        /// maximum, as SetMinMax uses them. Both fields are static, so every construction
        /// overwrites them for all instances.
        /// </summary>
        private static Tuple<double, double> s_extendedZspanDelay;
        private static Tuple<double, double> s_nominalDelay;
        /// <summary>
        /// Every parameter registered in the multiplexer, captured once after the last Add.
        /// UpdateLimits walks this array.
        /// </summary>
        private IDoubleParameter[] s_delayValues;
        /// <summary>
        /// The main delay as a double parameter. UpdateLimits always gives it the new limits,
        /// whatever its current range.
        /// </summary>
        private IDoubleParameter m_mainDelay;
        /// <summary>
        /// Static, so the posted-advisory state is shared by every caller of CheckNegDelay,
        /// including the Line and Video delay objects.
        /// </summary>
        private static bool s_negDelayMessagePosted = false;
        #endregion

        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public TriggerDelayDepInfo(IDataDictionary dict, bool useBbiqTriggers, string myName = "Trigger Delay", string sourceName = "TriggerSource", string depName = null)
            : base(dict.SafeGet<IParameter>(myName), useBbiqTriggers ? m_bbiqSups : m_sups, depName)
        {
            // The base overload used here is not given the dictionary, so it is stored here for
            // FirstChange, Adjust and UpdateLimits.
            _data = dict;
            // Throws InvalidCastException if the parameter named by myName is not an
            // IDoubleParameter.
            m_mainDelay = (IDoubleParameter)_externalObj;
            // The platform database is a Hashtable. The two keys read below must hold
            // Tuple<double, double> values, or the casts throw.
            Hashtable platformData = dict.SafeGet<Hashtable>("PlatformDatabase");
            s_extendedZspanDelay = (Tuple<double, double>)platformData["TriggerDelayZSpanMinMax"];
            s_nominalDelay = (Tuple<double, double>)platformData["TriggerDelayMinMax"];
            // The multiplexer pairs the main delay with the source selector named by sourceName.
            // Each Add below maps one TriggerSource value to a delay.
            m_mux = new MuxDep(_externalObj,
                               dict.SafeGet<IDataObject>(sourceName));
            // Each lookup uses as, so an entry that is null or not an IDataObject leaves its
            // source unregistered. Only delays present in this dictionary take part.
            IDataObject video = dict["Video Trigger Delay"] as IDataObject;
            if (video != null)
            {
                // Video and Gated share one delay object, so both sources read and write the same
                // value.
                m_mux.Add(TriggerSource.Video, video);
                m_mux.Add(TriggerSource.Gated, video);
            }
            IDataObject line = dict["Line Trigger Delay"] as IDataObject;
            if (line != null)
            {
                m_mux.Add(TriggerSource.Line, line);
            }
            IDataObject rfburst = dict["RFBurst Trigger Delay"] as IDataObject;
            if (rfburst != null)
            {
                m_mux.Add(TriggerSource.RfChannel, rfburst);
            }
            IDataObject external = dict["External1 Trigger Delay"] as IDataObject;
            if (external != null)
            {
                m_mux.Add(TriggerSource.ExternalSma, external);
            }
            IDataObject external2 = dict["External2 Trigger Delay"] as IDataObject;
            if (external2 != null)
            {
                m_mux.Add(TriggerSource.ExternalBnc, external2);
            }
            IDataObject external3 = dict["External3 Trigger Delay"] as IDataObject;
            if (external3 != null)
            {
                m_mux.Add(TriggerSource.External3, external3);
            }
            IDataObject external4 = dict["External4 Trigger Delay"] as IDataObject;
            if (external4 != null)
            {
                m_mux.Add(TriggerSource.External4, external4);
            }
            IDataObject bbiqmag = dict["BBIQ Mag Trigger Delay"] as IDataObject;
            if (bbiqmag != null)
            {
                m_mux.Add(TriggerSource.BBIQMagTrigger, bbiqmag);
            }
            IDataObject bbiqI = dict["BBIQ I Trigger Delay"] as IDataObject;
            if (bbiqI != null)
            {
                m_mux.Add(TriggerSource.BBIQIdemodTrigger, bbiqI);
            }
            IDataObject bbiqQ = dict["BBIQ Q Trigger Delay"] as IDataObject;
            if (bbiqQ != null)
            {
                m_mux.Add(TriggerSource.BBIQQdemodTrigger, bbiqQ);
            }
            IDataObject bbiqI2 = dict["BBIQ I Input Trigger Delay"] as IDataObject;
            if (bbiqI2 != null)
            {
                m_mux.Add(TriggerSource.BBIQIinputTrigger, bbiqI2);
            }
            IDataObject bbiqQ2 = dict["BBIQ Q Input Trigger Delay"] as IDataObject;
            if (bbiqQ2 != null)
            {
                m_mux.Add(TriggerSource.BBIQQinputTrigger, bbiqQ2);
            }
            IDataObject bbiqaux = dict["BBIQ Aux Mag Trigger Delay"] as IDataObject;
            if (bbiqaux != null)
            {
                m_mux.Add(TriggerSource.BBIQAuxMagTrigger, bbiqaux);
            }
            IDataObject periodic = dict["Periodic Timer Trigger Delay"] as IDataObject;
            if (periodic != null)
            {
                m_mux.Add(TriggerSource.PeriodicTimer, periodic);
            }
            IDataObject protocolEventDelay = dict["Protocol Event Delay"] as IDataObject;
            if (protocolEventDelay != null)
            {
                m_mux.Add(TriggerSource.ProtocolEvent, protocolEventDelay);
            }
            IDataObject protocolChanDetEventDelay = dict["Protocol ChanDetection Event Delay"] as IDataObject;
            if (protocolChanDetEventDelay != null)
            {
                m_mux.Add(TriggerSource.ProtocolChanDetEvent, protocolChanDetEventDelay);
            }
            IDataObject protocolFrameEventDelay = dict["Protocol FrameAligned Event Delay"] as IDataObject;
            if (protocolFrameEventDelay != null)
            {
                m_mux.Add(TriggerSource.ProtocolFrameAlignedEvent, protocolFrameEventDelay);
            }
            IDataObject fmt = dict["FmtTriggerDelay"] as IDataObject;
            if (fmt != null)
            {
                m_mux.Add(TriggerSource.Fmt, fmt);
            }
            IDataObject pxiBackplane = dict["Pxi Backplane Trigger Delay"] as IDataObject;
            if (pxiBackplane != null)
            {
                m_mux.Add(TriggerSource.PxiBackplane, pxiBackplane);
            }
            IDataObject internalTrig = dict["Internal Trigger Delay"] as IDataObject;
            if (internalTrig != null)
            {
                m_mux.Add(TriggerSource.Internal, internalTrig);
            }
            // None has no dictionary entry, so a new TimeParameter starting at 0.0 is registered;
            // choosing no trigger source still maps to a delay.
            ITimeParameter param = new TimeParameter { Value = 0.0 };
            m_mux.Add(TriggerSource.None, param);
            // Cast is evaluated lazily, so a registered item that is not an IDoubleParameter
            // throws here, at ToArray. Because Video and Gated register the same object, that
            // object can appear twice. UpdateLimits then changes it on the first visit, and on the
            // second visit it no longer matches the old limits.
            s_delayValues = m_mux.Items.Values.Cast<IDoubleParameter>().ToArray();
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
            // The main delay's current value goes to SetAllValues, and then that value is checked
            // for the negative-delay advisory.
            m_mux.SetAllValues(_externalObj.Value);
            //Check if negative delay is too large and warn user
            CheckNegDelay(_data, _externalObj);
        }

        // ********************************************************************
        /// <summary>
        /// Change the scenario min/max to the correct values based on span and
        /// sweep type settings and update the multiplexer as before if trigger
        /// delay was the instigator.
        /// </summary>
        // ********************************************************************
        public override void Adjust()
        {
            // Limits are rescaled before the multiplexer acts, so the constituent and main delay
            // ranges already match the current Span and Sweep Type.
            UpdateLimits();
            // as yields null when there is no instigator or when it is not a DataObjDepInfo. That
            // null is still passed on to HandleChange.
            DataObjDepInfo instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            m_mux.HandleChange(instigator);
        }
        #endregion

        #region private


        // ********************************************************************
        /// <summary>
        /// Check if the negative value of the main Trigger Delay is so large
        /// that the user must be warned.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public static void CheckNegDelay(IDataDictionary dict)
        {
            // Overload that checks the main "Trigger Delay" entry.
            IDataObject triggerDelay = dict.SafeGet<IDataObject>("Trigger Delay");
            CheckNegDelay(dict, triggerDelay);
        }

        // ********************************************************************
        /// <summary>
        /// Check if negative value of Trigger Delay is so large that it will
        /// cause the frequency to extend the center span range of the instrument.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        /// <param name="timeThatChanged">the time that changed already</param>
        // ********************************************************************
        public static void CheckNegDelay(IDataDictionary dict, IDataObject timeThatChanged)
        {
            // The changed object must be an ITimeParameter, or the cast throws
            // InvalidCastException.
            ITimeParameter negDelay = (ITimeParameter)timeThatChanged;
            bool warningRequired = IsNegWarningRequired(dict, negDelay);
            var messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // A true result posts the advisory every time. A false result clears it only if the
            // static flag records a post, so repeated in-range checks do not post empty messages.
            // Example: a delay of -1e-6 s with a nonzero span and Scalar sweep posts the advisory
            // and sets the flag; a later 0 s clears it once and resets the flag.
            if (warningRequired)
            {
                //Post message
                messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.TSANegDelayAdvisory));
                s_negDelayMessagePosted = true;
            }
            else if (s_negDelayMessagePosted)
            {
                //Clear message
                messageService.PostAdvisoryMsg("");
                s_negDelayMessagePosted = false;
            }
        }

        // ********************************************************************
        /// <summary>
        /// Check if negative value of Trigger Delay is so large that it will
        /// cause the frequency to extend the center span range of the instrument.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        /// <param name="timeThatChanged">the time that changed already</param>
        // ********************************************************************
        public static bool IsNegWarningRequired(IDataDictionary dict, ITimeParameter timeThatChanged)
        {
            // Zero and positive delays never warn. Only strictly negative values go on to the
            // checks below.
            if (timeThatChanged.Value >= 0.0)
                return false;

            // If Sweep Type or Span is missing, or is of the wrong parameter type, no warning is
            // raised.
            IEnumParameter sweepType = dict["Sweep Type"] as IEnumParameter;
            IDoubleParameter span = dict["Span"] as IFrequencyParameter;
            if (span == null)
                return false;
            // A zero span gives no warning, so the advisory applies only to a nonzero span.
            if (span.Value == 0.0)
                return false;
            if (sweepType == null)
                return false;

            // Streaming sweeps never warn. Example: a delay of -2e-6 with Span 1e6 and Sweep Type
            // Scalar returns true; the same values with Streaming return false.
            if ((AcquisitionTech)sweepType.Value == AcquisitionTech.Streaming)
                return false;

            return true;
        }

        // ********************************************************************
        /// <summary>
        /// Sets the limit on the min and max based on the sweep type and span.
        /// </summary>
        // ********************************************************************
        private void UpdateLimits()
        {
            IEnumParameter sweepType = _data["Sweep Type"] as IEnumParameter;
            IDoubleParameter span = _data["Span"] as IFrequencyParameter;
            // The extended zero-span limits apply only when Sweep Type is Scalar and Span is
            // exactly 0.0. Any other case, including a missing parameter, selects the nominal
            // limits.
            bool useZspan = false;
            if (sweepType != null
                && span != null
                && (AcquisitionTech)sweepType.Value == AcquisitionTech.Scalar
                && span.Value == 0.0)
            {
                useZspan = true;
            }

            Tuple<double, double> oldLimits;
            Tuple<double, double> newLimits;
            // oldLimits is the pair that parameters would hold from the other mode, and newLimits
            // is the pair for the current one.
            if (useZspan)
            {
                oldLimits = s_nominalDelay;
                newLimits = s_extendedZspanDelay;
            }
            else
            {
                oldLimits = s_extendedZspanDelay;
                newLimits = s_nominalDelay;
            }

            foreach (var delayParam in s_delayValues)
            {
                // Only parameters whose limits match the old pair exactly are moved, so a delay
                // whose range was set to something else keeps it. Example: on switching to zero
                // span, a delay at the nominal pair gets the extended pair. A delay already at the
                // extended pair, or at a custom range, is left alone.
                if (delayParam.MinValue == oldLimits.Item1
                    && delayParam.MaxValue == oldLimits.Item2)
                {
                    delayParam.SetMinMax(newLimits.Item1, newLimits.Item2);
                }
            }
            // The main delay gets the new pair unconditionally, whatever its current limits.
            m_mainDelay.SetMinMax(newLimits.Item1, newLimits.Item2);
        }
        #endregion private
    }
}
