/*
 * Maps pulse-measurement result selections to the data-dictionary keys and array slots that hold
 * their traces and per-pulse metrics, and reads those traces back. GetMeasReadFetchList turns a
 * fetch index into a TraceData and hands it to GetTrace. GetTrace resolves the key and slot
 * through GetTraceKeyAndIndex; for trend-line and histogram traces it finds the slot with
 * FindResultIndex, which scans the window selections using GetTraceIndex and GetPrimaryTrace.
 * Several classifiers depend on the declaration order of the TraceData and ResultData enums,
 * through IsInRange range checks and the offset arithmetic in GetPrimaryTrace. Static helpers also
 * compute analysis-window start and stop times and the acquisition time offset, and the instance
 * members read DataDictionary and _macMeas.
 */
using System;
using System.Diagnostics;
using System.Linq;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.FPGA;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using Keysight.NativeMemory.Arrays;
using System.Drawing;
using Color = System.Windows.Media.Color;

namespace BriroDor.Measurements.Pulse
{
   public partial class PulseMeasurement : MeasurementBase, IPulseScanCollectionProvider
   {
	   /// <summary>
	   /// Picks one result list for a fetch index. Cases 0, 1, 17 and 18 and the default return
	   /// their data directly, while the trace cases only set td and share the lookup after the
	   /// switch.
	   /// </summary>
	   private ListValue GetMeasReadFetchList(int index)
	   {
         // Stays null for every case that returns early or finds no raw IQ data, which is how the
         // code after the switch tells a trace request apart.
         TraceData? td = null;
         switch (index)
         {
            case 0: // IqMeasTime
               // When no raw IQ samples are held, the case breaks with td still null and ends in
               // the placeholder return at the bottom.
               if (_macMeas.IqRawData != null)
               {
                  // The raw samples are widened element by element into a new double array,
                  // because ListValue is built here from doubles.
                  var iqRawDataAsDouble = _macMeas.IqRawData.Select(f => (double)f).ToArray();
                  return new ListValue(iqRawDataAsDouble);
               }
               break;
            case 1: // SummaryResult
            // Any index outside 0..19, negative ones included, falls into this shared label and
            // returns the summary list.
            default:
               return DataDictionary.SafeGet<IListParameter>("SummaryResult").Value;
            // Each trace case takes its key and slot from GetTraceKeyAndIndex through GetTrace.
            // For example, index 5 selects AmplitudeMeasTime, which resolves to TimeTraces[1], and
            // index 19 selects PowerCorrelation, which resolves to TimeTraces[11].
            case 2: // TimeTraces[TraceData.RawTime]
               td = TraceData.RawTime;
               break; 
            case 3: // SpectrumTraces[TraceData.Spectrum]
               td = TraceData.Spectrum;
               break;
            case 4: // PdfTrace[TraceData.Pdf]
               td = TraceData.Pdf;
               break;
            case 5: // TimeTraces[TraceData.AmplitudeMeasTime]
               td = TraceData.AmplitudeMeasTime;
               break;
            case 6: // TimeTraces[TraceData.AmplitudeRefTime]
               td = TraceData.AmplitudeRefTime;
               break;
            case 7: // TimeTraces[TraceData.AmplitudeErrorTime]
               td = TraceData.AmplitudeErrorTime;
               break;
            case 8: // TimeTraces[TraceData.PhaseMeasTime]
               td = TraceData.PhaseMeasTime;
               break;
            case 9: // TimeTraces[TraceData.PhaseRefTime]
               td = TraceData.PhaseRefTime;
               break;
            case 10: // TimeTraces[TraceData.PhaseErrorTime]
               td = TraceData.PhaseErrorTime;
               break;
            case 11: // TimeTraces[TraceData.FMMeasTime]
               td = TraceData.FMMeasTime;
               break;
            case 12: // TimeTraces[TraceData.FMRefTime]
               td = TraceData.FMRefTime;
               break;
            case 13: // TimeTraces[TraceData.FMErrorTime]
               td = TraceData.FMErrorTime;
               break;
            case 14: // SpectrumTraces[TraceData.FMMeasSpectrum]
               td = TraceData.FMMeasSpectrum;
               break;
            case 15: // SpectrumTraces[TraceData.FMRefSpectrum]
               td = TraceData.FMRefSpectrum;
               break;
            case 16: // SpectrumTraces[TraceData.FMErrorSpectrum]
               td = TraceData.FMErrorSpectrum;
               break;
            case 17: // DetectedEmitterIds
               // Emitter IDs are stored as a single float list parameter, not as a slot of a trace
               // array, so they are read straight from the dictionary.
               return DataDictionary.SafeGet<SAListParameter<float>>("DetectedEmitterIdTraces").Value;
            case 18: // TimeTraces[10], The PPM that we want here is power moving average (which cannot be split yet to ppm*2 arrays. so TimeTraces[10] is actually Filtered Raw Time)
               // This case skips GetTrace and indexes the TimeTraces array by the constant
               // MaxNumberOfNonlinearFMPolynomialCoefs. If that constant changes, the slot read
               // here moves with it.
               return DataDictionary.SafeGet<SAListParameterArray<float>>("TimeTraces")[MaxNumberOfNonlinearFMPolynomialCoefs].Value;
            case 19: // TimeTraces[TraceData.PowerCorrelation]
               td = TraceData.PowerCorrelation;
               break;
         }
         // The only path that gets here with td null is case 0 when IqRawData is null. Every other
         // case has either returned already or set td.
         if (td != null )
            return GetTrace(td.Value, DataDictionary);

         // Returns a one-element, zero-valued array instead of null, so callers always receive a
         // list object.
         return new ListValue(new double[1]); // Return dummy trace that will trigger errors further down the line

	   }

