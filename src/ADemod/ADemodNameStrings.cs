/*
 * Holds the string keys that the demodulation code passes to IDataDictionary.SafeGet and compares
 * against a dependency instigator's Name, so that each parameter, result and trace buffer is found
 * under one shared spelling. The dependency classes read and write parameters through these keys.
 * ClearReferenceTraceDepInfo, for example, lists DemodWaveformOffsetTime and DemodWaveformPoints
 * as suppliers and then matches Instigator.Name against the same constants. Only the string values
 * matter at run time, and a constant's C# name may differ from its value, as ScalePerDivison4 does
 * from "YScalePerDiv4". Renaming a constant therefore keeps lookups working, while editing a value
 * changes the key everywhere it is used.
 */
using System;

namespace BriroDor.Measurements.ADemod
{
	
	/// <summary>
	/// Every member is a const string, so its value is compiled into each caller, and a changed
	/// value reaches a calling assembly only after that assembly is rebuilt.
	/// </summary>
	public class ADemodNameStrings
	{
        /// <summary>
        /// Keys with the 4 and 5 suffixes come in pairs that differ only in the final digit. Each
        /// digit is a separate key, so reading one never returns the other's value.
        /// </summary>
        public const string ReferenceLevel4 = "ReferenceLevel4";
        public const string ReferenceLevel5 = "ReferenceLevel5";
        /// <summary>
        /// The value is "YScalePerDiv4", not the constant's name, so search by the value when
        /// tracing where this key is stored.
        /// </summary>
        public const string ScalePerDivison4 = "YScalePerDiv4";
        public const string ScalePerDivison5 = "YScalePerDiv5";
        public const string YRefPosition4 = "YReferencePosition4";
        public const string YRefPosition5 = "YReferencePosition5";
        public const string YAxisUnit = "YAxisUnit";
        /// <summary>
        /// Unlike most keys here, this value contains spaces, so any literal written elsewhere must
        /// match it exactly, spacing included.
        /// </summary>
        public const string YScaleTypeAF = "AF Spectrum Y Scale Type";
        public const string AfSpectrumUnitAm = "AfSpectrumUnitAM";
        public const string AfSpectrumUnitFm = "AfSpectrumUnitFM";
        public const string AfSpectrumUnitPm = "AfSpectrumUnitPM";
        public const string DemodWaveformUnitPm = "DemodWaveformUnitPM";
        public const string XReferenceLevel4 = "XReferenceLevel4";
        public const string XReferenceLevel5 = "XReferenceLevel5";
        public const string XScalePerDivison4 = "XScalePerDiv4";
        public const string XScalePerDivison5 = "XScalePerDiv5";
        public const string XRefPosition4 = "XReferencePosition4";
        public const string XRefPosition5 = "XReferencePosition5";
        public const string XAxisCoupled = "XAxisCoupled";
        public const string XStartTime = "XStartTime";
        /// <summary>
        /// XStartTime, XStartTime4 and XStartTime5 are three distinct keys.
        /// </summary>
        public const string XStartTime4 = "XStartTime4";
        public const string XStartTime5 = "XStartTime5";
        public const string XStopTime4 = "XStopTime4";
        public const string XStopTime5 = "XStopTime5";
        public const string ActualStartTime = "ActualStartTime";
        public const string RemoveTriggerJitterState = "RemoveTriggerJitterState";
        
        // Waveform Parameters
        public const string DemodWaveformOffsetTime = "DemodWaveformOffsetTime";
        /// <summary>
        /// DemodWaveformPoints and DemodWaveformOffsetTime are supplier names for
        /// ClearReferenceTraceDepInfo. When either one is the instigator and a reference trace is
        /// stored, that class clears the stored reference.
        /// </summary>
        public const string DemodWaveformPoints = "DemodWaveformPoints";
        
