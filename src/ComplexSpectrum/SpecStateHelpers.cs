using System;
using System.Collections;
using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics.IQPairs;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.Collections.Generic;
using Agilent.SAPhysics.SweptBuckets;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// SpectrumStateHelpers contain static methods to help determine the SA's state given by SA's actual preset state
	/// </summary>
	public class SpecStateHelpers
	{
        /// <summary>
        /// Static references are shared by every caller and stay null until UpdateObjectReference
        /// has run.
        /// </summary>
        private static Hashtable _PlatformDB;
        private static BriroDor.Utils.ActiveIFDatabase _ActiveIFDB;
        private static IIntParameter _HwAveraging;
        private static IEnumParameter _IfPathSelection;

        #region  PreviewSettings methods

        /// <summary>
        /// Requires UpdateObjectReference to have been called first, because _PlatformDB and
        /// _ActiveIFDB are used here.
        /// </summary>
        public static CompleteEventArgs DoPreviewSettings(IDataDictionary data, double ifBW)
        {
            IQPairsRequest request = PreviewSettingsUtil.GetRequest("IQPairs") as IQPairsRequest;
            request.ArbitrarySampleRate = IFPathStateHelpers.IsArbitrarySampleRateActive(data);
            request.IFBW = ifBW;
            request.FilterShape = GetFilterShape(data);
            request.ExtendIfFlatness = PlatformUtils.GetWBExtendIfFlatness(ifBW, _PlatformDB);

            string ifTypeStr = (string)_ActiveIFDB.CurrentPath["IFType"];
            // Enum.Parse throws if the current path's "IFType" string is not an IFTypes name.
            IFTypes ifType = (IFTypes)Enum.Parse(typeof(IFTypes), ifTypeStr);
            request.IFType = ifType;

            CompleteEventArgs result = PreviewSettingsUtil.RunPreviewSettings("IQPairs", request) as CompleteEventArgs;
            AssertUtil.DebugAssert("PreviewSettings failed", result != null);

            return result;
        }

        private static RBWType GetFilterShape(IDataDictionary data)
        {
            // Every filter shape except FIR5 maps to Gaussian.
            RBWType rbw = RBWType.Gaussian;
            ChannelFilterType ifFilterType = (ChannelFilterType)data.SafeGet<IEnumParameter>("SPEC_IFFilterShape").Value;
            if (ifFilterType == ChannelFilterType.FIR5)
            {
                rbw = RBWType.FIR5;
            }

            return rbw;
        }
        #endregion  PreviewSettings methods

        public static void UpdateObjectReference(IDataDictionary dd)
        {
            _PlatformDB = dd.SafeGet<Hashtable>("PlatformDatabase");
            _ActiveIFDB = dd.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");
            _HwAveraging = dd.SafeGet<IIntParameter>("HwAveraging");
            _IfPathSelection = dd.SafeGet<IEnumParameter>("IFPathSelection");
        }

        /// <summary>
        /// Calculates Capture Time from ResBW and Window Shape
        /// </summary>
        /// <param name="resBw">RBW (Hz)</param>
        /// <param name="windowShape">Window Shape</param>
        /// <returns>Capture Time (sec)</returns>
        public static double DeriveCaptureTimeFromResBw(IFrequencyParameter resBw, IEnumParameter windowShape)
        {
            return DeriveCaptureTimeFromResBw(resBw.Value, windowShape);
        }

        /// <summary>
        /// Calculates Capture Time from ResBW and Window Shape
        /// </summary>
        /// <param name="resBw">RBW (Hz)</param>
        /// <param name="windowShape">Window Shape</param>
        /// <returns>Capture Time (sec)</returns>
        public static double DeriveCaptureTimeFromResBw(double resBw, IEnumParameter windowShape)
        {
            double windowShapeFactor = GetWindowShapeFactor(windowShape);
            // Capture time is the window's 3 dB bandwidth factor divided by RBW; a zero RBW gives
            // infinity. Example: factor 1.5 with RBW 1 kHz gives 1.5 ms.
            double captureTime = windowShapeFactor / resBw;
            return captureTime;
        }

        /// <summary>
        /// Calculates Resolution BW resulting from Capture Time and Window Shape
        /// </summary>
        /// <param name="acqTime">Capture Time (sec)</param>
        /// <param name="windowShape">Window Shape</param>
        /// <returns>RBW (Hz)</returns>
        public static double DeriveResBwFromCaptureTime(double acqTime, IEnumParameter windowShape)
        {
            double windowShapeFactor = GetWindowShapeFactor(windowShape);
            // This is the inverse of DeriveCaptureTimeFromResBw; factor 1.5 with 1.5 ms gives 1
            // kHz.
            double rbw = windowShapeFactor / acqTime;
            return rbw;
        }

        /// <summary>
        /// Calculates the number of window points given the sample rate and capture time
        /// </summary>
        /// <param name="sampleRate">Sample Rate (Hz)</param>
        /// <param name="acqTime">Capture Time (sec)</param>
        /// <returns>Number of points that represent the capture time</returns>
        public static int DeriveWindowPointsFromCaptureTime(double sampleRate, double acqTime)
        {
            // Example: 10 MHz sample rate times 1.5 ms gives 15000 points.
            return ConvertUtil.SafeConvertToInt32(acqTime * sampleRate);
        }

        /// <summary>
        /// Get the Window Shape Factor
        /// </summary>
        /// <param name="WindowShape">The window shape</param>
        /// <returns>the window shape factor</returns>
        public static double GetWindowShapeFactor(IEnumParameter WindowShape)
        {
            double windowShapseFactor = 0;
            // The window shape enum value is used directly as the index into WindowBw3dB, so enum
            // order must match the table.
            windowShapseFactor = Constants.WindowBw3dB[(int)WindowShape.Value];
            return windowShapseFactor;
        }

        /// <summary>
        /// Get IFBw that is determined by the given span
        /// </summary>
        /// <param name="data"></param>
        /// <param name="span"></param>
        /// <returns>New Pre-FFT BW</returns>
        public static double GetIFBwFromSpan(IDataDictionary data, double span)
        {
            IFrequencyParameter ifBw = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
            // With a ratio of 1.0 the IF bandwidth equals the span, e.g. an 8 MHz span gives an 8
            // MHz Pre-FFT bandwidth.
            double ifBwFromSpan = Limits.IFBW_TO_SPAN_RATIO * span;

            // Spans above the maximum are clamped and skip quantization entirely.
            if (ifBwFromSpan > ifBw.MaxValue)
            {
                ifBwFromSpan = ifBw.MaxValue;
            }
            else if (IFPathStateHelpers.IsArbitrarySampleRateAvailable) // Must adjust value to IFBw sampleRate
            {
                INumericQuantizationProvider<double> entryQuantizer = (INumericQuantizationProvider<double>)ifBw.EntryQuantizer;
                if (entryQuantizer != null)
                {
                    double adjustedIfBw = entryQuantizer.AdjustValue(ifBwFromSpan);
                    // Adjust may add an extra step.
                    if (adjustedIfBw < ifBwFromSpan && ifBwFromSpan <= ifBw.MaxValue)
                    {
                        adjustedIfBw = ((INumericStepProvider<double>)ifBw.StepProvider).GetNextValue(ifBwFromSpan, 1);
                        if (adjustedIfBw <= ifBw.MaxValue)
                        {
                            ifBwFromSpan = adjustedIfBw;
                        }
                        else
                        {
                            ifBwFromSpan = ifBw.MaxValue;
                        }
                    }
                }
            }
            return ifBwFromSpan;
        }

        public static void EnableTrigSource(IDataDictionary data, TriggerSource defaultTrigSrc)
        {
            ActiveIFDatabase curIFPath = data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");
            TriggerSourceSetParameter trigSrcParam = data.SafeGet<TriggerSourceSetParameter>("TriggerSource");

            List<TriggerSource> trigSrcList = curIFPath.GetSupportedTrigSourceList();
            List<TriggerSource> rfAllTrigSrc = curIFPath.TrigSrcListRfAll;

            // Enables only the trigger sources the current IF path supports; defaultTrigSrc is
            // passed through as the fallback selection.
            BriroDor.Measurements.Misc.TriggerUtils.UpdateEnabledTrigSrcList(trigSrcParam, defaultTrigSrc, trigSrcList, rfAllTrigSrc);
        }
	}
}
