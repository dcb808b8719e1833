/*
 * Builds, in a single constructor, the set of result parameters a transmit-analysis measurement
 * reports. Each parameter is kept in a private field and identified by a string Key. Traces are
 * float lists seeded from a one-element array holding -999. Numeric results are mostly
 * four-element arrays whose entries start at NaN, with NaN allowed, or at -1, with a unit, format
 * string and range fixed per result. The data dictionary must carry a "PlatformDatabase" Hashtable
 * whose "FreqMin" entry becomes the lower bound of the start frequency. Most parameters are hidden
 * and kept out of save/recall; the detected packet type and the demod point count are the two
 * marked for save/recall with the measurement.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.BTEnums;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Matters only at design time: an empty category keeps Visual Studio from offering a designer
    /// view for the class. Run-time behaviour is unaffected.
    /// </summary>
    [DesignerCategory("")]
    internal class ResultStateFactory : StateFactoryBase
    {
	    /// <summary>
	    /// Receives the measurement's data dictionary and passes the fixed name
	    /// "CBluetoothResultStateFactory" to the base class. Apart from this constructor the class
	    /// holds only fields, so every parameter's initial configuration lives here. Each block
	    /// builds one parameter completely before the next begins.
	    /// </summary>
	    public ResultStateFactory(IDataDictionary data) : base ("CBluetoothResultStateFactory")
	    {
	        // The as-cast yields null when the stored object is not a Hashtable. In that case the
	        // FreqMin read for Start Freq further down throws a NullReferenceException, so the
	        // dictionary must already hold this entry when the factory is created.
	        var platformDatabase = data["PlatformDatabase"] as System.Collections.Hashtable;

	        // All eight single-trace parameters below take both their DefaultValue and their Value
	        // from this one array, whose only element is -999.
	        float[] initialTraceArray = new []{-999f};

            // Size 8 gives this list-parameter array eight float-list traces under the key
            // "ResultTraceArray". SaveRecallType None keeps it out of save/recall.
            m_traceArray = new SAListParameterArray<float> ();
            m_traceArray.SaveRecallType = SaveRecallEnum.None;
            m_traceArray.Key = "ResultTraceArray";
            m_traceArray.Size = 8;
            m_traceArray.SaveRecallType = SaveRecallEnum.None;
            for (int index = 0; index < 8; index++)
            {
            }

            // The eight single-trace blocks set the same properties to the same values and differ
            // only in the field and its Key, here "DemodWaveform". None of them reads another
            // field, so their order does not matter. A new trace should follow this pattern with a
            // Key not used elsewhere in this constructor.
            m_DemodWaveform = new SAListParameter<float> ();
            m_DemodWaveform.CustomerVisible = false;
            m_DemodWaveform.DefaultValue = new SAListValue<float> (initialTraceArray);
            m_DemodWaveform.DisabledErrorMessage = "";
            m_DemodWaveform.Enabled = true;
            m_DemodWaveform.Key = "DemodWaveform";
            m_DemodWaveform.SaveRecallType = SaveRecallEnum.None;
            m_DemodWaveform.Value = new SAListValue<float> (initialTraceArray);
            _demodBitsTrace = new SAListParameter<float>();
            _demodBitsTrace.CustomerVisible = false;
            _demodBitsTrace.DefaultValue = new SAListValue<float>(initialTraceArray);
            _demodBitsTrace.DisabledErrorMessage = "";
            _demodBitsTrace.Enabled = true;
            _demodBitsTrace.Key = "DemodBitsTrace";
            _demodBitsTrace.SaveRecallType = SaveRecallEnum.None;
            _demodBitsTrace.Value = new SAListValue<float>(initialTraceArray);
            // Built between the demod traces and the spectrum trace, although its field is
            // declared after all the other traces; nothing depends on that placement.
            _LEAdvATrace = new SAListParameter<float>();
            _LEAdvATrace.CustomerVisible = false;
            _LEAdvATrace.DefaultValue = new SAListValue<float>(initialTraceArray);
            _LEAdvATrace.DisabledErrorMessage = "";
            _LEAdvATrace.Enabled = true;
            _LEAdvATrace.Key = "LEAdvATrace";
            _LEAdvATrace.SaveRecallType = SaveRecallEnum.None;
            _LEAdvATrace.Value = new SAListValue<float>(initialTraceArray);
            m_SpectrumTrace = new SAListParameter<float>();
            m_SpectrumTrace.CustomerVisible = false;
            m_SpectrumTrace.DefaultValue = new SAListValue<float>(initialTraceArray);
            m_SpectrumTrace.DisabledErrorMessage = "";
            m_SpectrumTrace.Enabled = true;
            m_SpectrumTrace.Key = "SpectrumTrace";
            m_SpectrumTrace.SaveRecallType = SaveRecallEnum.None;
            m_SpectrumTrace.Value = new SAListValue<float>(initialTraceArray);
            m_RfEnvelopeTrace = new SAListParameter<float>();
            m_RfEnvelopeTrace.CustomerVisible = false;
            m_RfEnvelopeTrace.DefaultValue = new SAListValue<float>(initialTraceArray);
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.Enabled = true;
            m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_RfEnvelopeTrace.SaveRecallType = SaveRecallEnum.None;
            m_RfEnvelopeTrace.Value = new SAListValue<float>(initialTraceArray);
            m_BlockFreqErrorTrace = new SAListParameter<float>();
            m_BlockFreqErrorTrace.CustomerVisible = false;
            m_BlockFreqErrorTrace.DefaultValue = new SAListValue<float>(initialTraceArray);
            m_BlockFreqErrorTrace.DisabledErrorMessage = "";
            m_BlockFreqErrorTrace.Enabled = true;
            m_BlockFreqErrorTrace.Key = "BlockFreqErrorTrace";
            m_BlockFreqErrorTrace.SaveRecallType = SaveRecallEnum.None;
            m_BlockFreqErrorTrace.Value = new SAListValue<float> (initialTraceArray);
            m_RmsDevmTrace = new SAListParameter<float> ();
            m_RmsDevmTrace.CustomerVisible = false;
            m_RmsDevmTrace.DefaultValue = new SAListValue<float> (initialTraceArray);
            m_RmsDevmTrace.DisabledErrorMessage = "";
            m_RmsDevmTrace.Enabled = true;
            m_RmsDevmTrace.Key = "RmsDevmTrace";
            m_RmsDevmTrace.SaveRecallType = SaveRecallEnum.None;
            m_RmsDevmTrace.Value = new SAListValue<float> (initialTraceArray);
            m_PeakDevmTrace = new SAListParameter<float> ();
            m_PeakDevmTrace.CustomerVisible = false;
            m_PeakDevmTrace.DefaultValue = new SAListValue<float> (initialTraceArray);
            m_PeakDevmTrace.DisabledErrorMessage = "";
            m_PeakDevmTrace.Enabled = true;
            m_PeakDevmTrace.Key = "PeakDevmTrace";
            m_PeakDevmTrace.SaveRecallType = SaveRecallEnum.None;
            m_PeakDevmTrace.Value = new SAListValue<float> (initialTraceArray);

            // One-element int array. -1 is set both as the array-level DefaultValue and as the
            // element's Value. The element also gets the suffix "bits", which is shown after the
            // number when it is formatted.
            m_PayloadLength = new IntParameterArray ();
            m_PayloadLength.Size = 1;
            m_PayloadLength.CustomerVisible = false;
            m_PayloadLength.DefaultValue = -1;
            m_PayloadLength.DisabledErrorMessage = "";
            m_PayloadLength.Enabled = true;
            m_PayloadLength.Key = "PayloadLength";
            m_PayloadLength.SaveRecallType = SaveRecallEnum.None;
            for (int index = 0; index < m_PayloadLength.Size; index++)
            {
                m_PayloadLength[index].FormattedValueSuffix = "bits";
                m_PayloadLength[index].Value = -1;
            }

            // Same shape as PayloadLength but without a suffix. Here -1 is written as the array
            // default and as the element's Value, but no per-element DefaultValue is assigned.
            m_Payload = new IntParameterArray ();
            m_Payload.Size = 1;
            m_Payload.CustomerVisible = false;
            m_Payload.DefaultValue = -1;
            m_Payload.DisabledErrorMessage = "";
            m_Payload.Enabled = true;
            m_Payload.Key = "Payload";
            m_Payload.SaveRecallType = SaveRecallEnum.None;
            for (int index = 0; index < m_Payload.Size; index++)
            {
                m_Payload[index].Value = -1;
            }

            // The detected packet type starts at PacketTypeEnum.Unknown. Value copies
            // DefaultValue, so that line must stay after the DefaultValue assignment. Unlike most
            // results here, it is saved and recalled with the measurement.
            m_PacketType = new EnumParameter<PacketTypeEnum>(true,null);
            m_PacketType.CustomerVisible = false;
            m_PacketType.DisabledErrorMessage = "";
            m_PacketType.Enabled = true;
            m_PacketType.Key = "DetectPacketType";
            m_PacketType.DefaultValue = PacketTypeEnum.Unknown;
            m_PacketType.Value = m_PacketType.DefaultValue;
            m_PacketType.SaveRecallType = SaveRecallEnum.Measurement;

            // Four peak-power entries in dBm. Min and Max are set to the double extremes, so no
            // finite reading falls outside the range. NanAllowed lets the entries hold NaN before
            // any measurement writes them.
            m_PeakPower = new AmplitudeParameterArray ();
            m_PeakPower.CustomerVisible = false;
            m_PeakPower.DisabledErrorMessage = "";
            m_PeakPower.Enabled = true;
            m_PeakPower.Key = "PeakPower";
            m_PeakPower.SaveRecallType = SaveRecallEnum.None;
            m_PeakPower.Size = 4;
            // The loop bound reads Size, which is why Size is assigned above it. With Size 4 the
            // loop configures elements 0 to 3.
            for (int index = 0; index < m_PeakPower.Size; index++)
            {
                m_PeakPower[index].MaxValue = Double.MaxValue;
                m_PeakPower[index].MinValue = Double.MinValue;
                m_PeakPower[index].NanAllowed = true;
                m_PeakPower[index].DefaultValue = Double.NaN;
                m_PeakPower[index].Value = Double.NaN;
                // F2 is the standard two-decimal format with "dBm" appended in the format string.
                // For example, -32.104 formats as "-32.10dBm".
                m_PeakPower[index].FormatString = "{0:F2}dBm";
                // FormattedValue is seeded with fixed text while Value is NaN; the text and the
                // number are assigned independently here.
                m_PeakPower[index].FormattedValue = "-32.10 dBm";
                m_PeakPower[index].InternalUnit = AntennaAmplitudeUnit.dBm;
            }

            // Gets the same per-element settings as PeakPower, listed in a different order: dBm,
            // F2 format, double-extreme range, and NaN as both start value and default.
            m_AvgPower = new AmplitudeParameterArray ();
            m_AvgPower.CustomerVisible = false;
            m_AvgPower.DisabledErrorMessage = "";
            m_AvgPower.Enabled = true;
            m_AvgPower.Key = "AvgPower";
            m_AvgPower.SaveRecallType = SaveRecallEnum.None;
            m_AvgPower.Size = 4;
            for (int index = 0; index < m_AvgPower.Size; index++)
            {
                m_AvgPower[index].FormatString = "{0:F2}dBm";
                m_AvgPower[index].FormattedValue = "-32.10 dBm";
                m_AvgPower[index].InternalUnit = AntennaAmplitudeUnit.dBm;
                m_AvgPower[index].MaxValue = Double.MaxValue;
                m_AvgPower[index].MinValue = Double.MinValue;
                m_AvgPower[index].NanAllowed = true;
                m_AvgPower[index].Value = Double.NaN;
                m_AvgPower[index].DefaultValue = Double.NaN;
            }

            // Frequency results use an A-prefixed format specifier with "Hz" appended in the
            // format string, unlike the F2 formats of the power results. No Accuracy is assigned
            // to these elements.
            m_CarrierFreq = new FrequencyParameterArray ();
            m_CarrierFreq.CustomerVisible = false;
            m_CarrierFreq.DisabledErrorMessage = "";
            m_CarrierFreq.Enabled = true;
            m_CarrierFreq.Key = "CarrierFreq";
            m_CarrierFreq.SaveRecallType = SaveRecallEnum.None;
            m_CarrierFreq.Size = 4;
            for (int index = 0; index < m_CarrierFreq.Size; index++)
            {
                m_CarrierFreq[index].FormatString = "{0:A4}Hz";
                m_CarrierFreq[index].FormattedValue = "1.234 kHz";
                m_CarrierFreq[index].MaxValue = Double.MaxValue;
                m_CarrierFreq[index].MinValue = Double.MinValue;
                m_CarrierFreq[index].NanAllowed = true;
                m_CarrierFreq[index].Value = Double.NaN;
                m_CarrierFreq[index].DefaultValue = Double.NaN;
            }

            m_DeltaF1Avg = new FrequencyParameterArray ();
            m_DeltaF1Avg.CustomerVisible = false;
            m_DeltaF1Avg.DisabledErrorMessage = "";
            m_DeltaF1Avg.Enabled = true;
            m_DeltaF1Avg.Key = "DeltaF1Avg";
            m_DeltaF1Avg.SaveRecallType = SaveRecallEnum.None;
            m_DeltaF1Avg.Size = 4;
            for (int index = 0; index < m_DeltaF1Avg.Size; index++)
            {
                // Among the frequency results, DeltaF1Avg, DeltaF2Avg, MaxDrift, MaxDriftRate and
                // the two Hold values get AccuracyFactory.Complex(12, 0). The three OffsetOmega
                // arrays get Fixed accuracies. The remaining frequency parameters keep whatever
                // accuracy their type starts with.
                m_DeltaF1Avg[index].Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
                m_DeltaF1Avg[index].FormatString = "{0:A4}Hz";
                m_DeltaF1Avg[index].FormattedValue = "1.234 kHz";
                m_DeltaF1Avg[index].MaxValue = Double.MaxValue;
                m_DeltaF1Avg[index].MinValue = Double.MinValue;
                m_DeltaF1Avg[index].NanAllowed = true;
                m_DeltaF1Avg[index].Value = Double.NaN;
                m_DeltaF1Avg[index].DefaultValue = Double.NaN;
            }

            // Integer counts formatted with F0, so 12 shows as "12". Here -1 is written as each
            // element's Value and DefaultValue, but no array-level DefaultValue is set, unlike
            // MeasuredBits and ErrorBits.
            m_DeltaF1Groups = new IntParameterArray ();
            m_DeltaF1Groups.CustomerVisible = false;
            m_DeltaF1Groups.DisabledErrorMessage = "";
            m_DeltaF1Groups.Enabled = true;
            m_DeltaF1Groups.Key = "DeltaF1Groups";
            m_DeltaF1Groups.SaveRecallType = SaveRecallEnum.None;
            m_DeltaF1Groups.Size = 4;
            for (int index = 0; index < m_DeltaF1Groups.Size; index++)
            {
                m_DeltaF1Groups[index].FormatString = "{0:F0}";
                m_DeltaF1Groups[index].Value = -1;
                m_DeltaF1Groups[index].DefaultValue = -1;
            }

            // Mirrors DeltaF1Groups exactly, under the key "DeltaF2Groups".
            m_DeltaF2Groups = new IntParameterArray ();
            m_DeltaF2Groups.CustomerVisible = false;
            m_DeltaF2Groups.DisabledErrorMessage = "";
            m_DeltaF2Groups.Enabled = true;
            m_DeltaF2Groups.Key = "DeltaF2Groups";
            m_DeltaF2Groups.SaveRecallType = SaveRecallEnum.None;
            m_DeltaF2Groups.Size = 4;
            for (int index = 0; index < m_DeltaF2Groups.Size; index++)
            {
                m_DeltaF2Groups[index].FormatString = "{0:F0}";
                m_DeltaF2Groups[index].Value = -1;
                m_DeltaF2Groups[index].DefaultValue = -1;
            }

            // Mirrors DeltaF1Avg, including the Complex(12, 0) accuracy, under the key
            // "DeltaF2Avg".
            m_DeltaF2Avg = new FrequencyParameterArray ();
            m_DeltaF2Avg.CustomerVisible = false;
            m_DeltaF2Avg.DisabledErrorMessage = "";
            m_DeltaF2Avg.Enabled = true;
            m_DeltaF2Avg.Key = "DeltaF2Avg";
            m_DeltaF2Avg.SaveRecallType = SaveRecallEnum.None;
            m_DeltaF2Avg.Size = 4;
            for (int index = 0; index < m_DeltaF2Avg.Size; index++)
            {
                m_DeltaF2Avg[index].Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
                m_DeltaF2Avg[index].FormatString = "{0:A4}Hz";
                m_DeltaF2Avg[index].FormattedValue = "1.234 kHz";
                m_DeltaF2Avg[index].MaxValue = Double.MaxValue;
                m_DeltaF2Avg[index].MinValue = Double.MinValue;
                m_DeltaF2Avg[index].NanAllowed = true;
                m_DeltaF2Avg[index].Value = Double.NaN;
                m_DeltaF2Avg[index].DefaultValue = Double.NaN;
            }

            // Each entry is bounded to 0 to 100 and carries a "%" suffix. F2 formats 87.5 as
            // "87.50", and the suffix is kept separately in FormattedValueSuffix.
            m_DeltaF2Passes = new DoubleParameterArray ();
            m_DeltaF2Passes.CustomerVisible = false;
            m_DeltaF2Passes.DisabledErrorMessage = "";
            m_DeltaF2Passes.Enabled = true;
            m_DeltaF2Passes.Key = "DeltaF2Passes";
            m_DeltaF2Passes.SaveRecallType = SaveRecallEnum.None;
            m_DeltaF2Passes.Size = 4;
            for (int index = 0; index < m_DeltaF2Passes.Size; index++)
            {
                m_DeltaF2Passes[index].FormatString = "{0:F2}";
                m_DeltaF2Passes[index].FormattedValueSuffix = "%";
                m_DeltaF2Passes[index].MaxValue = 100;
                m_DeltaF2Passes[index].MinValue = 0;
                m_DeltaF2Passes[index].NanAllowed = true;
                m_DeltaF2Passes[index].Value = Double.NaN;
                m_DeltaF2Passes[index].DefaultValue = Double.NaN;
            }

            // Same 0 to 100 range and F2 format as DeltaF2Passes, but without a suffix. A ratio of
            // 0.85 formats as "0.85".
            m_DeltaF2F1Ratio = new DoubleParameterArray ();
            m_DeltaF2F1Ratio.CustomerVisible = false;
            m_DeltaF2F1Ratio.DisabledErrorMessage = "";
            m_DeltaF2F1Ratio.Enabled = true;
            m_DeltaF2F1Ratio.Key = "DeltaF2F1Ratio";
            m_DeltaF2F1Ratio.SaveRecallType = SaveRecallEnum.None;
            m_DeltaF2F1Ratio.Size = 4;
            for (int index = 0; index < m_DeltaF2F1Ratio.Size; index++)
            {
                m_DeltaF2F1Ratio[index].FormatString = "{0:F2}";
                m_DeltaF2F1Ratio[index].MaxValue = 100;
                m_DeltaF2F1Ratio[index].MinValue = 0;
                m_DeltaF2F1Ratio[index].NanAllowed = true;
                m_DeltaF2F1Ratio[index].Value = Double.NaN;
                m_DeltaF2F1Ratio[index].DefaultValue = Double.NaN;
            }

            // This block and the three after it (MaxDF2Max, MinDF1Max, MinDF2Max) are identical
            // except for field and Key. They use the frequency format and the double-extreme
            // range, with no Accuracy.
            m_MaxDF1Max = new FrequencyParameterArray ();
            m_MaxDF1Max.CustomerVisible = false;
            m_MaxDF1Max.DisabledErrorMessage = "";
            m_MaxDF1Max.Enabled = true;
            m_MaxDF1Max.Key = "MaxDF1Max";
            m_MaxDF1Max.SaveRecallType = SaveRecallEnum.None;
            m_MaxDF1Max.Size = 4;
            for (int index = 0; index < m_MaxDF1Max.Size; index++)
            {
                m_MaxDF1Max[index].FormatString = "{0:A4}Hz";
                m_MaxDF1Max[index].FormattedValue = "1.234 kHz";
                m_MaxDF1Max[index].MaxValue = Double.MaxValue;
                m_MaxDF1Max[index].MinValue = Double.MinValue;
                m_MaxDF1Max[index].NanAllowed = true;
                m_MaxDF1Max[index].Value = Double.NaN;
                m_MaxDF1Max[index].DefaultValue = Double.NaN;
            }

            m_MaxDF2Max = new FrequencyParameterArray ();
            m_MaxDF2Max.CustomerVisible = false;
            m_MaxDF2Max.DisabledErrorMessage = "";
            m_MaxDF2Max.Enabled = true;
            m_MaxDF2Max.Key = "MaxDF2Max";
            m_MaxDF2Max.SaveRecallType = SaveRecallEnum.None;
            m_MaxDF2Max.Size = 4;
            for (int index = 0; index < m_MaxDF2Max.Size; index++)
            {
                m_MaxDF2Max[index].FormatString = "{0:A4}Hz";
                m_MaxDF2Max[index].FormattedValue = "1.234 kHz";
                m_MaxDF2Max[index].MaxValue = Double.MaxValue;
                m_MaxDF2Max[index].MinValue = Double.MinValue;
                m_MaxDF2Max[index].NanAllowed = true;
                m_MaxDF2Max[index].Value = Double.NaN;
                m_MaxDF2Max[index].DefaultValue = Double.NaN;
            }

            m_MinDF1Max = new FrequencyParameterArray ();
            m_MinDF1Max.CustomerVisible = false;
            m_MinDF1Max.DisabledErrorMessage = "";
            m_MinDF1Max.Enabled = true;
            m_MinDF1Max.Key = "MinDF1Max";
            m_MinDF1Max.SaveRecallType = SaveRecallEnum.None;
            m_MinDF1Max.Size = 4;
            for (int index = 0; index < m_MinDF1Max.Size; index++)
            {
                m_MinDF1Max[index].FormatString = "{0:A4}Hz";
                m_MinDF1Max[index].FormattedValue = "1.234 kHz";
                m_MinDF1Max[index].MaxValue = Double.MaxValue;
                m_MinDF1Max[index].MinValue = Double.MinValue;
                m_MinDF1Max[index].NanAllowed = true;
                m_MinDF1Max[index].Value = Double.NaN;
                m_MinDF1Max[index].DefaultValue = Double.NaN;
            }

            m_MinDF2Max = new FrequencyParameterArray ();
            m_MinDF2Max.CustomerVisible = false;
            m_MinDF2Max.DisabledErrorMessage = "";
            m_MinDF2Max.Enabled = true;
            m_MinDF2Max.Key = "MinDF2Max";
            m_MinDF2Max.SaveRecallType = SaveRecallEnum.None;
            m_MinDF2Max.Size = 4;
            for (int index = 0; index < m_MinDF2Max.Size; index++)
            {
                m_MinDF2Max[index].FormatString = "{0:A4}Hz";
                m_MinDF2Max[index].FormattedValue = "1.234 kHz";
                m_MinDF2Max[index].MaxValue = Double.MaxValue;
                m_MinDF2Max[index].MinValue = Double.MinValue;
                m_MinDF2Max[index].NanAllowed = true;
                m_MinDF2Max[index].Value = Double.NaN;
                m_MinDF2Max[index].DefaultValue = Double.NaN;
            }

            // Like the Max/Min blocks above, but with the Complex(12, 0) accuracy added.
            m_MaxDrift = new FrequencyParameterArray ();
            m_MaxDrift.CustomerVisible = false;
            m_MaxDrift.DisabledErrorMessage = "";
            m_MaxDrift.Enabled = true;
            m_MaxDrift.Key = "MaxDrift";
            m_MaxDrift.SaveRecallType = SaveRecallEnum.None;
            m_MaxDrift.Size = 4;
            for (int index = 0; index < m_MaxDrift.Size; index++)
            {
                m_MaxDrift[index].Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
                m_MaxDrift[index].FormatString = "{0:A4}Hz";
                m_MaxDrift[index].FormattedValue = "1.234 kHz";
                m_MaxDrift[index].MaxValue = Double.MaxValue;
                m_MaxDrift[index].MinValue = Double.MinValue;
                m_MaxDrift[index].NanAllowed = true;
                m_MaxDrift[index].Value = Double.NaN;
                m_MaxDrift[index].DefaultValue = Double.NaN;
            }

            // Uses the A9 frequency format with the suffix "/50us". No MinValue or MaxValue is
            // assigned, so its elements keep whatever limits they already have, unlike MaxDrift.
            m_MaxDriftRate = new FrequencyParameterArray ();
            m_MaxDriftRate.CustomerVisible = false;
            m_MaxDriftRate.DisabledErrorMessage = "";
            m_MaxDriftRate.Enabled = true;
            m_MaxDriftRate.Key = "MaxDriftRate";
            m_MaxDriftRate.SaveRecallType = SaveRecallEnum.None;
            m_MaxDriftRate.Size = 4;
            for (int index = 0; index < m_MaxDriftRate.Size; index++)
            {
                m_MaxDriftRate[index].Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
                m_MaxDriftRate[index].FormatString = "{0:A9}Hz";
                m_MaxDriftRate[index].FormattedValueSuffix = "/50us";
                m_MaxDriftRate[index].NanAllowed = true;
                m_MaxDriftRate[index].Value = Double.NaN;
                m_MaxDriftRate[index].DefaultValue = Double.NaN;
            }

            // A single FrequencyParameter rather than a four-element array, so it holds one value.
            // It otherwise gets the same settings as each DeltaF1Avg element, accuracy included.
            m_HoldDF1Avg = new FrequencyParameter ();
            m_HoldDF1Avg.CustomerVisible = false;
            m_HoldDF1Avg.DisabledErrorMessage = "";
            m_HoldDF1Avg.Enabled = true;
            m_HoldDF1Avg.Key = "HoldDF1Avg";
            m_HoldDF1Avg.SaveRecallType = SaveRecallEnum.None;
            m_HoldDF1Avg.Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
            m_HoldDF1Avg.FormatString = "{0:A4}Hz";
            m_HoldDF1Avg.FormattedValue = "1.234 kHz";
            m_HoldDF1Avg.MaxValue = Double.MaxValue;
            m_HoldDF1Avg.MinValue = Double.MinValue;
            m_HoldDF1Avg.NanAllowed = true;
            m_HoldDF1Avg.Value = Double.NaN;
            m_HoldDF1Avg.DefaultValue = Double.NaN;

            // Single-value counterpart of DeltaF2Avg, configured like HoldDF1Avg under the key
            // "HoldDF2Avg".
            m_HoldDF2Avg = new FrequencyParameter ();
            m_HoldDF2Avg.CustomerVisible = false;
            m_HoldDF2Avg.DisabledErrorMessage = "";
            m_HoldDF2Avg.Enabled = true;
            m_HoldDF2Avg.Key = "HoldDF2Avg";
            m_HoldDF2Avg.SaveRecallType = SaveRecallEnum.None;
            m_HoldDF2Avg.Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
            m_HoldDF2Avg.FormatString = "{0:A4}Hz";
            m_HoldDF2Avg.FormattedValue = "1.234 kHz";
            m_HoldDF2Avg.MaxValue = Double.MaxValue;
            m_HoldDF2Avg.MinValue = Double.MinValue;
            m_HoldDF2Avg.NanAllowed = true;
            m_HoldDF2Avg.Value = Double.NaN;
            m_HoldDF2Avg.DefaultValue = Double.NaN;

            // Uses the A10 format with Fixed(1) accuracy. No range is set, and NaN is allowed and
            // used as both the start value and the default.
            m_OffsetOmegaI = new FrequencyParameterArray ();
            m_OffsetOmegaI.CustomerVisible = false;
            m_OffsetOmegaI.DisabledErrorMessage = "";
            m_OffsetOmegaI.Enabled = true;
            m_OffsetOmegaI.Key = "OffsetOmegaI";
            m_OffsetOmegaI.SaveRecallType = SaveRecallEnum.None;
            m_OffsetOmegaI.Size = 4;
            for (int index = 0; index < m_OffsetOmegaI.Size; index++)
            {
                m_OffsetOmegaI[index].Accuracy = (Accuracy)AccuracyFactory.Fixed(1);
                m_OffsetOmegaI[index].FormatString = "{0:A10}Hz";
                m_OffsetOmegaI[index].NanAllowed = true;
                m_OffsetOmegaI[index].Value = Double.NaN;
                m_OffsetOmegaI[index].DefaultValue = Double.NaN;
            }

            // Identical to OffsetOmegaI apart from field and Key.
            m_OffsetOmegaO = new FrequencyParameterArray ();
            m_OffsetOmegaO.CustomerVisible = false;
            m_OffsetOmegaO.DisabledErrorMessage = "";
            m_OffsetOmegaO.Enabled = true;
            m_OffsetOmegaO.Key = "OffsetOmegaO";
            m_OffsetOmegaO.SaveRecallType = SaveRecallEnum.None;
            m_OffsetOmegaO.Size = 4;
            for (int index = 0; index < m_OffsetOmegaO.Size; index++)
            {
                m_OffsetOmegaO[index].Accuracy = (Accuracy)AccuracyFactory.Fixed(1);
                m_OffsetOmegaO[index].FormatString = "{0:A10}Hz";
                m_OffsetOmegaO[index].NanAllowed = true;
                m_OffsetOmegaO[index].Value = Double.NaN;
                m_OffsetOmegaO[index].DefaultValue = Double.NaN;
            }

            m_OffsetOmegaIPlusO = new FrequencyParameterArray ();
            m_OffsetOmegaIPlusO.CustomerVisible = false;
            m_OffsetOmegaIPlusO.DisabledErrorMessage = "";
            m_OffsetOmegaIPlusO.Enabled = true;
            m_OffsetOmegaIPlusO.Key = "OffsetOmegaIPlusO";
            m_OffsetOmegaIPlusO.SaveRecallType = SaveRecallEnum.None;
            m_OffsetOmegaIPlusO.Size = 4;
            for (int index = 0; index < m_OffsetOmegaIPlusO.Size; index++)
            {
                // The sum array is given Fixed(0) where OffsetOmegaI and OffsetOmegaO use
                // Fixed(1).
                m_OffsetOmegaIPlusO[index].Accuracy = (Accuracy)AccuracyFactory.Fixed(0);
                m_OffsetOmegaIPlusO[index].FormatString = "{0:A10}Hz";
                m_OffsetOmegaIPlusO[index].NanAllowed = true;
                m_OffsetOmegaIPlusO[index].Value = Double.NaN;
                m_OffsetOmegaIPlusO[index].DefaultValue = Double.NaN;
            }

            // Gets the same per-element settings as PeakPower and AvgPower: dBm, F2 format,
            // double-extreme range, and NaN start.
            m_DPSKAvgPower = new AmplitudeParameterArray ();
            m_DPSKAvgPower.CustomerVisible = false;
            m_DPSKAvgPower.DisabledErrorMessage = "";
            m_DPSKAvgPower.Enabled = true;
            m_DPSKAvgPower.Key = "DPSKAvgPower";
            m_DPSKAvgPower.SaveRecallType = SaveRecallEnum.None;
            m_DPSKAvgPower.Size = 4;
            for (int index = 0; index < m_DPSKAvgPower.Size; index++)
            {
                m_DPSKAvgPower[index].MaxValue = Double.MaxValue;
                m_DPSKAvgPower[index].MinValue = Double.MinValue;
                m_DPSKAvgPower[index].NanAllowed = true;
                m_DPSKAvgPower[index].DefaultValue = Double.NaN;
                m_DPSKAvgPower[index].Value = Double.NaN;
                m_DPSKAvgPower[index].FormatString = "{0:F2}dBm";
                m_DPSKAvgPower[index].FormattedValue = "-32.10 dBm";
                m_DPSKAvgPower[index].InternalUnit = AntennaAmplitudeUnit.dBm;
            }

            // Identical to DPSKAvgPower apart from field and Key.
            m_GFSKAvgPower = new AmplitudeParameterArray ();
            m_GFSKAvgPower.CustomerVisible = false;
            m_GFSKAvgPower.DisabledErrorMessage = "";
            m_GFSKAvgPower.Enabled = true;
            m_GFSKAvgPower.Key = "GFSKAvgPower";
            m_GFSKAvgPower.SaveRecallType = SaveRecallEnum.None;
            m_GFSKAvgPower.Size = 4;
            for (int index = 0; index < m_GFSKAvgPower.Size; index++)
            {
                m_GFSKAvgPower[index].MaxValue = Double.MaxValue;
                m_GFSKAvgPower[index].MinValue = Double.MinValue;
                m_GFSKAvgPower[index].NanAllowed = true;
                m_GFSKAvgPower[index].DefaultValue = Double.NaN;
                m_GFSKAvgPower[index].Value = Double.NaN;
                m_GFSKAvgPower[index].FormatString = "{0:F2}dBm";
                m_GFSKAvgPower[index].FormattedValue = "-32.10 dBm";
                m_GFSKAvgPower[index].InternalUnit = AntennaAmplitudeUnit.dBm;
            }

            // Relative power uses the relative-amplitude array type. It is formatted in dB rather
            // than dBm, so -3.5 shows as "-3.50dB". Unlike the absolute power arrays, it sets
            // neither an internal unit nor a seeded FormattedValue.
            m_RelativePower = new RelativeAmplitudeParameterArray ();
            m_RelativePower.CustomerVisible = false;
            m_RelativePower.DisabledErrorMessage = "";
            m_RelativePower.Enabled = true;
            m_RelativePower.Key = "RelativePower";
            m_RelativePower.SaveRecallType = SaveRecallEnum.None;
            m_RelativePower.Size = 4;
            for (int index = 0; index < m_RelativePower.Size; index++)
            {
                m_RelativePower[index].MaxValue = Double.MaxValue;
                m_RelativePower[index].MinValue = Double.MinValue;
                m_RelativePower[index].NanAllowed = true;
                m_RelativePower[index].DefaultValue = Double.NaN;
                m_RelativePower[index].Value = Double.NaN;
                m_RelativePower[index].FormatString = "{0:F2}dB";
            }

            // Counts start at -1, set both on the array default and on each element's DefaultValue
            // and Value.
            m_MeasuredBits = new IntParameterArray ();
            m_MeasuredBits.CustomerVisible = false;
            m_MeasuredBits.DefaultValue = -1;
            m_MeasuredBits.DisabledErrorMessage = "";
            m_MeasuredBits.Enabled = true;
            m_MeasuredBits.Key = "MeasuredBits";
            m_MeasuredBits.SaveRecallType = SaveRecallEnum.None;
            m_MeasuredBits.Size = 4;
            for (int index = 0; index < m_MeasuredBits.Size; index++)
            {
                m_MeasuredBits[index].DefaultValue = -1;
                m_MeasuredBits[index].Value = -1;
            }

            // Configured identically to MeasuredBits: four entries, with -1 at the array level and
            // on each element.
            m_ErrorBits = new IntParameterArray ();
            m_ErrorBits.CustomerVisible = false;
            m_ErrorBits.DefaultValue = -1;
            m_ErrorBits.DisabledErrorMessage = "";
            m_ErrorBits.Enabled = true;
            m_ErrorBits.Key = "ErrorBits";
            m_ErrorBits.SaveRecallType = SaveRecallEnum.None;
            m_ErrorBits.Size = 4;
            for (int index = 0; index < m_ErrorBits.Size; index++)
            {
                m_ErrorBits[index].DefaultValue = -1;
                m_ErrorBits[index].Value = -1;
            }

            // BER, the DEVM rms and peak arrays, and the two DEVM99 arrays share one per-element
            // setup: F2 format, "%" suffix, 0 to 100 range, and NaN start.
            m_BER = new DoubleParameterArray ();
            m_BER.CustomerVisible = false;
            m_BER.DisabledErrorMessage = "";
            m_BER.Enabled = true;
            m_BER.Key = "BER";
            m_BER.SaveRecallType = SaveRecallEnum.None;
            m_BER.Size = 4;
            for (int index = 0; index < m_BER.Size; index++)
            {
                m_BER[index].FormatString = "{0:F2}";
                m_BER[index].FormattedValue = "12.23";
                m_BER[index].FormattedValueSuffix = "%";
                m_BER[index].MinValue = 0;
                m_BER[index].MaxValue = 100;
                m_BER[index].NanAllowed = true;
                m_BER[index].Value = Double.NaN;
                m_BER[index].DefaultValue = Double.NaN;
            }

            // Same per-element setup as BER, under the key "DEVMrms".
            m_DEVMrms = new DoubleParameterArray ();
            m_DEVMrms.CustomerVisible = false;
            m_DEVMrms.DisabledErrorMessage = "";
            m_DEVMrms.Enabled = true;
            m_DEVMrms.Key = "DEVMrms";
            m_DEVMrms.SaveRecallType = SaveRecallEnum.None;
            m_DEVMrms.Size = 4;
            for (int index = 0; index < m_DEVMrms.Size; index++)
            {
                m_DEVMrms[index].FormatString = "{0:F2}";
                m_DEVMrms[index].FormattedValue = "12.23";
                m_DEVMrms[index].FormattedValueSuffix = "%";
                m_DEVMrms[index].MinValue = 0;
                m_DEVMrms[index].MaxValue = 100;
                m_DEVMrms[index].NanAllowed = true;
                m_DEVMrms[index].Value = Double.NaN;
                m_DEVMrms[index].DefaultValue = Double.NaN;
            }

            // Same per-element setup as DEVMrms, under the key "DEVMpeak".
            m_DEVMpeak = new DoubleParameterArray ();
            m_DEVMpeak.CustomerVisible = false;
            m_DEVMpeak.DisabledErrorMessage = "";
            m_DEVMpeak.Enabled = true;
            m_DEVMpeak.Key = "DEVMpeak";
            m_DEVMpeak.SaveRecallType = SaveRecallEnum.None;
            m_DEVMpeak.Size = 4;
            for (int index = 0; index < m_DEVMrms.Size; index++)
            {
                m_DEVMpeak[index].FormatString = "{0:F2}";
                m_DEVMpeak[index].FormattedValue = "12.23";
                m_DEVMpeak[index].FormattedValueSuffix = "%";
                m_DEVMpeak[index].MinValue = 0;
                m_DEVMpeak[index].MaxValue = 100;
                m_DEVMpeak[index].NanAllowed = true;
                m_DEVMpeak[index].Value = Double.NaN;
                m_DEVMpeak[index].DefaultValue = Double.NaN;
            }

            // Size 1 gives a single entry here, where the DEVM rms and peak arrays have four.
            m_DEVM99Pc = new DoubleParameterArray ();
            m_DEVM99Pc.CustomerVisible = false;
            m_DEVM99Pc.DisabledErrorMessage = "";
            m_DEVM99Pc.Enabled = true;
            m_DEVM99Pc.Key = "DEVM99Pc";
            m_DEVM99Pc.SaveRecallType = SaveRecallEnum.None;
            m_DEVM99Pc.Size = 1;
            for (int index = 0; index < m_DEVM99Pc.Size; index++)
            {
                m_DEVM99Pc[index].FormatString = "{0:F2}";
                m_DEVM99Pc[index].FormattedValue = "12.23";
                m_DEVM99Pc[index].FormattedValueSuffix = "%";
                m_DEVM99Pc[index].MinValue = 0;
                m_DEVM99Pc[index].MaxValue = 100;
                m_DEVM99Pc[index].NanAllowed = true;
                m_DEVM99Pc[index].Value = Double.NaN;
                m_DEVM99Pc[index].DefaultValue = Double.NaN;
            }

            // Also a single entry, with the same percentage setup as DEVM99Pc.
            m_DEVM99PassPc = new DoubleParameterArray ();
            m_DEVM99PassPc.CustomerVisible = false;
            m_DEVM99PassPc.DisabledErrorMessage = "";
            m_DEVM99PassPc.Enabled = true;
            m_DEVM99PassPc.Key = "DEVM99PassPc";
            m_DEVM99PassPc.SaveRecallType = SaveRecallEnum.None;
            m_DEVM99PassPc.Size = 1;
            for (int index = 0; index < m_DEVM99PassPc.Size; index++)
            {
                m_DEVM99PassPc[index].FormatString = "{0:F2}";
                m_DEVM99PassPc[index].FormattedValue = "12.23";
                m_DEVM99PassPc[index].FormattedValueSuffix = "%";
                m_DEVM99PassPc[index].MinValue = 0;
                m_DEVM99PassPc[index].MaxValue = 100;
                m_DEVM99PassPc[index].NanAllowed = true;
                m_DEVM99PassPc[index].Value = Double.NaN;
                m_DEVM99PassPc[index].DefaultValue = Double.NaN;
            }

            // Time results are bounded to 0 to 50 and use the A5 format with "s" appended. The
            // seeded text "0.0 s" coexists with a NaN Value.
            m_GuardInterval = new TimeParameterArray ();
            m_GuardInterval.CustomerVisible = false;
            m_GuardInterval.DisabledErrorMessage = "";
            m_GuardInterval.Enabled = true;
            m_GuardInterval.Key = "GuardInterval";
            m_GuardInterval.SaveRecallType = SaveRecallEnum.None;
            m_GuardInterval.Size = 4;
            for (int index = 0; index < m_GuardInterval.Size; index++)
            {
                m_GuardInterval[index].FormatString = "{0:A5}s";
                m_GuardInterval[index].FormattedValue = "0.0 s";
                m_GuardInterval[index].MinValue = 0;
                m_GuardInterval[index].MaxValue = 50;
                m_GuardInterval[index].NanAllowed = true;
                m_GuardInterval[index].Value = Double.NaN;
                m_GuardInterval[index].DefaultValue = Double.NaN;
            }

            // Single integer starting at 0. Unlike the result parameters above, Enabled and
            // DisabledErrorMessage are not assigned here.
            m_CurrentBurst = new IntParameter ();
            m_CurrentBurst.CustomerVisible = false;
            m_CurrentBurst.DefaultValue = 0;
            m_CurrentBurst.Key = "CurrentBurst";
            m_CurrentBurst.SaveRecallType = SaveRecallEnum.None;
            m_CurrentBurst.Value = 0;

            // Built as a plain DoubleParameter rather than a FrequencyParameter. Unlike most keys
            // in this constructor, its Key contains a space. CustomerVisible and Enabled are not
            // assigned.
            m_StartFreq = new DoubleParameter ();
            m_StartFreq.Key = "Start Freq";
		    m_StartFreq.FormatString = "{0:A5}";
		    m_StartFreq.FormattedValue = "1.0000";
		    // The unboxing cast requires FreqMin to be stored as a boxed double: 10.0 works, while
		    // a boxed int 10 or float 10f throws InvalidCastException.
		    m_StartFreq.MinValue = (double)platformDatabase["FreqMin"];
		    m_StartFreq.DefaultValue = 0.0;
		    m_StartFreq.Value = 0.0;
		    m_StartFreq.SaveRecallType = SaveRecallEnum.None;

		    // Paired with Start Freq under the key "Delta Freq", also with a space. Its lower
		    // bound is the constant 0.0 rather than a value read from the platform table.
		    m_DeltaFreq = new DoubleParameter ();
		    m_DeltaFreq.Key = "Delta Freq";
		    m_DeltaFreq.FormatString = "{0:A5}";
		    m_DeltaFreq.FormattedValue = "1.0000";
		    m_DeltaFreq.MinValue = 0.0;
		    m_DeltaFreq.DefaultValue = 0.0;
		    m_DeltaFreq.Value = 0.0;
		    m_DeltaFreq.SaveRecallType = SaveRecallEnum.None;

            // DefaultValue is 10000 while Value starts at 1, so the current value and the default
            // differ until something writes Value.
            m_FftPoints = new IntParameter ();
			m_FftPoints.DefaultValue = 10000;
			m_FftPoints.CustomerVisible = false;
			m_FftPoints.DisplayName = "FFT Points";
			m_FftPoints.Enabled = true;
			m_FftPoints.Key = "FftPoints";
			m_FftPoints.SaveRecallType = SaveRecallEnum.None;
			m_FftPoints.Value = 1;

			// Same 10000/1 pair as FftPoints. Unlike FftPoints, it is saved and recalled with the
			// measurement.
			m_DemodPoints = new IntParameter ();
			m_DemodPoints.DefaultValue = 10000;
			m_DemodPoints.CustomerVisible = false;
			m_DemodPoints.DisplayName = "Demod Points";
			m_DemodPoints.Enabled = true;
			m_DemodPoints.Key = "DemodPoints";
			m_DemodPoints.SaveRecallType = SaveRecallEnum.Measurement;
			m_DemodPoints.Value = 1;

            // The amplitude starts at -10, as both DefaultValue and Value.
            m_MaxRFEnvPower = new AmplitudeParameter ();
			m_MaxRFEnvPower.CustomerVisible = false;
			m_MaxRFEnvPower.DefaultValue = -10;
			m_MaxRFEnvPower.DisplayName = "Max RFEnv Power";
			m_MaxRFEnvPower.Enabled = true;
			m_MaxRFEnvPower.Key = "MaxRFEnvPower";
			m_MaxRFEnvPower.SaveRecallType = SaveRecallEnum.None;
			m_MaxRFEnvPower.Value = -10;

			// 100e3 is 100,000, used as both the default and the starting value.
			m_ActualRfSpectrumRBW = new FrequencyParameter ();
			m_ActualRfSpectrumRBW.CustomerVisible = false;
			m_ActualRfSpectrumRBW.DefaultValue = 100e3;
			m_ActualRfSpectrumRBW.DisplayName = "Actural RFSpectrum RBW";
			m_ActualRfSpectrumRBW.Enabled = true;
			m_ActualRfSpectrumRBW.Key = "ActualRfSpectrumRBW";
			m_ActualRfSpectrumRBW.SaveRecallType = SaveRecallEnum.None;
			m_ActualRfSpectrumRBW.Value = 100e3;
        }

        /// <summary>
        /// The trace fields are typed by the concrete list-parameter classes, while the other
        /// results are held through interfaces. Every property the constructor sets on those fields
        /// is therefore reachable through the interface types.
        /// </summary>
        private SAListParameterArray <float> m_traceArray;

        private SAListParameter <float> m_DemodWaveform;

        private SAListParameter <float> _demodBitsTrace;

        private SAListParameter <float> m_SpectrumTrace;

        private SAListParameter <float> m_RfEnvelopeTrace;

        private SAListParameter <float> m_BlockFreqErrorTrace;

        private SAListParameter <float> m_RmsDevmTrace;

        private SAListParameter <float> m_PeakDevmTrace;

		/// <summary>
		/// Declared after the other traces, although it is built between the demod and spectrum
		/// traces.
		/// </summary>
		private SAListParameter<float> _LEAdvATrace;

        /// <summary>
        /// Single-value state parameters, as opposed to the four-entry result arrays declared
        /// below.
        /// </summary>
        private IIntParameter m_CurrentBurst;

        private IDoubleParameter m_StartFreq;

        private IDoubleParameter m_DeltaFreq;

        private IIntParameter m_FftPoints;

        private IIntParameter m_DemodPoints;

//Grouping
        private IIntParameterArray m_Payload;

        /// <summary>
        /// Both payload arrays are built with one element.
        /// </summary>
        private IIntParameterArray m_PayloadLength;

        /// <summary>
        /// Declared through the non-generic IEnumParameter, so the PacketTypeEnum type used to
        /// build it is not carried by this field's type.
        /// </summary>
        private IEnumParameter  m_PacketType;

//General
        private IAmplitudeParameterArray m_PeakPower;

        private IAmplitudeParameterArray m_AvgPower;

        private IFrequencyParameterArray m_CarrierFreq;

        /// <summary>
        /// The DeltaF1 and DeltaF2 arrays each have four entries. The Groups arrays hold integer
        /// counts; the Avg arrays hold frequencies with Complex(12, 0) accuracy.
        /// </summary>
        private IFrequencyParameterArray m_DeltaF1Avg;
        private IIntParameterArray m_DeltaF1Groups;
        private IIntParameterArray m_DeltaF2Groups;

        private IFrequencyParameterArray m_DeltaF2Avg;
        private IDoubleParameterArray m_DeltaF2Passes;
        private IDoubleParameterArray m_DeltaF2F1Ratio;
        private IFrequencyParameterArray m_MaxDF1Max;
        private IFrequencyParameterArray m_MaxDF2Max;
        private IFrequencyParameterArray m_MinDF1Max;
        private IFrequencyParameterArray m_MinDF2Max;
        private IFrequencyParameterArray m_MaxDrift;
        private IFrequencyParameterArray m_MaxDriftRate;
        /// <summary>
        /// Single values, unlike the four-entry DeltaF1Avg and DeltaF2Avg arrays they mirror.
        /// </summary>
        private IFrequencyParameter m_HoldDF1Avg;
        private IFrequencyParameter m_HoldDF2Avg;

        private IFrequencyParameterArray m_OffsetOmegaI;
        private IFrequencyParameterArray m_OffsetOmegaO;
        private IFrequencyParameterArray m_OffsetOmegaIPlusO;

        private IAmplitudeParameterArray m_GFSKAvgPower;
        private IAmplitudeParameterArray m_DPSKAvgPower;
        /// <summary>
        /// Relative power in dB, alongside the two absolute dBm averages above.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_RelativePower;

        /// <summary>
        /// Integer counts that start at -1, one entry per index 0 to 3.
        /// </summary>
        private IIntParameterArray m_MeasuredBits;
        private IIntParameterArray m_ErrorBits;

        /// <summary>
        /// Percentage results bounded to 0 to 100, formatted with F2 and a "%" suffix. Entries
        /// start at NaN.
        /// </summary>
        private IDoubleParameterArray m_BER;
        private IDoubleParameterArray m_DEVMrms;
        private IDoubleParameterArray m_DEVMpeak;
        /// <summary>
        /// The two DEVM99 arrays have a single entry each.
        /// </summary>
        private IDoubleParameterArray m_DEVM99Pc;
        private IDoubleParameterArray m_DEVM99PassPc;

        /// <summary>
        /// The guard interval is bounded to 0 to 50. The two single parameters below start at -10
        /// and 100,000 respectively.
        /// </summary>
        private ITimeParameterArray m_GuardInterval;
        private IAmplitudeParameter m_MaxRFEnvPower;
        private IFrequencyParameter m_ActualRfSpectrumRBW;
    }
}
