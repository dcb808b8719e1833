/*
 * Creates the List Power Step trace parameters: two float lists that hold raw IQ and RF envelope
 * data, and an integer envelope length. The lists use SaveRecallSetting.Ignore, so they are left
 * out of saved state, while the length uses State and starts at 0.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	[System.ComponentModel.DesignerCategory("")]

	public class StateFactoryTrace : StateFactoryBase
	{
		SAListParameter<float> m_RawIQData;
		SAListParameter<float> m_RfEnvelopeTrace;
		IIntParameter m_RfEnvTraceLength;

		public StateFactoryTrace()
			: base("StateFactoryTrace")
		{
			m_RawIQData = new SAListParameter<float>();
			m_RawIQData.Key = "LPS_RawIQDataTrace";
			m_RawIQData.CustomerVisible = true;
			m_RawIQData.DisabledErrorMessage = "";
			m_RawIQData.DisplayName = "";
			m_RawIQData.FormatProvider = null;
			// Trace samples are excluded from save/recall, unlike m_RfEnvTraceLength below.
			m_RawIQData.SaveRecallType = SaveRecallSetting.Ignore;


			m_RfEnvelopeTrace = new SAListParameter<float>();
			m_RfEnvelopeTrace.Key = "LPS_RfEnvelopeTrace";
			m_RfEnvelopeTrace.CustomerVisible = true;
			m_RfEnvelopeTrace.DisabledErrorMessage = "";
			m_RfEnvelopeTrace.DisplayName = "";
			m_RfEnvelopeTrace.FormatProvider = null;
			m_RfEnvelopeTrace.SaveRecallType = SaveRecallSetting.Ignore;

			m_RfEnvTraceLength = new IntParameter();
			m_RfEnvTraceLength.Key = "LPS_RfEnvTraceLength";
			// Only a floor of 0 is set; there is no upper bound.
			m_RfEnvTraceLength.MinValue = 0;
			m_RfEnvTraceLength.DefaultValue = 0;
			m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
			m_RfEnvTraceLength.SaveRecallType = SaveRecallSetting.State;


		}
	}
}
