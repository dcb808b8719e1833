/*
 * Sets up the parameters for a spurious emission measurement: two carrier frequencies, a TDD band
 * with lower and upper edges, a mobile center frequency, start and stop frequencies for ranges 4
 * to 8, and a hidden stored input coupling. The constructor first runs InitializeComponent, which
 * creates every parameter object with designer defaults. It then runs ConfigureComponent, which
 * replaces their keys, defaults, step sizes and SCPI bindings. The static pair SaveInputCoupling
 * and RestoreInputCoupling act on a data dictionary, not on this instance: the first saves the
 * live coupling and forces DC, and the second puts the saved value back.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.SpuriousEmission
{
	[DesignerCategory("")]
	public class SpuriousEmissionTdscdmaParameters : StateFactoryBase
	{
		/// <summary>
		/// The order of the two calls matters: ConfigureComponent dereferences every field, and
		/// those fields are still null until InitializeComponent creates them.
		/// </summary>
		public SpuriousEmissionTdscdmaParameters(IDataDictionary data) : base("SpuriousEmissionTdscdmaParameters")
		{
			InitializeComponent();
			ConfigureComponent(data);
		}

		#region Private Fields
		IFrequencyParameter m_centerFrequency1;
		IFrequencyParameter m_centerFrequency2;
		IFrequencyParameter m_tddFrequencyLower;
		IFrequencyParameter m_tddFrequencyUpper;
		IFrequencyParameter m_range4StopFrequency;
		IFrequencyParameter m_range5StopFrequency;
		IFrequencyParameter m_range6StopFrequency;
		IFrequencyParameter m_range7StopFrequency;
		IFrequencyParameter m_range8StopFrequency;
		IFrequencyParameter m_range7StartFrequency;
		IFrequencyParameter m_mobileCenterFrequency;
		IEnumParameter m_storedInputCoupling;

		#endregion

		/// <summary>
		/// Values set here replace the designer ones. For example, m_centerFrequency1 goes from
		/// 2.0108e9 to 2015600000 Hz, and every "freq" key becomes a distinct name.
		/// </summary>
		void ConfigureComponent(IDataDictionary data)
		{
			m_centerFrequency1.Key = SpuriousEmissionNameStrings.CenterFrequency1; 
			m_centerFrequency1.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 
			// StepQuantizer is different for different features, set it to default step quantizer
			m_centerFrequency1.StepProvider = new ConstantStepProvider(1000000.00);
			// RPG size is depend on features and Setting Precision as phandle-mode. set it as default RPG size.; 
			m_centerFrequency1.RpgProvider = new ConstantStepProvider(1000.00); 
			m_centerFrequency1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0); 

			// The range defaults further down read this DefaultValue, so it must be assigned
			// before them.
			m_centerFrequency1.DefaultValue =  2015600000; 
			this._scpiExtender.SetScpiCommand(m_centerFrequency1, "[:SENSe]:SPURious:CARRier:FREQuency:STARt");
			this._scpiExtender.SetScpiQuery(m_centerFrequency1, "[:SENSe]:SPURious:CARRier:FREQuency:STARt");

			m_centerFrequency2.Key = SpuriousEmissionNameStrings.CenterFrequency2; 
			m_centerFrequency2.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 
			// StepQuantizer is different for different features, set it to default step quantizer
			m_centerFrequency2.StepProvider = new ConstantStepProvider(1000000.00);
			// RPG size is depend on features and Setting Precision as phandle-mode. set it as default RPG size.; 
			m_centerFrequency2.RpgProvider = new ConstantStepProvider(1000.00); 
			m_centerFrequency2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0); 

			m_centerFrequency2.DefaultValue =  2023600000; 
			this._scpiExtender.SetScpiCommand(m_centerFrequency2, "[:SENSe]:SPURious:CARRier:FREQuency:STOP");
			this._scpiExtender.SetScpiQuery(m_centerFrequency2, "[:SENSe]:SPURious:CARRier:FREQuency:STOP");

			m_tddFrequencyLower.Key = SpuriousEmissionNameStrings.TddFrequencyLower; 
			m_tddFrequencyLower.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 
			// StepQuantizer is different for different features, set it to default step quantizer
			m_tddFrequencyLower.StepProvider = new ConstantStepProvider(1000000.00);
			// RPG size is depend on features and Setting Precision as phandle-mode. set it as default RPG size.; 
			m_tddFrequencyLower.RpgProvider = new ConstantStepProvider(1000.00); 
			m_tddFrequencyLower.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0); 

			m_tddFrequencyLower.DefaultValue =  2010000000; 
			this._scpiExtender.SetScpiCommand(m_tddFrequencyLower, "[:SENSe]:SPURious:TDD:FREQuency:STARt");
			this._scpiExtender.SetScpiQuery(m_tddFrequencyLower, "[:SENSe]:SPURious:TDD:FREQuency:STARt");

			m_tddFrequencyUpper.Key = SpuriousEmissionNameStrings.TddFrequencyUpper; 
			m_tddFrequencyUpper.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 
			// StepQuantizer is different for different features, set it to default step quantizer
			m_tddFrequencyUpper.StepProvider = new ConstantStepProvider(1000000.00);
			// RPG size is depend on features and Setting Precision as phandle-mode. set it as default RPG size.; 
			m_tddFrequencyUpper.RpgProvider = new ConstantStepProvider(1000.00); 
			m_tddFrequencyUpper.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0); 

			m_tddFrequencyUpper.DefaultValue =  2025000000; 
			this._scpiExtender.SetScpiCommand(m_tddFrequencyUpper, "[:SENSe]:SPURious:TDD:FREQuency:STOP");
			this._scpiExtender.SetScpiQuery(m_tddFrequencyUpper, "[:SENSe]:SPURious:TDD:FREQuency:STOP");

			m_mobileCenterFrequency.Key = SpuriousEmissionNameStrings.MobileCenterFrequency; 
			m_mobileCenterFrequency.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 
			// StepQuantizer is different for different features, set it to default step quantizer
			m_mobileCenterFrequency.StepProvider = new ConstantStepProvider(1000000.00);
			// RPG size is depend on features and Setting Precision as phandle-mode. set it as default RPG size.; 
			m_mobileCenterFrequency.RpgProvider = new ConstantStepProvider(1000.00); 
			m_mobileCenterFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0); 

			m_mobileCenterFrequency.DefaultValue =  2020400000; 
			// Of all these parameters, only this one gets an explicit range here, from 1005 MHz to
			// 3695 MHz.
			m_mobileCenterFrequency.MinValue = 1005000000; 
			m_mobileCenterFrequency.MaxValue = 3695000000; 
			this._scpiExtender.SetScpiCommand(m_mobileCenterFrequency, "[:SENSe]:SPURious:CARRier:FREQuency:MS"); 
			this._scpiExtender.SetScpiQuery(m_mobileCenterFrequency, "[:SENSe]:SPURious:CARRier:FREQuency:MS");
			this._scpiExtender.SetScpiAlias(m_mobileCenterFrequency, "[:SENSe]:SPURious:CARRier:FREQuency:MOBil", true, true);

			m_range4StopFrequency.Key = SpuriousEmissionNameStrings.Range4StopFrequency; 
			// Range defaults are computed once from the other parameters' defaults, not their
			// current values, so a later change to a carrier does not move them here. With 2015.6
			// MHz and 2010 MHz this is max(1996.4, 2000) = 2000 MHz.
			m_range4StopFrequency.DefaultValue= Math.Max(m_centerFrequency1.DefaultValue - 19200000.0,m_tddFrequencyLower.DefaultValue - 10e6);
			m_range4StopFrequency.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 

			m_range5StopFrequency.Key = SpuriousEmissionNameStrings.Range5StopFrequency; 
			// max(2015.6 − 16, 2010 − 10) MHz = max(1999.6, 2000) = 2000 MHz, so the TDD lower
			// edge wins at the defaults.
			m_range5StopFrequency.DefaultValue= Math.Max(m_centerFrequency1.DefaultValue - 16000000.0,m_tddFrequencyLower.DefaultValue - 10e6);
			m_range5StopFrequency.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 

			m_range6StopFrequency.Key = SpuriousEmissionNameStrings.Range6StopFrequency; 
			// 2015.6 − 4 = 2011.6 MHz, with no clamp to the TDD band.
			m_range6StopFrequency.DefaultValue= m_centerFrequency1.DefaultValue - 4000000.0;
			m_range6StopFrequency.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 

			m_range7StopFrequency.Key = SpuriousEmissionNameStrings.Range7StopFrequency; 
			// min(2023.6 + 16, 2025 + 10) MHz = min(2039.6, 2035) = 2035 MHz, so the TDD upper
			// edge wins.
			m_range7StopFrequency.DefaultValue= Math.Min(m_centerFrequency2.DefaultValue + 16000000.0,m_tddFrequencyUpper.DefaultValue + 10e6);
			m_range7StopFrequency.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 

			m_range7StartFrequency.Key = SpuriousEmissionNameStrings.Range7StartFrequency; 
			// 2023.6 + 4 = 2027.6 MHz.
			m_range7StartFrequency.DefaultValue= m_centerFrequency2.DefaultValue + 4000000.0;
			m_range7StartFrequency.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 

			m_range8StopFrequency.Key = SpuriousEmissionNameStrings.Range8StopFrequency; 
			// min(2042.8, 2035) MHz = 2035 MHz.
			m_range8StopFrequency.DefaultValue= Math.Min(m_centerFrequency2.DefaultValue + 19200000.0,m_tddFrequencyUpper.DefaultValue + 10e6);
			m_range8StopFrequency.SaveRecallType = SaveRecallFlags.STATE_SAVE_RECALL; 

			// The parameter starts as AC and disabled, and SaveInputCoupling enables it. Its
			// save/recall flag is RESERVED_25, unlike the STATE_SAVE_RECALL flag on the frequency
			// parameters.
			m_storedInputCoupling.DefaultValue =  InputCoupling.AC;
			m_storedInputCoupling.Key= SpuriousEmissionNameStrings.StoredInputCouling;
			m_storedInputCoupling.Value =  InputCoupling.AC;
			m_storedInputCoupling.SaveRecallType =  SaveRecallFlags.RESERVED_25;
			m_storedInputCoupling.Enabled = false;

		}

		/// <summary>
		/// Looks up both parameters by key. If either key is missing or is not an IEnumParameter,
		/// the as-cast yields null and the first member access throws. Calling this twice before
		/// RestoreInputCoupling makes the second call copy DC over the saved value.
		/// </summary>
		public static void SaveInputCoupling(IDataDictionary dict)
		{
			IEnumParameter inputCoupling = dict["Input Coupling"] as IEnumParameter;
			IEnumParameter storedInputCoupling = dict[SpuriousEmissionNameStrings.StoredInputCouling] as IEnumParameter;
			// Enabling the stored parameter marks it as holding a saved value, and
			// RestoreInputCoupling clears the mark again.
			storedInputCoupling.Enabled = true;
			storedInputCoupling.Value = inputCoupling.Value;
			// The coupling is forced to DC only after the old value has been copied, so the
			// original is kept.
			inputCoupling.Value = InputCoupling.DC;
		}

		/// <summary>
		/// Uses the same key lookups as SaveInputCoupling and throws the same way when a parameter
		/// is absent.
		/// </summary>
		public static void RestoreInputCoupling(IDataDictionary dict)
		{
			IEnumParameter inputCoupling = dict["Input Coupling"] as IEnumParameter;
			IEnumParameter storedInputCoupling = dict[SpuriousEmissionNameStrings.StoredInputCouling] as IEnumParameter;
			// The stored parameter is disabled even when the two values already match.
			storedInputCoupling.Enabled = false;
			// Both values are compared as InputCoupling, so the live parameter is only written
			// when it differs. For example, saved AC against live DC is written back, while saved
			// DC against live DC is not.
			if ((InputCoupling)storedInputCoupling.Value != (InputCoupling)inputCoupling.Value)
			{
				inputCoupling.Value = storedInputCoupling.Value;
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_centerFrequency1 = new FrequencyParameter();
			this.m_centerFrequency2 = new FrequencyParameter();
			this.m_tddFrequencyLower = new FrequencyParameter();
			this.m_tddFrequencyUpper = new FrequencyParameter();
			this.m_range4StopFrequency = new FrequencyParameter();
			this.m_range5StopFrequency = new FrequencyParameter();
			this.m_range6StopFrequency = new FrequencyParameter();
			this.m_range7StopFrequency = new FrequencyParameter();
			this.m_range8StopFrequency = new FrequencyParameter();
			this.m_range7StartFrequency = new FrequencyParameter();
			this.m_mobileCenterFrequency = new FrequencyParameter();
			this.m_storedInputCoupling = new EnumParameter<InputCoupling>(false);
			// 
			// m_centerFrequency1
			// 
			this.m_centerFrequency1.CustomerVisible = true;
			this.m_centerFrequency1.DefaultValue = 2.0108E+09;
			this.m_centerFrequency1.DisabledErrorMessage = "";
			this.m_centerFrequency1.DisplayName = "";
			this.m_centerFrequency1.DynamicMax = null;
			this.m_centerFrequency1.DynamicMin = null;
			this.m_centerFrequency1.EntryQuantizer = null;
			this.m_centerFrequency1.FormatString = "{0:A9}Hz";
			this.m_centerFrequency1.FormattedValue = "0.00000000 Hz";
			this.m_centerFrequency1.Key = "freq";
			this.m_centerFrequency1.NanAllowed = false;
			this.m_centerFrequency1.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_centerFrequency1, null);
			_scpiExtender.SetScpiQuery(this.m_centerFrequency1, null);
			// 
			// m_centerFrequency2
			// 
			this.m_centerFrequency2.CustomerVisible = true;
			this.m_centerFrequency2.DefaultValue = 2.0242E+09;
			this.m_centerFrequency2.DisabledErrorMessage = "";
			this.m_centerFrequency2.DisplayName = "";
			this.m_centerFrequency2.DynamicMax = null;
			this.m_centerFrequency2.DynamicMin = null;
			this.m_centerFrequency2.EntryQuantizer = null;
			this.m_centerFrequency2.FormatString = "{0:A9}Hz";
			this.m_centerFrequency2.FormattedValue = "0.00000000 Hz";
			this.m_centerFrequency2.Key = "freq";
			this.m_centerFrequency2.NanAllowed = false;
			this.m_centerFrequency2.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_centerFrequency2, null);
			_scpiExtender.SetScpiQuery(this.m_centerFrequency2, null);
			// 
			// m_tddFrequencyLower
			// 
			this.m_tddFrequencyLower.CustomerVisible = true;
			this.m_tddFrequencyLower.DefaultValue = 2.01E+09;
			this.m_tddFrequencyLower.DisabledErrorMessage = "";
			this.m_tddFrequencyLower.DisplayName = "";
			this.m_tddFrequencyLower.DynamicMax = null;
			this.m_tddFrequencyLower.DynamicMin = null;
			this.m_tddFrequencyLower.EntryQuantizer = null;
			this.m_tddFrequencyLower.FormatString = "{0:A9}Hz";
			this.m_tddFrequencyLower.FormattedValue = "0.00000000 Hz";
			this.m_tddFrequencyLower.Key = "freq";
			this.m_tddFrequencyLower.NanAllowed = false;
			this.m_tddFrequencyLower.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_tddFrequencyLower, null);
			_scpiExtender.SetScpiQuery(this.m_tddFrequencyLower, null);
			// 
			// m_tddFrequencyUpper
			// 
			this.m_tddFrequencyUpper.CustomerVisible = true;
			this.m_tddFrequencyUpper.DefaultValue = 2.025E+09;
			this.m_tddFrequencyUpper.DisabledErrorMessage = "";
			this.m_tddFrequencyUpper.DisplayName = "";
			this.m_tddFrequencyUpper.DynamicMax = null;
			this.m_tddFrequencyUpper.DynamicMin = null;
			this.m_tddFrequencyUpper.EntryQuantizer = null;
			this.m_tddFrequencyUpper.FormatString = "{0:A9}Hz";
			this.m_tddFrequencyUpper.FormattedValue = "0.00000000 Hz";
			this.m_tddFrequencyUpper.Key = "freq";
			this.m_tddFrequencyUpper.NanAllowed = false;
			this.m_tddFrequencyUpper.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_tddFrequencyUpper, null);
			_scpiExtender.SetScpiQuery(this.m_tddFrequencyUpper, null);
			// 
			// m_range4StopFrequency
			// 
			this.m_range4StopFrequency.CustomerVisible = true;
			this.m_range4StopFrequency.DefaultValue = 1.0E+09;
			this.m_range4StopFrequency.DisabledErrorMessage = "";
			this.m_range4StopFrequency.DisplayName = "";
			this.m_range4StopFrequency.DynamicMax = null;
			this.m_range4StopFrequency.DynamicMin = null;
			this.m_range4StopFrequency.EntryQuantizer = null;
			this.m_range4StopFrequency.FormatString = "{0:A9}Hz";
			this.m_range4StopFrequency.FormattedValue = "0.00000000 Hz";
			this.m_range4StopFrequency.Key = "freq";
			this.m_range4StopFrequency.NanAllowed = false;
			this.m_range4StopFrequency.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_range4StopFrequency, null);
			_scpiExtender.SetScpiQuery(this.m_range4StopFrequency, null);
			// 
			// m_range5StopFrequency
			// 
			this.m_range5StopFrequency.CustomerVisible = true;
			this.m_range5StopFrequency.DefaultValue = 1.0E+09;
			this.m_range5StopFrequency.DisabledErrorMessage = "";
			this.m_range5StopFrequency.DisplayName = "";
			this.m_range5StopFrequency.DynamicMax = null;
			this.m_range5StopFrequency.DynamicMin = null;
			this.m_range5StopFrequency.EntryQuantizer = null;
			this.m_range5StopFrequency.FormatString = "{0:A9}Hz";
			this.m_range5StopFrequency.FormattedValue = "0.00000000 Hz";
			this.m_range5StopFrequency.Key = "freq";
			this.m_range5StopFrequency.NanAllowed = false;
			this.m_range5StopFrequency.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_range5StopFrequency, null);
			_scpiExtender.SetScpiQuery(this.m_range5StopFrequency, null);
			// 
			// m_range6StopFrequency
			// 
			this.m_range6StopFrequency.CustomerVisible = true;
			this.m_range6StopFrequency.DefaultValue = 1.0E+09;
			this.m_range6StopFrequency.DisabledErrorMessage = "";
			this.m_range6StopFrequency.DisplayName = "";
			this.m_range6StopFrequency.DynamicMax = null;
			this.m_range6StopFrequency.DynamicMin = null;
			this.m_range6StopFrequency.EntryQuantizer = null;
			this.m_range6StopFrequency.FormatString = "{0:A9}Hz";
			this.m_range6StopFrequency.FormattedValue = "0.00000000 Hz";
			this.m_range6StopFrequency.Key = "freq";
			this.m_range6StopFrequency.NanAllowed = false;
			this.m_range6StopFrequency.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_range6StopFrequency, null);
			_scpiExtender.SetScpiQuery(this.m_range6StopFrequency, null);
			// 
			// m_range7StopFrequency
			// 
			this.m_range7StopFrequency.CustomerVisible = true;
			this.m_range7StopFrequency.DefaultValue = 1.0E+09;
			this.m_range7StopFrequency.DisabledErrorMessage = "";
			this.m_range7StopFrequency.DisplayName = "";
			this.m_range7StopFrequency.DynamicMax = null;
			this.m_range7StopFrequency.DynamicMin = null;
			this.m_range7StopFrequency.EntryQuantizer = null;
			this.m_range7StopFrequency.FormatString = "{0:A9}Hz";
			this.m_range7StopFrequency.FormattedValue = "0.00000000 Hz";
			this.m_range7StopFrequency.Key = "freq";
			this.m_range7StopFrequency.NanAllowed = false;
			this.m_range7StopFrequency.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_range7StopFrequency, null);
			_scpiExtender.SetScpiQuery(this.m_range7StopFrequency, null);
			// 
			// m_range8StopFrequency
			// 
			this.m_range8StopFrequency.CustomerVisible = true;
			this.m_range8StopFrequency.DefaultValue = 1.0E+09;
			this.m_range8StopFrequency.DisabledErrorMessage = "";
			this.m_range8StopFrequency.DisplayName = "";
			this.m_range8StopFrequency.DynamicMax = null;
			this.m_range8StopFrequency.DynamicMin = null;
			this.m_range8StopFrequency.EntryQuantizer = null;
			this.m_range8StopFrequency.FormatString = "{0:A9}Hz";
			this.m_range8StopFrequency.FormattedValue = "0.00000000 Hz";
			this.m_range8StopFrequency.Key = "freq";
			this.m_range8StopFrequency.NanAllowed = false;
			this.m_range8StopFrequency.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_range8StopFrequency, null);
			_scpiExtender.SetScpiQuery(this.m_range8StopFrequency, null);
			// 
			// m_range7StartFrequency
			// 
			this.m_range7StartFrequency.CustomerVisible = true;
			this.m_range7StartFrequency.DefaultValue = 1.0E+09;
			this.m_range7StartFrequency.DisabledErrorMessage = "";
			this.m_range7StartFrequency.DisplayName = "";
			this.m_range7StartFrequency.DynamicMax = null;
			this.m_range7StartFrequency.DynamicMin = null;
			this.m_range7StartFrequency.EntryQuantizer = null;
			this.m_range7StartFrequency.FormatString = "{0:A9}Hz";
			this.m_range7StartFrequency.FormattedValue = "0.00000000 Hz";
			this.m_range7StartFrequency.Key = "freq";
			this.m_range7StartFrequency.NanAllowed = false;
			this.m_range7StartFrequency.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_range7StartFrequency, null);
			_scpiExtender.SetScpiQuery(this.m_range7StartFrequency, null);
			// 
			// m_mobileCenterFrequency
			// 
			this.m_mobileCenterFrequency.CustomerVisible = true;
			this.m_mobileCenterFrequency.DefaultValue = 2.0204E+09;
			this.m_mobileCenterFrequency.DisabledErrorMessage = "";
			this.m_mobileCenterFrequency.DisplayName = "";
			this.m_mobileCenterFrequency.DynamicMax = null;
			this.m_mobileCenterFrequency.DynamicMin = null;
			this.m_mobileCenterFrequency.EntryQuantizer = null;
			this.m_mobileCenterFrequency.FormatString = "{0:A9}Hz";
			this.m_mobileCenterFrequency.FormattedValue = "0.00000000 Hz";
			this.m_mobileCenterFrequency.Key = "freq";
			this.m_mobileCenterFrequency.NanAllowed = false;
			this.m_mobileCenterFrequency.SaveRecallType = global::Keysight.SA.Data.SaveRecallFlags.STATE_SAVE_RECALL;
			_scpiExtender.SetScpiCommand(this.m_mobileCenterFrequency, null);
			_scpiExtender.SetScpiQuery(this.m_mobileCenterFrequency, null);
			// 
			// m_storedInputCoupling
			// 
			this.m_storedInputCoupling.DefaultValue = BriroDor.Types.InputCoupling.AC;
			this.m_storedInputCoupling.Key = "storedInputCouling";
			this.m_storedInputCoupling.Value = BriroDor.Types.InputCoupling.AC;
			this.m_storedInputCoupling.SaveRecallType = 0;
			this.m_storedInputCoupling.Enabled = false;
		}
		#endregion
	}
}