	   #region TraceData
      /// <summary>
      /// Returns the key for the start and stop times for a result trace.
      /// </summary>
      /// <param name="startTimeKey">The start time key.</param>
      /// <param name="stopTimeKey">The stop time key.</param>
      /// <param name="selectedPulsesPart">A selected pulse part.</param>
      /// <param name="isPulseToPulseSameAsFreqPhaseAnalPart">True if pulse to pulse is shown over the full top width.  
      /// False if pulse to pulse is shown following the measurement region.</param>
      public static void GetStartStopTimeDataKey(out string startTimeKey, out string stopTimeKey, SelectedPulsesPart selectedPulsesPart,
         bool isPulseToPulseSameAsFreqPhaseAnalPart)
      {
         // Both out keys are assigned on every branch, which C# requires for out parameters. For
         // example, RisingEdge gives the pair RiseStartTime and RiseStopTime, and FallingEdge
         // gives FallStartTime and FallStopTime.
         switch (selectedPulsesPart)
         {
            case SelectedPulsesPart.EntirePulse:
               startTimeKey = "RiseStartTime";
               stopTimeKey = "FallStopTime";
               break;
            case SelectedPulsesPart.On:
               startTimeKey = "OnStartTime";
               stopTimeKey = "OffStartTime";
               break;
            case SelectedPulsesPart.Top:
            // Ripple and frequency/phase analysis share the top-region keys with Top, so they
            // cover the same time span.
            case SelectedPulsesPart.RippleAnalysis:
            case SelectedPulsesPart.FrequencyPhaseAnalysis:
               startTimeKey = "TopStartTime";
               stopTimeKey = "TopStopTime";
               break;
            case SelectedPulsesPart.PulseToPulseAnalysis:
               // While pulse-to-pulse frequency and phase difference can be measured 
               // over a different time region than the measurement gate for the considered metric, 
               // the overshoot region may be shown as the measurement region, for the pulse-to-pulse
               // figures. This avoids confusion in showing all measurement traces in the 
               // overshoot region.
               // Hence, a flag is introduced whether pulse-to-pulse metrics are to follow the same time 
               // gate as the frequency and phase ones, or whether pulse-to-pulse metrics follow the 
               // amplitude metrics.
               if (isPulseToPulseSameAsFreqPhaseAnalPart)
               {
                  // With the flag set, pulse-to-pulse uses the same top-region keys as
                  // FrequencyPhaseAnalysis; without it, it uses the same On keys as
                  // SelectedPulsesPart.On.
                  startTimeKey = "TopStartTime";
                  stopTimeKey = "TopStopTime";
               } else
               {
                  startTimeKey = "OnStartTime";
                  stopTimeKey = "OffStartTime";
               }
               break;
            case SelectedPulsesPart.RisingEdge:
               startTimeKey = "RiseStartTime";
               stopTimeKey = "RiseStopTime";
               break;
            case SelectedPulsesPart.FallingEdge:
               startTimeKey = "FallStartTime";
               stopTimeKey = "FallStopTime";
               break;
            // Unlisted parts fall back to the same pair as EntirePulse, from rise start to fall
            // stop.
            default:
               startTimeKey = "RiseStartTime";
               stopTimeKey = "FallStopTime";
               break;
         }
      }

      /// <summary>
      /// Chooses between two ways of placing the analysis start. Center uses a window of
      /// measWidthRatio times the pulse width around the pulse center. Any other reference value
      /// moves the start inward from the pulse start by edgeOffset.
      /// </summary>
      public static double AdjustStartTime(double pulseStartTime, double pulseStopTime, double measWidthRatio, double sampleInterval, 
         double edgeOffset, AnalysisRegionReference reference)
      {
         // Edge-relative example: start 10, stop 30 and edgeOffset 2 give a start of 12, and the
         // matching AdjustStopTime call gives 28. A negative edgeOffset widens the window outward
         // instead.
         if ( reference == AnalysisRegionReference.Center )
            return AdjustStartTime(pulseStartTime, pulseStopTime, measWidthRatio, sampleInterval); 
         else
            return pulseStartTime + edgeOffset;
      }

      /// <summary>
      /// Mirrors AdjustStartTime. The two must be called with the same arguments so that start and
      /// stop describe one window.
      /// </summary>
      public static double AdjustStopTime(double pulseStartTime, double pulseStopTime, double measWidthRatio, double sampleInterval, 
         double edgeOffset, AnalysisRegionReference reference)
      {
         if ( reference == AnalysisRegionReference.Center )
            return AdjustStopTime(pulseStartTime, pulseStopTime, measWidthRatio, sampleInterval);
         else
            return pulseStopTime - edgeOffset;
      }


      /// <summary>
      /// Returns the left edge of a window centered on the pulse. It shares its width rule with
      /// AdjustStopTime through GetPulseCenterAndMeasWidth, so the two results are always symmetric
      /// about the center.
      /// </summary>
      public static double AdjustStartTime(double pulseStartTime, double pulseStopTime, double measWidthRatio, double sampleInterval)
      {
         double pulseCenterTime;
         double measWidth;

         GetPulseCenterAndMeasWidth(out pulseCenterTime, out measWidth, pulseStartTime, pulseStopTime, measWidthRatio, sampleInterval);
         // Example: start 10, stop 30 and ratio 0.5 give center 20 and width 10, so the start is
         // 15 and the stop from AdjustStopTime is 25.
         return pulseCenterTime - measWidth/2;
      }

