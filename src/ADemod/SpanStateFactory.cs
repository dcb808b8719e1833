/*
 * Builds the span frequency parameter for one demodulation measurement node, and a start-time
 * parameter for the demod waveform that is held at zero. The span's upper limit is the platform IF
 * bandwidth capped at 25 MHz when the node is FMSTereo or the AFP option is unlicensed, and
 * otherwise the maximum info bandwidth capped at 160 MHz. Both the factory name and the SCPI
 * command are built from the node string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using BriroDor.Application;
using BriroDor.MacUtilities;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;


namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    internal class SpanStateFactory : StateFactoryBase
    {
        private IFrequencyParameter m_span;
        private ITimeParameter m_xStart_DemodWfm;

        private const double MAX_NARROW_RF_BW = 25000000.0;

        public SpanStateFactory(IDataDictionary data, string MeasNode)
            : base(MeasNode + "SpanStateFactory")
        {
            Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");
            BriroDor.Utils.ActiveIFDatabase activeIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            double maxInfoBW = InfoBwUtils.GetMaxInfoBW(activeIFDB);
            double maxSpan = 160000000.0;
            // This caps the info bandwidth at 160 MHz: 255 MHz becomes 160 MHz, while 40 MHz stays
            // as it is.
            double limitedMaxInfoBW = maxInfoBW > maxSpan ? maxSpan : maxInfoBW;

            m_span = new FrequencyParameter();
            m_span.Key = "Span";
            m_span.DisplayName = "Span";
            m_span.MinValue = 10;

            if (MeasNode.Equals("FMSTereo") || !LicenseUtils.IsOptionAFPLicensed)
            {
                // platformDB must hold a boxed double under "MaxIFBW"; a missing key or a
                // different boxed type makes this unboxing cast throw.
                m_span.MaxValue = (Math.Min((double) platformDB["MaxIFBW"], MAX_NARROW_RF_BW));
            }
            else
            {
                m_span.MaxValue = limitedMaxInfoBW;
            }

            if (!MeasNode.Equals("FMSTereo"))
            {
                m_span.Value = m_span.DefaultValue = 75000.0;
            }
            else
            {
                m_span.Value = m_span.DefaultValue = 500000.0;
            }

            // From the 75 kHz default, each step adds 10^(4-2) = 100 Hz, as worked out in
            // EvenDigitStepProvider.
            m_span.RpgProvider = new EvenDigitStepProvider(3, 0.100);
            m_span.RpgTicksPerRevolution = 24;
            m_span.StepProvider = new Keysight.Ccl.Api.UI.LegacyLogarithmicSequenceProvider(Keysight.Ccl.Api.UI.LegacyLogarithmicSequenceProvider<double>.L125);
            m_span.FormatString = "{0:A4}Hz";
            m_span.EntryQuantizer = new Keysight.Ccl.Api.UI.LinearSequenceProvider(2.0);
            SetScpiCommand(m_span, "[:SENSe]:" + MeasNode + ":FREQuency:SPAN");

            m_xStart_DemodWfm = new TimeParameter();

            m_xStart_DemodWfm.Key = "XStartTime";
            // With both the minimum and the maximum at 0, the start time stays at zero.
            m_xStart_DemodWfm.MaxValue = 0;
            m_xStart_DemodWfm.MinValue = 0;
            m_xStart_DemodWfm.DefaultValue = 0.0;
            m_xStart_DemodWfm.Value = 0.0;
            m_xStart_DemodWfm.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
        }
    }
}
