/*
 * Creates the PvT span parameter for RTSA and binds it to the PVTime span SCPI command. Its limits
 * and default come from the SpanMax, SpanMin and SpanDefault platform database entries, and it is
 * enabled only when the platform reports WBDIFDuplex as true. Stepping, knob and entry quantizing
 * reuse the GPSA span group providers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Types;
using static BriroDor.GPSA.SpanGroup;
using SpanStepProvider = BriroDor.GPSA.SpanGroup.SpanStepProvider;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// SpanStateFactory for Real Time Measurements.
    /// </summary>
    [DesignerCategory("")]
    public class SpanStateFactory : StateFactoryBase
    {
        #region - Private members -
        // Various measurement settings.
        private IFrequencyParameter _span;     
        private Hashtable _pdb;
        #endregion

        public SpanStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base("SpanStateFactory")
        {
            _pdb = data.SafeGet<Hashtable>("PlatformDatabase");
            
            // These casts require all three entries to exist and hold doubles; a missing key
            // returns null and unboxing it throws.
            double spanMaxFreq = (double)_pdb["SpanMax"]; // Pick the Max freq of the band
            double spanMinFreq = (double)_pdb["SpanMin"];
            double spanDefault = (double)_pdb["SpanDefault"];
            bool wbDifEnabled = false;

            if (_pdb.Contains("WBDIFDuplex"))
                wbDifEnabled = _pdb.SafeGet<bool>("WBDIFDuplex");
            
            // Define the item's and labels
            _span = new FrequencyParameter();
            _span.FormatString = "{0:A9}Hz";
            _span.DisplayNameGetMethod = delegate() { return ResourceCatalog.SoftpanelResources.SpanPvT; };
            _span.Key = "PvtSpan";  // this is the PvT Span Group
            _span.MaxValue = spanMaxFreq;
            _span.MinValue = spanMinFreq;
            _span.DefaultValue = spanDefault;
            _span.StepProvider = new SpanStepProvider(data);
            _span.RpgProvider = new SpanRpgProvider(data);
            _span.RpgTicksPerRevolution = 160;
            // Limits are set before the quantizer and the value, so the value writes below are
            // checked against them.
            _span.EntryQuantizer = new SpanEvenQuantizer(_span); // Post parameter limit constrain only, no update.


            // The value is first set 10 Hz below the default and then to the default, so the final
            // write is a real change rather than a repeat of the same value.
            _span.Value = _span.DefaultValue - 10.0;
            _span.Value = _span.DefaultValue;
            // DefaultEnableState copies the platform-based enable state, matching how
            // UseWBDIFDuplex is set up.
            _span.Enabled = wbDifEnabled;
            _span.DefaultEnableState = _span.Enabled;

            SetScpiCommand( _span, @"[:SENSe]:FREQuency:PVTime:SPAN", true, true);
        }
    }
}