      public static double AdjustStopTime(double pulseStartTime, double pulseStopTime, double measWidthRatio, double sampleInterval)
      {
         double pulseCenterTime;
         double measWidth;

         GetPulseCenterAndMeasWidth(out pulseCenterTime, out measWidth, pulseStartTime, pulseStopTime, measWidthRatio, sampleInterval);
         return pulseCenterTime + measWidth/2;
      }

      /// <summary>
      /// Shared by both centered adjusters so that they cannot disagree on center or width.
      /// </summary>
      private static void GetPulseCenterAndMeasWidth(out double pulseCenterTime, out double measWidth, 
                                     double pulseStartTime, double pulseStopTime, double measWidthRatio, 
                                     double sampleInterval)
      {
         pulseCenterTime = (pulseStartTime + pulseStopTime)/2;
         double baseWidth = pulseStopTime - pulseStartTime;
         // The width never drops below one sample interval. For example, start 10, stop 30, ratio
         // 0.01 and sampleInterval 1 give 0.2, which is raised to 1, so the window runs from 19.5
         // to 20.5.
         measWidth = Math.Max(baseWidth*measWidthRatio, sampleInterval);
      }
      #endregion // TraceData

      #region Abort
      /// <summary>
      /// Forwards the abort to the MAC measurement object whatever state the state machine was in.
      /// </summary>
      protected override void OnAbort(MeasStateMachine.MeasState lastState)
      {
            _macMeas.Abort();
      }
      #endregion //Abort

      #region TraceData
      /// <summary>
      /// Maps a demodulated time-trace selector to its dictionary key, with a measured, reference
      /// and error key for each of amplitude, phase and FM.
      /// </summary>
      private static string GetDemodKey(TimeTraceData traceData)
      {
         switch (traceData)
         {
            case TimeTraceData.AmplitudeMeas:
               return "pulseMeasAmplV";
            case TimeTraceData.AmplitudeRef:
               return "pulseRefAmplV";
            case TimeTraceData.AmplitudeError:
               return "pulseErrAmplV";
            case TimeTraceData.PhaseMeas:
               return "pulseMeasPhaseV";
            case TimeTraceData.PhaseRef:
               return "pulseRefPhaseV";
            case TimeTraceData.PhaseError:
               return "pulseErrPhaseV";
            case TimeTraceData.FMMeas:
               return "pulseMeasFmV";
            case TimeTraceData.FMRef:
               return "pulseRefFmV";
            case TimeTraceData.FMError:
               return "pulseErrFmV";
            case TimeTraceData.Rho:
               return "pulseRhoV";
			   case TimeTraceData.PowerCorrelation:
				   return "pulsePowerCorrV";

            // Unmapped selectors get an empty string instead of an exception, so callers must
            // handle that result themselves.
            default:
               return string.Empty;

         }
      }

      /// <summary>
      /// Maps a spectrum-trace selector to its dictionary key. Acq maps to the acquisition
      /// spectrum, and anything unlisted gets an empty string.
      /// </summary>
      private static string GetSpectrumKey(SpectrumTraceData traceData)
      {
         switch (traceData)
         {
            case SpectrumTraceData.FMMeas:
               return "MeasFmSpectrum";
            case SpectrumTraceData.FMRef:
               return "RefFmSpectrum";
            case SpectrumTraceData.FMError:
               return "ErrFmSpectrum";
            case SpectrumTraceData.Acq:
               return "AcquisitionSpectrum";
            default:
               return string.Empty;
         }
      }

