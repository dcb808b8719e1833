/*
 * Builds the full set of settings parameters for an adjacent-channel (ACLR) measurement with
 * power-class limits, all created and configured inside the constructor. The settings cover
 * acquisition time, channel and frequency range, Y scaling for an RF spectrum view and an FFT
 * view, X scaling for an envelope view, and per-power-class ACLR limits. Each parameter gets a
 * key, limits, defaults and a save/recall type, and most get a SCPI command built around the
 * MeasNode string. The nested step providers compute the next value for step keys and the knob.
 * Two of them read another parameter by its key from a data dictionary on every step, so those
 * keys must match the Key strings set in the constructor.
 */
using System;
using System.Collections;
using System.Drawing;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using BriroDor.Types;

using Keysight.Ccl.Api.UI;

using BriroDor.Measurements.IbspMeasurement;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Data;

/////////////////////////////////////////////////////////////////////////////////////////////////
// NOTE:
//  Before modifiying a parameter or parameter array you MUST verify that the parameter/array
//  is SCPI virgin (has not been previously released). Also, you MUST statically search for
//  the setting key to verify it is unique. If the setting is not SCPI virgin then you must
//  manually change the serialization flags for the parameter/array to indicate previous version.
/////////////////////////////////////////////////////////////////////////////////////////////////

namespace BriroDor.Measurements.WlanIbspMeasurement
{
	/// <summary>
	/// ParameterStateFactory class. 
	/// </summary>
	public class ParameterStateFactory : StateFactoryBase
	{
		#region Paramater Members

		/// <summary>
		/// Channel, frequency, acquisition and sweep-type settings. They are assigned once in the
		/// constructor and not reassigned anywhere in this class.
		/// </summary>
		private Keysight.SA.Data.IIntParameter m_channelNum;
		private Keysight.SA.Data.IFrequencyParameter m_txFrequency;
		private Keysight.SA.Data.IFrequencyParameter m_startFrequency;
		private Keysight.SA.Data.IFrequencyParameter m_stopFrequency;
		private Keysight.SA.Data.IFrequencyParameter m_aclrCenterFrequency;
		private Keysight.SA.Data.ITimeParameter m_acquisitionTime;
		private Keysight.SA.Data.IDoubleParameter m_sampleInterval;
		private Keysight.SA.Data.IEnumParameter m_sweepTypeUI;
		private Keysight.SA.Data.IIntParameter m_phNoiseOpt;

		/// <summary>
		/// The Y auto-scale flags come in pairs per view: the DoYAutoScale_ flags have no SCPI
		/// command, while the YAutoScale_ flags are bound to the COUPle command of VIEW1 (RF) or
		/// VIEW2 (FFT).
		/// </summary>
		private Keysight.SA.Data.IBooleanParameter m_DoYAutoScale_RF;
		private Keysight.SA.Data.IBooleanParameter m_YAutoScale_RF;
		private Keysight.SA.Data.IBooleanParameter m_DoYAutoScale_FFT;
		private Keysight.SA.Data.IBooleanParameter m_YAutoScale_FFT;

		/// <summary>
		/// The Y-axis settings for the RF spectrum view, under VIEW1. The reference level's step
		/// providers look up the scale per division by the key "ScalePerDivision_RF".
		/// </summary>
		private Keysight.SA.Data.IAmplitudeParameter m_refValue_RF;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_scalePerDiv_RF;
		private Keysight.SA.Data.IEnumParameter m_refPosition_RF;

		/// <summary>
		/// The Y-axis settings for the FFT view, under VIEW2. The reference level's step providers
		/// look up the scale per division by the key "YScalePerDiv".
		/// </summary>
		private Keysight.SA.Data.IAmplitudeParameter m_refValue_FFT;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_scalePerDiv_FFT;
		private Keysight.SA.Data.IEnumParameter m_refPosition_FFT;

		/// <summary>
		/// The X-axis settings for the envelope view. The reference value steps by multiples of the
		/// parameter keyed "XScalePerDivision", which is m_XScalePerDiv.
		/// </summary>
		private Keysight.SA.Data.ITimeParameter m_XReferenceValue;
		private Keysight.SA.Data.ITimeParameter m_XScalePerDiv;
		private Keysight.SA.Data.IEnumParameter m_XRefPosition_RfEnv;
		private Keysight.SA.Data.IBooleanParameter m_XAutoScale_RfEnv;

		/// <summary>
		/// The view selector enum and a view number limited to 1..2.
		/// </summary>
		private Keysight.SA.Data.IEnumParameter m_ViewSelect;
		private Keysight.SA.Data.IIntParameter m_ViewSelectNum;

		/// <summary>
		/// The power class selects one of five limit sets. Each m_PClassNAclrArray holds three
		/// per-channel limits for class N, while m_AclrChannel1..3 start from the class 1 values.
		/// </summary>
		private Keysight.SA.Data.IIntParameter m_PowerClass;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_AclrChannel1;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_AclrChannel2;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_AclrChannel3;
		private Keysight.SA.Data.IRelativeAmplitudeParameterArray m_PClass1AclrArray;
		private Keysight.SA.Data.IRelativeAmplitudeParameterArray m_PClass2AclrArray;
		private Keysight.SA.Data.IRelativeAmplitudeParameterArray m_PClass3AclrArray;
		private Keysight.SA.Data.IRelativeAmplitudeParameterArray m_PClass4AclrArray;
		private Keysight.SA.Data.IRelativeAmplitudeParameterArray m_PClass5AclrArray;
		/// <summary>
		/// Used as the upper limit of m_PowerClass. It equals the length of each ACLR1..3 table and
		/// the number of per-class arrays, so changing it alone makes those disagree.
		/// </summary>
		public static int POWER_CLASS_NUM = 5;
		/// <summary>
		/// Limits indexed by power class minus one: ACLRn[k] is the limit for adjacent channel n in
		/// class k+1. For example, ACLR2[3] = 64 is channel 2 in class 4. In the shown code only
		/// element 0 is read, as the defaults of m_AclrChannel1..3.
		/// </summary>
		public static double[] ACLR1 = { 74.0, 74.0, 64.0, 54.0, 43.0 };
		public static double[] ACLR2 = { 79.0, 74.0, 74.0, 64.0, 53.0 };
		public static double[] ACLR3 = { 84.0, 74.0, 84.0, 74.0, 64.0 };

