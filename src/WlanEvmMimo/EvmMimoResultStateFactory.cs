/*
 * Builds and holds the parameter objects for a multi-stream WLAN EVM measurement. These are
 * per-stream and per-channel numeric results, trace lists, pass/fail flags and display X/Y scale
 * settings, each kept twice: a segment 0 set and a smaller segment 2 set. The constructor first
 * fills every field through DefineDataObjects, which sends almost every array through a few typed
 * Init helpers that all end in the generic InitParameterArray. Only then does it call
 * SetupScpiCommand, which binds the segment 0 display-scale arrays to remote command strings. Each
 * array element's key is the array key with its zero-based index appended. Numeric results mostly
 * default to -999 until a measurement writes them.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Measurements.WlanEvm;
using YRefPosition = BriroDor.Measurements.WlanEvm.YRefPosition;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvmMimo {
	/// <summary>
	/// Derives from StateFactoryBase and passes it the fixed name "EvmMimoResultStateFactory". All
	/// of its state is the private parameter fields below. They are created once, in the
	/// constructor, and no other method in this class assigns them.
	/// </summary>
	[DesignerCategory("")]
	public class EvmMimoResultStateFactory : StateFactoryBase {
		#region Data Objects

		// Segment 0 results
		private SAListParameter<float> m_IQRawDataVSeg2;
		private SAListParameterArray<float> _evmMeasDataVStrmLsitArray;
		private SAListParameterArray<float> _evmMeasDataVIStrmLsitArray;
		private SAListParameterArray<float> _evmMeasDataVQStrmLsitArray;
		/// <summary>
		/// Per-stream RMS EVM statistics kept as max/avg pairs. These and the peak, pilot and data
		/// pairs that follow are 8 wide, default to -999, allow NaN and format with two decimals
		/// through InitDoubleParameterArray's defaults.
		/// </summary>
		private IDoubleParameterArray _RmsEvmMaxArray;
		private IDoubleParameterArray _RmsEvmAvgArray;
		private IDoubleParameterArray _PeakEvmMaxArray;
		private IDoubleParameterArray _PeakEvmAvgArray;
		private IDoubleParameterArray _PilotEvmMaxArray;
		private IDoubleParameterArray _PilotEvmAvgArray;
		private IDoubleParameterArray _DataEvmMaxArray;
		private IDoubleParameterArray _DataEvmAvgArray;
		/// <summary>
		/// Integer array, so it gets no NanAllowed setting. DefineDataObjects passes -999
		/// explicitly here instead of the helper's own default of 0, so an unwritten index looks
		/// like the unwritten doubles around it.
		/// </summary>
		private IIntParameterArray _MaxPeakEvmIndexArray;
		/// <summary>
		/// The four Cpe arrays (max/avg, plain and degree) use four decimals ("{0:F4}") rather than
		/// the two used by the EVM figures above.
		/// </summary>
		private IDoubleParameterArray _CpeMaxArray;
		private IDoubleParameterArray _CpeAvgArray;
		private IDoubleParameterArray _CpeDegreeMaxArray;
		private IDoubleParameterArray _CpeDegreeAvgArray;
		/// <summary>
		/// Per-stream RMS EVM pass flags. InitBooleanParameterArray defaults them to true, so every
		/// stream reads as passed until a result overwrites its element.
		/// </summary>
		private IBooleanParameterArray _StreamRmsEvmPassedArray;

		//Segment 2 Results
		private SAListParameterArray<float> _evmMeasDataVStrmSeg2ListArray;
		/// <summary>
		/// Segment 2 counterparts of the segment 0 per-stream fields above, sized STREAM_SEG2 (4)
		/// instead of 8. Their keys come from separate ...Seg2 entries in NameStrings, so the two
		/// sets never share element keys.
		/// </summary>
		private SAListParameterArray<float> _evmMeasDataVIStrmSeg2ListArray;
		private SAListParameterArray<float> _evmMeasDataVQStrmSeg2ListArray;
		private IDoubleParameterArray _RmsEvmMaxSeg2Array;
		private IDoubleParameterArray _RmsEvmAvgSeg2Array;
		private IDoubleParameterArray _PeakEvmMaxSeg2Array;
		private IDoubleParameterArray _PeakEvmAvgSeg2Array;
		private IDoubleParameterArray _PilotEvmMaxSeg2Array;
		private IDoubleParameterArray _PilotEvmAvgSeg2Array;
		private IDoubleParameterArray _DataEvmMaxSeg2Array;
		private IDoubleParameterArray _DataEvmAvgSeg2Array;
		/// <summary>
		/// Same explicit -999 integer default as the segment 0 index array, over 4 elements.
		/// </summary>
		private IIntParameterArray _MaxPeakEvmIndexSeg2Array;
		private IDoubleParameterArray _CpeMaxSeg2Array;
		private IDoubleParameterArray _CpeAvgSeg2Array;
		private IDoubleParameterArray _CpeDegreeMaxSeg2Array;
		private IDoubleParameterArray _CpeDegreeAvgSeg2Array;
		/// <summary>
		/// Key comes from NameStrings.StreamSeg2RmsEvmPassedArray, which puts "Seg2" in a different
		/// place than the other segment 2 keys. Like segment 0, the default is true.
		/// </summary>
		private IBooleanParameterArray _StreamRmsEvmPassedSeg2Array;

		//Segment 0 Traces 
		private SAListParameterArray<float> _freqRespListArray;
		/// <summary>
		/// Segment 0 trace lists. Each element is a float list whose default is a single -999. The
		/// EVM-vs-carrier, EVM-vs-symbol, flatness-limit, FFT SEM and symbol-channel traces are
		/// sized per stream (8). Frequency response, equalizer and flatness traces are sized per
		/// channel (64).
		/// </summary>
		private SAListParameterArray<float> _evmCarrierListArray;
		private SAListParameterArray<float> _evmSymbolListArray;
		/// <summary>
		/// Sized CHANNEL (64), like the frequency response list on the line before the carrier one.
		/// </summary>
		private SAListParameterArray<float> _eqImplListArray;
		/// <summary>
		/// Flatness trace with 64 elements, while the upper and lower limit lists on the next two
		/// lines have 8.
		/// </summary>
		private SAListParameterArray<float> _specFlatnessListArray;
		private SAListParameterArray<float> _specFlatnessUpperLimitListArray;
		private SAListParameterArray<float> _specFlatnessLowerLimitListArray;
		private SAListParameterArray<float> _fftSemSpectrumArray;
		/// <summary>
		/// FFT SEM failed-point lists, with and without the center. Their keys come straight from
		/// NameStrings rather than from the trace-name prefix plus view name.
		/// </summary>
		private SAListParameterArray<float> _fftSemFailedPointsArray;
        private SAListParameterArray<float> _fftSemFailedPointsWithCenterArray;
		private SAListParameterArray<float> _fftSemRelLimitSpectrumArray;
		private SAListParameterArray<float> _evmSymbolChanListArray;

		//Segment 2 Traces
		private SAListParameterArray<float> _freqRespSeg2ListArray;
		/// <summary>
		/// Segment 2 trace lists. Frequency response and equalizer have 16 elements (CHANNEL_SEG2),
		/// and the others have 4 (STREAM_SEG2). Keys use the TraceStrmChSeg2ListArray_ prefix in
		/// place of the segment 0 one.
		/// </summary>
		private SAListParameterArray<float> _evmCarrierSeg2ListArray;
		private SAListParameterArray<float> _evmSymbolSeg2ListArray;
		private SAListParameterArray<float> _eqImplSeg2ListArray;
		private SAListParameterArray<float> _specFlatnessSeg2ListArray;
		private SAListParameterArray<float> _specFlatnessUpperLimitSeg2ListArray;
		private SAListParameterArray<float> _specFlatnessLowerLimitSeg2ListArray;
		private SAListParameterArray<float> _evmSymbolChanSeg2ListArray;

		//Segment 0 Results
		private IDoubleParameterArray _flatnessWorstMarginArray;
		/// <summary>
		/// Segment 0 flatness results, one per stream. The worst margin defaults to +999 rather
		/// than -999, the index to 0 and the pass flag to true.
		/// </summary>
		private IIntParameterArray _flatnessWorstMarginIndexArray;
		private IBooleanParameterArray _flatnessPassFailArray;

		//Segment 2 Results
		private IDoubleParameterArray _flatnessWorstMarginSeg2Array;
		/// <summary>
		/// Segment 2 flatness results, 4 wide, with the same defaults as segment 0. The keys are
		/// literal strings ending in Seg2Array.
		/// </summary>
		private IIntParameterArray _flatnessWorstMarginIndexSeg2Array;
		private IBooleanParameterArray _flatnessPassFailSeg2Array;

		//Segment 2 Error Flags
		private IBooleanParameter m_Seg2RmsEvmFailStatus;
		/// <summary>
		/// Single parameters rather than arrays: one fail flag each for segment 2 RMS EVM,
		/// frequency error, IQ offset and clock error. All of them default to false.
		/// </summary>
		private IBooleanParameter m_Seg2FreqErrorFailStatus;
		private IBooleanParameter m_Seg2IQOffsetFailStatus;
		private IBooleanParameter m_Seg2ClockErrorFailStatus;

		//YScale 
		private IRelativeAmplitudeParameterArray _YScaleRefFreqRespArray;
		/// <summary>
		/// Y reference level for each trace view, built by initRelAmpParameterArray with default 0
		/// and "{0:A4}dB" formatting. Sizes follow the matching trace: 64 for frequency response
		/// and equalizer, 8 for the rest.
		/// </summary>
		private IRelativeAmplitudeParameterArray _YScaleRefEvmVsCarArray;
		private IRelativeAmplitudeParameterArray _YScaleRefEvmVsSymArray;
		private IRelativeAmplitudeParameterArray _YScaleRefEqImplArray;
		private IRelativeAmplitudeParameterArray _YScaleRefFftSemSpectrumArray;
		private IRelativeAmplitudeParameterArray _YScaleRefFftSemRelLimitSpectrumArray;
		private IRelativeAmplitudeParameterArray _YScaleRefFlatnessArray;
		private IRelativeAmplitudeParameterArray _YScaleRefEvmVsSymChanArray;

		/// <summary>
		/// Y scale per division for each view, with a default of 10 from the explicit argument in
		/// DefineDataObjects. Sizes match the reference-level arrays above.
		/// </summary>
		private IRelativeAmplitudeParameterArray _YScaleDivFreqRespArray;
		private IRelativeAmplitudeParameterArray _YScaleDivEvmVsCarArray;
		private IRelativeAmplitudeParameterArray _YScaleDivEvmVsSymArray;
		private IRelativeAmplitudeParameterArray _YScaleDivEqImplArray;
		private IRelativeAmplitudeParameterArray _YScaleDivFftSemSpectrumArray;
		private IRelativeAmplitudeParameterArray _YScaleDivFftSemRelLimitSpectrumArray;
		private IRelativeAmplitudeParameterArray _YScaleDivFlatnessArray;
		private IRelativeAmplitudeParameterArray _YScaleDivEvmVsSymChanArray;

		/// <summary>
		/// Y reference position for each view. These are enum arrays over YRefPosition whose
		/// choices are Top, Center and Bottom. Each array and every element starts at Top.
		/// </summary>
		private IEnumParameterArray _YScaleRefPosFreqRespArray;
		private IEnumParameterArray _YScaleRefPosEvmVsCarArray;
		private IEnumParameterArray _YScaleRefPosEvmVsSymArray;
		private IEnumParameterArray _YScaleRefPosEqImplArray;
		private IEnumParameterArray _YScaleRefPosFftSemSpectrumArray;
		private IEnumParameterArray _YScaleRefPosFftSemRelLimitSpectrumArray;
		private IEnumParameterArray _YScaleRefPosFlatnessArray;
		private IEnumParameterArray _YScaleRefPosEvmVsSymChanArray;

		/// <summary>
		/// Y auto-scale flags. They default to true, except EVM vs carrier, EVM vs symbol and EVM
		/// vs symbol-channel, which DefineDataObjects starts at false.
		/// </summary>
		private IBooleanParameterArray _YScaleAutoFreqRespArray;
		private IBooleanParameterArray _YScaleAutoEvmVsCarArray;
		private IBooleanParameterArray _YScaleAutoEvmVsSymArray;
		private IBooleanParameterArray _YScaleAutoEqImplArray;
		private IBooleanParameterArray _YScaleAutoFftSemSpectrumArray;
		private IBooleanParameterArray _YScaleAutoFftSemRelLimitSpectrumArray;
		private IBooleanParameterArray _YScaleAutoFlatnessArray;
		private IBooleanParameterArray _YScaleAutoEvmVsSymChanArray;

		//Xscale
		private IDoubleParameterArray _XScaleRefFreqRespArray;
		/// <summary>
		/// X reference for each view. The types differ: the equalizer entry is a time array, and
		/// the FFT SEM spectrum entry is filled by InitFrequencyParameterArray. That assignment
		/// compiles because IFrequencyParameterArray is assignable to IDoubleParameterArray.
		/// </summary>
		private IDoubleParameterArray _XScaleRefEvmVsCarArray;
		private IDoubleParameterArray _XScaleRefEvmVsSymArray;
		/// <summary>
		/// Time-typed, with a default of -1.6e-6 s per element from DefineDataObjects.
		/// </summary>
		private ITimeParameterArray _XScaleRefEqImplArray;
		private IDoubleParameterArray _XScaleRefFftSemSpectrumArray;
		private IDoubleParameterArray _XScaleRefFftSemRelLimitSpectrumArray;
		private IDoubleParameterArray _XScaleRefFlatnessArray;
		private IDoubleParameterArray _XScaleRefEvmVsSymChanArray;

		/// <summary>
		/// X scale per division. The equalizer entry is time-typed (3.2e-7 s), the two FFT SEM
		/// entries are frequency-typed (0 with "{0:F1}Hz"), and the rest are plain doubles.
		/// </summary>
		private IDoubleParameterArray _XScaleDivFreqRespArray;
		private IDoubleParameterArray _XScaleDivEvmVsCarArray;
		private IDoubleParameterArray _XScaleDivEvmVsSymArray;
		private ITimeParameterArray _XScaleDivEqImplArray;
		private IFrequencyParameterArray _XScaleDivFftSemSpectrumArray;
		private IFrequencyParameterArray _XScaleDivFftSemRelLimitSpectrumArray;
		private IDoubleParameterArray _XScaleDivFlatnessArray;
		private IDoubleParameterArray _XScaleDivEvmVsSymChanArray;

		/// <summary>
		/// X reference position for each view, as enum arrays over XRefPositionIQ with Center, Left
		/// and Right. Each array and every element starts at Center.
		/// </summary>
		private IEnumParameterArray _XScaleRefPosFreqRespArray;
		private IEnumParameterArray _XScaleRefPosEvmVsCarArray;
		private IEnumParameterArray _XScaleRefPosEvmVsSymArray;
		private IEnumParameterArray _XScaleRefPosEqImplArray;
		private IEnumParameterArray _XScaleRefPosFftSemSpectrumArray;
		private IEnumParameterArray _XScaleRefPosFftSemRelLimitSpectrumArray;
		private IEnumParameterArray _XScaleRefPosFlatnessArray;
		private IEnumParameterArray _XScaleRefPosEvmVsSymChanArray;

		/// <summary>
		/// X auto-scale flags. All of them keep InitBooleanParameterArray's default of true, in
		/// both segments.
		/// </summary>
		private IBooleanParameterArray _XScaleAutoFreqRespArray;
		private IBooleanParameterArray _XScaleAutoEvmVsCarArray;
		private IBooleanParameterArray _XScaleAutoEvmVsSymArray;
		private IBooleanParameterArray _XScaleAutoEqImplArray;
		private IBooleanParameterArray _XScaleAutoFftSemSpectrumArray;
		private IBooleanParameterArray _XScaleAutoFftSemRelLimitSpectrumArray;
		private IBooleanParameterArray _XScaleAutoFlatnessArray;
		private IBooleanParameterArray _XScaleAutoEvmVsSymChanArray;

		//YScale Segment2
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefFreqRespArray;
		/// <summary>
		/// Segment 2 Y scale settings, one group per trace view. Keys use the "MIMOSeg2_" prefix
		/// instead of "MIMO_". Sizes are 16 for frequency response and equalizer and 4 for the
		/// rest. Defaults match segment 0.
		/// </summary>
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefEvmVsCarArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefEvmVsSymArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefEqImplArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefFftSemSpectrumArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefFftSemRelLimitSpectrumArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefFlatnessArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleRefEvmVsSymChanArray;

		private IRelativeAmplitudeParameterArray _Seg2YScaleDivFreqRespArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleDivEvmVsCarArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleDivEvmVsSymArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleDivEqImplArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleDivFftSemSpectrumArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleDivFftSemRelLimitSpectrumArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleDivFlatnessArray;
		private IRelativeAmplitudeParameterArray _Seg2YScaleDivEvmVsSymChanArray;

		/// <summary>
		/// Segment 2 Y reference positions. They share the Top/Center/Bottom member table built for
		/// segment 0 and also start at Top.
		/// </summary>
		private IEnumParameterArray _Seg2YScaleRefPosFreqRespArray;
		private IEnumParameterArray _Seg2YScaleRefPosEvmVsCarArray;
		private IEnumParameterArray _Seg2YScaleRefPosEvmVsSymArray;
		private IEnumParameterArray _Seg2YScaleRefPosEqImplArray;
		private IEnumParameterArray _Seg2YScaleRefPosFftSemSpectrumArray;
		private IEnumParameterArray _Seg2YScaleRefPosFftSemRelLimitSpectrumArray;
		private IEnumParameterArray _Seg2YScaleRefPosFlatnessArray;
		private IEnumParameterArray _Seg2YScaleRefPosEvmVsSymChanArray;

		/// <summary>
		/// Segment 2 Y auto flags. As in segment 0, the carrier, symbol and symbol-channel EVM
		/// views start false and the rest start true.
		/// </summary>
		private IBooleanParameterArray _Seg2YScaleAutoFreqRespArray;
		private IBooleanParameterArray _Seg2YScaleAutoEvmVsCarArray;
		private IBooleanParameterArray _Seg2YScaleAutoEvmVsSymArray;
		private IBooleanParameterArray _Seg2YScaleAutoEqImplArray;
		private IBooleanParameterArray _Seg2YScaleAutoFftSemSpectrumArray;
		private IBooleanParameterArray _Seg2YScaleAutoFftSemRelLimitSpectrumArray;
		private IBooleanParameterArray _Seg2YScaleAutoFlatnessArray;
		private IBooleanParameterArray _Seg2YScaleAutoEvmVsSymChanArray;

		//Xscale Segment2
		private IDoubleParameterArray _Seg2XScaleRefFreqRespArray;
		/// <summary>
		/// Segment 2 X reference values. They have the same types and defaults as segment 0, with
		/// segment 2 sizes and "MIMOSeg2_" keys.
		/// </summary>
		private IDoubleParameterArray _Seg2XScaleRefEvmVsCarArray;
		private IDoubleParameterArray _Seg2XScaleRefEvmVsSymArray;
		private ITimeParameterArray _Seg2XScaleRefEqImplArray;
		private IDoubleParameterArray _Seg2XScaleRefFftSemSpectrumArray;
		private IDoubleParameterArray _Seg2XScaleRefFftSemRelLimitSpectrumArray;
		private IDoubleParameterArray _Seg2XScaleRefFlatnessArray;
		private IDoubleParameterArray _Seg2XScaleRefEvmVsSymChanArray;

		/// <summary>
		/// Segment 2 X per-division values. The mix of double, time and frequency types is the same
		/// as in segment 0.
		/// </summary>
		private IDoubleParameterArray _Seg2XScaleDivFreqRespArray;
		private IDoubleParameterArray _Seg2XScaleDivEvmVsCarArray;
		private IDoubleParameterArray _Seg2XScaleDivEvmVsSymArray;
		private ITimeParameterArray _Seg2XScaleDivEqImplArray;
		private IFrequencyParameterArray _Seg2XScaleDivFftSemSpectrumArray;
		private IFrequencyParameterArray _Seg2XScaleDivFftSemRelLimitSpectrumArray;
		private IDoubleParameterArray _Seg2XScaleDivFlatnessArray;
		private IDoubleParameterArray _Seg2XScaleDivEvmVsSymChanArray;

		/// <summary>
		/// Segment 2 X reference positions. They share the segment 0 Center/Left/Right table and
		/// start at Center.
		/// </summary>
		private IEnumParameterArray _Seg2XScaleRefPosFreqRespArray;
		private IEnumParameterArray _Seg2XScaleRefPosEvmVsCarArray;
		private IEnumParameterArray _Seg2XScaleRefPosEvmVsSymArray;
		private IEnumParameterArray _Seg2XScaleRefPosEqImplArray;
		private IEnumParameterArray _Seg2XScaleRefPosFftSemSpectrumArray;
		private IEnumParameterArray _Seg2XScaleRefPosFftSemRelLimitSpectrumArray;
		private IEnumParameterArray _Seg2XScaleRefPosFlatnessArray;
		private IEnumParameterArray _Seg2XScaleRefPosEvmVsSymChanArray;

		/// <summary>
		/// Segment 2 X auto flags. All of them start true.
		/// </summary>
		private IBooleanParameterArray _Seg2XScaleAutoFreqRespArray;
		private IBooleanParameterArray _Seg2XScaleAutoEvmVsCarArray;
		private IBooleanParameterArray _Seg2XScaleAutoEvmVsSymArray;
		private IBooleanParameterArray _Seg2XScaleAutoEqImplArray;
		private IBooleanParameterArray _Seg2XScaleAutoFftSemSpectrumArray;
		private IBooleanParameterArray _Seg2XScaleAutoFftSemRelLimitSpectrumArray;
		private IBooleanParameterArray _Seg2XScaleAutoFlatnessArray;
		private IBooleanParameterArray _Seg2XScaleAutoEvmVsSymChanArray;

		// Seg 0 / Combined results
		private SAListParameter<float> _chanMatrixList;
		/// <summary>
		/// Per-stream (8) combined results in max/avg pairs, all built by InitDoubleParameterArray
		/// with a default of -999. The exceptions are the IQ timing skew pair, which uses time
		/// arrays with a default of 0.
		/// </summary>
		private IDoubleParameterArray _RmsEvmMaxChArray;
		private IDoubleParameterArray _RmsEvmAvgChArray;
		private IDoubleParameterArray _PeakEvmMaxChArray;
		private IDoubleParameterArray _PeakEvmAvgChArray;
		private IDoubleParameterArray _PilotEvmMaxChArray;
		private IDoubleParameterArray _PilotEvmAvgChArray;
		private IDoubleParameterArray _DataEvmMaxChArray;
		private IDoubleParameterArray _DataEvmAvgChArray;
		/// <summary>
		/// Frequency error in two forms. The ppm pair is created with four decimals, and the plain
		/// pair with the default two.
		/// </summary>
		private IDoubleParameterArray _freqErrMaxChArray;
		private IDoubleParameterArray _freqErrAvgChArray;
		private IDoubleParameterArray _freqErrPpmMaxChArray;
		private IDoubleParameterArray _freqErrPpmAvgChArray;
		private IDoubleParameterArray _symClkErrMaxChArray;
		private IDoubleParameterArray _symClkErrAvgChArray;
		private IDoubleParameterArray _IQGainImbalanceMaxChArray;
		private IDoubleParameterArray _IQGainImbalanceAvgChArray;
		private IDoubleParameterArray _IQOffsetMaxChArray;
		private IDoubleParameterArray _IQOffsetAvgChArray;
		private IDoubleParameterArray _IQQuadrErrorMaxChArray;
		private IDoubleParameterArray _IQQuadrErrorAvgChArray;
		/// <summary>
		/// Time-typed, so the default comes from InitTimeParameterArray (0 s, "{0:A4}s") rather
		/// than the -999 used by the double results.
		/// </summary>
		private ITimeParameterArray _IQTimingSkewMaxChArray;
		private ITimeParameterArray _IQTimingSkewAvgChArray;
		private IDoubleParameterArray _CrossPwrMaxChArray;
		private IDoubleParameterArray _CrossPwrAvgChArray;
		private IDoubleParameterArray _SyncCorrMaxChArray;
		private IDoubleParameterArray _SyncCorrAvgChArray;
		private IDoubleParameterArray _AvgPwrMaxChArray;
		private IDoubleParameterArray _AvgPwrAvgChArray;
		private IDoubleParameterArray _PkPwrMaxChArray;
		private IDoubleParameterArray _PkPwrAvgChArray;
		private IDoubleParameterArray _TimeOffsetMaxChArray;
		private IDoubleParameterArray _TimeOffsetAvgChArray;

		// Seg 2 results
		private SAListParameter<float> _chanMatrixSeg2List;
		/// <summary>
		/// Segment 2 counterparts of the combined results. DefineDataObjects builds them with the
		/// same types, formats and defaults as segment 0.
		/// </summary>
		private IDoubleParameterArray _RmsEvmMaxChSeg2Array;
		private IDoubleParameterArray _RmsEvmAvgChSeg2Array;
		private IDoubleParameterArray _PeakEvmMaxChSeg2Array;
		private IDoubleParameterArray _PeakEvmAvgChSeg2Array;
		private IDoubleParameterArray _PilotEvmMaxChSeg2Array;
		private IDoubleParameterArray _PilotEvmAvgChSeg2Array;
		private IDoubleParameterArray _DataEvmMaxChSeg2Array;
		private IDoubleParameterArray _DataEvmAvgChSeg2Array;
		private IDoubleParameterArray _freqErrMaxChSeg2Array;
		private IDoubleParameterArray _freqErrAvgChSeg2Array;
		private IDoubleParameterArray _freqErrPpmMaxChSeg2Array;
		private IDoubleParameterArray _freqErrPpmAvgChSeg2Array;
		private IDoubleParameterArray _symClkErrMaxChSeg2Array;
		private IDoubleParameterArray _symClkErrAvgChSeg2Array;
		private IDoubleParameterArray _IQGainImbalanceMaxChSeg2Array;
		private IDoubleParameterArray _IQGainImbalanceAvgChSeg2Array;
		private IDoubleParameterArray _IQOffsetMaxChSeg2Array;
		private IDoubleParameterArray _IQOffsetAvgChSeg2Array;
		private IDoubleParameterArray _IQQuadrErrorMaxChSeg2Array;
		private IDoubleParameterArray _IQQuadrErrorAvgChSeg2Array;
		/// <summary>
		/// Time-typed segment 2 skew pair, with a default of 0 like segment 0.
		/// </summary>
		private ITimeParameterArray _IQTimingSkewMaxChSeg2Array;
		private ITimeParameterArray _IQTimingSkewAvgChSeg2Array;
		private IDoubleParameterArray _CrossPwrMaxChSeg2Array;
		private IDoubleParameterArray _CrossPwrAvgChSeg2Array;
		private IDoubleParameterArray _SyncCorrMaxChSeg2Array;
		private IDoubleParameterArray _SyncCorrAvgChSeg2Array;
		private IDoubleParameterArray _AvgPwrMaxChSeg2Array;
		private IDoubleParameterArray _AvgPwrAvgChSeg2Array;
		private IDoubleParameterArray _PkPwrMaxChSeg2Array;
		private IDoubleParameterArray _PkPwrAvgChSeg2Array;
		private IDoubleParameterArray _TimeOffsetMaxChSeg2Array;
		private IDoubleParameterArray _TimeOffsetAvgChSeg2Array;

		/// <summary>
		/// FFT SEM limit-test state. It holds a per-stream LimitTestResult enum that starts at
		/// NoTest, and per-stream fail flags that start false.
		/// </summary>
		private IEnumParameterArray m_FftSemMimoTest;
		private IBooleanParameterArray m_FftSemMimoFailStatus;
		/// <summary>
		/// FFT SEM info list of doubles. Its default is a single -999 and its SaveRecallType is 0
		/// rather than the 22 used by most objects here.
		/// </summary>
		private SAListParameter<double> m_FftSemMimoInfo;

		#endregion


		/// <summary>
		/// Passes the fixed factory name to StateFactoryBase, then builds all data objects and
		/// registers their remote commands.
		/// </summary>
		public EvmMimoResultStateFactory() : base("EvmMimoResultStateFactory") {
			// Must run before SetupScpiCommand, because that method hands these fields to
			// SetScpiCommand; in the reverse order every argument would still be null.
			this.DefineDataObjects();

			// Set SCPI
			this.SetupScpiCommand();
		}

		#region DataObject Initialization Helpers

		/// <summary>
		/// Creates a double array through InitParameterArray and then sets NanAllowed on every
		/// element. The defaults are -999, "{0:F2}" and SaveRecallType 22. For example,
		/// InitDoubleParameterArray("K", 8) yields elements K0 to K7, each holding -999.
		/// </summary>
		private IDoubleParameterArray InitDoubleParameterArray(string namestring, int intSize, double defaultValue = -999, string format = "{0:F2}", int saveRecall = 22) {
			IDoubleParameterArray _paramArray = InitParameterArray<DoubleParameterArray, IDoubleParameter, double>(namestring, intSize, defaultValue, format, saveRecall);
			// Runs after InitParameterArray has set Size, so it visits every element that the
			// array holds.
			foreach (IDoubleParameter param in _paramArray) {
				param.NanAllowed = true;
			}
			return _paramArray;
		}

		/// <summary>
		/// Frequency array builder. After the generic setup it sets NanAllowed, repeats the format
		/// string and assigns formatVal to each element's FormattedValue. Callers in this class
		/// pass only a format, so formatVal stays "1.000 Hz".
		/// </summary>
		private IFrequencyParameterArray InitFrequencyParameterArray(string namestring, int intSize, double defaultValue = 0, string format = "{0:A4}Hz", string formatVal = "1.000 Hz", int saveRecall = 22) {
			IFrequencyParameterArray _paramArray = InitParameterArray<FrequencyParameterArray, IFrequencyParameter, double>(namestring, intSize, defaultValue, format, saveRecall);
			foreach (IFrequencyParameter param in _paramArray) {
				param.NanAllowed = true;
				param.FormatString = format;
				// Assigned after InitParameterArray has already set Value to the default, so this
				// string is the last thing written to each element.
				param.FormattedValue = formatVal;
			}
			return _paramArray;
		}

		/// <summary>
		/// Time array builder, matching the frequency one with "{0:A4}s" and "1.000 s". No caller
		/// here passes formatVal, so each element receives "1.000 s".
		/// </summary>
		private ITimeParameterArray InitTimeParameterArray(string namestring, int intSize, double defaultValue = 0, string format = "{0:A4}s", string formatVal = "1.000 s", int saveRecall = 22) {
			ITimeParameterArray _paramArray = InitParameterArray<TimeParameterArray, ITimeParameter, double>(namestring, intSize, defaultValue, format, saveRecall);
			foreach (ITimeParameter param in _paramArray) {
				param.NanAllowed = true;
				param.FormatString = format;
				param.FormattedValue = formatVal;
			}
			return _paramArray;
		}

		/// <summary>
		/// Integer array builder with a default of 0 and "{0:D}". It adds nothing after
		/// InitParameterArray; integer elements get no NanAllowed setting.
		/// </summary>
		private IIntParameterArray InitIntParameterArray(string namestring, int intSize, int defaultValue = 0, string format = "{0:D}", int saveRecall = 22) {
			IIntParameterArray _paramArray = InitParameterArray<IntParameterArray, IIntParameter, int>(namestring, intSize, defaultValue, format, saveRecall);
			return _paramArray;
		}

		/// <summary>
		/// Builds a float-list array whose default list has intDim entries, each -999. An intDim of
		/// 0 or less gives an empty list. For example, intDim 2 produces {-999, -999}. Callers in
		/// this class pass 1 or 2.
		/// </summary>
		private SAListParameterArray<float> InitSAListParameterArray(string namestring, int intSize, int intDim = 0, string format = "{0:F2}", int saveRecall = 22) {
			float[] _data;
			// Guards the array allocation: a negative length would throw in the else branch, so
			// zero and below take the empty-list path.
			if (intDim <= 0) {
				_data = new float[0];
			}
			else {
				_data = new float[intDim];
				for (int i = 0;i < intDim;i++) _data[i] = -999;

			}

			// One SAListValue is built here and passed on. InitParameterArray assigns that same
			// object as the array default and as every element's default.
			SAListValue<float> _defaultValue = new SAListValue<float>(_data);
			SAListParameterArray<float> _saListArray = InitParameterArray<SAListParameterArray<float>, SAListParameter<float>, SAListValue<float>>(namestring, intSize, _defaultValue, format, saveRecall);


			return _saListArray;
		}

		/// <summary>
		/// Boolean array builder with a default of true, so flags made here start as passed or
		/// enabled unless the caller passes false.
		/// </summary>
		private IBooleanParameterArray InitBooleanParameterArray(string namestring, int intSize, bool defaultValue = true, string format = "{0:D}", int saveRecall = 22) {
			IBooleanParameterArray _paramArray = InitParameterArray<BooleanParameterArray, IBooleanParameter, bool>(namestring, intSize, defaultValue, format, saveRecall);
			return _paramArray;
		}

		/// <summary>
		/// Shared setup for every typed helper. It creates T, sets the key, default, SaveRecallType
		/// and Size, then walks the elements as P. Each element gets the key plus its index, the
		/// same default (copied into Value) and the format. A name of "A" with size 3 gives A0, A1
		/// and A2.
		/// </summary>
		private T InitParameterArray<T, P, V>(string nameString, int intSize, V defaultValue, string format, int saveRecall = 22)
			where T : IParameterArray, new()
			where P : IParameter {
			T _paramArray = new T();
			_paramArray.Key = nameString;
			_paramArray.DefaultValue = defaultValue;
			_paramArray.SaveRecallType = saveRecall;
			// Size is set before the loop, so the foreach visits the elements that exist after
			// resizing. The foreach casts each element to P, which throws InvalidCastException if
			// an element is not a P.
			_paramArray.Size = intSize;

			int counter = 0;
			foreach (P param in _paramArray) {
				// Post-increment makes the suffixes zero-based, so they start at "0" and end at
				// Size - 1.
				param.Key = nameString + (counter++).ToString();
				param.DefaultValue = defaultValue;
				// Value is copied from the element's own DefaultValue, which was just set to
				// defaultValue, so each element starts at its default.
				param.Value = param.DefaultValue;
				param.SaveRecallType = saveRecall;
				param.FormatString = format;
			}

			return _paramArray;
		}

		/// <summary>
		/// Relative-amplitude array builder with a default of 0 dB and "{0:A4}dB". It allows NaN
		/// and rewrites the format string on each element.
		/// </summary>
		private IRelativeAmplitudeParameterArray initRelAmpParameterArray(string namestring, int intSize, double defaultValue = 0, string format = "{0:A4}dB", int saveRecall = 22) {
			IRelativeAmplitudeParameterArray _paramArray = InitParameterArray<RelativeAmplitudeParameterArray, IRelativeAmplitudeParameter, double>(namestring, intSize, defaultValue, format, saveRecall);
			foreach (IRelativeAmplitudeParameter param in _paramArray) {
				param.NanAllowed = true;
				param.FormatString = format;
			}
			return _paramArray;
		}

		/// <summary>
		/// Builds an XRefPositionIQ enum array over the given member table. The array default and
		/// every element's default and Value are Center. Each element also gets WrapAround on, an
		/// empty disabled message, a null FormatProvider and the given SaveRecallType.
		/// </summary>
		private IEnumParameterArray initXPosParameterArray(string namestring, int intSize, EnumMemberInfoHashtable emihTable, XRefPositionIQ defaultValue = XRefPositionIQ.Center, int saveRecall = 22) {
			IEnumParameterArray _paramArray = new EnumParameterArray<XRefPositionIQ>(emihTable, true)
			{ 
				DefaultValue = XRefPositionIQ.Center, 
				Key = namestring,
				Size = intSize,
				SaveRecallType = saveRecall};
			// Elements receive no per-index key here, unlike the arrays built by
			// InitParameterArray; only the array's Key is set.
			foreach (IEnumParameter param in _paramArray) {
				param.DefaultValue = XRefPositionIQ.Center;
				param.DisabledErrorMessage = "";
				param.FormatProvider = null;
				param.SaveRecallType = saveRecall;
				param.Value = param.DefaultValue;
				param.WrapAround = true;
			}
			return _paramArray;
		}

		/// <summary>
		/// Same construction as initXPosParameterArray, but over YRefPosition, with Top as the
		/// array default and every element's default and Value.
		/// </summary>
		private IEnumParameterArray initYPosParameterArray(string namestring, int intSize, EnumMemberInfoHashtable emihTable, YRefPosition defaultValue = YRefPosition.Top, int saveRecall = 22) {
			IEnumParameterArray _paramArray = new EnumParameterArray<YRefPosition>(emihTable, true)
			{ 
				DefaultValue = YRefPosition.Top, 
				Key = namestring,
				Size = intSize, 
				SaveRecallType = saveRecall};
			foreach (IEnumParameter param in _paramArray) {
				param.DefaultValue = YRefPosition.Top;
				param.DisabledErrorMessage = "";
				param.FormatProvider = null;
				param.SaveRecallType = saveRecall;
				param.Value = param.DefaultValue;
				param.WrapAround = true;

			}
			return _paramArray;
		}

		#endregion

		/// <summary>
		/// Creates every field in a fixed sequence: segment 0 and segment 2 results, traces, flags,
		/// the Y then X scale settings, the combined results and finally the FFT SEM state. The
		/// size constants here control how many elements each array gets.
		/// </summary>
		private void DefineDataObjects() {
			// An empty float list used as the default and the starting Value of both
			// channel-matrix lists further down. Both lists receive this same object.
			float[] _tempFloat = new float[0];
			SAListValue<float> _defaultValue = new SAListValue<float>(_tempFloat);

			// Segment 0 is sized 64 per channel and 8 per stream, and segment 2 is sized 16 and 4.
			// SetupScpiCommand declares its own 64 and 8, which equal these values.
			int CHANNEL = 64;
			int STREAM = 8;
			int CHANNEL_SEG2 = 16;
			int STREAM_SEG2 = 4;

			   //Seg 0
			m_IQRawDataVSeg2 = new SAListParameter<float>();
			// This raw-data list is not an array and gets no FormatString. Its SaveRecallType is
			// 0, which it shares only with m_FftSemMimoInfo.
			m_IQRawDataVSeg2.Key = NameStrings.IQRawDataVSeg2;
			m_IQRawDataVSeg2.SaveRecallType = 0;
			// The default is a one-entry -999 list, and Value is set to that same object.
			m_IQRawDataVSeg2.DefaultValue = new SAListValue<float>(new float[] { -999 });
			m_IQRawDataVSeg2.Value = m_IQRawDataVSeg2.DefaultValue;

			   _evmMeasDataVStrmLsitArray = InitSAListParameterArray(NameStrings.EvmMeasuredDataVStrmArray, STREAM, 2);
			   _evmMeasDataVIStrmLsitArray = InitSAListParameterArray(NameStrings.IEvmMeasuredDataVStrmArray, STREAM, 1);
			   _evmMeasDataVQStrmLsitArray = InitSAListParameterArray(NameStrings.QEvmMeasuredDataVStrmArray, STREAM, 1);
			   _RmsEvmMaxArray = InitDoubleParameterArray(NameStrings.RmsEvmMaxArray, STREAM);
			   _RmsEvmAvgArray = InitDoubleParameterArray(NameStrings.RmsEvmAvgArray, STREAM);
			   _PeakEvmMaxArray = InitDoubleParameterArray(NameStrings.PeakEvmMaxArray, STREAM);
			   _PeakEvmAvgArray = InitDoubleParameterArray(NameStrings.PeakEvmAvgArray, STREAM);
			   // Passes -999 explicitly so that the unwritten peak index matches the doubles
			   // around it instead of reading as index 0.
			   _MaxPeakEvmIndexArray = InitIntParameterArray(NameStrings.MaxPeakEvmIndexArray, STREAM, -999);
			   _PilotEvmMaxArray = InitDoubleParameterArray(NameStrings.PilotEvmMaxArray, STREAM);
			   _PilotEvmAvgArray = InitDoubleParameterArray(NameStrings.PilotEvmAvgArray, STREAM);
			   _DataEvmMaxArray = InitDoubleParameterArray(NameStrings.DataEvmMaxArray, STREAM);
			   _DataEvmAvgArray = InitDoubleParameterArray(NameStrings.DataEvmAvgArray, STREAM);
			   // Cpe values use four decimals. The -999 default is passed only because the format
			   // argument comes after it.
			   _CpeMaxArray = InitDoubleParameterArray(NameStrings.CpeMaxArray, STREAM, -999, "{0:F4}");
			   _CpeAvgArray = InitDoubleParameterArray(NameStrings.CpeAvgArray, STREAM, -999, "{0:F4}");
			   _CpeDegreeMaxArray = InitDoubleParameterArray(NameStrings.CpeDegreeMaxArray, STREAM, -999, "{0:F4}");  
			   _CpeDegreeAvgArray = InitDoubleParameterArray(NameStrings.CpeDegreeAvgArray, STREAM, -999, "{0:F4}"); 
			   // Defaults to true for each of the 8 streams.
			   _StreamRmsEvmPassedArray = InitBooleanParameterArray(NameStrings.StreamRmsEvmPassedArray, STREAM);

			//Seg 2
			_evmMeasDataVStrmSeg2ListArray = InitSAListParameterArray(NameStrings.EvmMeasuredDataVStrmSeg2Array, STREAM_SEG2, 2);
			_evmMeasDataVIStrmSeg2ListArray = InitSAListParameterArray(NameStrings.IEvmMeasuredDataVStrmSeg2Array, STREAM_SEG2, 1);
			_evmMeasDataVQStrmSeg2ListArray = InitSAListParameterArray(NameStrings.QEvmMeasuredDataVStrmSeg2Array, STREAM_SEG2, 1);
			   _RmsEvmMaxSeg2Array = InitDoubleParameterArray(NameStrings.RmsEvmMaxSeg2Array, STREAM_SEG2);
			   _RmsEvmAvgSeg2Array = InitDoubleParameterArray(NameStrings.RmsEvmAvgSeg2Array, STREAM_SEG2);
			   _PeakEvmMaxSeg2Array = InitDoubleParameterArray(NameStrings.PeakEvmMaxSeg2Array, STREAM_SEG2);
			   _PeakEvmAvgSeg2Array = InitDoubleParameterArray(NameStrings.PeakEvmAvgSeg2Array, STREAM_SEG2);
			   // Segment 2 peak index, also with an explicit -999 default.
			   _MaxPeakEvmIndexSeg2Array = InitIntParameterArray(NameStrings.MaxPeakEvmIndexSeg2Array, STREAM_SEG2, -999);
			   _PilotEvmMaxSeg2Array = InitDoubleParameterArray(NameStrings.PilotEvmMaxSeg2Array, STREAM_SEG2);
			   _PilotEvmAvgSeg2Array = InitDoubleParameterArray(NameStrings.PilotEvmAvgSeg2Array, STREAM_SEG2);
			   _DataEvmMaxSeg2Array = InitDoubleParameterArray(NameStrings.DataEvmMaxSeg2Array, STREAM_SEG2);
			   _DataEvmAvgSeg2Array = InitDoubleParameterArray(NameStrings.DataEvmAvgSeg2Array, STREAM_SEG2);
			   _CpeMaxSeg2Array = InitDoubleParameterArray(NameStrings.CpeMaxSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			   _CpeAvgSeg2Array = InitDoubleParameterArray(NameStrings.CpeAvgSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			   _CpeDegreeMaxSeg2Array = InitDoubleParameterArray(NameStrings.CpeDegreeMaxSeg2Array, STREAM_SEG2, -999, "{0:F4}"); 
			   _CpeDegreeAvgSeg2Array = InitDoubleParameterArray(NameStrings.CpeDegreeAvgSeg2Array, STREAM_SEG2, -999, "{0:F4}"); 
			   // Segment 2 pass flags with 4 elements, defaulting to true.
			   _StreamRmsEvmPassedSeg2Array = InitBooleanParameterArray(NameStrings.StreamSeg2RmsEvmPassedArray, STREAM_SEG2);


			//Seg 0
			_freqRespListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL, 1);
			// A trace key is the TraceStrmChListArray_ prefix followed by the view name from
			// WlanEvmMimo.TRACE_VIEW_NAMES. The same table entry also forms the matching Y and X
			// scale keys further down.
			_evmCarrierListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM, 1);
			_evmSymbolListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM, 1);
			// Equalizer trace sized 64, like frequency response.
			_eqImplListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL, 1);

			// Flatness trace with 64 elements and a one-entry -999 default.
			_specFlatnessListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], CHANNEL, 1);
			// Upper and lower flatness limit lists with 8 elements each.
			_specFlatnessUpperLimitListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT], STREAM, 1);
			_specFlatnessLowerLimitListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT], STREAM, 1);
			_evmSymbolChanListArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM, 1);

			// The margin defaults to +999, and the index and pass flag keep their helper defaults
			// of 0 and true. The keys are string literals rather than NameStrings entries.
			_flatnessWorstMarginArray = InitDoubleParameterArray("WLAN_EVM_Mimo_FlatnessWorstMarginArray", STREAM, 999);
			_flatnessWorstMarginIndexArray = InitIntParameterArray("WLAN_EVM_Mimo_FlatnessWorstMarginIndexArray", STREAM);
			_flatnessPassFailArray = InitBooleanParameterArray("WLAN_EVM_Mimo_FlatnessPassFailArray", STREAM);

			// FFT SEM spectrum trace, per stream. The relative-limit spectrum on 526 follows the
			// same pattern.
			_fftSemSpectrumArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM, 1);
			// The failed-point keys come from NameStrings rather than from the trace prefix and
			// view name.
			_fftSemFailedPointsArray = InitSAListParameterArray(NameStrings.fftSemMimoFailedPoints, STREAM, 1);
			_fftSemFailedPointsWithCenterArray = InitSAListParameterArray(NameStrings.fftSemMimoFailedPointsWithCenter, STREAM, 1);
			_fftSemRelLimitSpectrumArray = InitSAListParameterArray(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM, 1);

			//Seg2
			_freqRespSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2, 1);
			// Segment 2 traces use the TraceStrmChSeg2ListArray_ prefix, so their keys differ from
			// segment 0 even for the same view name.
			_evmCarrierSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2, 1);
			_evmSymbolSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2, 1);
			// Segment 2 equalizer trace with 16 elements.
			_eqImplSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2, 1);

			// Segment 2 flatness trace with STREAM_SEG2 (4) elements.
			_specFlatnessSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2, 1);
			_specFlatnessUpperLimitSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT], STREAM_SEG2, 1);
			_specFlatnessLowerLimitSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT], STREAM_SEG2, 1);
			_evmSymbolChanSeg2ListArray = InitSAListParameterArray(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2, 1);

			// Segment 2 flatness results: margin +999, index 0 and pass flag true, across 4
			// elements.
			_flatnessWorstMarginSeg2Array = InitDoubleParameterArray("WLAN_EVM_Mimo_FlatnessWorstMarginSeg2Array", STREAM_SEG2, 999);
			_flatnessWorstMarginIndexSeg2Array = InitIntParameterArray("WLAN_EVM_Mimo_FlatnessWorstMarginIndexSeg2Array", STREAM_SEG2);
			_flatnessPassFailSeg2Array = InitBooleanParameterArray("WLAN_EVM_Mimo_FlatnessPassFailSeg2Array", STREAM_SEG2);

			//Seg2 Results
			m_Seg2RmsEvmFailStatus = new BooleanParameter();
			// Only Key and DefaultValue are set on these four flags. Value, SaveRecallType and
			// FormatString keep whatever BooleanParameter's constructor gives them.
			m_Seg2RmsEvmFailStatus.Key = NameStrings.Seg2RmsEvmFailStatus;
			m_Seg2RmsEvmFailStatus.DefaultValue = false;

			m_Seg2FreqErrorFailStatus = new BooleanParameter();
			m_Seg2FreqErrorFailStatus.Key = NameStrings.Seg2FreqErrorFailStatus;
			m_Seg2FreqErrorFailStatus.DefaultValue = false;

			m_Seg2IQOffsetFailStatus = new BooleanParameter();
			m_Seg2IQOffsetFailStatus.Key = NameStrings.Seg2IQOffsetFailStatus;
			m_Seg2IQOffsetFailStatus.DefaultValue = false;

			m_Seg2ClockErrorFailStatus = new BooleanParameter();
			m_Seg2ClockErrorFailStatus.Key = NameStrings.Seg2ClockErrorFailStatus;
			m_Seg2ClockErrorFailStatus.DefaultValue = false;

			// Add the Yscale attribute for traces

			//Seg 0
			_YScaleRefFreqRespArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL);
			// Y reference levels default to 0. Element keys take the form "MIMO_YRefLevel_" + view
			// name + index.
			_YScaleRefEvmVsCarArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM);
			_YScaleRefEvmVsSymArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM);
			_YScaleRefEqImplArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL);
			_YScaleRefFftSemSpectrumArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM);
			_YScaleRefFftSemRelLimitSpectrumArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM);
			_YScaleRefFlatnessArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM);
			_YScaleRefEvmVsSymChanArray = initRelAmpParameterArray("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM);

			//Seg2
			_Seg2YScaleRefFreqRespArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2);
			// Segment 2 reference levels use the "MIMOSeg2_YRefLevel_" prefix, with 16 or 4
			// elements.
			_Seg2YScaleRefEvmVsCarArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2);
			_Seg2YScaleRefEvmVsSymArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2);
			_Seg2YScaleRefEqImplArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2);
			_Seg2YScaleRefFftSemSpectrumArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2);
			_Seg2YScaleRefFftSemRelLimitSpectrumArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2);
			_Seg2YScaleRefFlatnessArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2);
			_Seg2YScaleRefEvmVsSymChanArray = initRelAmpParameterArray("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2);
						
			//Seg 0
			_YScaleDivFreqRespArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL, 10);
			// Passes 10 as the default, so each per-division element starts at 10 rather than the
			// helper's 0.
			_YScaleDivEvmVsCarArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM, 10);
			_YScaleDivEvmVsSymArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM, 10);
			_YScaleDivEqImplArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL, 10);
			_YScaleDivFftSemSpectrumArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM, 10);
			_YScaleDivFftSemRelLimitSpectrumArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM, 10);
			_YScaleDivFlatnessArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM, 10);
			_YScaleDivEvmVsSymChanArray = initRelAmpParameterArray("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM, 10);

			//Seg2
			_Seg2YScaleDivFreqRespArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2, 10);
			// Segment 2 per-division values, also starting at 10.
			_Seg2YScaleDivEvmVsCarArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2, 10);
			_Seg2YScaleDivEvmVsSymArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2, 10);
			_Seg2YScaleDivEqImplArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2, 10);
			_Seg2YScaleDivFftSemSpectrumArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2, 10);
			_Seg2YScaleDivFftSemRelLimitSpectrumArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2, 10);
			_Seg2YScaleDivFlatnessArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2, 10);
			_Seg2YScaleDivEvmVsSymChanArray = initRelAmpParameterArray("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2, 10);

			// Member table shared by all 16 Y reference-position arrays of both segments.
			EnumMemberInfoHashtable emihYRefPosition_MIMO = new EnumMemberInfoHashtable();
			// Each entry pairs an enum value with a short display label and a command mnemonic.
			// The mnemonics follow the SCPI long/short form convention, where the upper-case part
			// ("CENT", "BOTT") is the accepted short form.
			emihYRefPosition_MIMO.Add( new EnumMemberInfo(YRefPosition.Top, "Top", "TOP", true, true));
			emihYRefPosition_MIMO.Add( new EnumMemberInfo(YRefPosition.Center, "Ctr", "CENTer", true, true));
			emihYRefPosition_MIMO.Add( new EnumMemberInfo(YRefPosition.Bottom, "Bot", "BOTTom", true, true));
			
			//Seg 0
			_YScaleRefPosFreqRespArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL, emihYRefPosition_MIMO);
			// Built with initYPosParameterArray, so each element starts at Top whatever view it
			// belongs to.
			_YScaleRefPosEvmVsCarArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM, emihYRefPosition_MIMO);
			_YScaleRefPosEvmVsSymArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM, emihYRefPosition_MIMO);
			_YScaleRefPosEqImplArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL, emihYRefPosition_MIMO);
			_YScaleRefPosFftSemSpectrumArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM, emihYRefPosition_MIMO);
			_YScaleRefPosFftSemRelLimitSpectrumArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM, emihYRefPosition_MIMO);
			_YScaleRefPosFlatnessArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM, emihYRefPosition_MIMO);
			_YScaleRefPosEvmVsSymChanArray = initYPosParameterArray("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM, emihYRefPosition_MIMO);

			//Seg2
			_Seg2YScaleRefPosFreqRespArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2, emihYRefPosition_MIMO);
			// Segment 2 positions, built from the same table object as segment 0.
			_Seg2YScaleRefPosEvmVsCarArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2, emihYRefPosition_MIMO);
			_Seg2YScaleRefPosEvmVsSymArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2, emihYRefPosition_MIMO);
			_Seg2YScaleRefPosEqImplArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2, emihYRefPosition_MIMO);
			_Seg2YScaleRefPosFftSemSpectrumArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2, emihYRefPosition_MIMO);
			_Seg2YScaleRefPosFftSemRelLimitSpectrumArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2, emihYRefPosition_MIMO);
			_Seg2YScaleRefPosFlatnessArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2, emihYRefPosition_MIMO);
			_Seg2YScaleRefPosEvmVsSymChanArray = initYPosParameterArray("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2, emihYRefPosition_MIMO);

			//Seg 0
			_YScaleAutoFreqRespArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL);
			// Passes false explicitly. Only the EVM-vs-carrier, EVM-vs-symbol and symbol-channel
			// auto flags start off; the other Y auto flags start true.
			_YScaleAutoEvmVsCarArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM, false);
			_YScaleAutoEvmVsSymArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM, false);
			_YScaleAutoEqImplArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL);
			_YScaleAutoFftSemSpectrumArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM);
			_YScaleAutoFftSemRelLimitSpectrumArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM);
			_YScaleAutoFlatnessArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM);
			_YScaleAutoEvmVsSymChanArray = InitBooleanParameterArray("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM, false);

			//Seg2
			_Seg2YScaleAutoFreqRespArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2);
			// Segment 2 keeps the same three views at false.
			_Seg2YScaleAutoEvmVsCarArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2, false);
			_Seg2YScaleAutoEvmVsSymArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2, false);
			_Seg2YScaleAutoEqImplArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2);
			_Seg2YScaleAutoFftSemSpectrumArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2);
			_Seg2YScaleAutoFftSemRelLimitSpectrumArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2);
			_Seg2YScaleAutoFlatnessArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2);
			_Seg2YScaleAutoEvmVsSymChanArray = InitBooleanParameterArray("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2, false);
						
			//Seg 0
			    //Freq Response
			_XScaleRefFreqRespArray = InitDoubleParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL, -28, "{0:F0}");
			    //Evm Vs Carrier
			_XScaleRefEvmVsCarArray = InitDoubleParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM, -28, "{0:F0}");
			    //Evm Vs Symbol
			_XScaleRefEvmVsSymArray = InitDoubleParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM, 0, "{0:F0}");
			    //Equalizer Rsponse
			_XScaleRefEqImplArray = InitTimeParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL, -1.6e-6);
			    //FFT SEM
			_XScaleRefFftSemSpectrumArray = InitFrequencyParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM, 0);
			// Starts at 0 with two decimals, while its neighbours use "{0:F0}". The neighbouring
			// defaults pair up with the per-division defaults further down: -28 = -5 × 5.6, and
			// -1.6e-6 s = -5 × 3.2e-7 s.
			_XScaleRefFftSemRelLimitSpectrumArray = InitDoubleParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM, 0,"{0:F2}");

			    //Spec Flatness
			_XScaleRefFlatnessArray = InitDoubleParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM, -28, "{0:F0}");
			    //Symbol Channel
			_XScaleRefEvmVsSymChanArray = InitDoubleParameterArray("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM, 0, "{0:F0}");

			//Seg 2
			    //Freq Response
			_Seg2XScaleRefFreqRespArray = InitDoubleParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2, -28, "{0:F0}");
			    //Evm Vs Carrier
			_Seg2XScaleRefEvmVsCarArray = InitDoubleParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2, -28, "{0:F0}");
			    //Evm Vs Symbol
			_Seg2XScaleRefEvmVsSymArray = InitDoubleParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2, 0, "{0:F0}");
			    //Equalizer Rsponse
			_Seg2XScaleRefEqImplArray = InitTimeParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2, -1.6e-6);
			    //FFT SEM
			_Seg2XScaleRefFftSemSpectrumArray = InitFrequencyParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2, 0);
			// Segment 2 relative-limit X reference, with the same 0 default and two decimals as
			// segment 0.
			_Seg2XScaleRefFftSemRelLimitSpectrumArray = InitDoubleParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2, 0, "{0:F2}");
			    //Spec Flatness
			_Seg2XScaleRefFlatnessArray = InitDoubleParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2, -28, "{0:F0}");
			    //Symbol Channel
			_Seg2XScaleRefEvmVsSymChanArray = InitDoubleParameterArray("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2, 0, "{0:F0}");
						
			//Seg 0
			    //Freq Response
			_XScaleDivFreqRespArray = InitDoubleParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL, 5.6, "{0:F1}");
			    //Evm Vs Carrier
			_XScaleDivEvmVsCarArray = InitDoubleParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM, 5.6, "{0:F1}");
			    //Evm Vs Symbol
			_XScaleDivEvmVsSymArray = InitDoubleParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM, 5.9, "{0:F1}");
			    //Equalizer Rsponse
			_XScaleDivEqImplArray = InitTimeParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL, 3.2e-7);
			    //FFT SEM
			_XScaleDivFftSemSpectrumArray = InitFrequencyParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM, 0, "{0:F1}Hz");
			// Frequency per-division starts at 0, and "{0:F1}Hz" replaces the helper's default
			// "{0:A4}Hz". The formatted-value string stays "1.000 Hz".
			_XScaleDivFftSemRelLimitSpectrumArray = InitFrequencyParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM, 0, "{0:F1}Hz");
			    //Spec Flatness
			_XScaleDivFlatnessArray = InitDoubleParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM, 5.6, "{0:F1}");
			    //Symbol Channel
			_XScaleDivEvmVsSymChanArray = InitDoubleParameterArray("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM, 5.9, "{0:F1}");

			//Seg 2
			    //Freq Response
			_Seg2XScaleDivFreqRespArray = InitDoubleParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2, 5.6, "{0:F1}");
			    //Evm Vs Carrier
			_Seg2XScaleDivEvmVsCarArray = InitDoubleParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2, 5.6, "{0:F1}");
			    //Evm Vs Symbol
			_Seg2XScaleDivEvmVsSymArray = InitDoubleParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2, 5.9, "{0:F1}");
			    //Equalizer Rsponse
			_Seg2XScaleDivEqImplArray = InitTimeParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2, 3.2e-7);
			    //FFT SEM
			_Seg2XScaleDivFftSemSpectrumArray = InitFrequencyParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2, 0, "{0:F1}Hz");
			// Segment 2 FFT SEM per-division values, identical in default and format to segment 0.
			_Seg2XScaleDivFftSemRelLimitSpectrumArray = InitFrequencyParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2, 0, "{0:F1}Hz");
			    //Spec Flatness
			_Seg2XScaleDivFlatnessArray = InitDoubleParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2, 5.6, "{0:F1}");
			    //Symbol Channel
			_Seg2XScaleDivEvmVsSymChanArray = InitDoubleParameterArray("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2, 5.9, "{0:F1}");
						
			// Member table shared by all 16 X reference-position arrays. Center is listed first
			// and is also the default that initXPosParameterArray applies.
			EnumMemberInfoHashtable emihXRefPosition_MIMO = new EnumMemberInfoHashtable();
			emihXRefPosition_MIMO.Add( new EnumMemberInfo(XRefPositionIQ.Center, "Ctr", "CENTer", true, true));
			emihXRefPosition_MIMO.Add( new EnumMemberInfo(XRefPositionIQ.Left, "Left", "LEFT", true, true));
			emihXRefPosition_MIMO.Add( new EnumMemberInfo(XRefPositionIQ.Right, "Right", "RIGHt", true, true));
							//Seg 0
			_XScaleRefPosFreqRespArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL, emihXRefPosition_MIMO);
			// Each element starts at Center, with mnemonics CENTer, LEFT and RIGHt available.
			_XScaleRefPosEvmVsCarArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM, emihXRefPosition_MIMO);
			_XScaleRefPosEvmVsSymArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM, emihXRefPosition_MIMO);
			_XScaleRefPosEqImplArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL, emihXRefPosition_MIMO);
			_XScaleRefPosFftSemSpectrumArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM, emihXRefPosition_MIMO);
			_XScaleRefPosFftSemRelLimitSpectrumArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM, emihXRefPosition_MIMO);
			_XScaleRefPosFlatnessArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM, emihXRefPosition_MIMO);
			_XScaleRefPosEvmVsSymChanArray = initXPosParameterArray("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM, emihXRefPosition_MIMO);

			//Seg 2
			_Seg2XScaleRefPosFreqRespArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2, emihXRefPosition_MIMO);
			// Segment 2 X positions use the same table object as segment 0.
			_Seg2XScaleRefPosEvmVsCarArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2, emihXRefPosition_MIMO);
			_Seg2XScaleRefPosEvmVsSymArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2, emihXRefPosition_MIMO);
			_Seg2XScaleRefPosEqImplArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2, emihXRefPosition_MIMO);
			_Seg2XScaleRefPosFftSemSpectrumArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2, emihXRefPosition_MIMO);
			_Seg2XScaleRefPosFftSemRelLimitSpectrumArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2, emihXRefPosition_MIMO);
			_Seg2XScaleRefPosFlatnessArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2, emihXRefPosition_MIMO);
			_Seg2XScaleRefPosEvmVsSymChanArray = initXPosParameterArray("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2, emihXRefPosition_MIMO);
						
			//Seg 0
			_XScaleAutoFreqRespArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL);
			// The trailing boolean argument is not passed, so every X auto flag in both segments
			// starts true.
			_XScaleAutoEvmVsCarArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM);
			_XScaleAutoEvmVsSymArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM);
			_XScaleAutoEqImplArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL);
			_XScaleAutoFftSemSpectrumArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM);
			_XScaleAutoFftSemRelLimitSpectrumArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM);
			_XScaleAutoFlatnessArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM);
			_XScaleAutoEvmVsSymChanArray = InitBooleanParameterArray("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM);

			//Seg 2
			_Seg2XScaleAutoFreqRespArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], CHANNEL_SEG2);
			// Segment 2 X auto flags, all starting true.
			_Seg2XScaleAutoEvmVsCarArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], STREAM_SEG2);
			_Seg2XScaleAutoEvmVsSymArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], STREAM_SEG2);
			_Seg2XScaleAutoEqImplArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], CHANNEL_SEG2);
			_Seg2XScaleAutoFftSemSpectrumArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], STREAM_SEG2);
			_Seg2XScaleAutoFftSemRelLimitSpectrumArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT], STREAM_SEG2);
			_Seg2XScaleAutoFlatnessArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], STREAM_SEG2);
			_Seg2XScaleAutoEvmVsSymChanArray = InitBooleanParameterArray("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN], STREAM_SEG2);
						
			//Segment 0 Results
			_chanMatrixList = new SAListParameter<float>();
			// DefaultValue and Value both refer to the empty _defaultValue list created at the top
			// of this method. Unlike the other list parameters here, this one is not an array.
			_chanMatrixList.DefaultValue = _defaultValue;
			_chanMatrixList.Value = _defaultValue;
			_chanMatrixList.SaveRecallType = 22;
			_chanMatrixList.FormatString = "{0:F2}";
			// The key is set last. Nothing in this method reads the key before that point, so the
			// order makes no difference here.
			_chanMatrixList.Key = NameStrings.ChanMatrixList;


			// Combined segment 0 results, each with 8 elements and a default of -999.
			_RmsEvmMaxChArray = InitDoubleParameterArray(NameStrings.RmsEvmMaxChArray, STREAM);
			_RmsEvmAvgChArray = InitDoubleParameterArray(NameStrings.RmsEvmAvgChArray, STREAM);
			_PeakEvmMaxChArray = InitDoubleParameterArray(NameStrings.PeakEvmMaxChArray, STREAM);
			_PeakEvmAvgChArray = InitDoubleParameterArray(NameStrings.PeakEvmAvgChArray, STREAM);
			_PilotEvmMaxChArray = InitDoubleParameterArray(NameStrings.PilotEvmMaxChArray, STREAM);
			_PilotEvmAvgChArray = InitDoubleParameterArray(NameStrings.PilotEvmAvgChArray, STREAM);
			_DataEvmMaxChArray = InitDoubleParameterArray(NameStrings.DataEvmMaxChArray, STREAM);
			_DataEvmAvgChArray = InitDoubleParameterArray(NameStrings.DataEvmAvgChArray, STREAM);
			_freqErrMaxChArray = InitDoubleParameterArray(NameStrings.FreqErrMaxChArray, STREAM);
			_freqErrAvgChArray = InitDoubleParameterArray(NameStrings.FreqErrAvgChArray, STREAM);
			// The ppm, symbol clock, IQ gain, IQ quadrature and sync correlation pairs pass
			// "{0:F4}", and so must also pass the -999 default that comes before it.
			_freqErrPpmMaxChArray = InitDoubleParameterArray(NameStrings.FreqErrPpmMaxChArray, STREAM, -999, "{0:F4}");
			_freqErrPpmAvgChArray = InitDoubleParameterArray(NameStrings.FreqErrPpmAvgChArray, STREAM, -999, "{0:F4}");
			_symClkErrMaxChArray = InitDoubleParameterArray(NameStrings.SymClkErrMaxChArray, STREAM, -999, "{0:F4}");
			_symClkErrAvgChArray = InitDoubleParameterArray(NameStrings.SymClkErrAvgChArray, STREAM, -999, "{0:F4}");
			_IQGainImbalanceMaxChArray = InitDoubleParameterArray(NameStrings.IQGainImbalanceMaxChArray, STREAM, -999, "{0:F4}");
			_IQGainImbalanceAvgChArray = InitDoubleParameterArray(NameStrings.IQGainImbalanceAvgChArray, STREAM, -999, "{0:F4}");
			_IQOffsetMaxChArray = InitDoubleParameterArray(NameStrings.IQOffsetMaxChArray, STREAM);
			_IQOffsetAvgChArray = InitDoubleParameterArray(NameStrings.IQOffsetAvgChArray, STREAM);
			_IQQuadrErrorMaxChArray = InitDoubleParameterArray(NameStrings.IQQuadrErrorMaxChArray, STREAM, -999, "{0:F4}");
			_IQQuadrErrorAvgChArray = InitDoubleParameterArray(NameStrings.IQQuadrErrorAvgChArray, STREAM, -999, "{0:F4}");
			// The timing skew pair uses InitTimeParameterArray, so it starts at 0 s rather than
			// -999.
			_IQTimingSkewMaxChArray = InitTimeParameterArray(NameStrings.IQTimingSkewMaxChArray, STREAM);
			_IQTimingSkewAvgChArray = InitTimeParameterArray(NameStrings.IQTimingSkewAvgChArray, STREAM);
			_CrossPwrMaxChArray = InitDoubleParameterArray(NameStrings.CrossPwrMaxChArray, STREAM);
			_CrossPwrAvgChArray = InitDoubleParameterArray(NameStrings.CrossPwrAvgChArray, STREAM);
			_SyncCorrMaxChArray = InitDoubleParameterArray(NameStrings.SyncCorrMaxChArray, STREAM, -999, "{0:F4}");
			_SyncCorrAvgChArray = InitDoubleParameterArray(NameStrings.SyncCorrAvgChArray, STREAM, -999, "{0:F4}");
			_AvgPwrMaxChArray = InitDoubleParameterArray(NameStrings.AvgPwrMaxChArray, STREAM);
			_AvgPwrAvgChArray = InitDoubleParameterArray(NameStrings.AvgPwrAvgChArray, STREAM);
			_PkPwrMaxChArray = InitDoubleParameterArray(NameStrings.PkPwrMaxChArray, STREAM);
			_PkPwrAvgChArray = InitDoubleParameterArray(NameStrings.PkPwrAvgChArray, STREAM);
			_TimeOffsetMaxChArray = InitDoubleParameterArray(NameStrings.TimeOffsetMaxChArray, STREAM);
			_TimeOffsetAvgChArray = InitDoubleParameterArray(NameStrings.TimeOffsetAvgChArray, STREAM);


			//Segment 2 Results
			_chanMatrixSeg2List = new SAListParameter<float>();
			// The segment 2 channel matrix reuses the same empty default object as the segment 0
			// matrix.
			_chanMatrixSeg2List.DefaultValue = _defaultValue;
			_chanMatrixSeg2List.Value = _defaultValue;
			_chanMatrixSeg2List.SaveRecallType = 22;
			_chanMatrixSeg2List.FormatString = "{0:F2}";
			_chanMatrixSeg2List.Key = NameStrings.ChanMatrixSeg2List;

			// Combined segment 2 results. Most of them have 4 elements (STREAM_SEG2).
			_RmsEvmMaxChSeg2Array = InitDoubleParameterArray(NameStrings.RmsEvmMaxChSeg2Array, STREAM_SEG2);
			_RmsEvmAvgChSeg2Array = InitDoubleParameterArray(NameStrings.RmsEvmAvgChSeg2Array, STREAM_SEG2);
			_PeakEvmMaxChSeg2Array = InitDoubleParameterArray(NameStrings.PeakEvmMaxChSeg2Array, STREAM_SEG2);
			_PeakEvmAvgChSeg2Array = InitDoubleParameterArray(NameStrings.PeakEvmAvgChSeg2Array, STREAM_SEG2);
			_PilotEvmMaxChSeg2Array = InitDoubleParameterArray(NameStrings.PilotEvmMaxChSeg2Array, STREAM_SEG2);
			_PilotEvmAvgChSeg2Array = InitDoubleParameterArray(NameStrings.PilotEvmAvgChSeg2Array, STREAM_SEG2);
			_DataEvmMaxChSeg2Array = InitDoubleParameterArray(NameStrings.DataEvmMaxChSeg2Array, STREAM_SEG2);
			_DataEvmAvgChSeg2Array = InitDoubleParameterArray(NameStrings.DataEvmAvgChSeg2Array, STREAM_SEG2);
			_freqErrMaxChSeg2Array = InitDoubleParameterArray(NameStrings.FreqErrMaxChSeg2Array, STREAM_SEG2);
			_freqErrAvgChSeg2Array = InitDoubleParameterArray(NameStrings.FreqErrAvgChSeg2Array, STREAM_SEG2);
			_freqErrPpmMaxChSeg2Array = InitDoubleParameterArray(NameStrings.FreqErrPpmMaxChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_freqErrPpmAvgChSeg2Array = InitDoubleParameterArray(NameStrings.FreqErrPpmAvgChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_symClkErrMaxChSeg2Array = InitDoubleParameterArray(NameStrings.SymClkErrMaxChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_symClkErrAvgChSeg2Array = InitDoubleParameterArray(NameStrings.SymClkErrAvgChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_IQGainImbalanceMaxChSeg2Array = InitDoubleParameterArray(NameStrings.IQGainImbalanceMaxChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_IQGainImbalanceAvgChSeg2Array = InitDoubleParameterArray(NameStrings.IQGainImbalanceAvgChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_IQOffsetMaxChSeg2Array = InitDoubleParameterArray(NameStrings.IQOffsetMaxChSeg2Array, STREAM_SEG2);
			_IQOffsetAvgChSeg2Array = InitDoubleParameterArray(NameStrings.IQOffsetAvgChSeg2Array, STREAM_SEG2);
			_IQQuadrErrorMaxChSeg2Array = InitDoubleParameterArray(NameStrings.IQQuadrErrorMaxChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_IQQuadrErrorAvgChSeg2Array = InitDoubleParameterArray(NameStrings.IQQuadrErrorAvgChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			// The segment 2 timing skew pair is also time-typed with a default of 0.
			_IQTimingSkewMaxChSeg2Array = InitTimeParameterArray(NameStrings.IQTimingSkewMaxChSeg2Array, STREAM_SEG2);
			_IQTimingSkewAvgChSeg2Array = InitTimeParameterArray(NameStrings.IQTimingSkewAvgChSeg2Array, STREAM_SEG2);
			_CrossPwrMaxChSeg2Array = InitDoubleParameterArray(NameStrings.CrossPwrMaxChSeg2Array, STREAM_SEG2);
			_CrossPwrAvgChSeg2Array = InitDoubleParameterArray(NameStrings.CrossPwrAvgChSeg2Array, STREAM_SEG2);
			_SyncCorrMaxChSeg2Array = InitDoubleParameterArray(NameStrings.SyncCorrMaxChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_SyncCorrAvgChSeg2Array = InitDoubleParameterArray(NameStrings.SyncCorrAvgChSeg2Array, STREAM_SEG2, -999, "{0:F4}");
			_AvgPwrMaxChSeg2Array = InitDoubleParameterArray(NameStrings.AvgPwrMaxChSeg2Array, STREAM_SEG2);
			_AvgPwrAvgChSeg2Array = InitDoubleParameterArray(NameStrings.AvgPwrAvgChSeg2Array, STREAM_SEG2);
			_PkPwrMaxChSeg2Array = InitDoubleParameterArray(NameStrings.PkPwrMaxChSeg2Array, STREAM_SEG2);
			_PkPwrAvgChSeg2Array = InitDoubleParameterArray(NameStrings.PkPwrAvgChSeg2Array, STREAM_SEG2);
			_TimeOffsetMaxChSeg2Array = InitDoubleParameterArray(NameStrings.TimeOffsetMaxChSeg2Array, STREAM);
			_TimeOffsetAvgChSeg2Array = InitDoubleParameterArray(NameStrings.TimeOffsetAvgChSeg2Array, STREAM);

			// FFT SEM
			m_FftSemMimoTest = EnumParameterArray<LimitTestResult>.EasyCreateEnumParameterArray(LimitTestResult.NoTest, true);
			m_FftSemMimoTest.DefaultValue = LimitTestResult.NoTest;
			m_FftSemMimoTest.Key = NameStrings.fftSemMimoLimitTest;
			// Size must be set before the loop, because the loop indexes elements 0 to 7 directly
			// and needs all eight to exist.
			m_FftSemMimoTest.Size = STREAM;
			for (int i = 0; i < STREAM; i++) {
				m_FftSemMimoTest[i].DefaultValue = LimitTestResult.NoTest;
				m_FftSemMimoTest[i].Value = m_FftSemMimoTest[i].DefaultValue;
			}

			// Built directly with a default of false, unlike InitBooleanParameterArray's true, so
			// FFT SEM streams read as not failed until a result is written.
			m_FftSemMimoFailStatus = new BooleanParameterArray();
			m_FftSemMimoFailStatus.Key = NameStrings.fftSemMimoFailStatus;
			m_FftSemMimoFailStatus.DefaultValue = false;
			m_FftSemMimoFailStatus.Size = STREAM;
			for (int i = 0; i < STREAM; i++) {
				m_FftSemMimoFailStatus[i].DefaultValue = false;
				m_FftSemMimoFailStatus[i].Value = m_FftSemMimoFailStatus[i].DefaultValue;
			}

			// The info list starts as a single -999 with SaveRecallType 0, the same as
			// m_IQRawDataVSeg2.
			m_FftSemMimoInfo = new SAListParameter<double>();
			m_FftSemMimoInfo.Key = NameStrings.fftSemMimoInfo;
			m_FftSemMimoInfo.SaveRecallType = 0;
			m_FftSemMimoInfo.DefaultValue = new SAListValue<double>(new double[] { -999 });
			m_FftSemMimoInfo.Value = m_FftSemMimoInfo.DefaultValue;
		}

		/// <summary>
		/// Registers each segment 0 display-scale array with SetScpiCommand. There are eight
		/// settings (Y and X reference level, per division, reference position and coupling) for
		/// seven views: VIEW2 frequency response, VIEW3 EVM vs carrier, VIEW4 EVM vs symbol, VIEW9
		/// equalizer, VIEW10 FFT SEM spectrum, VIEW11 flatness and VIEW12 symbol channel. That
		/// makes 56 calls, none of them for segment 2 or the relative-limit arrays.
		/// </summary>
		protected void SetupScpiCommand() {

			// These values equal DefineDataObjects' sizes, so the number in angle brackets in each
			// command equals the Size of the array bound to it.
			int CHANNEL = 64;
			int STREAM = 8;

			// Segment 0 SetScpi Calls
			SetScpiCommand(_YScaleRefFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:RLEVel", false);
			// For example, with STREAM = 8 this builds
			// ":DISPlay:EVMMimo:VIEW3:WINDow<8>:TRACe:Y[:SCALe]:RLEVel". The square brackets mark
			// an optional SCPI node.
			SetScpiCommand(_YScaleRefEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RLEVel", false);
			SetScpiCommand(_YScaleRefEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RLEVel", false);
			// The equalizer view uses CHANNEL, matching its 64-element array; frequency response
			// on VIEW2 does the same.
			SetScpiCommand(_YScaleRefEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:RLEVel", false);
			SetScpiCommand(_YScaleRefFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RLEVel", false);
			SetScpiCommand(_YScaleRefFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RLEVel", false);
			SetScpiCommand(_YScaleRefEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RLEVel", false);

			// PDIVision binds the per-division arrays, whose elements default to 10.
			SetScpiCommand(_YScaleDivFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:PDIVision", false);
			SetScpiCommand(_YScaleDivEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:PDIVision", false);
			SetScpiCommand(_YScaleDivEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:PDIVision", false);
			SetScpiCommand(_YScaleDivEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:PDIVision", false);
			SetScpiCommand(_YScaleDivFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:PDIVision", false);
			SetScpiCommand(_YScaleDivFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:PDIVision", false);
			SetScpiCommand(_YScaleDivEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:PDIVision", false);		
			
			// RPOSition binds the enum arrays, whose member tables supply the accepted mnemonics
			// TOP, CENTer and BOTTom.
			SetScpiCommand(_YScaleRefPosFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:RPOSition", false);
			SetScpiCommand(_YScaleRefPosEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RPOSition", false);
			SetScpiCommand(_YScaleRefPosEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RPOSition", false);
			SetScpiCommand(_YScaleRefPosEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:RPOSition", false);
			SetScpiCommand(_YScaleRefPosFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RPOSition", false);
			SetScpiCommand(_YScaleRefPosFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RPOSition", false);
			SetScpiCommand(_YScaleRefPosEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:RPOSition", false);

			// COUPle binds the auto-scale flag arrays, so each boolean element is reached through
			// this command.
			SetScpiCommand(_YScaleAutoFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:COUPle", false);
			SetScpiCommand(_YScaleAutoEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:COUPle", false);
			SetScpiCommand(_YScaleAutoEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:COUPle", false);
			SetScpiCommand(_YScaleAutoEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:Y[:SCALe]:COUPle", false);
			SetScpiCommand(_YScaleAutoFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:COUPle", false);
			SetScpiCommand(_YScaleAutoFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:COUPle", false);
			SetScpiCommand(_YScaleAutoEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:Y[:SCALe]:COUPle", false);


			// The X reference arrays bound here mix types: time for VIEW9, and double or
			// frequency-typed for the others.
			SetScpiCommand(_XScaleRefFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:RLEVel", false);
			SetScpiCommand(_XScaleRefEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RLEVel", false);
			SetScpiCommand(_XScaleRefEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RLEVel", false);
			SetScpiCommand(_XScaleRefEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:RLEVel", false);
			SetScpiCommand(_XScaleRefFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RLEVel", false);
			SetScpiCommand(_XScaleRefFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RLEVel", false);
			SetScpiCommand(_XScaleRefEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RLEVel", false);

			// X per-division arrays, including the time-typed VIEW9 entry and the frequency-typed
			// VIEW10 entry.
			SetScpiCommand(_XScaleDivFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:PDIVision", false);
			SetScpiCommand(_XScaleDivEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:PDIVision", false);
			SetScpiCommand(_XScaleDivEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:PDIVision", false);
			SetScpiCommand(_XScaleDivEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:PDIVision", false);
			SetScpiCommand(_XScaleDivFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:PDIVision", false);
			SetScpiCommand(_XScaleDivFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:PDIVision", false);
			SetScpiCommand(_XScaleDivEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:PDIVision", false);

			// X RPOSition binds the Center/Left/Right enum arrays, with mnemonics CENTer, LEFT and
			// RIGHt.
			SetScpiCommand(_XScaleRefPosFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:RPOSition", false);
			SetScpiCommand(_XScaleRefPosEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RPOSition", false);
			SetScpiCommand(_XScaleRefPosEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RPOSition", false);
			SetScpiCommand(_XScaleRefPosEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:RPOSition", false);
			SetScpiCommand(_XScaleRefPosFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RPOSition", false);
			SetScpiCommand(_XScaleRefPosFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RPOSition", false);
			SetScpiCommand(_XScaleRefPosEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:RPOSition", false);
						
			// X coupling flags. All of them start true.
			SetScpiCommand(_XScaleAutoFreqRespArray, ":DISPlay:EVMMimo:VIEW2:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:COUPle", false);
			SetScpiCommand(_XScaleAutoEvmVsCarArray, ":DISPlay:EVMMimo:VIEW3:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:COUPle", false);
			SetScpiCommand(_XScaleAutoEvmVsSymArray, ":DISPlay:EVMMimo:VIEW4:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:COUPle", false);
			SetScpiCommand(_XScaleAutoEqImplArray, ":DISPlay:EVMMimo:VIEW9:WINDow<" + CHANNEL + ">:TRACe:X[:SCALe]:COUPle", false);
			SetScpiCommand(_XScaleAutoFftSemSpectrumArray, ":DISPlay:EVMMimo:VIEW10:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:COUPle", false);
			SetScpiCommand(_XScaleAutoFlatnessArray, ":DISPlay:EVMMimo:VIEW11:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:COUPle", false);
			// Final registration, for the symbol-channel X auto flags on VIEW12 with 8 windows.
			SetScpiCommand(_XScaleAutoEvmVsSymChanArray, ":DISPlay:EVMMimo:VIEW12:WINDow<" + STREAM + ">:TRACe:X[:SCALe]:COUPle", false);
		}
	}
}