      /// <summary>
      /// Maps a table metric to the key of its per-pulse result vector. Any metric without a case,
      /// TableMetric.PulseNumber included, gets an empty string.
      /// </summary>
      private static string GetMetricKey(TableMetric metric)
      {
         switch (metric)
         {
            // Common results
            case TableMetric.Modulation:       
               return "pulseMetricModulationV";
            case TableMetric.BarkerCode:       
               return "pulseMetricCodeV";
            case TableMetric.ChipCount:        
               return "pulseMetricChipCountV";
            case TableMetric.DetectedBits:     
               return "pulseMetricBitsDblV";
            case TableMetric.ChipWidth:        
               return "pulseMetricChipWidthSampV";
            case TableMetric.ChipOffset:       
               return "pulseMetricChipOffsetSampV";
            // Amplitude results
            case TableMetric.TopLevel:         
               return "pulseMetricTopLevelV";
            case TableMetric.BaseLevel:        
               return "pulseMetricBaseLevelV";
            case TableMetric.TopBaseRatio:     
               return "pulseMetricAmplitudeV";
            case TableMetric.OnLevel:          
               return "pulseMetricOnLevelV";
            case TableMetric.PeakLevel:        
               return "pulseMetricPeakLevelV";
            case TableMetric.MeanLevel:        
               return "pulseMetricMeanLevelV";
            case TableMetric.PeakToAverage:    
               return "pulseMetricPeakToAverageV";
            case TableMetric.DroopPercent:     
               return "pulseMetricDroopPctV";
            case TableMetric.DroopDb:          
               return "pulseMetricDroopDbV";
            case TableMetric.DroopRate:        
               return "pulseMetricDroopRateV";
            case TableMetric.DroopStart:       
               return "pulseMetricDroopStartLevelV";
            case TableMetric.DroopStop:        
               return "pulseMetricDroopStopLevelV";
            case TableMetric.OvershootPercent: 
               return "pulseMetricOvershootPctV";
            case TableMetric.OvershootDb:      
               return "pulseMetricOvershootDbV";
            case TableMetric.RipplePercent:    
               return "pulseMetricRipplePctV";
            case TableMetric.RippleDb:         
               return "pulseMetricRippleDbV";
            // Timing Summary results
            case TableMetric.RiseTime:         
               return "pulseMetricRiseTimeV";
            case TableMetric.RisingEdge:       
               return "pulseMetricRiseEdgeTimeDblV";
            case TableMetric.FallTime:         
               return "pulseMetricFallTimeV";
            case TableMetric.FallingEdge:      
               return "pulseMetricFallEdgeTimeDblV";
            case TableMetric.PulseWidth:       
               return "pulseMetricPulseWidthV";
            case TableMetric.OffTime:          
               return "pulseMetricOffTimeV";
            case TableMetric.Pri:              
               return "pulseMetricPriV";
            case TableMetric.Prf:              
               return "pulseMetricPrfV";
            case TableMetric.DutyCycle:  
               return "pulseMetricDutyCycleV";
            // Frequency results
            case TableMetric.FrequencyMean:                   
               return "pulseMetricFreqMeanV";
            case TableMetric.FrequencyPulseToPulseDifference: 
               return "pulseMetricFreqPulseToPulseDiffV";
            case TableMetric.FrequencyPeakToPeakDeviation:    
               return "pulseMetricFreqPkPkDevV";
            case TableMetric.FrequencyErrorRms:               
               return "pulseMetricFreqErrRmsV";
            case TableMetric.FrequencyErrorPeak:              
               return "pulseMetricFreqErrMaxV";
            case TableMetric.FrequencyErrorPeakLocation:      
               return "pulseMetricFreqErrMaxLocV";
            // Phase results
            case TableMetric.PhaseMean:                   
               return "pulseMetricPhaseMeanV";
            case TableMetric.PhasePulseToPulseDifference: 
               return "pulseMetricPhasePulseToPulseDiffV";
            case TableMetric.PhasePeakToPeakDeviation:    
               return "pulseMetricPhasePkPkDevV";
            case TableMetric.PhaseErrorRms:               
               return "pulseMetricPhaseErrRmsV";
            case TableMetric.PhaseErrorPeak:              
               return "pulseMetricPhaseErrMaxV";
            case TableMetric.PhaseErrorPeakLocation:      
               return "pulseMetricPhaseErrMaxLocV";
            // Frequency Modulation results
            case TableMetric.BestFitFMMean:
               return "pulseMetricBestFitFmMeanV";
            case TableMetric.BestFitFMStart:
               return "pulseMetricBestFitFmStartV";
            case TableMetric.BestFitFMStop:
               return "pulseMetricBestFitFmStopV";
            case TableMetric.BestFitFMStart2:
               return "pulseMetricBestFitFmStart2V";
            case TableMetric.BestFitFMStop2:
               return "pulseMetricBestFitFmStop2V";
            case TableMetric.BestFitFMPeakToPeakDeviation:
               return "pulseMetricBestFitFmPkPkDevV";
            case TableMetric.BestFitFMSlope:
               return "pulseMetricBestFitFmSlopeV";
            case TableMetric.BestFitFMSlope2:
               return "pulseMetricBestFitFmSlope2V";
            case TableMetric.BestFitFMIntegralNonlinearity:
               return "pulseMetricBestFitFmInlV";
            case TableMetric.BestFitFMIntegralNonlinearity2:
               return "pulseMetricBestFitFmInl2V";
            case TableMetric.BestFitApexFrequency:
               return "pulseMetricBestFitFmApexFreqV";
            case TableMetric.BestFitApexOffsetTime:
               return "pulseMetricBestFitFmApexTimeOffsetV";
            // The eleven nonlinear FM coefficient keys share one stem, and the trailing number
            // equals the coefficient number, 0 through 10.
            case TableMetric.NonlinearFMCoef0:
               return "pulseMetricFmCurveFittingPolynomialCoefsV0";
            case TableMetric.NonlinearFMCoef1:
               return "pulseMetricFmCurveFittingPolynomialCoefsV1";
            case TableMetric.NonlinearFMCoef2:
               return "pulseMetricFmCurveFittingPolynomialCoefsV2";
            case TableMetric.NonlinearFMCoef3:
               return "pulseMetricFmCurveFittingPolynomialCoefsV3";
            case TableMetric.NonlinearFMCoef4:
               return "pulseMetricFmCurveFittingPolynomialCoefsV4";
            case TableMetric.NonlinearFMCoef5:
               return "pulseMetricFmCurveFittingPolynomialCoefsV5";
            case TableMetric.NonlinearFMCoef6:
               return "pulseMetricFmCurveFittingPolynomialCoefsV6";
            case TableMetric.NonlinearFMCoef7:
               return "pulseMetricFmCurveFittingPolynomialCoefsV7";
            case TableMetric.NonlinearFMCoef8:
               return "pulseMetricFmCurveFittingPolynomialCoefsV8";
            case TableMetric.NonlinearFMCoef9:
               return "pulseMetricFmCurveFittingPolynomialCoefsV9";
            case TableMetric.NonlinearFMCoef10:
               return "pulseMetricFmCurveFittingPolynomialCoefsV10";
            // The sidelobe metrics and the score use key stems other than pulseMetric, so code
            // that groups keys by stem has to handle them separately.
            case TableMetric.PeakRho:
               return "pulseTimeSidelobePeakRhoV";
            case TableMetric.PeakSidelobeLevel:
               return "pulseTimeSidelobePeakSidelobeLevelDBV";
            case TableMetric.PeakSidelobeTime:
               return "pulseTimeSidelobepeakSidelobeLocSecV";
            case TableMetric.PulseCompressionRatio:
               return "pulseTimeSidelobeCompressRatioPctV";
            case TableMetric.MainlobeWidth:
               return "pulseTimeSidelobeMainlobeWidthSecV";
            case TableMetric.Score:
               return "pulseScoreV";
            default:
               return string.Empty;
         }
      }