		/// <summary>
		/// The same limits transposed and indexed by channel: ACLR_Pk[n-1] equals ACLRn[k-1]. For
		/// example, ACLR_P4 = {54, 64, 74} matches ACLR1[3], ACLR2[3] and ACLR3[3]. Edit both
		/// tables together so they keep agreeing. Each has exactly three entries, matching the
		/// arrays' Size of 3 and their fill loops.
		/// </summary>
		public static double[] ACLR_P1 = { 74.0, 79.0, 84.0};
		public static double[] ACLR_P2 = { 74.0, 74.0, 74.0};
		public static double[] ACLR_P3 = { 64.0, 74.0, 84.0};
		public static double[] ACLR_P4 = { 54.0, 64.0, 74.0};
		public static double[] ACLR_P5 = { 43.0, 53.0, 64.0};
		#endregion

		#region Constructor
	    /// <summary>
	    /// Creates and configures every parameter in order. The step providers that read other
	    /// parameters by key only do so when a step is taken, so it does not matter that a
	    /// parameter they read is created later in this constructor. MeasNode is spliced into most
	    /// SCPI paths as the node after SENSe or DISPlay, while the X-axis envelope settings use a
	    /// fixed ACLRatio node.
	    /// </summary>
	    public ParameterStateFactory( IDataDictionary data, ApplicationBase app, string MeasNode ) : base("IbspParameterStateFactory")
		{
			// The dictionary entry must be a Hashtable: with `as`, any other type yields null, and
			// the indexing on the next line would then throw.
			Hashtable platformDatabase = data["PlatformDatabase"] as Hashtable;
			double[] bw_81664_table = (double[])platformDatabase["RbwSetTenPercent"];
			double[] bw_81665A = InfoBwUtils.ExtendSequenceForBBIQ( (double[])platformDatabase["RbwFlattopTable"], platformDatabase, CommonPPDSequence.sixPPD );
			ExplicitSequenceProvider<double> AcqBwSequenceProvider = new ExplicitSequenceProvider<double>( new ExplicitSequence<double>( bw_81665A ) );


			#region Acquisition Time, sample interval & sweep type
			// Create Acquisition Time parameter.
			m_acquisitionTime = new TimeParameter();
			m_acquisitionTime.CustomerVisible = true;
			m_acquisitionTime.DisabledErrorMessage = "";
			m_acquisitionTime.DisplayName = "Acquisition Time";
			m_acquisitionTime.Enabled = true;
			m_acquisitionTime.FormatString = "{0:A4}s"; // TimeParameter scales the time to display at a requested level of resolution
			m_acquisitionTime.FormattedValue = "3.0 ms";
			m_acquisitionTime.Key = "AclrAcqTime";
			m_acquisitionTime.DefaultValue = 3e-3;
			m_acquisitionTime.MinValue = 220e-6;
			m_acquisitionTime.MaxValue = 20e-3;
			// The step key moves the time by 10% of its current value and the knob by 1%. From 3
			// ms, one step up gives 3.3 ms and one knob tick gives 3.03 ms. The result is not
			// clamped here against the 220 µs to 20 ms range.
			m_acquisitionTime.StepProvider = new RelativeStepProvider( 0.1 );
			m_acquisitionTime.RpgProvider = new RelativeStepProvider( 0.01 );

			m_acquisitionTime.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			SetScpiCommand( m_acquisitionTime, "[:SENSe]:" + MeasNode + ":ACQuisition:TIME" );


			// Sample Interval
			m_sampleInterval = new DoubleParameter();
			// This parameter has no SCPI command and no maximum, and starts at 125 ns.
			m_sampleInterval.Key = "SampleInterval";
			m_sampleInterval.FormatString = "{0:A5}";
			m_sampleInterval.FormattedValue = "1.0000";
			m_sampleInterval.MinValue = 0.0;
			m_sampleInterval.DefaultValue = 125e-9;
			m_sampleInterval.Value = 125e-9;
			m_sampleInterval.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;

			// sweep Type for UI
			m_sweepTypeUI = new EnumParameter<AcquisitionTech>( true, null );
			// Holds the sweep type used by the UI, defaulting to FFT. It has no SCPI command and
			// uses a different save/recall type from the other settings.
			m_sweepTypeUI.Key = "MeasSweepTypeUI";
			m_sweepTypeUI.DefaultValue = AcquisitionTech.FFT;
			m_sweepTypeUI.Value = m_sweepTypeUI.DefaultValue;
			m_sweepTypeUI.SaveRecallType = SaveRecallTypes.UnknownVersionOnly;
			#endregion

			#region Channel Set
			// The platform database must hold an ILoMapping under "LOMapping". Its
			// HasSpurAvoidance flag decides the upper limit of the phase noise setting just below.
			ILoMapping LO_Mapping = (ILoMapping)platformDatabase["LOMapping"];
		
			// phase noise optimization
			m_phNoiseOpt = new IntParameter();
			m_phNoiseOpt.CustomerVisible = true;
			m_phNoiseOpt.DefaultValue = 3;
			m_phNoiseOpt.DisabledErrorMessage = "";
			m_phNoiseOpt.DisplayName = "";
			m_phNoiseOpt.EntryQuantizer = null;
			m_phNoiseOpt.FormatString = "{0:D}";
			m_phNoiseOpt.FormattedValue = "2";
			m_phNoiseOpt.Key = "Phase Noise Opt";
			// The range is 1..5 when spur avoidance is present and 1..3 otherwise. The default of
			// 3 lies inside both ranges.
			m_phNoiseOpt.MaxValue = LO_Mapping.HasSpurAvoidance == true ? 5 : 3;
			m_phNoiseOpt.MinValue = 1;
			m_phNoiseOpt.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			
			//Channel Settings
			m_channelNum = new IntParameter();
			m_channelNum.CustomerVisible = true;
			m_channelNum.DefaultValue = 21;
			m_channelNum.DisplayName = "Channel";
			m_channelNum.Enabled = true;
			m_channelNum.Key = "ChannelNum";
			// Channel numbers are limited to 21..60, and the value starts at the minimum.
			m_channelNum.MaxValue = 60;
			m_channelNum.MinValue = 21;
			m_channelNum.FormatString = "{0:D}";
			m_channelNum.FormattedValue = "0";
			m_channelNum.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			m_channelNum.Value = 21;
			SetScpiCommand( m_channelNum, "[:SENSe]:" + MeasNode + ":CHANnel[:NUMBer]" ); 

			// Unlike the start and stop frequencies, this frequency gets no SCPI command. All
			// three share the same accuracy, knob provider and step provider setup.
			m_txFrequency = new FrequencyParameter();
			m_txFrequency.Accuracy = new ComplexAccuracy( 12, 0 );
			m_txFrequency.CustomerVisible = true;
			m_txFrequency.DisabledErrorMessage = "";
			m_txFrequency.DisplayName = "txFrequency";
			m_txFrequency.Enabled = true;
			m_txFrequency.FormatString = "{0:A13}Hz";
			m_txFrequency.FormattedValue = "2.405000000 GHz";
			m_txFrequency.Key = "TxFrequency";
			// Each frequency parameter gets its own knob and step provider instances, built from
			// the same data dictionary and application object.
			m_txFrequency.RpgProvider = new CFRpgProvider( data, 1000.0, app );
			m_txFrequency.RpgTicksPerRevolution = 48;
			m_txFrequency.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			m_txFrequency.StepProvider = new CFStepProvider( data, app );
			m_txFrequency.DefaultValue = 474e6;
			m_txFrequency.Value = m_txFrequency.DefaultValue;

			m_startFrequency = new FrequencyParameter();
			m_startFrequency.Accuracy = new ComplexAccuracy( 12, 0 );
			m_startFrequency.CustomerVisible = true;
			m_startFrequency.DisabledErrorMessage = "";
			m_startFrequency.DisplayName = "StartFrequency";
			m_startFrequency.Enabled = true;
			m_startFrequency.FormatString = "{0:A13}Hz";
			m_startFrequency.FormattedValue = "2.405000000 GHz";
			m_startFrequency.Key = "StartFrequency";
			m_startFrequency.RpgProvider = new CFRpgProvider( data, 1000.0, app );
			m_startFrequency.RpgTicksPerRevolution = 48;
			m_startFrequency.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			m_startFrequency.StepProvider = new CFStepProvider( data, app );
			m_startFrequency.DefaultValue = 470e6;
			m_startFrequency.Value = m_startFrequency.DefaultValue;
			// Start and stop default to 470 MHz and 698 MHz. Nothing in this constructor ties them
			// together or checks that start is below stop.
			SetScpiCommand( m_startFrequency, "[:SENSe]:" + MeasNode + ":FREQuency:STARt" ); 

			m_stopFrequency = new FrequencyParameter();
			m_stopFrequency.Accuracy = new ComplexAccuracy( 12, 0 );
			m_stopFrequency.CustomerVisible = true;
			m_stopFrequency.DisabledErrorMessage = "";
			m_stopFrequency.DisplayName = "StopFrequency";
			m_stopFrequency.Enabled = true;
			m_stopFrequency.FormatString = "{0:A13}Hz";
			m_stopFrequency.FormattedValue = "2.405000000 GHz";
			m_stopFrequency.Key = "StopFrequency";
			m_stopFrequency.RpgProvider = new CFRpgProvider( data, 1000.0, app );
			m_stopFrequency.RpgTicksPerRevolution = 48;
			m_stopFrequency.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			m_stopFrequency.StepProvider = new CFStepProvider( data, app );
			m_stopFrequency.DefaultValue = 698e6;
			m_stopFrequency.Value = m_stopFrequency.DefaultValue;
			SetScpiCommand( m_stopFrequency, "[:SENSe]:" + MeasNode + ":FREQuency:STOP" ); 

			#endregion

			#region Rf Spectrum Graph Display Controls
			//
			// ACLR center frequency for RF spectrum display
			//
			m_aclrCenterFrequency = new FrequencyParameter();
			// Only a key, a default and a save/recall type are set here: no limits, display name
			// or SCPI command.
			m_aclrCenterFrequency.Key = "ACLRCenterFrequency";
			m_aclrCenterFrequency.DefaultValue = 587e6;
			m_aclrCenterFrequency.Value = m_aclrCenterFrequency.DefaultValue;
			m_aclrCenterFrequency.SaveRecallType = SaveRecallTypes.Virgin;

			//
			// Y auto scaling for RF spectrum display
			//
			m_DoYAutoScale_RF = new BooleanParameter();
			m_DoYAutoScale_RF.Key = "DoYAutoScale_RF";
			m_DoYAutoScale_RF.DefaultValue = false;
			m_DoYAutoScale_RF.Value = m_DoYAutoScale_RF.DefaultValue;
			m_DoYAutoScale_RF.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;

			m_YAutoScale_RF = new BooleanParameter();
			m_YAutoScale_RF.Key = "YAutoScale_RF";
			m_YAutoScale_RF.DisplayName = "Y Auto Scaling";
			m_YAutoScale_RF.DefaultValue = true;
			m_YAutoScale_RF.Value = m_YAutoScale_RF.DefaultValue;
			m_YAutoScale_RF.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			SetScpiCommand( m_YAutoScale_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle" );

			//
			// Reference value for RF spectrum display
			//
			this.m_refValue_RF = new AmplitudeParameter();
			this.m_refValue_RF.CustomerVisible = true;
			this.m_refValue_RF.DefaultValue = 0.0;
			this.m_refValue_RF.DisabledErrorMessage = "";
			this.m_refValue_RF.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.RefValue;
			this.m_refValue_RF.Enabled = true;
			this.m_refValue_RF.FormatString = "{0:F2}dBm";
			this.m_refValue_RF.FormattedValue = "-30.00 dBm";
			this.m_refValue_RF.InternalUnit = AntennaAmplitudeUnit.dBm;
			this.m_refValue_RF.Key = "ReferenceLevel_RF";
			this.m_refValue_RF.MaxValue = 250;
			this.m_refValue_RF.MinValue = -250;
			this.m_refValue_RF.NanAllowed = false;
			// On the knob the level moves by 0.1 times the current RF scale per division, and on
			// the step key by 1.0 times it. At 10 dB/div that is 1 dB per tick and 10 dB per key
			// press. The key string must match m_scalePerDiv_RF.Key.
			this.m_refValue_RF.RpgProvider = new ReferenceLevelStepProvider( data, "ScalePerDivision_RF", 0.10 );
			this.m_refValue_RF.RpgTicksPerRevolution = 24;
			this.m_refValue_RF.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			this.m_refValue_RF.StepProvider = new ReferenceLevelStepProvider( data, "ScalePerDivision_RF", 1.0 );
			// The value starts at 2.0 dBm, while the default is 0.0.
			this.m_refValue_RF.Value = 2.0;
			SetScpiCommand( m_refValue_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RLEVel" ); 


			//
			// Scale Per Division value for RF spectrum display
			//
			this.m_scalePerDiv_RF = new RelativeAmplitudeParameter();
			this.m_scalePerDiv_RF.CustomerVisible = true;
			this.m_scalePerDiv_RF.DefaultValue = 10.0;
			this.m_scalePerDiv_RF.DisabledErrorMessage = "";
			this.m_scalePerDiv_RF.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.ScalePerDiv;
			this.m_scalePerDiv_RF.Enabled = true;
			this.m_scalePerDiv_RF.FormatString = "{0:F1}dB";
			this.m_scalePerDiv_RF.FormattedValue = "20.0 dB";
			this.m_scalePerDiv_RF.Key = "ScalePerDivision_RF";
			this.m_scalePerDiv_RF.MaxValue = 20.00;
			this.m_scalePerDiv_RF.MinValue = 0.1;
			this.m_scalePerDiv_RF.NanAllowed = false;
			// The knob uses the 0.1 dB / whole-dB stepping of ScalePerDivisionRpgProvider below.
			// The step key uses a logarithmic 1-2-5 style sequence.
			this.m_scalePerDiv_RF.RpgProvider = new ScalePerDivisionRpgProvider();
			this.m_scalePerDiv_RF.RpgTicksPerRevolution = 24;
			this.m_scalePerDiv_RF.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;

			this.m_scalePerDiv_RF.StepProvider = new LegacyLogarithmicSequenceProvider( LegacyLogarithmicSequenceProvider<double>.L125 );
			this.m_scalePerDiv_RF.Value = 10.0;
			SetScpiCommand( m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision" ); 

			//
			// Reference position for RF spectrum display
			//
			this.m_refPosition_RF = new EnumParameter<YRefPosition>( true, null );
			this.m_refPosition_RF.DefaultValue = YRefPosition.Top;
			this.m_refPosition_RF.DisabledErrorMessage = "";
			this.m_refPosition_RF.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.ReferencePosition;
			this.m_refPosition_RF.Enabled = true;
			this.m_refPosition_RF.Key = "YRefPosition_RF";
			this.m_refPosition_RF.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			this.m_refPosition_RF.Value = YRefPosition.Top;
			SetScpiCommand( m_refPosition_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RPOSition" ); 
			//
			// Y auto scaling for FFT spectrum display
			//
			m_DoYAutoScale_FFT = new BooleanParameter();
			m_DoYAutoScale_FFT.Key = "DoYAutoScale_FFT";
			m_DoYAutoScale_FFT.DefaultValue = false;
			m_DoYAutoScale_FFT.Value = m_DoYAutoScale_RF.DefaultValue;
			m_DoYAutoScale_FFT.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;

			m_YAutoScale_FFT = new BooleanParameter();
			m_YAutoScale_FFT.Key = "YAutoScale_FFT";
			m_YAutoScale_FFT.DisplayName = "Y Auto Scaling";
			m_YAutoScale_FFT.DefaultValue = true;
			m_YAutoScale_FFT.Value = m_YAutoScale_RF.DefaultValue;
			m_YAutoScale_FFT.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			SetScpiCommand( m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle" );

			//
			// Reference value for FFT spectrum display
			//
			this.m_refValue_FFT = new AmplitudeParameter();
			this.m_refValue_FFT.CustomerVisible = true;
			this.m_refValue_FFT.DefaultValue = 0.0;
			this.m_refValue_FFT.DisabledErrorMessage = "";
			this.m_refValue_FFT.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.RefValue;
			this.m_refValue_FFT.Enabled = true;
			this.m_refValue_FFT.FormatString = "{0:F2}dBm";
			this.m_refValue_FFT.FormattedValue = "-30.00 dBm";
			this.m_refValue_FFT.InternalUnit = AntennaAmplitudeUnit.dBm;
			this.m_refValue_FFT.Key = "YRefValue";
			this.m_refValue_FFT.MaxValue = 250;
			this.m_refValue_FFT.MinValue = -250;
			this.m_refValue_FFT.NanAllowed = false;
			// Here the providers read the parameter keyed "YScalePerDiv", which is
			// m_scalePerDiv_FFT. Renaming either key breaks the lookup at step time.
			this.m_refValue_FFT.RpgProvider = new ReferenceLevelStepProvider( data, "YScalePerDiv", 0.10 );
			this.m_refValue_FFT.RpgTicksPerRevolution = 24;
			this.m_refValue_FFT.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			this.m_refValue_FFT.StepProvider = new ReferenceLevelStepProvider( data, "YScalePerDiv", 1.0 );
			this.m_refValue_FFT.Value = this.m_refValue_FFT.DefaultValue;
			SetScpiCommand( m_refValue_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel" ); 


			//
			// Scale Per Division value for FFT spectrum display
			//
			this.m_scalePerDiv_FFT = new RelativeAmplitudeParameter();
			this.m_scalePerDiv_FFT.CustomerVisible = true;
			this.m_scalePerDiv_FFT.DefaultValue = 10.0;
			this.m_scalePerDiv_FFT.DisabledErrorMessage = "";
			this.m_scalePerDiv_FFT.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.ScalePerDiv;
			this.m_scalePerDiv_FFT.Enabled = true;
			this.m_scalePerDiv_FFT.FormatString = "{0:F2}dB";
			this.m_scalePerDiv_FFT.FormattedValue = "20.0 dB";
			this.m_scalePerDiv_FFT.Key = "YScalePerDiv";
			this.m_scalePerDiv_FFT.MaxValue = 20.00;
			this.m_scalePerDiv_FFT.MinValue = 0.1;
			this.m_scalePerDiv_FFT.NanAllowed = false;
			this.m_scalePerDiv_FFT.RpgProvider = new ScalePerDivisionRpgProvider();
			this.m_scalePerDiv_FFT.RpgTicksPerRevolution = 24;
			this.m_scalePerDiv_FFT.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;

			this.m_scalePerDiv_FFT.StepProvider = new LegacyLogarithmicSequenceProvider( LegacyLogarithmicSequenceProvider<double>.L125 );
			this.m_scalePerDiv_FFT.Value = 10.0;
			SetScpiCommand( m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision" ); 

			//
			// Reference position for FFT spectrum display
			//
			this.m_refPosition_FFT = new EnumParameter<YRefPosition>( true, null );
			this.m_refPosition_FFT.DefaultValue = YRefPosition.Top;
			this.m_refPosition_FFT.DisabledErrorMessage = "";
			this.m_refPosition_FFT.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.ReferencePosition;
			this.m_refPosition_FFT.Enabled = true;
			this.m_refPosition_FFT.Key = "YRefPosition";
			this.m_refPosition_FFT.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			this.m_refPosition_FFT.Value = YRefPosition.Top;
			SetScpiCommand( m_refPosition_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition" ); 

			//
			// View Select control
			//
			this.m_ViewSelect = new EnumParameter<ViewSelect>( true, null );
			this.m_ViewSelect.CustomerVisible = true;
			this.m_ViewSelect.DefaultValue = ViewSelect.RfSpectrum;
			this.m_ViewSelect.DisabledErrorMessage = "";
			this.m_ViewSelect.DisplayName = "View Select";
			this.m_ViewSelect.Enabled = true;
			this.m_ViewSelect.Key = "ViewSelect";
			this.m_ViewSelect.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			this.m_ViewSelect.Value = ViewSelect.RfSpectrum;
			// The view enum and the view number both bind to VIEW1 commands ([:SELect] and
			// NSELect), even though the FFT settings use VIEW2.
			SetScpiCommand( m_ViewSelect, "DISPlay:" + MeasNode + ":VIEW1[:SELect]" ); 

			//
			// View Select control
			//
			this.m_ViewSelectNum = new IntParameter();
			this.m_ViewSelectNum.Key = "ViewSelectNum";
			this.m_ViewSelectNum.DefaultValue = 2;
			this.m_ViewSelectNum.MinValue = 1;
			this.m_ViewSelectNum.MaxValue = 2;
			this.m_ViewSelectNum.Value = 2;
			SetScpiCommand( m_ViewSelectNum, "DISPlay:" + MeasNode + ":VIEW1:NSELect" ); 


			//
			// X reference value
			//
			this.m_XReferenceValue = new TimeParameter();
			this.m_XReferenceValue.CustomerVisible = true;
			this.m_XReferenceValue.DefaultValue = 0;
			this.m_XReferenceValue.DisabledErrorMessage = IbspResources.XRefValueDisabledMessage;
			this.m_XReferenceValue.DisplayName = IbspResources.XRefValueAF ;
			this.m_XReferenceValue.Enabled = true;
			this.m_XReferenceValue.FormattedValue = "5.0 us";
			this.m_XReferenceValue.Accuracy = AccuracyFactory.Fixed( 7 );
			this.m_XReferenceValue.Key = "XReferenceValue";
			this.m_XReferenceValue.MinValue = 0;
			this.m_XReferenceValue.MaxValue = 100;
			this.m_XReferenceValue.NanAllowed = false;
			// Both providers here step relative to the current X scale per division, looked up by
			// key in the base class's DataDictionary. With 70 µs/div, one knob tick moves the
			// reference by 7 µs and one key press by 70 µs. If that key has no entry at step time,
			// the step falls back to a proportional one based on the reference value itself.
			this.m_XReferenceValue.RpgProvider = new RelativeStepProvider( .1, "XScalePerDivision", base.DataDictionary );
			this.m_XReferenceValue.RpgTicksPerRevolution = 48;
			this.m_XReferenceValue.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			this.m_XReferenceValue.StepProvider = new RelativeStepProvider( 1.0, "XScalePerDivision", base.DataDictionary );
			this.m_XReferenceValue.Value = 0.0;
			this.m_XReferenceValue.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			// This is the only SCPI registration in the file that passes two extra true arguments.
			SetScpiCommand( m_XReferenceValue, ":DISPlay:ACLRatio:VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true ); 


			//
			// X scale per division
			//
			this.m_XScalePerDiv = new TimeParameter();
			m_XScalePerDiv.CustomerVisible = true;
			this.m_XScalePerDiv.DefaultValue = 300e-6;
			this.m_XScalePerDiv.MinValue = 1e-6;
			this.m_XScalePerDiv.MaxValue = 100;
			this.m_XScalePerDiv.DisabledErrorMessage = IbspResources.XScalePerDivDisabledMessage;
			this.m_XScalePerDiv.DisplayName = IbspResources.XScalePerDivAF;
			this.m_XScalePerDiv.Enabled = true;
			this.m_XScalePerDiv.FormattedValue = "5.0 us";
			this.m_XScalePerDiv.Accuracy = AccuracyFactory.Fixed( 7 );
			this.m_XScalePerDiv.Key = "XScalePerDivision";
			this.m_XScalePerDiv.NanAllowed = false;
			// The steps are proportional to the current scale: from 70 µs, one key press gives 77
			// µs and one knob tick gives 73.5 µs.
			this.m_XScalePerDiv.RpgProvider = new RelativeStepProvider( 0.05 );
			this.m_XScalePerDiv.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			this.m_XScalePerDiv.StepProvider = new RelativeStepProvider( 0.1 );
			this.m_XScalePerDiv.Value = 70e-6;
			this.m_XScalePerDiv.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			SetScpiCommand( m_XScalePerDiv, ":DISPlay:ACLRatio:VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision" ); 


			//
			// X Reference position for RF Envelope display
			//
			this.m_XRefPosition_RfEnv = new EnumParameter<BluetoothEnums.XRefPosition>( false, null );
			this.m_XRefPosition_RfEnv.Key = "XRefPosition_RfEnv";
			this.m_XRefPosition_RfEnv.DisplayName = "X Ref Position";
			this.m_XRefPosition_RfEnv.Members.Add( new EnumMemberInfo( XRefPosition.Left, "Left", "LEFT", 0, true, true ) );
			this.m_XRefPosition_RfEnv.Members.Add( new EnumMemberInfo( XRefPosition.Center, "Center", "CENTer", 1, true, true ) );
			this.m_XRefPosition_RfEnv.Members.Add( new EnumMemberInfo( XRefPosition.Right, "Right", "RIGHt", 2, true, true ) );
			this.m_XRefPosition_RfEnv.DefaultValue = XRefPosition.Left;
			this.m_XRefPosition_RfEnv.Value = this.m_XRefPosition_RfEnv.DefaultValue;
			this.m_XRefPosition_RfEnv.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			SetScpiCommand( m_XRefPosition_RfEnv, ":DISPlay:ACLRatio:VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition" ); 

			//
			// X Auto scaling for RF Envelope display
			//
			this.m_XAutoScale_RfEnv = new BooleanParameter();
			this.m_XAutoScale_RfEnv.Key = "XAutoScale_RfEnv";
			this.m_XAutoScale_RfEnv.DisplayName = "X Auto Scaling";
			this.m_XAutoScale_RfEnv.DefaultValue = true;
			this.m_XAutoScale_RfEnv.Value = true;
			this.m_XAutoScale_RfEnv.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			SetScpiCommand( m_XAutoScale_RfEnv, ":DISPlay:ACLRatio:VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle" ); 

			//
			//Power Class
			//
			this.m_PowerClass = new IntParameter();
			this.m_PowerClass.Key = "PowerClass";
			// Tied to POWER_CLASS_NUM, so the class ranges over 1..5 and class k matches ACLR
			// tables index k-1.
			this.m_PowerClass.MaxValue = POWER_CLASS_NUM;
			this.m_PowerClass.MinValue = 1;
			this.m_PowerClass.DefaultValue = 1;
			this.m_PowerClass.Value = 1;
			this.m_PowerClass.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			SetScpiCommand( m_PowerClass, "CALCulate:ACLRatio:LIMit:PCLass" ); 

			//Aclr limit settings
			m_AclrChannel1 = new RelativeAmplitudeParameter();
			m_AclrChannel1.Key = "ACLRChannel1";
			m_AclrChannel1.MaxValue = 90.0;
			m_AclrChannel1.MinValue = 0.0;
			// Each channel limit starts at the class 1 value and is bounded to 0..90 dB. Changing
			// the power class does not update these limits anywhere in this constructor.
			m_AclrChannel1.DefaultValue = ACLR1[0];
			m_AclrChannel1.Value = ACLR1[0];
			m_AclrChannel1.Enabled = true;
			m_AclrChannel1.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			m_AclrChannel1.FormatString = "{0:F2}dB";
			SetScpiCommand( m_AclrChannel1, "CALCulate:ACLRatio:LIMit:ACLR1" ); 

			m_AclrChannel2 = new RelativeAmplitudeParameter();
			m_AclrChannel2.Key = "ACLRChannel2";
			m_AclrChannel2.MaxValue = 90.0;
			m_AclrChannel2.MinValue = 0.0;
			m_AclrChannel2.DefaultValue = ACLR2[0];
			m_AclrChannel2.Value = ACLR2[0];
			m_AclrChannel2.Enabled = true;
			m_AclrChannel2.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			m_AclrChannel2.FormatString = "{0:F2}dB";
			SetScpiCommand( m_AclrChannel2, "CALCulate:ACLRatio:LIMit:ACLR2" ); 

			m_AclrChannel3 = new RelativeAmplitudeParameter();
			m_AclrChannel3.Key = "ACLRChannel3";
			m_AclrChannel3.MaxValue = 90.0;
			m_AclrChannel3.MinValue = 0.0;
			m_AclrChannel3.DefaultValue = ACLR3[0];
			m_AclrChannel3.Value = ACLR3[0];
			m_AclrChannel3.Enabled = true;
			m_AclrChannel3.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			m_AclrChannel3.FormatString = "{0:F2}dB";
			SetScpiCommand( m_AclrChannel3, "CALCulate:ACLRatio:LIMit:ACLR3" ); 


			//Aclr limit settings pclass 1
			m_PClass1AclrArray = new RelativeAmplitudeParameterArray();
			m_PClass1AclrArray.Key =  "PClass1AclrArray";
			m_PClass1AclrArray.MaximumValue = 90.0;
			m_PClass1AclrArray.MinimumValue = 0.0;
			// The size of 3 is set before the loop, which indexes elements 0..2 and reads ACLR_P1
			// at the same indexes.
			m_PClass1AclrArray.Size = 3;
			m_PClass1AclrArray.Enabled = true;
			m_PClass1AclrArray.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			// Every element gets its class default, a fixed 1 dB step for both the step key and
			// the knob, two-decimal accuracy and a dB format.
			for(int i = 0; i < 3; i++)
			{
				m_PClass1AclrArray[i].DefaultValue = ACLR_P1[i];
				m_PClass1AclrArray[i].Value = m_PClass1AclrArray[i].DefaultValue;
				m_PClass1AclrArray[i].StepProvider = new ConstantStepProvider(1);
				m_PClass1AclrArray[i].RpgProvider = new ConstantStepProvider(1);
				m_PClass1AclrArray[i].Accuracy = AccuracyFactory.Fixed(2);
				m_PClass1AclrArray[i].FormatString = "{0:F2}dB";
				m_PClass1AclrArray[i].FormattedValue = "74.00 dB";
			}
			// Array parameters are registered for both command and query through _scpiExtender,
			// instead of SetScpiCommand as the scalar parameters use.
			_scpiExtender.SetArrayScpiCommand( m_PClass1AclrArray, null, false );
			_scpiExtender.SetArrayScpiQuery( m_PClass1AclrArray, null, false );


			//Aclr limit settings pclass 2
			m_PClass2AclrArray = new RelativeAmplitudeParameterArray();
			m_PClass2AclrArray.Key =  "PClass2AclrArray";
			m_PClass2AclrArray.MaximumValue = 90.0;
			m_PClass2AclrArray.MinimumValue = 0.0;
			m_PClass2AclrArray.Size = 3;
			m_PClass2AclrArray.Enabled = true;
			m_PClass2AclrArray.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			for(int i = 0; i < 3; i++)
			{
				// Class 2 uses 74 dB for all three channels.
				m_PClass2AclrArray[i].DefaultValue = ACLR_P2[i];
				m_PClass2AclrArray[i].Value = m_PClass2AclrArray[i].DefaultValue;
				m_PClass2AclrArray[i].StepProvider = new ConstantStepProvider(1);
				m_PClass2AclrArray[i].RpgProvider = new ConstantStepProvider(1);
				m_PClass2AclrArray[i].Accuracy = AccuracyFactory.Fixed(2);
				m_PClass2AclrArray[i].FormatString = "{0:F2}dB";
				m_PClass2AclrArray[i].FormattedValue = "74.00 dB";
			}
			_scpiExtender.SetArrayScpiCommand( m_PClass2AclrArray, null, false );
			_scpiExtender.SetArrayScpiQuery( m_PClass2AclrArray, null, false );

			//Aclr limit settings pclass 3
			m_PClass3AclrArray = new RelativeAmplitudeParameterArray();
			m_PClass3AclrArray.Key =  "PClass3AclrArray";
			m_PClass3AclrArray.MaximumValue = 90.0;
			m_PClass3AclrArray.MinimumValue = 0.0;
			m_PClass3AclrArray.Size = 3;
			m_PClass3AclrArray.Enabled = true;
			m_PClass3AclrArray.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			for(int i = 0; i < 3; i++)
			{
				// Class 3 limits are 64, 74 and 84 dB for channels 1 to 3.
				m_PClass3AclrArray[i].DefaultValue = ACLR_P3[i];
				m_PClass3AclrArray[i].Value = m_PClass3AclrArray[i].DefaultValue;
				m_PClass3AclrArray[i].StepProvider = new ConstantStepProvider(1);
				m_PClass3AclrArray[i].RpgProvider = new ConstantStepProvider(1);
				m_PClass3AclrArray[i].Accuracy = AccuracyFactory.Fixed(2);
				m_PClass3AclrArray[i].FormatString = "{0:F2}dB";
				m_PClass3AclrArray[i].FormattedValue = "74.00 dB";
			}
			_scpiExtender.SetArrayScpiCommand( m_PClass3AclrArray, null, false );
			_scpiExtender.SetArrayScpiQuery( m_PClass3AclrArray, null, false );

			//Aclr limit settings pclass 4
			m_PClass4AclrArray = new RelativeAmplitudeParameterArray();
			m_PClass4AclrArray.Key =  "PClass4AclrArray";
			m_PClass4AclrArray.MaximumValue = 90.0;
			m_PClass4AclrArray.MinimumValue = 0.0;
			m_PClass4AclrArray.Size = 3;
			m_PClass4AclrArray.Enabled = true;
			m_PClass4AclrArray.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			for(int i = 0; i < 3; i++)
			{
				// Class 4 limits are 54, 64 and 74 dB.
				m_PClass4AclrArray[i].DefaultValue = ACLR_P4[i];
				m_PClass4AclrArray[i].Value = m_PClass4AclrArray[i].DefaultValue;
				m_PClass4AclrArray[i].StepProvider = new ConstantStepProvider(1);
				m_PClass4AclrArray[i].RpgProvider = new ConstantStepProvider(1);
				m_PClass4AclrArray[i].Accuracy = AccuracyFactory.Fixed(2);
				m_PClass4AclrArray[i].FormatString = "{0:F2}dB";
				m_PClass4AclrArray[i].FormattedValue = "74.00 dB";
			}
			_scpiExtender.SetArrayScpiCommand( m_PClass4AclrArray, null, false );
			_scpiExtender.SetArrayScpiQuery( m_PClass4AclrArray, null, false );


			//Aclr limit settings pclass 5
			m_PClass5AclrArray = new RelativeAmplitudeParameterArray();
			m_PClass5AclrArray.Key =  "PClass5AclrArray";
			m_PClass5AclrArray.MaximumValue = 90.0;
			m_PClass5AclrArray.MinimumValue = 0.0;
			m_PClass5AclrArray.Size = 3;
			m_PClass5AclrArray.Enabled = true;
			m_PClass5AclrArray.SaveRecallType = SaveRecallTypes.VolatileArraysOnly;
			for(int i = 0; i < 3; i++)
			{
				// Class 5 limits are 43, 53 and 64 dB, the lowest of the five classes.
				m_PClass5AclrArray[i].DefaultValue = ACLR_P5[i];
				m_PClass5AclrArray[i].Value = m_PClass5AclrArray[i].DefaultValue;
				m_PClass5AclrArray[i].StepProvider = new ConstantStepProvider(1);
				m_PClass5AclrArray[i].RpgProvider = new ConstantStepProvider(1);
				m_PClass5AclrArray[i].Accuracy = AccuracyFactory.Fixed(2);
				m_PClass5AclrArray[i].FormatString = "{0:F2}dB";
				m_PClass5AclrArray[i].FormattedValue = "74.00 dB";
			}
			_scpiExtender.SetArrayScpiCommand( m_PClass5AclrArray, null, false );
			_scpiExtender.SetArrayScpiQuery( m_PClass5AclrArray, null, false );
			#endregion
		}
		#endregion

		#region Custom Step Providers

		/// <summary>
		/// Knob step provider for the scale per division: steps by 0.1 dB
		/// below 1 dB and by whole dB above.
		/// </summary>
		public class ScalePerDivisionRpgProvider : INumericStepProvider<double>
		{
			/// <summary>
			/// Below 1 dB the value moves 0.1 dB per tick, and at or above 1 dB it moves one whole
			/// dB per tick, snapping to whole numbers. A turn that crosses 1.0 uses 0.1 dB ticks up
			/// to 1.0 and whole dB after that. The result is not clamped to the parameter's 0.1..20
			/// range here.
			/// </summary>
			public double GetNextValue( double curVal, int stepCount )
			{
				double returnVal;
				if ( stepCount > 0 )
				{
					if ( curVal < 1.0 )
					{
						// Round(10 × (1 − curVal)) is the number of 0.1 dB ticks needed to reach
						// 1.0. From 0.7 with 2 ticks, 3 ≥ 2, so the result is 0.9. With 5 ticks, 3
						// ticks reach 1.0 and the other 2 add whole dB: 5 + 1 − 3 = 3.
						if ( System.Math.Round( 10.0 * ( 1.0 - curVal ) ) >= (double)stepCount )
							returnVal = ( curVal + 0.1 * stepCount );
						else
							returnVal = ( stepCount + 1 - ( System.Math.Round( 10.0 * ( 1.0 - curVal ) ) ) );
					}
					else
					{
						// Fractional values snap down first: 2.5 with one tick up gives 3, and
						// with two ticks gives 4.
						returnVal = System.Math.Floor( curVal ) + (double)stepCount;
					}
				}
				else
				{
					// Exactly 1.0 turned down falls through to the 0.1 dB branch, so it goes to
					// 0.9.
					if ( curVal > 1.0 ) 
					{
						// Ceiling snaps a fractional value up before stepping down: 2.5 with −1
						// gives 2. If the whole-dB steps pass 1.0, the rest become 0.1 dB steps:
						// 3.0 with −4 gives a sum of −1, so the result is 1.0 + 0.1 × (−2) = 0.8,
						// passing 2, 1 and 0.9 on the way.
						if ( System.Math.Ceiling( curVal) + (double)stepCount > 0.0 )
							returnVal = System.Math.Ceiling( curVal ) + (double)stepCount;
						else
							returnVal = 1.0 + 0.1 * ( System.Math.Ceiling( curVal) + (double)stepCount - 1.0);
					}
					else
					{
						// Here the 0.1 dB steps are taken directly: 0.5 with −2 gives 0.3.
						returnVal = ( curVal + 0.1 * stepCount );
					}
				}
				return returnVal;
			}
		}

		/// <summary>
		/// Amplitude step provider that steps by a multiple of the
		/// current scale per division (at least 0.1).
		/// </summary>
		public class ReferenceLevelStepProvider : INumericStepProvider<double>
		{
			private double m_multiplier;
			private string m_scalePerDivisionKey;
			private IDataDictionary m_data;

			/// <summary>
			/// The key names the scale-per-division parameter to read, and the multiplier scales
			/// it. The constructor uses 1.0 for the step key and 0.1 for the knob.
			/// </summary>
			public ReferenceLevelStepProvider( IDataDictionary data, string scalePerDivisionKey, double multiplier )
			{
				m_data = data;
				m_scalePerDivisionKey = scalePerDivisionKey;
				m_multiplier = multiplier;
			}

		    #region INumericStepProvider<double> Members

		    /// <summary>
		    /// Moves the value by count times multiplier times the current scale per division. The
		    /// scale is read fresh on every call, so the step size follows later changes to it. For
		    /// example, 2.0 dBm with multiplier 1.0, a scale of 10 dB and count 3 gives 32 dBm.
		    /// </summary>
		    public double GetNextValue( double curValue, int count )
			{
				// A NaN level is returned unchanged rather than stepped.
				if ( double.IsNaN( curValue ) )
					return curValue;

				// The dictionary must hold a parameter under this key whose Value is a boxed
				// double, or the unboxing cast throws.
				double scalePerDivision = m_multiplier * (double)( (IDataObject)m_data.SafeGet<IParameter>( m_scalePerDivisionKey ) ).Value;
				// The floor keeps the step from shrinking below 0.1. A 0.5 dB scale with the knob
				// multiplier of 0.1 would give 0.05, so 0.1 is used instead.
				if ( scalePerDivision < 0.1 ) { scalePerDivision = 0.1; }
				return curValue + ( count * scalePerDivision );
			}
		    #endregion
		}

		/// <summary>
		/// Numeric step provider that provides a value relative to the curent value
		/// </summary>
		public class RelativeStepProvider : INumericStepProvider<double>
		{
			private double m_multiplier;
			private string m_relativeToParameter;
			private IDataDictionary m_data;

			/// <summary>
			/// With this constructor the relative key stays null, so GetNextValue always steps in
			/// proportion to the current value.
			/// </summary>
			public RelativeStepProvider( double multiplier )
			{
				m_multiplier = multiplier;
			}

			/// <summary>
			/// The dictionary is stored and the other parameter is looked up by key only when a
			/// step is taken, so that parameter may be created after this provider.
			/// </summary>
			public RelativeStepProvider( double multiplier, string relativeTo, IDataDictionary dd )
				: this( multiplier )
			{
				m_relativeToParameter = relativeTo;
				m_data = dd;
			}

		    #region INumericStepProvider<double> Members

		    /// <summary>
		    /// This is a linear step in units of another parameter when the key resolves, and
		    /// otherwise a step proportional to the value itself. For example, 3 ms with multiplier
		    /// 0.1 and stepCount −1 gives 2.7 ms. A current value of 0 stays at 0 in the
		    /// proportional case.
		    /// </summary>
		    public double GetNextValue( double currentValue, int stepCount )
			{
				double retVal;
				// Both the key and its dictionary entry must be non-null to use the other
				// parameter's value. If either is missing, the proportional step below is used.
				if ( m_relativeToParameter != null && m_data[m_relativeToParameter] != null )
					retVal = currentValue + ( ( (IParameter<double>)m_data.SafeGet<IDoubleParameter>( m_relativeToParameter ) ).Value * m_multiplier * stepCount );
				else
					retVal = currentValue + ( currentValue * m_multiplier * stepCount );

				return retVal;
			}
		    #endregion
		}

		/// <summary>
		/// Numeric step provider that steps the spec marker by a fixed 100 kHz
		/// </summary>
		public class RelativeSpecMarkerStepProvider : INumericStepProvider<double>
		{
			private double m_multiplier;
			private string m_relativeToParameter;
			private IDataDictionary m_data;

			/// <summary>
			/// The multiplier is stored, but the step computed below does not depend on it.
			/// </summary>
			public RelativeSpecMarkerStepProvider( double multiplier )
			{
				m_multiplier = multiplier;
			}

			public RelativeSpecMarkerStepProvider( double multiplier, string relativeTo, IDataDictionary dd )
				: this( multiplier )
			{
				m_relativeToParameter = relativeTo;
				m_data = dd;
			}

		    #region INumericStepProvider<double> Members

		    /// <summary>
		    /// Whichever branch runs first, the final assignment sets the result to 100 kHz per
		    /// step.
		    /// </summary>
		    public double GetNextValue( double currentValue, int stepCount )
			{
				double retVal;
				if ( m_relativeToParameter != null && m_data[m_relativeToParameter] != null )
					retVal = currentValue + ( 100e3 * stepCount);
				else
					retVal = currentValue + ( currentValue * m_multiplier * stepCount );
				// For example, 2.4 GHz with stepCount −3 gives 2.3997 GHz. There is no rounding to
				// a grid, so a value off a 100 kHz boundary stays off it.
				retVal = currentValue + (100e3 * stepCount);

				return retVal;
			}
		    #endregion
		}
		#endregion
	}
}
