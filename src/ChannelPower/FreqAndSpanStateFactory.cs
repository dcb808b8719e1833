using Keysight.Ccl.Api.UI;
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Empty designer category keeps the designer from opening this class as a component.
    /// </summary>
    [DesignerCategory("")]
    public class FreqAndSpanStateFactory : SharedFreqStateFactory
    {
        IFrequencyParameter Span;

        /// <summary>
        /// In any mode other than Single, the base factory leaves out the center frequency UI and
        /// frequency offset parameters (see BuildExcludeList).
        /// </summary>
        public FreqAndSpanStateFactory(IDataDictionary dict, IApplication parentApp, string scpiName, IEnumParameter measMode, bool supportExtMixing)
            : base(dict, parentApp, BuildExcludeList(measMode), false, supportExtMixing)
        {
            Hashtable pdb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Span
            Span = new FrequencyParameter();
            Span.Key = "Span";
            Span.DisplayNameGetMethod = delegate { return ResourceCatalog.SoftpanelResources.Span; };
            Span.FormatString = "{0:A5}Hz";
            // The maximum comes from the platform database and must be present there as a double,
            // or the cast throws.
            Span.MaxValue = (double)pdb["SpanMax"];
            Span.MinValue = 100.0;
            Span.DefaultValue = 7500000.0;
            Span.Value = Span.DefaultValue; // default it to 7.5 MHz for W-CDMA wired up for TchOnly IBW testing.
            // Reentrant set lets a span change that triggers an IBW recalculation set span again
            // inside the same call.
            Span.AllowReentrantCalls = true;//when setting span value according to customer spin%, the new value may be too small,which will trigger the new ibw calculation.
            Span.StepProvider = new ThreePPDStepProvider();
            Span.RpgProvider = new DigitStepProvider(3);
            Span.SaveRecallType = 22;
            // Span is reached by remote command under this measurement's own SCPI name.
            SetScpiCommand(Span, "[:SENSe]:" + scpiName + ":FREQuency:SPAN");
        }

        private static Hashtable BuildExcludeList(IEnumParameter measMode)
        {
            Hashtable ht = new Hashtable();

            // Entries mark parameters the base factory must not create; the value true is only a
            // marker.
            if ((MeasMode)measMode.Value != MeasMode.Single)
            {
                // These are all invalid in SWEEP mode
                ht.Add("Center Frequency UI", true);
                ht.Add("Frequency Offset", true);
            }
            return ht;
        }

    }
}