      /// <summary>
      /// Returns the trace a result window shows first, or its only trace. The listed window types
      /// map one to one, and all other values go through the offset arithmetic in the default
      /// branch.
      /// </summary>
      public static TraceData GetPrimaryTrace(ResultData resultData)
      {
         switch (resultData)
         {
            case ResultData.AmplitudeTime:
               return TraceData.AmplitudeMeasTime;
            case ResultData.PhaseTime:
               return TraceData.PhaseMeasTime;
            case ResultData.FMTime:
               return TraceData.FMMeasTime;
            case ResultData.FMSpectrum:
               return TraceData.FMMeasSpectrum;
            // Handle special traces.
            case ResultData.RawTime:
               return TraceData.RawTime;
            case ResultData.Spectrum:
               return TraceData.Spectrum;
            case ResultData.Spectrogram:
               return TraceData.Spectrogram;
            case ResultData.SpectrumDensity:
               return TraceData.SpectrumDensity;
            case ResultData.Pdf:
               return TraceData.Pdf;
            case ResultData.Scatter1:
               return TraceData.Scatter1;
            case ResultData.Scatter2:
               return TraceData.Scatter2;
			   case ResultData.PowerCorrelation:
				   return TraceData.PowerCorrelation;
            // Handle table traces.
				// Note - uses hidden knowledge of presentation of tables innards!
            default:
               // Adds 5 to the underlying value: a ResultData of 12 becomes TraceData 17, and 13
               // becomes 18. This holds only while both enums keep that relative layout. Table
               // ResultData values also reach this branch, which is why GetTraceIndex,
               // GetScatterIndex and IsScatter check IsTable before they rely on the result.
               return (TraceData)((int)resultData - 12 + 17);
         }
      }

      /// <summary>
      /// Gives the slot a trace takes inside a window showing resultData, or -1 when that window
      /// does not show it. FindResultIndex uses the sign of this value to find where a trace is on
      /// screen.
      /// </summary>
      public static int GetTraceIndex(TraceData traceData, ResultData resultData)
      {
         switch (resultData)
         {
            // Single-trace windows show only their primary trace, at slot 0. Tables never show a
            // trace, so they return -1 before the offset result of GetPrimaryTrace can match.
            default:
               return IsTable(resultData) || traceData != GetPrimaryTrace(resultData)
                         ? -1
                         : 0;

            // The four multi-trace window types order their traces as measured 0, reference 1 and
            // error 2. Any other trace returns -1.
            case ResultData.AmplitudeTime:
               switch (traceData)
               {
                  case TraceData.AmplitudeMeasTime:
                     return 0;
                  case TraceData.AmplitudeRefTime:
                     return 1;
                  case TraceData.AmplitudeErrorTime:
                     return 2;
                  default:
                     return -1;
               }

            case ResultData.PhaseTime:
               switch (traceData)
               {
                  case TraceData.PhaseMeasTime:
                     return 0;
                  case TraceData.PhaseRefTime:
                     return 1;
                  case TraceData.PhaseErrorTime:
                     return 2;
                  default:
                     return -1;
               }

            case ResultData.FMTime:
               switch (traceData)
               {
                  case TraceData.FMMeasTime:
                     return 0;
                  case TraceData.FMRefTime:
                     return 1;
                  case TraceData.FMErrorTime:
                     return 2;
                  default:
                     return -1;
               }

            case ResultData.FMSpectrum:
               switch (traceData)
               {
                  case TraceData.FMMeasSpectrum:
                     return 0;
                  case TraceData.FMRefSpectrum:
                     return 1;
                  case TraceData.FMErrorSpectrum:
                     return 2;
                  default:
                     return -1;
               }
         }
      }

      /// <summary>
      /// Maps a trace to its dictionary key and array slot. The TimeTraces slots used are 0 for raw
      /// time, 1 to 3 for amplitude, 4 to 6 for phase, 7 to 9 for FM and 11 for power correlation.
      /// SpectrumTraces uses slot 0 and slots 1 to 3 for the FM spectra.
      /// </summary>
      private static void GetTraceKeyAndIndex(out string key, out int index, TraceData traceData)
      {
         switch (traceData)
         {
            case TraceData.AmplitudeMeasTime:
               key = "TimeTraces";
               index = 1;
               break;
            case TraceData.AmplitudeRefTime:
               key = "TimeTraces";
               index = 2;
               break;
            case TraceData.AmplitudeErrorTime:
               key = "TimeTraces";
               index = 3;
               break;
            case TraceData.PhaseMeasTime:
               key = "TimeTraces";
               index = 4;
               break;
            case TraceData.PhaseRefTime:
               key = "TimeTraces";
               index = 5;
               break;
            case TraceData.PhaseErrorTime:
               key = "TimeTraces";
               index = 6;
               break;
            case TraceData.FMMeasTime:
               key = "TimeTraces";
               index = 7;
               break;
            case TraceData.FMRefTime:
               key = "TimeTraces";
               index = 8;
               break;
            case TraceData.FMErrorTime:
               key = "TimeTraces";
               index = 9;
               break;
            case TraceData.FMMeasSpectrum:
               key = "SpectrumTraces";
               index = 1;
               break;
            case TraceData.FMRefSpectrum:
               key = "SpectrumTraces";
               index = 2;
               break;
            case TraceData.FMErrorSpectrum:
               key = "SpectrumTraces";
               index = 3;
               break;
            case TraceData.RawTime:
               key = "TimeTraces";
               index = 0;
               break;
            // Spectrum, spectrogram and spectrum density all read the same SpectrumTraces[0]
            // array. They differ only in how they are shown, not in where the data is stored.
            case TraceData.Spectrum:
            case TraceData.Spectrogram:
            case TraceData.SpectrumDensity:
               key = "SpectrumTraces";
               index = 0;
               break;
            // Index -1 tells GetTrace that PdfTrace is a single list parameter rather than an
            // array of them.
            case TraceData.Pdf:
               key = "PdfTrace";
               index = -1;
               break;
            case TraceData.PowerCorrelation:
               key = "TimeTraces";
               index = 11;
               break;
			// Every trend-line and histogram trace lands here. Index 0 is only a placeholder,
			// because GetTrace replaces it with the window slot from FindResultIndex. Scatter
			// traces would also fall here, but GetTrace returns before calling this method for
			// them.
			default:
               key = IsHistogram(traceData)? "HistogramTraces" : "TrendLineTraces";
               index = 0;
               break;
         }
      }

