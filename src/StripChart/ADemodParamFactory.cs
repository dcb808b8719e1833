/*
 * Builds the analog demodulation settings for the strip chart measurement: the demod type, AM, FM
 * and ΦM channel bandwidths, RBW shape, demod time, de-emphasis and a demod state flag. The
 * constructor creates every parameter with its key, limits and defaults, and then binds three of
 * them to SCPI commands under the measurement node. The channel bandwidth and demod time
 * parameters get step providers built from the parent dictionary, so their step values come from
 * that dictionary's data. PrepareResources then registers a demod type change handler with the
 * caller's event manager.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;

using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.StripChart
{
	[System.ComponentModel.DesignerCategory("")]
	public class ADemodParamFactory : StateFactoryBase
	{
		IEnumParameter m_demodType = null;
		IFrequencyParameter m_amChannelBW = null;
		IFrequencyParameter m_fmChannelBW = null;
		IFrequencyParameter m_pmChannelBW = null;
		IEnumParameter m_rbwShape = null;
		ITimeParameter m_demodTime = null;
		IEnumParameter m_deemphasis = null;
		IBooleanParameter m_demodState = null;
		
		private string m_measNode;
		StripChartMeasurement m_meas;

		/// <summary>
		/// The node string must be stored before ConnectScpi runs, because every SCPI path is built
		/// from it.
		/// </summary>
		public ADemodParamFactory(StripChartMeasurement meas, IDataDictionary parent, string measNode) : base("ADemodParamFactory")
		{
			m_measNode = measNode;
			m_meas = meas;


			// Parameters must exist before ConnectScpi binds them, so this order cannot be
			// swapped.
			CreateParameters(parent);
			ConnectScpi();
		}

		private void CreateParameters(IDataDictionary state)
		{
			// Demod type and the other enum or boolean settings set both default and current
			// value, so they start Off or false.
			m_demodType = new EnumParameter<DemodType>();
			((ISetting) m_demodType).Key = "DemodType";
			((IDataObject) m_demodType).DefaultValue = DemodType.Off;
			((IDataObject) m_demodType).Value = DemodType.Off;

			// All three channel bandwidths share the 390 Hz to 8 MHz range and differ only in
			// default: AM 30 kHz, ΦM 100 kHz and FM 150 kHz.
			m_amChannelBW = new FrequencyParameter();
			((ISetting) m_amChannelBW).Key = "AMChannelBW";
			((IDataObject) m_amChannelBW).DisplayName = "AM Channel BW";
			((INumericParameter<double>) m_amChannelBW).MaxValue = 8.0e6;
			((INumericParameter<double>) m_amChannelBW).MinValue = 390.0;
			((IParameter<double>) m_amChannelBW).DefaultValue = 30.0e3;
			((INumericParameter) m_amChannelBW).StepProvider =
				new ChannelBWStepProvider(state);

			m_pmChannelBW = new FrequencyParameter();
			((ISetting) m_pmChannelBW).Key = "PMChannelBW";
			((IDataObject) m_pmChannelBW).DisplayName = "ΦM Channel BW";
			((INumericParameter<double>) m_pmChannelBW).MaxValue = 8.0e6;
			((INumericParameter<double>) m_pmChannelBW).MinValue = 390.0;
			((IParameter<double>) m_pmChannelBW).DefaultValue = 100.0e3;
			((INumericParameter) m_pmChannelBW).StepProvider =
				new ChannelBWStepProvider(state);

			m_fmChannelBW = new FrequencyParameter();
			((ISetting) m_fmChannelBW).Key = "FMChannelBW";
			((IDataObject) m_fmChannelBW).DisplayName = "FM Channel BW";
			((INumericParameter<double>) m_fmChannelBW).MaxValue = 8.0e6;
			((INumericParameter<double>) m_fmChannelBW).MinValue = 390.0;
			((IParameter<double>) m_fmChannelBW).DefaultValue = 150.0e3;
			((INumericParameter) m_fmChannelBW).StepProvider =
				new ChannelBWStepProvider(state);

			m_rbwShape = new EnumParameter<RBWType>();
			((ISetting) m_rbwShape).Key = "ADRbwShape";
			((IDataObject) m_rbwShape).DefaultValue = RBWType.Flattop;
			((IDataObject) m_rbwShape).Value = RBWType.Flattop;


			// Demod time is limited to 2 ms through 100 s with a 0.5 s default, and is kept to
			// three fixed digits of accuracy.
			m_demodTime = new TimeParameter();
			((ISetting) m_demodTime).Key = "DemodTime";
			((IDataObject) m_demodTime).DisplayName = "Demod Time";
			((IParameter<double>) m_demodTime).DefaultValue = 0.5;
			((INumericParameter<double>) m_demodTime).MaxValue = 100.0;
			((INumericParameter<double>) m_demodTime).MinValue = 2.0e-3;
			((IDataObject) m_demodTime).FormatString = "{0:A3}s";
			((IFloatingPointParameter<double>) m_demodTime).Accuracy = AccuracyFactory.Fixed(3);
			((INumericParameter) m_demodTime).StepProvider =
				new DemodTimeStepProvider(state);
			((INumericParameter) m_demodTime).RpgTicksPerRevolution = 48;

			m_deemphasis = new EnumParameter<Deemphasis>();
			((ISetting) m_deemphasis).Key = "Deemphasis";
			((IDataObject) m_deemphasis).DefaultValue = BriroDor.Types.Deemphasis.Off;
			((IDataObject) m_deemphasis).Value = BriroDor.Types.Deemphasis.Off;

			m_demodState = new BooleanParameter();
			((ISetting) m_demodState).Key = "BWCDemodState";
			((IParameter<bool>) m_demodState).DefaultValue = false;
			((IParameter<bool>) m_demodState).Value = false;
		}

		/// <summary>
		/// With a node string N, the demod type maps to "[:SENSe]:N:DEMod", and de-emphasis and
		/// state hang below that path.
		/// </summary>
		private void ConnectScpi()
		{
			SetScpiCommand(m_demodType, "[:SENSe]:" + m_measNode + ":DEMod", true, true);
			SetScpiCommand(m_deemphasis, "[:SENSe]:" + m_measNode + ":DEMod:FM:DEEMphasis", true, true);
			SetScpiCommand(m_demodState, "[:SENSe]:" + m_measNode + ":DEMod:STATe", true, true);
		}


		private void OnDemodTypeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The handler is only registered when the demod type parameter exists.
		/// </summary>
		public void PrepareResources(EventConnectionManager eventsManager)
		{
			if (m_demodType != null)
				eventsManager.Add(m_demodType, OnDemodTypeChanged);

		}
	}
}