        // Reference trace parameters
        public const string RefTraceVisible = "RefTraceVisible";
        public const string RefTraceSource = "RefTraceSource";
        public const string StoreRefTrace = "StoreRefTrace";
        /// <summary>
        /// Key of the parameter that ClearReferenceTraceDepInfo adjusts.
        /// </summary>
        public const string ClearRefTrace = "ClearRefTrace";
        /// <summary>
        /// IsRefTraceEmpty is a shared flag. ClearReferenceTraceDepInfo sets it true after
        /// clearing, and the start-time checks in CalcGroupDelayStateDepInfo and
        /// ShowReferenceTraceDepInfo read it to switch their features off.
        /// </summary>
        public const string IsRefTraceEmpty = "IsRefTraceEmpty";

        public const string DemodTraceVisible = "DemodTraceVisible";
        /// <summary>
        /// When Average State changes, a matching dependency class sets each of the Max, Min and
        /// Avg visibility keys to the Average State value.
        /// </summary>
        public const string DemodMaxTraceVisible = "DemodMaxTraceVisible";
        public const string DemodMinTraceVisible = "DemodMinTraceVisible";
        public const string DemodAvgTraceVisible = "DemodAvgTraceVisible";

        public const string GroupDelayTraceSource = "GroupDelayTraceSource";
        /// <summary>
        /// At measurement start this state is set back to false if the reference trace is empty, or
        /// if a non-Demod source trace is chosen while averaging is off.
        /// </summary>
        public const string CalcGroupDelayState = "CalcGroupDelayState";

        public const string ResGroupDelay = "ResGroupDelay";

        /// <summary>
        /// Reset to 1.0 whenever the reference trace is cleared.
        /// </summary>
        public const string ResRefTraceDeviation = "ResRefTraceDeviation";

        public const string RmsRatioReferenceValue = "RmsRatioReferenceValue";
        public const string RmsRatioReferenceState = "RmsRatioReferenceState";

        /// <summary>
        /// The values spell out Bandwidth even though the constant names end in Bw.
        /// </summary>
        public const string RequestInfoBw = "RequestInfoBandwidth";
        public const string ActualInfoBw = "ActualInfoBandwidth";

        // Hardware Setting
        public const string ActualSampleInterval_PreDemod = "PreDemodActualSampleInterval";
        public const string ActualNumberOfSamples_PreDemod = "PreDemodActualNumberOfSamples";

        public const string ActualSampleInterval_PostDemod = "PostDemodActualSampleInterval";
        public const string ActualNumberOfSamples_PostDemod = "PostDemodActualNumberOfSamples";

        public const string ActualAcqTime = "ActualAcquisitionTime";

        public const string LPFCutoffFrequency = "LPFCutoffFrequency";
        public const string HPFCutoffFrequency = "HPFCutoffFrequency";

        // Data Buffer
        public const string IqRawDataTrace = "IqRawDataTrace";
        public const string DemodRawDataTrace = "DemodRawDataTrace";
        public const string RFSpectrumX = "RFSpectrumX";
        public const string AFSpectrumX = "AFSpectrumX";
        public const string RFSpectrumY = "RFSpectrumY";
        public const string AFSpectrumY = "AFSpectrumY";
        public const string DemodTraceX = "DemodTraceX";
        public const string DemodTraceY = "DemodTraceY";
        /// <summary>
        /// ShowReferenceTraceDepInfo looks up the reference trace under this key as a float list
        /// parameter.
        /// </summary>
        public const string RefDemodTraceY = "RefDemodTraceY";
        public const string DemodMaxTraceY = "DemodMaxTraceY";
        public const string DemodMinTraceY = "DemodMinTraceY";
        public const string DemodAvgTraceY = "DemodAvgTraceY";
        //phase unit
        public const string AFSpectrumYInDbcPerHz = "AFSpectrumYInDbcPerHz";
        public const string AFSpectrumYInDeg = "AFSpectrumYInDeg";
        public const string DemodTraceYInDeg = "DemodTraceYInDeg";
        public const string DemodMaxTraceYInDeg = "DemodMaxTraceYInDeg";
        public const string DemodMinTraceYInDeg = "DemodMinTraceYInDeg";
        public const string DemodAvgTraceYInDeg = "DemodAvgTraceYInDeg";