      /// <summary>
      /// Tables have no primary trace, so they return -1 directly instead of going through the
      /// offset mapping.
      /// </summary>
      public static int GetScatterIndex(ResultData resultData)
      {
         return IsTable(resultData)? -1 : GetScatterIndex(GetPrimaryTrace(resultData));
      }
      
      /// <summary>
      /// Scatter1 and Scatter2 take slots 0 and 1. Every other trace returns -1, which IsScatter
      /// treats as not a scatter plot.
      /// </summary>
      public static int GetScatterIndex(TraceData traceData)
      {
         switch (traceData)
         {
            case TraceData.Scatter1:
               return 0;
            case TraceData.Scatter2:
               return 1;
            default:
               return -1;
         }
      }

      #endregion //TraceData

      #region TraceData Query Methods
      /// <returns>true if traceData is a chip width or chip offset signal with units in samples.</returns>
      private static bool IsSampleUnitData(TraceData traceData)
      {
         // Two inclusive range checks on declaration order. Any TraceData value declared between
         // ChipWidth and ChipOffset, in either family, counts as sample-unit data.
         return IsInRange(traceData, TraceData.TrendLineChipWidth, TraceData.TrendLineChipOffset) ||
               IsInRange(traceData, TraceData.HistogramChipWidth, TraceData.HistogramChipOffset);
      }

      /// <returns>true if traceData is a trend line</returns>
      public static bool IsTrendLine(TraceData traceData)
      {
         // The trend-line family is split into two ranges, so a new trend-line value must be
         // declared inside one of them, or one bound must move, for it to be recognized.
         return IsInRange(traceData, TraceData.TrendLineBaseLevel, TraceData.TrendLineBestFitFMIntegralNonlinearity) 
             || IsInRange(traceData, TraceData.TrendLineChipCount, TraceData.TrendLineBestFitApexOffsetTime);
      }
      public static bool IsHistogram(TraceData traceData)
      {
         // Same two-range layout as IsTrendLine. GetTraceKeyAndIndex uses this test to choose
         // between HistogramTraces and TrendLineTraces, so a histogram value outside these ranges
         // would be read from TrendLineTraces.
         return IsInRange(traceData, TraceData.HistogramBaseLevel, TraceData.HistogramBestFitFMIntegralNonlinearity) 
             || IsInRange(traceData, TraceData.HistogramChipCount, TraceData.HistogramBestFitApexOffsetTime);
      }
      private static bool IsInRange(TraceData traceData, TraceData start, TraceData stop)
      {
         // Compares underlying enum values and includes both bounds.
         return (start <= traceData && traceData <= stop);
      }

      /// <returns>true if resultData contains a table.</returns>
      public static bool IsTable(ResultData resultData)
      {
         // Only these four window types are tables, and every other ResultData counts as a
         // non-table.
         switch (resultData)
         {
            case ResultData.LongPulseTable:
            case ResultData.PulseTable:
            case ResultData.CurrentStats:
            case ResultData.CumulativeStats:
               return true;
            default:
               return false;
         }
      }
     
      /// <returns>true if resultData contains a scatter plot.</returns>
      public static bool IsScatter(ResultData resultData)
      {
         // Checks IsTable first so that a table is never passed through the offset mapping of
         // GetPrimaryTrace.
         return !IsTable(resultData) && IsScatter(GetPrimaryTrace(resultData));  
      }
     
      /// <returns>true if traceData is a scatter plot resultData.</returns>
      public static bool IsScatter(TraceData traceData)
      {
         // Relies on GetScatterIndex returning -1 for every non-scatter trace.
         return GetScatterIndex(traceData) >= 0;
      }

