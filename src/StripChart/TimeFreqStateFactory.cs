/*
 * Builds the strip chart's span frequency parameter, under the base name "FrequencyStateFactory",
 * saved and recalled with the measurement.
 */
namespace BriroDor.Measurements.StripChart
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Xml.Serialization;

	using BriroDor.Application;
	using BriroDor.Application.ResourceCatalog;
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;

	using Keysight.Ccl.Api.UI;

    [DesignerCategory("")]
    public class TimeFreqStateFactory : StateFactoryBase
    {
        IFrequencyParameter m_span = null;

        public TimeFreqStateFactory(IDataDictionary data) : base("FrequencyStateFactory")
        {
			Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

			m_span = new FrequencyParameter();
            m_span.DisplayName = SoftpanelResources.Span;
			m_span.DynamicMax = null;
			m_span.DynamicMin = null;
			m_span.EntryQuantizer = null;
			m_span.NanAllowed = false;
			m_span.Value = m_span.DefaultValue = 0;
            m_span.Accuracy = AccuracyFactory.Complex(11,0);

			m_span.DisplayName = SoftpanelResources.Span;
			m_span.FormatString = "{0:A11}Hz";
			m_span.FormattedValue = "10.000000000 GHz";
			m_span.Key = "Span";
			// Minimum and maximum are both 0, so 0 Hz is the only value in range, the same as the
			// value and default set above; NaN is refused.
			m_span.MaxValue = m_span.MinValue = 0;
			m_span.SaveRecallType = SaveRecallType.Meas;
        }
    }
}