        // Mono and Stereo data - for LTE NBFM
        public const string MonoSpectrumY = "MonoSpectrumY";
        public const string StereoSpectrumY = "StereoSpectrumY";
        public const string LSpectrumY = "LSpectrumY";
        public const string RSpectrumY = "RSpectrumY";        

        public const string MonoDemodTraceY = "MonoDemodTraceY";
        public const string MonoDemodMaxTraceY = "MonoDemodMaxTraceY";
        public const string MonoDemodMinTraceY = "MonoDemodMinTraceY";
        public const string MonoDemodAvgTraceY = "MonoDemodAvgTraceY";

        public const string StereoDemodTraceY = "StereoDemodTraceY";
        public const string StereoDemodMaxTraceY = "StereoDemodMaxTraceY";
        public const string StereoDemodMinTraceY = "StereoDemodMinTraceY";
        public const string StereoDemodAvgTraceY = "StereoDemodAvgTraceY";

        public const string LDemodTraceY = "LDemodTraceY";
        public const string LDemodMaxTraceY = "LDemodMaxTraceY";
        public const string LDemodMinTraceY = "LDemodMinTraceY";
        public const string LDemodAvgTraceY = "LDemodAvgTraceY";

        public const string RDemodTraceY = "RDemodTraceY";
        public const string RDemodMaxTraceY = "RDemodMaxTraceY";
        public const string RDemodMinTraceY = "RDemodMinTraceY";
        public const string RDemodAvgTraceY = "RDemodAvgTraceY";

        public const string BLERBlockCount = "BLERBlockCount";

        // Reference
        public const string RefDeviation = "RefDeviation";

        // MPX BW for NBFM RMS ratio
        public const string MonoBW = "Mono Bandwidth";
        /// <summary>
        /// Both bandwidth values contain a space.
        /// </summary>
        public const string MPXBW = "MPX Bandwidth";

        public const string RfEnvelopeTrace = "RfEnvelopeTrace";

        public const string SignalingState = "SignalingState";
        public const string SignalingToneFreq = "SignalingToneFreq";

        public const string CarrierPowerUnit = "CarrierPowerUnit";

		public const string SINADBandwidth = "SINADBandwidth";
        /// <summary>
        /// Keys of the booleans that the carrier tracking dependency classes set from the HPFilter
        /// and BPFilter state.
        /// </summary>
        public const string AutoCarrierFrequency = "AutoCarrierFrequency";
        public const string AutoCarrierPhase = "AutoCarrierPhase";

        public const string AnalogOutScaleAdjustFactor = "AnalogOutScaleAdjustFactor"; // in dB for both display and GPIB
        public const string CarrierPowerMargin = "CarrierPowerMargin"; // in Hz

        /// <summary>
        /// The Reg and Changed keys come in pairs for trigger source, continuous mode and average
        /// state. TriggerSourceReg's value is "TriggerSourceRegister", not its constant name.
        /// </summary>
        public const string TriggerSourceReg = "TriggerSourceRegister";
        public const string TriggerSourceChanged = "TirggerSourceChanged";
        
        public const string ContinuousModeReg = "ContinuousModeReg";
        public const string ContinuousModeChanged = "ContinuousModeChanged";
        
        public const string AverageStateReg = "AverageStateReg";
        public const string AverageStateChanged = "AverageStateChanged";


        public const string MarkerTableState = "MarkerTableState";
        
        public const string MarkerXDeltaFlag = "MarkerXDeltaFlag";
        public const string MarkerYDeltaFlag = "MarkerYDeltaFlag";

        public const string ChannelBwAnnotation = "ChannelBwAnnotation";
        public const string LowpassFilterAnnotation = "LowpassFilterAnnotation";
        public const string HighpassFilterAnnotation = "HighpassFilterAnnotation";

	}
    
} // end namespace