      /// <summary>
      /// Maps a trend-line or histogram trace back to the table metric it plots. Each case pairs
      /// the trend-line and histogram forms of one metric, so both give the same result.
      /// </summary>
      public static TableMetric GetTableMetric(TraceData traceData)
      {
         switch (traceData)
         {
            case TraceData.TrendLineBaseLevel:
            case TraceData.HistogramBaseLevel:
               return TableMetric.BaseLevel;
            case TraceData.TrendLineDroopRate:
            case TraceData.HistogramDroopRate:
               return TableMetric.DroopRate;
            case TraceData.TrendLineDroopDb:
            case TraceData.HistogramDroopDb:
               return TableMetric.DroopDb;
            case TraceData.TrendLineDroopPercent:
            case TraceData.HistogramDroopPercent:
               return TableMetric.DroopPercent;
            case TraceData.TrendLineDroopStart:
            case TraceData.HistogramDroopStart:
               return TableMetric.DroopStart;
            case TraceData.TrendLineDroopStop:
            case TraceData.HistogramDroopStop:
               return TableMetric.DroopStop;
            case TraceData.TrendLineDutyCycle:
            case TraceData.HistogramDutyCycle:
               return TableMetric.DutyCycle;
            case TraceData.TrendLineFallTime:
            case TraceData.HistogramFallTime:
               return TableMetric.FallTime;
            case TraceData.TrendLineFallingEdge:
            case TraceData.HistogramFallingEdge:
               return TableMetric.FallingEdge;
            case TraceData.TrendLineFrequencyPeakToPeakDeviation:
            case TraceData.HistogramFrequencyPeakToPeakDeviation:
               return TableMetric.FrequencyPeakToPeakDeviation;
            case TraceData.TrendLineFrequencyPulseToPulseDifference:
            case TraceData.HistogramFrequencyPulseToPulseDifference:
               return TableMetric.FrequencyPulseToPulseDifference;
            case TraceData.TrendLineFrequencyMean:
            case TraceData.HistogramFrequencyMean:
               return TableMetric.FrequencyMean;
            case TraceData.TrendLineFrequencyErrorPeakLocation:
            case TraceData.HistogramFrequencyErrorPeakLocation:
               return TableMetric.FrequencyErrorPeakLocation;
            case TraceData.TrendLineFrequencyErrorPeak:
            case TraceData.HistogramFrequencyErrorPeak:
               return TableMetric.FrequencyErrorPeak;
            case TraceData.TrendLinePhaseErrorPeakLocation:
            case TraceData.HistogramPhaseErrorPeakLocation:
               return TableMetric.PhaseErrorPeakLocation;
            case TraceData.TrendLinePhaseErrorPeak:
            case TraceData.HistogramPhaseErrorPeak:
               return TableMetric.PhaseErrorPeak;
            case TraceData.TrendLineMeanLevel:
            case TraceData.HistogramMeanLevel:
               return TableMetric.MeanLevel;
            case TraceData.TrendLineOffTime:
            case TraceData.HistogramOffTime:
               return TableMetric.OffTime;
            case TraceData.TrendLineOnLevel:
            case TraceData.HistogramOnLevel:
               return TableMetric.OnLevel;
            case TraceData.TrendLineOvershootDb:
            case TraceData.HistogramOvershootDb:
               return TableMetric.OvershootDb;
            case TraceData.TrendLineOvershootPercent:
            case TraceData.HistogramOvershootPercent:
               return TableMetric.OvershootPercent;
            case TraceData.TrendLinePeakLevel:
            case TraceData.HistogramPeakLevel:
               return TableMetric.PeakLevel;
            case TraceData.TrendLinePeakToAvereage:
            case TraceData.HistogramPeakToAvereage:
               return TableMetric.PeakToAverage;
            case TraceData.TrendLinePhasePeakToPeakDeviation:
            case TraceData.HistogramPhasePeakToPeakDeviation:
               return TableMetric.PhasePeakToPeakDeviation;
            case TraceData.TrendLinePhasePulseToPulseDifference:
            case TraceData.HistogramPhasePulseToPulseDifference:
               return TableMetric.PhasePulseToPulseDifference;
            case TraceData.TrendLinePhaseMean:
            case TraceData.HistogramPhaseMean:
               return TableMetric.PhaseMean;
            case TraceData.TrendLinePrf:
            case TraceData.HistogramPrf:
               return TableMetric.Prf;
            case TraceData.TrendLinePri:
            case TraceData.HistogramPri:
               return TableMetric.Pri;
            case TraceData.TrendLineRippleDb:
            case TraceData.HistogramRippleDb:
               return TableMetric.RippleDb;
            case TraceData.TrendLineRipplePercent:
            case TraceData.HistogramRipplePercent:
               return TableMetric.RipplePercent;
            case TraceData.TrendLineRiseTime:
            case TraceData.HistogramRiseTime:
               return TableMetric.RiseTime;
            case TraceData.TrendLineRisingEdge:
            case TraceData.HistogramRisingEdge:
               return TableMetric.RisingEdge;
            case TraceData.TrendLineFrequencyErrorRms:
            case TraceData.HistogramFrequencyErrorRms:
               return TableMetric.FrequencyErrorRms;
            case TraceData.TrendLinePhaseErrorRms:
            case TraceData.HistogramPhaseErrorRms:
               return TableMetric.PhaseErrorRms;
            case TraceData.TrendLineTopBaseRatio:
            case TraceData.HistogramTopBaseRatio:
               return TableMetric.TopBaseRatio;
            case TraceData.TrendLineTopLevel:
            case TraceData.HistogramTopLevel:
               return TableMetric.TopLevel;
            case TraceData.TrendLinePulseWidth:
            case TraceData.HistogramPulseWidth:
               return TableMetric.PulseWidth;
            case TraceData.TrendLineBestFitFMMean:
            case TraceData.HistogramBestFitFMMean:
               return TableMetric.BestFitFMMean;
            case TraceData.TrendLineBestFitFMStart:
            case TraceData.HistogramBestFitFMStart:
               return TableMetric.BestFitFMStart;
            case TraceData.TrendLineBestFitFMStop:
            case TraceData.HistogramBestFitFMStop:
               return TableMetric.BestFitFMStop;
            case TraceData.TrendLineBestFitFMPeakToPeakDeviation:
            case TraceData.HistogramBestFitFMPeakToPeakDeviation:
               return TableMetric.BestFitFMPeakToPeakDeviation;
            case TraceData.TrendLineBestFitFMSlope:
            case TraceData.HistogramBestFitFMSlope:
               return TableMetric.BestFitFMSlope;
            case TraceData.TrendLineBestFitFMIntegralNonlinearity:
            case TraceData.HistogramBestFitFMIntegralNonlinearity:
               return TableMetric.BestFitFMIntegralNonlinearity;
            case TraceData.TrendLineChipCount:
            case TraceData.HistogramChipCount:
               return TableMetric.ChipCount;
            case TraceData.TrendLineChipWidth:
            case TraceData.HistogramChipWidth:
               return TableMetric.ChipWidth;
            case TraceData.TrendLineChipOffset:
            case TraceData.HistogramChipOffset:
               return TableMetric.ChipOffset;
            case TraceData.TrendLineBestFitFMStart2:
            case TraceData.HistogramBestFitFMStart2:
               return TableMetric.BestFitFMStart2;
            case TraceData.TrendLineBestFitFMStop2:
            case TraceData.HistogramBestFitFMStop2:
               return TableMetric.BestFitFMStop2;
            case TraceData.TrendLineBestFitFMSlope2:
            case TraceData.HistogramBestFitFMSlope2:
               return TableMetric.BestFitFMSlope2;
            case TraceData.TrendLineBestFitFMIntegralNonlinearity2:
            case TraceData.HistogramBestFitFMIntegralNonlinearity2:
               return TableMetric.BestFitFMIntegralNonlinearity2;
            case TraceData.TrendLineBestFitApexFrequency:
            case TraceData.HistogramBestFitApexFrequency:
               return TableMetric.BestFitApexFrequency;
            case TraceData.TrendLineBestFitApexOffsetTime:
            case TraceData.HistogramBestFitApexOffsetTime:
               return TableMetric.BestFitApexOffsetTime; 
            default:
               // The assertion fires only in debug builds. Release builds return PulseNumber, for
               // which GetMetricKey gives an empty string.
               Debug.Assert(false);
               return TableMetric.PulseNumber;
         }
      }

