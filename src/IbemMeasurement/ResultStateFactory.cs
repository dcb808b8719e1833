/*
 * Builds the parameter objects that hold one measurement's results: the trace lists, the
 * band-power lists and their limits, the reference and ±1 MHz power readings, the exception
 * counts, the burst counter and the FFT and sampling settings. The constructor is the only member.
 * It reads the platform database table from the supplied data dictionary, then creates each
 * parameter in turn and gives it a key, starting values, formatting and visibility. Every
 * parameter is stored in a private field and marked SaveRecallType.None. Only the lower bound of
 * StartFreq depends on the platform data; every other setting is fixed here.
 */
using System;
using System.Collections;
using BriroDor.Measurements.IbemMeasurement;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement
{

	/// <summary>
	/// This is a state factory that creates parameters for use in the Result State.
	/// </summary>
	[
		System.ComponentModel.DesignerCategory("")
	]
	internal class ResultStateFactory : BriroDor.Application.StateFactoryBase
	{
    /// <summary>
    /// Holds a whole array of float list parameters, sized from Constants.TRACE_NUM, apart from the
    /// individually keyed traces below.
    /// </summary>
    private SAListParameterArray<float> m_traceArray;
    private SAListParameter<float> m_SpectrumTrace;

    // Define RF envelope trace parameter
    private SAListParameter<float> m_RfEnvelopeTrace;

    // Define IQ raw trace parameter
    private SAListParameter<float> m_IqRawDataTrace;

    // Define TX Band powers list parameter
    private SAListParameter<double> m_BandPowers;

    // Define TX Reference Channel power.
    private IAmplitudeParameter m_TxRefPower;
    /// <summary>
    /// Relative readings in dB, unlike the absolute dBm readings of m_TxRefPower and the Max
    /// fields.
    /// </summary>
    private IRelativeAmplitudeParameter m_Pos1MHzTxPower;
    private IRelativeAmplitudeParameter m_Neg1MHzTxPower;
    /// <summary>
    /// Band edges for the band-power list, given fixed values in the constructor rather than
    /// platform values.
    /// </summary>
    private IFrequencyParameter m_BandPowersStartFreq;
    private IFrequencyParameter m_BandPowersStopFreq;
    /// <summary>
    /// Integer index that is range-checked against -999 to 999 and starts at 3.
    /// </summary>
    private IIntParameter m_TxRefIndex;
    /// <summary>
    /// Both of the exception counters below start at -1 for their default and their current value.
    /// </summary>
    private IIntParameter m_NumOfExceptions;
    /// <summary>
    /// The Max counterparts of the readings are all absolute AmplitudeParameters in dBm, including
    /// the two whose plain versions are relative.
    /// </summary>
    private IAmplitudeParameter m_MaxTxRefPower;
    private IAmplitudeParameter m_MaxPos1MHzTxPower;
    private IAmplitudeParameter m_MaxNeg1MHzTxPower;
    private IIntParameter m_MaxNumOfExceptions;
    /// <summary>
    /// Float lists that sit beside the double-valued m_BandPowers, each capped at 81 entries.
    /// </summary>
    private SAListParameter<float> m_LimitBandPowers;
    private SAListParameter<float> m_BandPowerLimitTest;
    /// <summary>
    /// Integer counter that starts at zero.
    /// </summary>
    private IIntParameter m_CurrentBurst;
    /// <summary>
    /// Sampling and frequency-axis numbers for the computed traces.
    /// </summary>
    private IDoubleParameter m_SampleRate;
    private IDoubleParameter m_StartFreq;
    private IDoubleParameter m_DeltaFreq;
    private IIntParameter m_FftPoints;
    private IIntParameter m_DemodPoints;
    private IAmplitudeParameter m_MaxRFEnvPower;

		/// <summary>
		/// A <see cref="BriroDor.Measurements.IbemMeasurement.ResultStateFactory" /> object is
		/// constructed with the "IbemResultStateFactory" name.
		/// </summary>
		public ResultStateFactory(IDataDictionary data)
		: base ("IbemResultStateFactory")
		{
      // Get platform data from PlatformDatabase.
      Hashtable soft_data = data["PlatformDatabase"] as Hashtable;

      // Size takes an int, so the constant is cast.
      m_traceArray = new SAListParameterArray<float>();
      m_traceArray.SaveRecallType = SaveRecallType.None;
      m_traceArray.Key = "ResultTraceArray";
      m_traceArray.Size = (int)Constants.TRACE_NUM;
      m_traceArray.SaveRecallType = SaveRecallType.None;

      // Make result trace parameter.
      m_RfEnvelopeTrace = new SAListParameter<float>();
      // Hidden result trace whose default is a single zero point, so it never starts as an empty
      // list; Value is assigned the DefaultValue object.
      m_RfEnvelopeTrace.CustomerVisible = false;
      m_RfEnvelopeTrace.DefaultValue = new SAListValue<float>(new float[1] { 0 });
      m_RfEnvelopeTrace.DisabledErrorMessage = "";
      m_RfEnvelopeTrace.Enabled = true;
      m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
      m_RfEnvelopeTrace.SaveRecallType = SaveRecallType.None;
      m_RfEnvelopeTrace.Value = m_RfEnvelopeTrace.DefaultValue;

      // Spectrum trace set up the same way as the RF envelope trace, with a one-point zero
      // default.
      m_SpectrumTrace = new SAListParameter<float>();
      m_SpectrumTrace.CustomerVisible = false;
      m_SpectrumTrace.DefaultValue = new SAListValue<float>(new float[1] { 0 });
      m_SpectrumTrace.DisabledErrorMessage = "";
      m_SpectrumTrace.Enabled = true;
      m_SpectrumTrace.Key = "SpectrumTrace";
      m_SpectrumTrace.SaveRecallType = SaveRecallType.None;
      m_SpectrumTrace.Value = m_SpectrumTrace.DefaultValue;

      m_IqRawDataTrace = new SAListParameter<float>();
      m_IqRawDataTrace.CustomerVisible = false;
      // Unlike the other two traces, the raw IQ default holds two entries of -999 rather than one
      // zero.
      m_IqRawDataTrace.DefaultValue = new SAListValue<float>(new float[] { -999, -999 });
      m_IqRawDataTrace.DisabledErrorMessage = "";
      m_IqRawDataTrace.Enabled = true;
      m_IqRawDataTrace.Key = "IqRawDataTrace";
      m_IqRawDataTrace.SaveRecallType = SaveRecallType.None;
      m_IqRawDataTrace.Value = m_IqRawDataTrace.DefaultValue;

      #region Band Powers Limit Test
      // Fills an 81-entry default with 2f in every slot, e.g. index 0 through 80 all read 2.
      float[] defaultBandPowersLimitTest = new float[81];
      for (int i = 0; i < defaultBandPowersLimitTest.Length; i++)
      {
        defaultBandPowersLimitTest[i] = 2f;
      }

      m_BandPowerLimitTest = new SAListParameter<float>();
      // The cap of 81 equals the length of the pre-filled default, so the full default fits.
      m_BandPowerLimitTest.MaxLength = 81;
      m_BandPowerLimitTest.Key = "BandPowersLimitTest";
      // The same array is passed to both Value and DefaultValue.
      m_BandPowerLimitTest.Value = new SAListValue<float>(defaultBandPowersLimitTest);
      m_BandPowerLimitTest.DefaultValue = new SAListValue<float>(defaultBandPowersLimitTest);
      m_BandPowerLimitTest.SaveRecallType = SaveRecallType.None;
      #endregion

      #region Band Powers

      // The only double-valued list here; it starts as a single NaN placeholder and may grow to 81
      // entries.
      m_BandPowers = new SAListParameter<double>();
      m_BandPowers.CustomerVisible = true;
      m_BandPowers.DisabledErrorMessage = "";
      m_BandPowers.Enabled = true;
      m_BandPowers.Value = new SAListValue<double>(new double[1] { double.NaN });
      m_BandPowers.DefaultValue = new SAListValue<double>(new double[1] { double.NaN });
      m_BandPowers.Key = "BandPowers";
      m_BandPowers.SaveRecallType = SaveRecallType.None;
      m_BandPowers.MaxLength = 81;

      // Float companion list with the same 81-entry cap and a single NaN placeholder.
      m_LimitBandPowers = new SAListParameter<float>();
      m_LimitBandPowers.CustomerVisible = true;
      m_LimitBandPowers.DisabledErrorMessage = "";
      m_LimitBandPowers.Enabled = true;
      m_LimitBandPowers.Key = "LimitBandPowers";
      m_LimitBandPowers.SaveRecallType = SaveRecallType.None;
      m_LimitBandPowers.MaxLength = 81;
      m_LimitBandPowers.Value = new SAListValue<float>(new float[1] { float.NaN });
      m_LimitBandPowers.DefaultValue = new SAListValue<float>(new float[1] { float.NaN });
      #endregion

      #region Q4 Result

      // No DefaultValue is set for the reference power; F2 formatting shows two decimals with a
      // dBm suffix, e.g. -12.3456 displays as "-12.35dBm".
      m_TxRefPower = new AmplitudeParameter();
      m_TxRefPower.CustomerVisible = false;
      m_TxRefPower.DisabledErrorMessage = "";
      m_TxRefPower.Enabled = true;
      m_TxRefPower.Key = "TxRefPower";
      m_TxRefPower.FormatString = "{0:F2}dBm";
      m_TxRefPower.SaveRecallType = SaveRecallType.None;

      // The relative offsets default to NaN and display with a dB suffix, e.g. 3.5 shows as
      // "3.50dB".
      m_Pos1MHzTxPower = new RelativeAmplitudeParameter();
      m_Pos1MHzTxPower.CustomerVisible = false;
      m_Pos1MHzTxPower.DisabledErrorMessage = "";
      m_Pos1MHzTxPower.Enabled = true;
      m_Pos1MHzTxPower.Key = "Pos1MHzTxPower";
      m_Pos1MHzTxPower.DefaultValue = double.NaN;
      m_Pos1MHzTxPower.FormatString = "{0:F2}dB";
      m_Pos1MHzTxPower.SaveRecallType = SaveRecallType.None;

      m_Neg1MHzTxPower = new RelativeAmplitudeParameter();
      m_Neg1MHzTxPower.CustomerVisible = false;
      m_Neg1MHzTxPower.DisabledErrorMessage = "";
      m_Neg1MHzTxPower.Enabled = true;
      m_Neg1MHzTxPower.Key = "Neg1MHzTxPower";
      m_Neg1MHzTxPower.DefaultValue = double.NaN;
      m_Neg1MHzTxPower.FormatString = "{0:F2}dB";
      m_Neg1MHzTxPower.SaveRecallType = SaveRecallType.None;

      // Start and stop get a direct Value with no DefaultValue; the stop, 2480000000.0, lies
      // 78000000.0 above the start.
      m_BandPowersStartFreq = new FrequencyParameter();
      m_BandPowersStartFreq.CustomerVisible = false;
      m_BandPowersStartFreq.DisabledErrorMessage = "";
      m_BandPowersStartFreq.Enabled = true;
      m_BandPowersStartFreq.Value = 2402000000.0;
      m_BandPowersStartFreq.Key = "BandPowersStartFreq";
      m_BandPowersStartFreq.SaveRecallType = SaveRecallType.None;

      m_BandPowersStopFreq = new FrequencyParameter();
      m_BandPowersStopFreq.CustomerVisible = false;
      m_BandPowersStopFreq.DisabledErrorMessage = "";
      m_BandPowersStopFreq.Enabled = true;
      m_BandPowersStopFreq.Value = 2480000000.0;
      m_BandPowersStopFreq.Key = "BandPowersStopFreq";
      m_BandPowersStopFreq.SaveRecallType = SaveRecallType.None;

      // Value is taken from DefaultValue, so the index starts at 3, well inside the -999 to 999
      // bounds.
      m_TxRefIndex = new IntParameter();
      m_TxRefIndex.CustomerVisible = false;
      m_TxRefIndex.DefaultValue = 3;
      m_TxRefIndex.DisplayName = "Tx Channel";
      m_TxRefIndex.Enabled = true;
      m_TxRefIndex.Key = "TxRefIndex";
      m_TxRefIndex.SaveRecallType = SaveRecallType.None;
      m_TxRefIndex.Value = m_TxRefIndex.DefaultValue;
      m_TxRefIndex.MinValue = -999;
      m_TxRefIndex.MaxValue = 999;

      // DefaultValue and Value are both set explicitly to -1, so the count begins below zero
      // rather than at 0.
      m_NumOfExceptions = new IntParameter();
      m_NumOfExceptions.CustomerVisible = false;
      m_NumOfExceptions.DefaultValue = -1;
      m_NumOfExceptions.DisplayName = "Bumber of Exception";
      m_NumOfExceptions.Enabled = true;
      m_NumOfExceptions.Key = "NumOfExceptions";
      m_NumOfExceptions.SaveRecallType = SaveRecallType.None;
      m_NumOfExceptions.Value = -1;


      // Absolute maximum of the reference power, shown with two decimals and a dBm suffix and
      // given no NaN default.
      m_MaxTxRefPower = new AmplitudeParameter();
      m_MaxTxRefPower.CustomerVisible = false;
      m_MaxTxRefPower.DisabledErrorMessage = "";
      m_MaxTxRefPower.Enabled = true;
      m_MaxTxRefPower.Key = "MaxTxRefPower";
      m_MaxTxRefPower.FormatString = "{0:F2}dBm";
      m_MaxTxRefPower.SaveRecallType = SaveRecallType.None;

      // Both Max offset readings default to NaN like their relative counterparts but are formatted
      // in dBm.
      m_MaxPos1MHzTxPower = new AmplitudeParameter();
      m_MaxPos1MHzTxPower.CustomerVisible = false;
      m_MaxPos1MHzTxPower.DisabledErrorMessage = "";
      m_MaxPos1MHzTxPower.Enabled = true;
      m_MaxPos1MHzTxPower.Key = "MaxPos1MHzTxPower";
      m_MaxPos1MHzTxPower.DefaultValue = double.NaN;
      m_MaxPos1MHzTxPower.FormatString = "{0:F2}dBm";
      m_MaxPos1MHzTxPower.SaveRecallType = SaveRecallType.None;

      m_MaxNeg1MHzTxPower = new AmplitudeParameter();
      m_MaxNeg1MHzTxPower.CustomerVisible = false;
      m_MaxNeg1MHzTxPower.DisabledErrorMessage = "";
      m_MaxNeg1MHzTxPower.Enabled = true;
      m_MaxNeg1MHzTxPower.Key = "MaxNeg1MHzTxPower";
      m_MaxNeg1MHzTxPower.DefaultValue = double.NaN;
      m_MaxNeg1MHzTxPower.FormatString = "{0:F2}dBm";
      m_MaxNeg1MHzTxPower.SaveRecallType = SaveRecallType.None;

      // Mirrors m_NumOfExceptions, starting at -1 for both its default and its value.
      m_MaxNumOfExceptions = new IntParameter();
      m_MaxNumOfExceptions.CustomerVisible = false;
      m_MaxNumOfExceptions.DefaultValue = -1;
      m_MaxNumOfExceptions.DisplayName = "Bumber of Exceptiond";
      m_MaxNumOfExceptions.Enabled = true;
      m_MaxNumOfExceptions.Key = "MaxNumOfExceptions";
      m_MaxNumOfExceptions.SaveRecallType = SaveRecallType.None;
      m_MaxNumOfExceptions.Value = -1;

      // Burst counter with zero as both default and starting value.
      m_CurrentBurst = new IntParameter();
      m_CurrentBurst.CustomerVisible = false;
      m_CurrentBurst.DefaultValue = 0;
      m_CurrentBurst.Key = "CurrentBurst";
      m_CurrentBurst.SaveRecallType = SaveRecallType.None;
      m_CurrentBurst.Value = 0;
      #endregion

      #region
      // A sample rate below 0 is rejected by MinValue; the value starts at the default 1E6.
      m_SampleRate = new DoubleParameter();
      m_SampleRate.CustomerVisible = false;
      m_SampleRate.Key = "SampleRate";
      m_SampleRate.MinValue = 0;
      m_SampleRate.DefaultValue = 1E6;
      m_SampleRate.Value = m_SampleRate.DefaultValue;
      m_SampleRate.SaveRecallType = SaveRecallType.None;

      // Key contains a space, unlike the other keys; the same holds for Delta Freq.
      m_StartFreq = new DoubleParameter();
      m_StartFreq.Key = "Start Freq";
      m_StartFreq.FormatString = "{0:A5}";
      m_StartFreq.FormattedValue = "1.0000";
      // The platform table must contain FreqMin as a boxed double, since the unboxing cast
      // succeeds only for that exact type.
      m_StartFreq.MinValue = (double)soft_data["FreqMin"]; 
      // Default and value are both 0 and do not depend on the FreqMin read above.
      m_StartFreq.DefaultValue = 0;			
      m_StartFreq.Value = 0;						
      m_StartFreq.SaveRecallType = SaveRecallType.None;

      // Frequency step with a lower bound of 0 and a starting value of 0.
      m_DeltaFreq = new DoubleParameter();
      m_DeltaFreq.Key = "Delta Freq";
      m_DeltaFreq.FormatString = "{0:A5}";
      m_DeltaFreq.FormattedValue = "1.0000";
      m_DeltaFreq.MinValue = 0;
      m_DeltaFreq.DefaultValue = 0; 
      m_DeltaFreq.Value = 0;	
      m_DeltaFreq.SaveRecallType = SaveRecallType.None;

      // No minimum or maximum is set on the FFT and demodulation point counts.
      m_FftPoints = new IntParameter();
      m_FftPoints.CustomerVisible = false;
      m_FftPoints.DefaultValue = 10000;
      m_FftPoints.DisplayName = "FFT Points";
      m_FftPoints.Enabled = true;
      m_FftPoints.Key = "FftPoints";
      m_FftPoints.SaveRecallType = SaveRecallType.None;
      m_FftPoints.Value = 1;

      m_DemodPoints = new IntParameter();
      m_DemodPoints.CustomerVisible = false;
      m_DemodPoints.DefaultValue = 10000;
      m_DemodPoints.DisplayName = "Demod Points";
      m_DemodPoints.Enabled = true;
      m_DemodPoints.Key = "DemodPoints";
      m_DemodPoints.SaveRecallType = SaveRecallType.None;
      m_DemodPoints.Value = 1;

      // Max RF Envelope power.
      m_MaxRFEnvPower = new AmplitudeParameter();
      m_MaxRFEnvPower.CustomerVisible = false;
      // Default and current value are both -10, shown under the display name Max RFEnv Power.
      m_MaxRFEnvPower.DefaultValue = -10;
      m_MaxRFEnvPower.DisplayName = "Max RFEnv Power";
      m_MaxRFEnvPower.Enabled = true;
      m_MaxRFEnvPower.Key = "MaxRFEnvPower";
      m_MaxRFEnvPower.SaveRecallType = SaveRecallType.None;
      m_MaxRFEnvPower.Value = -10;
      #endregion
		}//end ResultStateFactory
	}//end class ResultStateFactory
}//end namespace BriroDor.Measurements.IbemMeasurement
