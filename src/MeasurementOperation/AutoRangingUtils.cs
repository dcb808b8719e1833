/*
 * Static helpers shared by the auto-ranging strategies, all working on the engine returned by the
 * parameters' GetActiveAcqEngine. SetupCommonParameters loads the engine variables for an IQ or
 * swept acquisition. IsInputOverloaded inspects the engine's errors and warnings after a run.
 * CalcPeakAvgOfAcqData reads the acquired data back and turns it into corrected peak and average
 * power. Setup and calculation both choose their branch from the same acquisition type in the
 * parameters.
 */
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Dsp;
using BriroDor.Utils;
using BriroDor.Types;
using System;
using System.Collections;
using Keysight.SA.Data;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.MeasurementOperation
{
    public class AutoRangingUtils
    {
        /// <summary>
        /// Keys in the engine's errors-and-warnings table that IsInputOverloaded treats as ADC
        /// overload; the error and the warning are handled alike.
        /// </summary>
        public const int ERROR_INDEX_HW_ADC_OVERLOAD = 1011;
        public const int WARNING_INDEX_HW_ADC_OVERLOAD = 1084;
        /// <summary>
        /// Written to PreFilterBW for IQ acquisitions, in the same setup that disables the
        /// prefilter.
        /// </summary>
        const double DEFAULT_PREFILTER_BW = 7e6;

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private AutoRangingUtils()
        {
        }

        /// <summary>Setup MAC variables that are common to all acquisitions.</summary>
        public static void SetupCommonParameters(IDataDictionary data, IAutoRangingParameters autoRangingParams)
        {
            AcquisitionDataType dataType = autoRangingParams.AcqDataType;
            IMacSyncEngine activeAcqEngine = autoRangingParams.GetActiveAcqEngine();

            // These four variables are written for every data type, including an unsupported one
            // that falls to the default case.
            activeAcqEngine.Variables["PlatformDatabase"].Value = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            activeAcqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(data);
            activeAcqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(data);
            activeAcqEngine.Variables["CenterFrequency"].Value = autoRangingParams.CenterFrequency;

            switch (dataType)
            {
                case AcquisitionDataType.IQPairs:
                    // AcquisitionPoints is written as 0 and AcquisitionTime comes from the
                    // parameters; the number actually captured is read back later as
                    // ActualAcquisitionPoints.
                    activeAcqEngine.Variables["AcquisitionPoints"].Value = 0;
                    activeAcqEngine.Variables["AcquisitionTime"].Value = autoRangingParams.AcquisitionTime;
                    activeAcqEngine.Variables["DataFormat"].Value = DataFormat.IQPairs;
                    activeAcqEngine.Variables["IFBW"].Value = autoRangingParams.IfBw;
                    activeAcqEngine.Variables["IFTypeAuto"].Value = autoRangingParams.IfTypeAuto;
                    activeAcqEngine.Variables["LOMode"].Value = LOMode.Tracking;
                    activeAcqEngine.Variables["PreFilterBW"].Value = DEFAULT_PREFILTER_BW;
                    activeAcqEngine.Variables["PreFilterEnable"].Value = PreFilterEnable.Disable;
                    // SampleTime is derived as the reciprocal of the IF bandwidth, the same value
                    // written to IFBW above.
                    activeAcqEngine.Variables["SampleTime"].Value = 1 / autoRangingParams.IfBw;
                    activeAcqEngine.Variables["VideoDecimation"].Value = autoRangingParams.VideoDecimation;
                    break;
                case AcquisitionDataType.SweptBuckets:
                    // A platform that cannot sweep is switched to FFT mode and allowed to use it;
                    // otherwise the engine's sweep mode is left unchanged here.
                    if (! autoRangingParams.PlatformCanSweep)
                    {
                        activeAcqEngine.Variables["SweepAllowFft"].Value = true;
                        activeAcqEngine.Variables["SweepMode"].Value = SweepMode.FFT;
                    }
                    activeAcqEngine.Variables["PreAmpMode"].Value = PreAmpMode.Off;
                    activeAcqEngine.Variables["DetectorMode"].Value = autoRangingParams.DetectorMode;
                    activeAcqEngine.Variables["Span"].Value = autoRangingParams.Span;
                    activeAcqEngine.Variables["ResolutionBW"].Value = autoRangingParams.Rbw;
                    activeAcqEngine.Variables["VideoBW"].Value = autoRangingParams.Vbw;
                    activeAcqEngine.Variables["SweepTime"].Value = autoRangingParams.SweepTime;
                    // 1001 points are requested; CalcPeakAvgOfSweepData reads DataAmount back as
                    // the count of points to process.
                    activeAcqEngine.Variables["DataAmount"].Value = 1001;
                    break;
                default:
                    // Unsupported types only raise a debug assertion; the engine keeps just the
                    // common variables set above.
                    AssertUtil.DebugAssert("AutoRangingUtils.SetupCommonParameters", false, String.Format("{0} is not supported.", dataType.ToString()));
                    break;
            }
        }

        public static PeakAvgResult CalcPeakAvgOfAcqData(IDataDictionary data, IAutoRangingParameters autoRangingParams)
        {
            PeakAvgResult peakAvg;
            AcquisitionDataType dataType = autoRangingParams.AcqDataType;

            switch (dataType)
            {
                case AcquisitionDataType.IQPairs:
                    peakAvg = CalcPeakAvgOfIQData(data, autoRangingParams);
                    break;
                case AcquisitionDataType.SweptBuckets:
                    peakAvg = CalcPeakAvgOfSweepData(data, autoRangingParams);
                    break;
                default:
                    AssertUtil.DebugAssert("AutoRangingUtils.CalcPeakAvgOfAcqData", false, String.Format("{0} is not supported.", dataType.ToString()));
                    // Unknown types report failure with NaN figures, which AutoPowerRangingImpl
                    // maps to AcquisitionFailed.
                    peakAvg = new PeakAvgResult(Double.NaN, Double.NaN, Double.NaN, false);
                    break;
            }

            return peakAvg;
        }

        public static bool IsInputOverloaded(IAutoRangingParameters autoRangingParams)
        {
            bool inputOverload = false;
            IMacSyncEngine activeAcqEngine = autoRangingParams.GetActiveAcqEngine();
            // The table is keyed by error or warning index; only the keys are inspected.
            Hashtable MacWarnings = (Hashtable)activeAcqEngine.Variables.SafeGetValue<System.Collections.Hashtable>("ErrorsAndWarnings");

            // PNAX added a warning for ADC overload. It is for the same error condition we've always tested, but they
            // report it as a warning even when the scan would otherwise succeed. We will now check for that warning too.
            foreach (int errorIndex in MacWarnings.Keys)
            {
                // The first key matching either index ends the scan with true; an empty table or
                // no match leaves false.
                if (errorIndex == ERROR_INDEX_HW_ADC_OVERLOAD || errorIndex == WARNING_INDEX_HW_ADC_OVERLOAD)
                {
                    inputOverload = true;
                    break;
                }
            }
            return inputOverload;
        }

        public static double MagToDBm(double x)
        {
            // Any value below 2.5e-15, including zero and negatives, is clamped, so the lowest
            // result is about -292.04 dB (20 times log10 of 2.5e-15) plus the input conversion; a
            // NaN fails the comparison and passes through as NaN.
            double clampedX = (x < 2.5e-15) ? 2.5e-15 : x; // Magically low value to avoid -Infinity values.

            // to dBm, given that the value is the magnitude of measured "volts"
            return 20 * Math.Log10(clampedX) + IoUtils.GetVoltsSqToDbmForInput();
        }

        /// <summary>
        /// Peak and average in dBm with their difference in dB, plus a flag that is false whenever
        /// no data could be evaluated.
        /// </summary>
        public class PeakAvgResult
        {
            public double PeakPower 
            { 
                get; 
                private set; 
            }

            public double AvgPower 
            { 
                get; 
                private set; 
            }

            /// <summary>Power ratio of PeakPower/AvgPower. </summary>
            public double PeakToAvgRatio 
            { 
                get; 
                private set; 
            }

            public bool Success 
            { 
                get; 
                private set; 
            }

            public PeakAvgResult(double peakPowerDbmIn, double avgPowerDbmIn, double peakToAvgRatioDbIn, bool successIn)
            {
                PeakPower = peakPowerDbmIn;
                AvgPower = avgPowerDbmIn;
                PeakToAvgRatio = peakToAvgRatioDbIn;
                Success = successIn;
            }
        }

        static PeakAvgResult CalcPeakAvgOfIQData(IDataDictionary data, IAutoRangingParameters autoRangingParams)
        {
            double peakPowerDbm = Double.NaN;
            double avgPowerDbm = Double.NaN;
            double PeakToAvgRatio = Double.NaN;
            bool success = false;

            IMacSyncEngine activeAcqEngine = autoRangingParams.GetActiveAcqEngine();
            float[] dataFloat = (float[])activeAcqEngine.Variables.SafeGetValue<float[]>("DataFloat");
            int actualAcquisitionPoints = (int)activeAcqEngine.Variables.SafeGetValue<int>("ActualAcquisitionPoints");

            // Empty data or zero reported points leave all figures NaN and Success false.
            if (dataFloat.Length > 0 && actualAcquisitionPoints > 0)
            {
                double maxValue = 0;
                double avgValue = 0;

                // Partial mode measures a time window instead of the whole capture: offset and
                // length in seconds become sample counts truncated by the int cast, e.g. a
                // SampleInterval of 0.5 s gives 2 samples per second, so an offset of 1.5 s starts
                // at sample 3 and a length of 1.75 s covers 3 samples.
                if (autoRangingParams.IsPartialCalc)
                {
                    double sampleInterval = (double)activeAcqEngine.Variables.SafeGetValue<double>("SampleInterval");
                    double samplesPerSecond = 1.0 / sampleInterval;
                    int samplesOffset = (int)(autoRangingParams.PartialCalcOffsetInSec * samplesPerSecond);
                    int numSampleToMeasure = (int)(autoRangingParams.PartialCalcLengthInSec * samplesPerSecond);
                    maxValue = MathUtilities.MagMax(dataFloat, samplesOffset, numSampleToMeasure);
                    avgValue = MathUtilities.MagMean(dataFloat, samplesOffset, numSampleToMeasure);
                }
                else
                {
                    maxValue = MathUtilities.MagMax(dataFloat, 0, actualAcquisitionPoints);
                    avgValue = MathUtilities.MagMean(dataFloat, 0, actualAcquisitionPoints);
                }

                // Both figures pass through MagToDBm, so they are treated as magnitudes of
                // measured volts.
                peakPowerDbm = MagToDBm(maxValue);
                avgPowerDbm = MagToDBm(avgValue);        
                double ampCorDb = GetAmpcor(data, autoRangingParams.CenterFrequency);
                // The same correction is added to peak and average, so it never changes the ratio,
                // e.g. -10 and -20 dBm with +1.5 dB become -8.5 and -18.5, ratio still 10 dB.
                peakPowerDbm += ampCorDb;
                avgPowerDbm += ampCorDb;

                PeakToAvgRatio = peakPowerDbm - avgPowerDbm;
                success = true;
            }
            return new PeakAvgResult(peakPowerDbm, avgPowerDbm, PeakToAvgRatio, success);
        }

        static PeakAvgResult CalcPeakAvgOfSweepData(IDataDictionary data, IAutoRangingParameters autoRangingParams)
        {
            double peakPowerDbm = Double.NaN;
            double avgPowerDbm = Double.NaN;
            double PeakToAvgRatio = Double.NaN;
            bool success = false;

            IMacSyncEngine activeAcqEngine = autoRangingParams.GetActiveAcqEngine();
            // Swept data are already in dB, so the peak is a plain maximum and no MagToDBm
            // conversion is applied.
            double[] dataDb = activeAcqEngine.Variables.SafeGetValue<double[]>("Data");
            // DataAmount, written as 1001 during setup, bounds how many points are processed.
            int actualAcquisitionPoints = activeAcqEngine.Variables.SafeGetValue<int>("DataAmount");

            if (dataDb.Length > 0 && actualAcquisitionPoints > 0)
            {
                peakPowerDbm = MathUtilities.Max(dataDb, 0, actualAcquisitionPoints);
                avgPowerDbm = MathUtilities.DBMean(dataDb, 0, actualAcquisitionPoints);      
                // The correction is added as in the IQ path, leaving the ratio unchanged.
                double ampCorDb = GetAmpcor(data, autoRangingParams.CenterFrequency);
                peakPowerDbm += ampCorDb;
                avgPowerDbm += ampCorDb;        

                PeakToAvgRatio = peakPowerDbm - avgPowerDbm;
                success = true;
            }
            return new PeakAvgResult(peakPowerDbm, avgPowerDbm, PeakToAvgRatio, success);
        }

        /// <summary>
        /// Looks up a dB correction at the centre frequency from a fresh correction object on each
        /// call; which source and port are used depends on whether the multiport adapter is in use.
        /// </summary>
        static double GetAmpcor(IDataDictionary data, double centerFreq) 
        {
            double correctionDb = 0.0;

            // Get Ampcors for the current input port.
            bool isMPAdapterUsed = data.SafeGet<IBooleanParameter>("Multiport Adapter Used").Value;
            // Without the adapter, the selected RF input port picks the correction; with it, the
            // adapter's input port does.
            if ( ! isMPAdapterUsed )
            {
                AmplitudeCorrections amplitudeCorrections = new AmplitudeCorrections();
                RfInputPort selectedPort = (RfInputPort)(data.SafeGet<IEnumParameter>("RF Input Port").Value);
                correctionDb = amplitudeCorrections.GetAmplitudeCorrection(centerFreq, selectedPort);
            }
            else
            {
                MPAdapterAmplitudeCorrections mpAdapterAmplitudeCorrections = new MPAdapterAmplitudeCorrections();
                MultiportAdapterInputPort mpAdapterPort = (MultiportAdapterInputPort)(data.SafeGet<IEnumParameter>("Multiport Adapter Input Port").Value);
                correctionDb = mpAdapterAmplitudeCorrections.GetMPAdapterAmplitudeCorrection(centerFreq, mpAdapterPort);
            }
            return correctionDb;
        }
    }
}