      /// <summary>
      /// Finding the spectrum or time trace value array corresponding to the specified TraceData object.
      /// </summary>
      /// <param name="traceData">A specifier object that indicates the key value to look for.</param>
      /// <param name="data">The data dictionary from which the trace value arrays are to be retrieved.</param>
      /// <returns>The specified spectrum or time trace value array.</returns>
      public static SAListValue<float> GetTrace(TraceData traceData, IDataDictionary data)
      {
         // Scatter traces have no list in the dictionary, so callers get null for them and must
         // check for it.
         if (IsScatter(traceData))
         {
            return null;
         }

         string key;
         int index;
         GetTraceKeyAndIndex(out key, out index, traceData);
         // Of the mapped traces, only Pdf yields a negative index, so only it is read as a single
         // list parameter.
         if (index < 0)
         {
            return data.SafeGet<SAListParameter<float>>(key).Value;
         }
         if (key == "TrendLineTraces" || key == "HistogramTraces")
         {
            // The trace is read from the slot of the first window showing it. If no window shows
            // it, FindResultIndex returns -1, which is clamped to slot 0. For example, a
            // trend-line trace selected only in window 3 is read from TrendLineTraces[3].
            index = Math.Max(FindResultIndex(traceData, data), 0);
         }

         // Example: AmplitudeRefTime resolves to TimeTraces with slot 2, so TimeTraces[2] is
         // returned.
         return data.SafeGet<SAListParameterArray<float>>(key)[index].Value;
      }

      /// <summary>
      /// Finding the specific selection index corresponding to the specified TraceData object.
      /// </summary>
      /// <param name="traceData">A specifier object that indicates the key value to look for in the selection collection.</param>
      /// <param name="data">The data dictionary from which the window result selection arrays are to be retrieved.</param>
      /// <returns>A specific selection index, value, of the traceData object.</returns>
      internal static int FindResultIndex(TraceData traceData, IDataDictionary data)
      {
         // The selection array holds the ResultData value chosen for each window, indexed by
         // window number.
         IParameterArray selectionArray = 
            data.SafeGet<IParameterArray>("WindowResultSelection");

         // Scans a fixed nine windows, so the selection array must have at least nine entries, and
         // any window after the ninth is never searched.
         for(int i=0; i<9; i++)
         {
            // The first window whose selection shows the trace wins, so when two windows show the
            // same trace, the lower-numbered window is used.
            if(GetTraceIndex(traceData, (ResultData)selectionArray[i].Value) >= 0)
            {
               return i;
            }
         }
         // -1 means no window currently shows the trace. GetTrace clamps this to slot 0.
         return -1;
      }

      /// <summary>
      /// Uses the primary trace of the window type, so only window types whose primary trace is
      /// RawTime or PowerCorrelation can get a nonzero offset.
      /// </summary>
      public static double GetAcquisitionTimeOffset(IDataDictionary data, ResultData resultData)
      {
         return GetAcquisitionTimeOffset(data, GetPrimaryTrace(resultData));
      }

	   /// <summary>
	   /// Only raw-time and power-correlation traces are offset. Every other trace, and a missing
	   /// or empty offset list, gives 0.
	   /// </summary>
	   public static double GetAcquisitionTimeOffset(IDataDictionary data, TraceData traceData = TraceData.RawTime)
	   {
		   switch (traceData)
		   {
			   case TraceData.RawTime:
			   case TraceData.PowerCorrelation:
				   SAListValue<float> acqTimeOffset = data.SafeGet<SAListParameter<float>>("AcqTimeOffset").Value;
				   if (acqTimeOffset != null && acqTimeOffset.Length > 0)
					   return (double) acqTimeOffset[0] - data.SafeGetValue<double>("ActualExtraAcquisitionLength")/2;
				   break;
		   }
		   return 0;
      }
      #endregion
      #region MAC

      /// <summary>
      /// Forwards to the MAC measurement with the same key and type. The class constraint lets the
      /// result be null when no data is found.
      /// </summary>
      private T GetOutputVectorData<T>(string key) where T : class
      {
         return _macMeas.GetOutputVectorData<T>(key);
      }

      #endregion
   }
}
