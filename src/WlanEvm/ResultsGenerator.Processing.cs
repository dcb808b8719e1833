/*
 * Manages the result buffers and published traces of a WLAN EVM measurement and fills them after
 * each capture. OnAllocateArraySegments gives each copy buffer a fixed size and leaves it empty.
 * PrepareResources and ReleaseResources bracket a run: both clear results and traces, and they add
 * or remove the DisplayChanged handlers on the two rotation settings. Go then pulls results from
 * m_macMeas in a fixed order: acquisition settings, modulation accuracy (averaged only on a
 * successful capture), arrays, beamforming calibration, trigger level, signal-field decoding, data
 * rate and PSDU length. Cleared traces hold -999 placeholder lists until real data replaces them.
 */
using System;
using System.Collections;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanEvm {
	public partial class ResultsGenerator {
		/// <summary>
		/// Each call gives a buffer a fixed size and then resizes it to zero, so every buffer
		/// starts with no data. Later steps resize a buffer to the length actually received, as
		/// GetBeamFormingResults does for the two beamforming buffers.
		/// </summary>
		protected virtual void OnAllocateArraySegments(object sender, EventArgs args) {
			AllocSegment ( m_iqRawDataVCopy, 8000002 ).Resize ( 0 );
			AllocSegment ( m_iqPolarVCopy, 5010000 ).Resize ( 0 ); // 10k points for dual slot capture plus guard interval 4        =  5010000 (10000*501)
			AllocSegment ( m_qPolarVCopy, 2505000 ).Resize ( 0 ); // 5k points for dual slot capture plus guard interval 4         =  2505000 (5000*501)
			AllocSegment ( m_iPolarVCopy, 2505000 ).Resize ( 0 );
			AllocSegment ( m_iFullPolarVCopy, 96360 ).Resize ( 0 );
			AllocSegment ( m_qFullPolarVCopy, 96360 ).Resize ( 0 );
			AllocSegment ( m_magErrorVCopy, 96360 ).Resize ( 0 );
			AllocSegment ( m_phaseErrorVCopy, 96360 ).Resize ( 0 );
			AllocSegment ( m_evmChipVCopy, 96360 ).Resize ( 0 );
			AllocSegment ( m_evmSymbolVCopy, 21848 ).Resize ( 0 ); // 4k data chips + 2Support symbols for Dual Slot capture    = 21848      (4002/2*10)
			AllocSegment ( m_evmCarrierVCopy, 2048 ).Resize ( 0 ); // 2048 carriers is the max for 80 MHz bandwith tests
			AllocSegment ( m_averagedEvmCarrier, 2048 ).Resize ( 0 );
			AllocSegment ( m_averagedEvmSymbol, 21848 ).Resize ( 0 );
			AllocSegment ( m_smoothedEvmSymbol, 21848 ).Resize ( 0 );
			AllocSegment ( m_demodBitsVCopy, 20040000 ).Resize ( 0 );//5k data bits max at for 2047-OFDM symbols where each symbol can hold 384 bits   = 20040000   (4002/2*384*2047)
			AllocSegment ( m_ofdm11nHtSigBitVCopy, 48 ).Resize ( 0 );
			AllocSegment ( m_ofdm11acVhtSigABitVCopy, 48 ).Resize ( 0 );
			AllocSegment ( m_ofdm11acVhtSigBBitVCopy, 48 ).Resize ( 0 );
			AllocSegment ( m_ofdm11acVhtSigBitVCopy, 96 ).Resize ( 0 );
			AllocSegment ( m_ofdm11nLSigBitVCopy, 24 ).Resize ( 0 );
			AllocSegment ( m_ofdm11NBurstInfoVCopy, 100 ).Resize ( 0 );
			AllocSegment ( m_ofdm11acUserInfoVCopy, 1200 ).Resize ( 0 );
			AllocSegment ( m_ofdmPreFreqErrVCopy, 2536 ).Resize ( 0 ); //201 symbols+ 2 symbols (offset 64 before data symbols)/(2x)/4x/80MHz(50MHz 4x 50/1.6)
			AllocSegment ( m_ofdmIqGainImbVCopy, 2048 ).Resize ( 0 ); // 2048 carriers is the max for 80 MHz bandwith tests
			AllocSegment ( m_ofdmIqQuarErrorVCopy, 2048 ).Resize ( 0 ); // 2048 carriers is the max for 80 MHz bandwith tests
			AllocSegment ( m_ofdmIqTimeSkewVCopy, 2048 ).Resize ( 0 ); // 2048 carriers is the max for 80 MHz bandwith tests
			AllocSegment ( m_sigBitsVectorCopy, 24 ).Resize ( 0 );
			AllocSegment ( m_macHeaderVectorCopy, 30 ).Resize ( 0 );
			AllocSegment ( m_ofdm11axPowerVsSubCarrierCopy, 2048 ).Resize ( 0 ); // 2048 carriers is the max for 160 MHz bandwith tests
			AllocSegment ( m_ofdm11axUnusedToneErrorVsRuCopy, 74 ).Resize ( 0 );
			AllocSegment ( m_ofdm11ahSigBitVCopy, 48 ).Resize ( 0 );
			AllocSegment ( m_ofdm11ahSigABitVCopy, 48 ).Resize ( 0 );
			AllocSegment ( m_ofdm11ahSigBBitVCopy, 48 ).Resize ( 0 );
			AllocSegment ( m_ofdm11ahSigAplusBBitVCopy, 96 ).Resize ( 0 );
			AllocSegment ( m_ofdm11axSigABitVCopy, 52 ).Resize ( 0 );
			AllocSegment ( m_ofdm11axSigBCommonBitV1Copy, 43 ).Resize ( 0 );// all 2x20MHz bw = 20+5+18=43
			AllocSegment ( m_ofdm11axSigBCommonBitV2Copy, 43 ).Resize ( 0 );// all 2x20MHz bw = 20+5+18=43
			AllocSegment ( m_ofdm11axSigBBitV1Copy, 1492 ).Resize ( 0 );// all 2x20MHz bw = (256(max 2MRU)*5)+26+32 = 1306+186=1492
			AllocSegment ( m_ofdm11axSigBBitV2Copy, 1492 ).Resize ( 0 );// all 2x20MHz bw = (256(max 2MRU)*5)+26+32 = 1306+186=1492
			AllocSegment ( m_dsssPreambleBitsVCopy, 144 ).Resize ( 0 );
			AllocSegment ( m_dsssHeaderBitsVCopy, 144 ).Resize ( 0 );
			AllocSegment ( m_dsssDataBitsVCopy, 96360 ).Resize ( 0 );
			AllocSegment ( m_semSpectrumVCopy, 6006 ).Resize ( 0 ); //3003 points for 2.4G and 5G mask
			AllocSegment ( m_semSpectrumNormalizedVCopy, 6006 ).Resize ( 0 ); //3003 points for 2.4G and 5G mask
			AllocSegment ( m_semRelLimitVCopy, 6006 ).Resize ( 0 ); //3003 points for 2.4G and 5G mask
			AllocSegment ( m_semFailedPoints, 36 ).Resize ( 0 ); //max size 16 ,and with additional 16 for centor point and 4 -failed point
			AllocSegment ( m_spetralFlatnssCopy, 2048 ).Resize ( 0 );
			AllocSegment ( m_flatnessUpperLimitCopy, 2048 ).Resize ( 0 );
			AllocSegment ( m_flatnessLowerLimitCopy, 2048 ).Resize ( 0 );
			AllocSegment ( m_ofdm11acTXBFCalAngleVCopy, 16384 ).Resize ( 0 );
			AllocSegment ( m_ofdm11acTXBFCalMagVCopy, 16384 ).Resize ( 0 );
		}
		/// <summary>
		/// Must be paired with ReleaseResources. A C# event keeps one entry per +=, so calling this
		/// twice without a release makes DisplayChanged run twice for each change of either
		/// rotation setting.
		/// </summary>
		internal void PrepareResources() {
			ClearResults();
			ClearTraces();
			// -999 is the same placeholder that ClearTraces writes into every trace, so the result
			// length starts out in the same cleared state as the traces.
			m_acturalResultLen.Value = -999;
			m_degreeRotationState.ValueChanged += this.DisplayChanged;
			m_degreeRotation.ValueChanged += this.DisplayChanged;
		}
		/// <summary>
		/// Undoes PrepareResources by clearing buffers and traces again and removing the handlers
		/// it added. In C#, removing a handler that was never added does nothing, so this can also
		/// run without a prior prepare.
		/// </summary>
		internal void ReleaseResources() {
			ClearResults();
			ClearTraces();
			m_degreeRotationState.ValueChanged -= this.DisplayChanged;
			m_degreeRotation.ValueChanged -= this.DisplayChanged;
		}
		/// <summary>
		/// Empties the copy buffers to zero length and leaves the published traces alone. The null
		/// checks let it run even when OnAllocateArraySegments has not yet created the buffers. It
		/// is virtual, so a subclass can clear further buffers.
		/// </summary>
		public virtual void ClearResults() {
			if (m_iqRawDataVCopy != null) {
				m_iqRawDataVCopy.Resize ( 0 );
			}
			if (m_iqPolarVCopy != null) {
				m_iqPolarVCopy.Resize ( 0 );
			}
			if (m_iPolarVCopy != null) {
				m_iPolarVCopy.Resize ( 0 );
			}
			if (m_qPolarVCopy != null) {
				m_qPolarVCopy.Resize ( 0 );
			}
			if (m_iFullPolarVCopy != null) {
				m_iFullPolarVCopy.Resize ( 0 );
			}
			if (m_qFullPolarVCopy != null) {
				m_qFullPolarVCopy.Resize ( 0 );
			}
			if (m_magErrorVCopy != null) {
				m_magErrorVCopy.Resize ( 0 );
			}
			if (m_phaseErrorVCopy != null) {
				m_phaseErrorVCopy.Resize ( 0 );
			}
			if (m_evmChipVCopy != null) {
				m_evmChipVCopy.Resize ( 0 );
			}
			if (m_evmSymbolVCopy != null) {
				m_evmSymbolVCopy.Resize ( 0 );
			}
			if (m_evmCarrierVCopy != null) {
				m_evmCarrierVCopy.Resize ( 0 );
			}
			if (m_averagedEvmCarrier != null) {
				m_averagedEvmCarrier.Resize ( 0 );
			}
			if (m_averagedEvmSymbol != null) {
				m_averagedEvmSymbol.Resize ( 0 );
			}
			if (m_smoothedEvmSymbol != null) {
				m_smoothedEvmSymbol.Resize ( 0 );
			}
			if (m_demodBitsVCopy != null) {
				m_demodBitsVCopy.Resize ( 0 );
			}
			if (m_ofdm11nHtSigBitVCopy != null) {
				m_ofdm11nHtSigBitVCopy.Resize ( 0 );
			}
			if (m_ofdm11acVhtSigABitVCopy != null) {
				m_ofdm11acVhtSigABitVCopy.Resize ( 0 );
			}
			if (m_ofdm11axSigABitVCopy != null) {
				m_ofdm11axSigABitVCopy.Resize ( 0 );
			}
			if (m_ofdm11axSigBCommonBitV1Copy != null) {
				m_ofdm11axSigBCommonBitV1Copy.Resize ( 0 );
			}
			if (m_ofdm11axSigBCommonBitV2Copy != null) {
				m_ofdm11axSigBCommonBitV2Copy.Resize ( 0 );
			}
			if (m_ofdm11axSigBBitV1Copy != null) {
				m_ofdm11axSigBBitV1Copy.Resize ( 0 );
			}
			if (m_ofdm11axSigBBitV2Copy != null) {
				m_ofdm11axSigBBitV2Copy.Resize ( 0 );
			}
			if (m_ofdm11acVhtSigBBitVCopy != null) {
				m_ofdm11acVhtSigBBitVCopy.Resize ( 0 );
			}
			if (m_ofdm11acVhtSigBitVCopy != null) {
				m_ofdm11acVhtSigBitVCopy.Resize ( 0 );
			}
			if (m_ofdm11nLSigBitVCopy != null) {
				m_ofdm11nLSigBitVCopy.Resize ( 0 );
			}
			if (m_sigBitsVectorCopy != null) {
				m_sigBitsVectorCopy.Resize ( 0 );
			}
			if (m_macHeaderVectorCopy != null) {
				m_macHeaderVectorCopy.Resize ( 0 );
			}
			if (m_ofdm11NBurstInfoVCopy != null) {
				m_ofdm11NBurstInfoVCopy.Resize ( 0 );
			}
			if (m_ofdm11acUserInfoVCopy != null) {
				m_ofdm11acUserInfoVCopy.Resize ( 0 );
			}
			if (m_ofdm11ahSigBitVCopy != null) {
				m_ofdm11ahSigBitVCopy.Resize ( 0 );
			}
			if (m_ofdm11ahSigABitVCopy != null) {
				m_ofdm11ahSigABitVCopy.Resize ( 0 );
			}
			if (m_ofdm11ahSigBBitVCopy != null) {
				m_ofdm11ahSigBBitVCopy.Resize ( 0 );
			}
			if (m_ofdm11ahSigAplusBBitVCopy != null) {
				m_ofdm11ahSigAplusBBitVCopy.Resize ( 0 );
			}
			if (m_ofdm11axPowerVsSubCarrierCopy != null) {
				m_ofdm11axPowerVsSubCarrierCopy.Resize ( 0 );
			}
			if (m_ofdm11axUnusedToneErrorVsRuCopy != null) {
				m_ofdm11axUnusedToneErrorVsRuCopy.Resize ( 0 );
			}
			if (m_dsssPreambleBitsVCopy != null) {
				m_dsssPreambleBitsVCopy.Resize ( 0 );
			}
			if (m_dsssHeaderBitsVCopy != null) {
				m_dsssHeaderBitsVCopy.Resize ( 0 );
			}
			if (m_dsssDataBitsVCopy != null) {
				m_dsssDataBitsVCopy.Resize ( 0 );
			}
			if (m_semSpectrumVCopy != null) {
				m_semSpectrumVCopy.Resize ( 0 );
			}
			if (m_semSpectrumNormalizedVCopy != null) {
				m_semSpectrumNormalizedVCopy.Resize ( 0 );
			}
			if (m_semRelLimitVCopy != null) {
				m_semRelLimitVCopy.Resize ( 0 );
			}
			if (m_semFailedPoints != null) {
				m_semFailedPoints.Resize ( 0 );
			}
			if (m_spetralFlatnssCopy != null) {
				m_spetralFlatnssCopy.Resize ( 0 );
			}
			if (m_flatnessUpperLimitCopy != null) {
				m_flatnessUpperLimitCopy.Resize ( 0 );
			}
			if (m_flatnessLowerLimitCopy != null) {
				m_flatnessLowerLimitCopy.Resize ( 0 );
			}
			if (m_ofdm11acTXBFCalAngleVCopy != null) {
				m_ofdm11acTXBFCalAngleVCopy.Resize ( 0 );
			}
			if (m_ofdm11acTXBFCalMagVCopy != null) {
				m_ofdm11acTXBFCalMagVCopy.Resize ( 0 );
			}
		}
		/// <summary>
		/// Replaces each published trace with a fresh placeholder list instead of emptying it, so
		/// readers see -999 rather than stale data or an empty list. Unlike ClearResults there are
		/// no null checks here, so every trace parameter named below must already exist.
		/// </summary>
		protected void ClearTraces() {
			// The raw IQ and IQ polar traces get two -999 entries, while the other float traces
			// get one.
			m_iqRawDataV.Value = new SAListValue<float> ( new float[] {-999, -999} );
			m_iqPolarV.Value = new SAListValue<float> ( new float[] {-999, -999} );
			m_magErrorV.Value = new SAListValue<float> ( new float[] {-999} );
			m_phaseErrorV.Value = new SAListValue<float> ( new float[] {-999} );
			m_evmChipV.Value = new SAListValue<float> ( new float[] {-999} );
			m_evmSymbolV.Value = new SAListValue<float> ( new float[] {-999} );
			m_smoothedEvmSymbolV.Value = new SAListValue<float> ( new float[] {-999} );
			m_evmCarrierV.Value = new SAListValue<float> ( new float[] {-999} );
			m_demodBitsV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11nHtSigBitV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11acVhtSigBitV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11nLSigBitV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11NBurstInfoV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11acUserInfoV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdmPreFreqErrV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdmIqGainImbV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdmIqQuarErrorV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdmIqTimeSkewV.Value = new SAListValue<float> ( new float[] {-999} );
			m_sigBitsVector.Value = new SAListValue<float> ( new float[] {-999} );
			m_macHeaderVector.Value = new SAListValue<float> ( new float[] {-999} );
			// m_axActualDataRate and m_fftSemInfo hold doubles, so their placeholders use
			// SAListValue<double>.
			m_axActualDataRate.Value = new SAListValue<double> ( new double[] {-999} );
			m_ofdm11axPowerVsSubCarrier.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11axUnusedToneErrorVsRu.Value = new SAListValue<float> ( new float[] {-999} );
			m_unusedToneErrorLimitMask.Value = new SAListValue<float> ( new float[] {-999} );
			m_unusedToneErrorDistanceV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11ahSigBitV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11ahSigAplusBBitV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11ahTravelPilotLocV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11axSigABitV.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11axSigBCommonBitV1.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11axSigBBitV1.Value = new SAListValue<float> ( new float[] {-999} );
			m_ofdm11axSigBBitV2.Value = new SAListValue<float> ( new float[] {-999} );
			m_dsssPreambleBitsV.Value = new SAListValue<float> ( new float[] {-999} );
			m_dsssHeaderBitsV.Value = new SAListValue<float> ( new float[] {-999} );
			m_dsssDataBitsV.Value = new SAListValue<float> ( new float[] {-999} );
			m_iPolarV.Value = new SAListValue<float> ( new float[] {-999} );
			m_qPolarV.Value = new SAListValue<float> ( new float[] {-999} );
			m_iFullPolarV.Value = new SAListValue<float> ( new float[] {-999} );
			m_qFullPolarV.Value = new SAListValue<float> ( new float[] {-999} );
			m_statePositionV.Value = new SAListValue<float> ( new float[] {-999} );
			m_fftSemSpectrum.Value = new SAListValue<float> ( new float[] {-999} );
			m_fftSemSpectrumNormalized.Value = new SAListValue<float> ( new float[] {-999} );
			m_fftSemRelLimit.Value = new SAListValue<float> ( new float[] {-999} );
			m_fftSemFailedPoints.Value = new SAListValue<float> ( new float[] {-999} );
			m_fftSemInfo.Value = new SAListValue<double> ( new double[] {-999} );
			m_flatnessTrace.Value = new SAListValue<float> ( new float[] {-999} );
			m_flatnessUpperLimitTrace.Value = new SAListValue<float> ( new float[] {-999} );
			m_flatnessLowerLimitTrace.Value = new SAListValue<float> ( new float[] {-999} );
			m_bfCalAngleV.Value = new SAListValue<float>(new float[] { -999 });
			m_bfCalMagV.Value = new SAListValue<float>(new float[] { -999 });
		}
		/// <summary>
		/// Runs one processing pass over the latest results. The order matters: each signal-field
		/// decoder can overwrite the header, so if both write it, DecodeLSig, which runs last,
		/// decides the final header. ComputeDataRate and GetPsduLength come after both decoders.
		/// </summary>
		internal void Go(bool isSegmentUpdate, bool reProcess) {
			m_segmentUpdate = isSegmentUpdate;
			m_reProcess = reProcess;
			// m_segmentOnly is true only for a segment update that is not a reprocess. For
			// example, (true, false) gives true, while (true, true) and (false, false) give false.
			m_segmentOnly = isSegmentUpdate && !reProcess;
			GetActuralResults ();
			GetModAccuracyResults ();
			GetArrayResults ();
			GetBeamFormingResults();
			// UpdateTriggerLevel uses whatever m_iqRawDataVCopy holds at this point in the pass.
			UpdateTriggerLevel();
			DecodeHTSig (); //this will overwrite the header if there is one
			DecodeLSig (); //this will overwrite the header if there is one
			ComputeDataRate ();
			GetPsduLength ();
		}
		/// <summary>
		/// Acts only when the trigger is RF burst relative and the platform reports that this
		/// trigger is not available. In that case the level is adjusted here from the captured IQ
		/// buffer, and the stored peak power is then passed on to the SEM measurement.
		/// </summary>
		private void UpdateTriggerLevel() {
			if (TriggerUtils.IsRfBurstRel ( m_data ) == true) {
				// The platform database must be a Hashtable that holds this key as a boxed bool.
				// If the value is not a Hashtable, the indexer is called on null; if the key is
				// missing, the unboxing cast gets null. Either way the code throws.
				Hashtable PlatformDatabase = m_data.SafeGet ( "PlatformDatabase" ) as Hashtable;
				bool rfBurstRelAvailable = (bool)(PlatformDatabase["RFBurst Trigger Rel Available"]);
				if (rfBurstRelAvailable == false) {
					// adjust the RFBurst Rel level right here and now
					TriggerUtils.AdjustRfBurstRel<float> ( m_macMeas, m_data, m_iqRawDataVCopy, true );
					// The SEM adjustment is given this stored peak level instead of an IQ buffer,
					// because the overload called for it takes a power level.
					double detectedPeakPowerLevel = m_data.SafeGet<IDoubleParameter> ( "DetectedPeakPowerLevelRFBurstRel" ).Value;
					// The SEM measurement is optional. When m_fftSemMac is null, only the main
					// measurement's trigger level is adjusted.
					if (m_fftSemMac != null) {
						TriggerUtils.AdjustRfBurstRel ( m_fftSemMac, m_data, detectedPeakPowerLevel );
					}
				}
			}
		}
		// Publishes the acquisition settings the engine actually used for this capture.
		private void GetActuralResults() {
			m_actualSampleInterval.Value = m_macMeas.Actual_SampleInterval;
			m_actualIfbw.Value = m_macMeas.IFBW;
			m_actualNumOfSamples.Value = m_macMeas.AcquisitionPoints;
			m_actualAcqTime.Value = m_macMeas.AcquisitionTime;
		}
		private void GetModAccuracyResults() {
			// On a failed capture Average is skipped, so whatever it produced last is left
			// unchanged.
			if (m_macMeas.CaptureSuccess) {
				Average ();
			}
		}

		/// <summary>
		/// Publishes transmit beamforming calibration results only for TXBFCal usage: 11ac other
		/// than 802.11av with 1 to 8 channels, or 11n with 1 to 4 channels. Any other setup resets
		/// the gain and both traces to -999. For example, a TXBFCal setup with 9 channels is
		/// outside both ranges and is reset.
		/// </summary>
		private void GetBeamFormingResults()
		{
			if (Utilities.Is11ac(m_radioStd)&&
				(WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.WLAN_80211av &&
				(AcMIMOUsageType)m_acMimoUsgType.Value == AcMIMOUsageType.TXBFCal &&
				((m_acChans.Value >= 1) && (m_acChans.Value <= 8)))
			{
				m_txBFGain.Value = m_macMeas.Ofdm11acTXBFGain;
				int length = 0;
				// The gain is set even when this vector is null or empty. In that case
				// m_bfCalAngleV is not touched and keeps its previous value, such as the -999
				// placeholder from ClearTraces.
				if (m_macMeas.Ofdm11acTXBFCalAngleV != null && m_macMeas.Ofdm11acTXBFCalAngleV.Length != 0)
				{
					length = m_macMeas.Ofdm11acTXBFCalAngleV.Length;
					// The copy buffer is resized only when the incoming length differs from its
					// current length. For example, 234 points arriving twice keep the buffer as it
					// is, while 468 points after 234 resize it before the copy.
					if (m_ofdm11acTXBFCalAngleVCopy.Length != length)
						m_ofdm11acTXBFCalAngleVCopy.Resize(length);
					// The helper copies the source vector into the buffer that was just sized, and
					// its return value becomes the published trace.
					m_bfCalAngleV.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.Ofdm11acTXBFCalAngleV, m_ofdm11acTXBFCalAngleVCopy);
				}
				// The magnitude vector is handled separately from the angle vector, so one trace
				// can update while the other keeps its earlier value.
				if (m_macMeas.Ofdm11acTXBFCalMagV != null && m_macMeas.Ofdm11acTXBFCalMagV.Length != 0)
				{
					length = m_macMeas.Ofdm11acTXBFCalMagV.Length;
					if (m_ofdm11acTXBFCalMagVCopy.Length != length)
						m_ofdm11acTXBFCalMagVCopy.Resize(length);
					m_bfCalMagV.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.Ofdm11acTXBFCalMagV, m_ofdm11acTXBFCalMagVCopy);
				}
			}
			//11n can reuse 11ac TXBFCalAngle & 11ac TXBFCalMag if the mac filter has been set
			else if(Utilities.Is11n(m_radioStd) &&		
				(AcMIMOUsageType)m_acMimoUsgType.Value == AcMIMOUsageType.TXBFCal &&
				((m_acChans.Value >= 1) && (m_acChans.Value <= 4)))
			{
				// 11n reads the same gain and calibration vectors from the 11ac members of
				// m_macMeas. Apart from the radio standard, only the channel limit differs: 4
				// instead of 8.
				m_txBFGain.Value = m_macMeas.Ofdm11acTXBFGain;
				int length = 0;
				if (m_macMeas.Ofdm11acTXBFCalAngleV != null && m_macMeas.Ofdm11acTXBFCalAngleV.Length != 0)
				{
					length = m_macMeas.Ofdm11acTXBFCalAngleV.Length;
					if (m_ofdm11acTXBFCalAngleVCopy.Length != length)
						m_ofdm11acTXBFCalAngleVCopy.Resize(length);
					m_bfCalAngleV.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.Ofdm11acTXBFCalAngleV, m_ofdm11acTXBFCalAngleVCopy);
				}
				if (m_macMeas.Ofdm11acTXBFCalMagV != null && m_macMeas.Ofdm11acTXBFCalMagV.Length != 0)
				{
					length = m_macMeas.Ofdm11acTXBFCalMagV.Length;
					if (m_ofdm11acTXBFCalMagVCopy.Length != length)
						m_ofdm11acTXBFCalMagVCopy.Resize(length);
					m_bfCalMagV.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.Ofdm11acTXBFCalMagV, m_ofdm11acTXBFCalMagVCopy);
				}
			}
			else //reset it
			{
				// These are the same -999 placeholders that ClearTraces uses, so results from an
				// earlier TXBFCal setup do not stay in place after the setup changes.
				m_txBFGain.Value = -999;
				m_bfCalAngleV.Value = new SAListValue<float>(new float[] { -999 });
				m_bfCalMagV.Value = new SAListValue<float>(new float[] { -999 });
			}
		}
	}
}
