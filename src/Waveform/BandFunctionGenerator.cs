/*
 * Computes marker band-function results over a span of the RF envelope trace: mean band power,
 * power density, and a noise level normalized per hertz. The constructor binds parameters and the
 * two noise-bandwidth tables once. After that, DoBandCalculation(index) must run for a marker
 * before the BandPower, AvgBandPower, BandDensity and BandNoise properties reflect that marker.
 * Each call maps the band's left and right times to trace indices through GetXPos. GetBandPower
 * and GetNoise then average the samples between those indices, inclusive. Results stay in fields,
 * so the properties keep returning the last calculation until the next call.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Dsp;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.SystemInternal;
using System.Diagnostics;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This class provides the power calculations required to distiguish the 
    /// RF Envelope voltage samples over a region specified by Markers
    /// </summary>
    public class BandFunctionGenerator
    {
        /// <summary>
        /// Results of the last DoBandCalculation. BandPower and AvgBandPower are always assigned
        /// together and hold the same dBm value. BandDensity is the mean power divided by the
        /// effective bandwidth, in dBm.
        /// </summary>
        private double m_BandPower;
        private double m_BandDensity;
        private double m_BandNoise;

        private double m_AvgBandPower;

        private IDoubleParameterArray m_MarkerYValue;
        private ITimeParameterArray m_MarkerXValueAbs;
        private ITimeParameterArray m_MarkerXPositionAbs;
        private IEnumParameterArray m_MarkerTrace;

        private IEnumParameterArray m_BandFunctionType;
        private ITimeParameterArray m_BandFunctionSpan;
        private ITimeParameterArray m_BandFunctionLeft;
        private ITimeParameterArray m_BandFunctionRight;
        private IFrequencyParameter m_CenterFrequency;
        private ITimeParameter m_UsedCaptureTime;
        private ITimeParameter m_DeltaTime;
        private IEnumParameter m_AverageType;
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_IFFilterType;

        private IBooleanParameter m_AvgState;
        private IIntParameter m_AverageNumber;
        private IEnumParameter m_FilterType;

        /// <summary>
        /// Tables taken from the active IF database. Their keys are read as doubles by RoundRBW.
        /// </summary>
        private Hashtable m_GausNoiseTable;
        private Hashtable m_FlattopNoiseTable;

        /// <summary>
        /// Both are refreshed at the start of every DoBandCalculation and then read by GetBandPower
        /// and GetNoise. They are valid only inside that call sequence.
        /// </summary>
        private double m_ImpedanceFactor;
        private double m_NoiseBwFactor;


        /// <summary>
        /// Envelope samples are read as dBm values by both band helpers.
        /// </summary>
        NativeSingleListParameter m_RfEnvTrace;  
        NativeSingleListParameter m_ITrace;
        NativeSingleListParameter m_QTrace;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BandFunctionGenerator" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public BandFunctionGenerator(IDataDictionary data)
        {
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_DeltaTime = data.SafeGet<ITimeParameter>("WAV_DeltaTime");
            m_AverageType = data.SafeGet<IEnumParameter>("Average Type");
            // m_IFFilterType and m_FilterType are bound to the same "WAV_IFFilterShape" parameter.
            // DoBandCalculation reads m_FilterType; GetNoiseBwFactor reads m_IFFilterType.
            m_IFFilterType = data.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            m_AvgState = data.SafeGet<IBooleanParameter>("Average State");
            m_AverageNumber = data.SafeGet<IIntParameter>("Average Number");
            m_InfoBw = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_FilterType = data.SafeGet<IEnumParameter>("WAV_IFFilterShape");

            m_BandFunctionSpan = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandWidth");
            m_BandFunctionLeft = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandLeft");
            m_BandFunctionRight = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandRight");
            m_BandFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");

            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
            m_MarkerYValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
            m_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            
            ActiveIFDatabase activeDB = (ActiveIFDatabase)data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // The database entries are cast straight to Hashtable, so a missing or differently
            // typed entry fails here during construction.
            m_GausNoiseTable = (Hashtable)activeDB.PDB["RbwGaussianNoiseBwFactor"];
            m_FlattopNoiseTable = (Hashtable)activeDB.PDB["RbwFlattopNoiseBwRatio"];

            m_RfEnvTrace = (NativeSingleListParameter)data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = (NativeSingleListParameter)data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = (NativeSingleListParameter)data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }
        /// <summary>
        /// Gets the BandPower
        /// This function is used to avoid recalulations
        /// </summary>
        public double BandPower
        {
            get
            {
                return m_BandPower;
            }
        }

        /// <summary>
        /// Gets the BandDensity
        /// This function is used to avoid recalulations
        /// </summary>
        public double BandDensity
        {
            get
            {
                return m_BandDensity;
            }
        }

        /// <summary>
        /// Gets the BandNoise
        /// This function is used to avoid recalulations
        /// </summary>
        public double BandNoise
        {
            get
            {
                return m_BandNoise;
            }
        }

        /// <summary>
        /// Gets the AvgBandPower
        /// This function is used to avoid recalulations
        /// </summary>
        public double AvgBandPower
        {
            get
            {
                return m_AvgBandPower;
            }
        }

        /// <summary>
        /// Performs the band power, density and noise calculations
        /// </summary>
        /// <param name="index">The index.</param>
        public void DoBandCalculation(int index)
        {
            // Fetched on every call so that all dBm/watt/volt conversions in this calculation use
            // the current input setting.
            m_ImpedanceFactor = IoUtils.GetVoltsSqToDbmForInput();
            // Flattop filters use 1.013 and every other shape uses 1.0559. The chosen factor
            // multiplies InfoBw to give the bandwidth used for both density and noise.
            if ((ChannelFilterType)m_FilterType.Value == ChannelFilterType.Flattop)
            {
                m_NoiseBwFactor = 1.013;
            }
            else
            {
                m_NoiseBwFactor = 1.0559;
            }

            double bandSpan = m_BandFunctionSpan[index].Value;

            // Returns mean linear power in watts. On success it has already stored the dBm form in
            // m_BandPower and m_AvgBandPower.
            double bandPower = GetBandPower(index);

            //Boundary condition to avoid NAN
            if (bandPower == 0 || double.IsNaN(bandPower))
            {
                // Zero comes from a band whose right edge maps before its left. NaN comes from an
                // empty trace or an index outside the trace. All four results become NaN, and
                // GetNoise is skipped.
                m_BandPower = double.NaN;
                m_AvgBandPower = double.NaN;
                m_BandDensity = double.NaN;
                m_BandNoise = double.NaN;
                return;
            }

            // Example: InfoBw 1e6 Hz with a Gaussian shape gives 1.0559e6 Hz. A 1e-9 W band power
            // then yields a density of about 9.47e-16 W per Hz before conversion.
            double tempPower = m_NoiseBwFactor * m_InfoBw.Value;

            double bandDensityWatt = (bandPower) / tempPower;

            m_BandDensity = CalcUtilities.ConvertWattToDBm(bandDensityWatt, m_ImpedanceFactor);

            // Walks the same samples again, but averages them according to the Average Type
            // setting rather than always in watts.
            m_BandNoise = GetNoise(index);
        }

        /// <summary>
        /// Gets the noise BW factor, this is used later to convert noise power value to density
        /// </summary>
        /// <returns>Noise Bw factor</returns>
        private double GetNoiseBwFactor()
        {
            // Values above 10e6 and 8e6 get fixed factors. Smaller bandwidths look up InfoBw as an
            // exact table key; an absent key yields null, and unboxing null to double throws.
            double bwFactor = 1.0;

            if (m_InfoBw.Value > 10e6)
            {
                bwFactor = 0.55591;
            }
            else if (m_InfoBw.Value > 8e6)
            {
                bwFactor = 0.86071;
            }
            else if ((ChannelFilterType)m_IFFilterType.Value == ChannelFilterType.Flattop)
            {
                double flatTopkey = (double)m_FlattopNoiseTable[m_InfoBw.Value];
                // The looked-up table value is passed to RoundRBW, and the nearest table key is
                // what is returned.
                bwFactor = RoundRBW(flatTopkey, m_FlattopNoiseTable);
            }
            else
            {
                double gausKey = (double)m_GausNoiseTable[m_InfoBw.Value];
                bwFactor = RoundRBW(gausKey, m_GausNoiseTable);
            }

            return bwFactor;
        }

        /// <summary>
        /// This function rounds the Rbw values to have a nice key to get 
        /// the noisebwfactor out of the hashtable
        /// </summary>
        /// <param name="infoBw">The RBW value</param>
        /// <param name="table">Hashtable which has the Rbw Vs NoiseBwFactor data</param>
        /// <returns>Noise Bw factor</returns>
        private double RoundRBW(double infoBw, Hashtable table)
        {
            // Linear scan for the key closest to infoBw. Ties keep the first key met in Hashtable
            // order because the comparison is strict. An empty table returns -1.0. Example: keys
            // 1e6 and 3e6 with infoBw 1.5e6 return 1e6.
            double delta = double.MaxValue; 
            double nearest = -1.0;

            foreach (double key in table.Keys)
            {
                if (Math.Abs(infoBw - key) < delta)
                {
                    nearest = key;
                    delta = Math.Abs(infoBw - key);
                }
            }
            return nearest;
        }
        
        /// <summary>
        /// This function calculates the band power over the region of interest
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Band power</returns>
        private double GetBandPower(int index)
        {
            double bandPower = 0.0;
            int tracePoints = 0;
            eBandFunctionType functionType = (eBandFunctionType)m_BandFunctionType[index].Value;

            // A null or empty trace yields NaN, which DoBandCalculation turns into all-NaN
            // results.
            if ((m_RfEnvTrace.Value == null) || (m_RfEnvTrace.Value.Length <= 0))
            {
                return double.NaN;
            }

            tracePoints = m_RfEnvTrace.Value.Length;

            // Both band edges are converted from time to sample index with the same capture-time
            // scale.
            int leftIndex = GetXPos(m_BandFunctionLeft[index].Value, tracePoints);
            int rightIndex = GetXPos(m_BandFunctionRight[index].Value, tracePoints);

            //Boundary condition
            if (rightIndex < leftIndex)
            {
                // An inverted band returns exactly 0. DoBandCalculation treats this the same as
                // NaN.
                return 0.0;
            }

            //Boundary condition
            if ((rightIndex > tracePoints) || (leftIndex < 0))
            {
                // rightIndex equal to tracePoints passes this check. The clamp inside the loop
                // then points that last step at the final sample.
                return double.NaN;
            }
            double meanLinearSumPower = 0.0;
            double powerSum = 0.0;
            int initIdx = 1;
            // The loop runs from 1 to endIdx, so it covers rightIndex - leftIndex + 1 points.
            int endIdx = (rightIndex - leftIndex) + initIdx;

            for (int idx = initIdx; idx <= endIdx; idx++)
            {
                // Maps the 1-based loop counter to trace indices. Example: leftIndex 10 and
                // rightIndex 12 give endIdx 3, so samples 10, 11 and 12 are read.
                int powerIdx = idx + leftIndex - 1;

                // Clamps keep every read within the array even if the range check above is
                // loosened.
                if (powerIdx > tracePoints - 1)
                {
                    powerIdx = tracePoints - 1;
                }
                if (powerIdx < 0)
                {
                    powerIdx = 0;
                }

                double valDbm = 0.0;
                double powerLinear = 0.0;
                valDbm = m_RfEnvTrace.Value[powerIdx];

                // Power is averaged in watts, not dBm, so one strong sample dominates the mean.
                powerLinear = CalcUtilities.ConvertDbmToWatt(valDbm, m_ImpedanceFactor);

                powerSum += powerLinear;
            }

            // Always at least 1 here, because rightIndex >= leftIndex was checked above.
            int validPtsForPower = (endIdx - initIdx + 1);

            if (validPtsForPower <= 0)
            {
                return double.NaN;
            }

            // Example: samples of -30, -30 and -20 dBm (1e-6, 1e-6 and 1e-5 W on a 1 mW basis)
            // average 4e-6 W, about -24 dBm.
            meanLinearSumPower = powerSum / validPtsForPower;

            // The two properties are set only when a mean is computed; on the early returns
            // DoBandCalculation sets them to NaN.
            m_BandPower = m_AvgBandPower = CalcUtilities.ConvertWattToDBm(meanLinearSumPower, m_ImpedanceFactor);

            bandPower = meanLinearSumPower;

            return bandPower;
        }

        /// <summary>
        /// This function calculates the band noise over the region of interest
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Band Noise</returns>
        private double GetNoise(int index)
        {
            double bandNoise = 0.0;
            int tracePoints = 0;
            eBandFunctionType functionType = (eBandFunctionType)m_BandFunctionType[index].Value;

            // The average type decides which domain the samples are summed in below.
            AverageStateFactory.AverageType avgType = (AverageStateFactory.AverageType)m_AverageType.Value;

            if ((m_RfEnvTrace.Value == null) || (m_RfEnvTrace.Value.Length <= 0))
            {
                return double.NaN;
            }

            tracePoints = m_RfEnvTrace.Value.Length;

            int leftIndex = GetXPos(m_BandFunctionLeft[index].Value, tracePoints);
            int rightIndex = GetXPos(m_BandFunctionRight[index].Value, tracePoints);

            //Boundary condition
            if (rightIndex < leftIndex)
            {
                // Same index mapping and guards as GetBandPower, so both helpers cover exactly the
                // same samples.
                return 0.0;
            }

            //Boundary condition
            if((rightIndex > tracePoints) || (leftIndex < 0))
            {
                return double.NaN;
            }

            double sdev = 0.0;
            double avgLinearSumPower = 0.0;
            int initIdx = 1;
            int endIdx = (rightIndex - leftIndex) + initIdx;

            for (int idx = initIdx; idx <= endIdx; idx++)
            {
                int powerIdx = idx + leftIndex - 1;

                if (powerIdx > tracePoints - 1)
                {
                    powerIdx = tracePoints - 1;
                }
                if (powerIdx < 0)
                {
                    powerIdx = 0;
                }

               double valAbsoluteDbm = 0.0;
               valAbsoluteDbm = m_RfEnvTrace.Value[powerIdx];

                // Log averaging sums the dBm readings directly, Scalar sums voltages, and any
                // other type sums watts.
                if ((int)(avgType) == (int)(AverageStateFactory.AverageType.Log))
                {
                    avgLinearSumPower += (valAbsoluteDbm);
                }
                else if (avgType == AverageStateFactory.AverageType.Scalar)
                {
                     avgLinearSumPower += CalcUtilities.ConvertDbmToVolts(valAbsoluteDbm, m_ImpedanceFactor);
                }
                else
                {
                    avgLinearSumPower += CalcUtilities.ConvertDbmToWatt(valAbsoluteDbm, m_ImpedanceFactor);
                }
            }

            int validPtsForNoise = (endIdx - initIdx + 1);

            if (validPtsForNoise <= 0)
            {
                return double.NaN;
            }

            if ((int)(avgType) == (int)(AverageStateFactory.AverageType.Log))
            {
                // The mean of the dBm values is offset by 2.506 dB. The Scalar branch adds 1.049
                // dB after converting the mean voltage back to dBm.
                sdev = avgLinearSumPower / validPtsForNoise;
                sdev = sdev + 2.506;
            }
            else if (avgType == AverageStateFactory.AverageType.Scalar)
            {
                sdev = CalcUtilities.ConvertVoltsToDbm(avgLinearSumPower / validPtsForNoise, m_ImpedanceFactor);
                sdev = sdev + 1.049;
            }
            else
            {
                // Power averaging converts the mean watts straight to dBm with no offset.
                sdev = CalcUtilities.ConvertWattToDBm(avgLinearSumPower / validPtsForNoise, m_ImpedanceFactor);
            }

            double tempPower = m_NoiseBwFactor * m_InfoBw.Value;

            // Subtracting 10·log10 of the effective bandwidth normalizes to one hertz. Example: a
            // -50 dBm mean with 1.0559e6 Hz gives about -50 - 60.24 = -110.24.
            bandNoise = sdev - 10.0 * Math.Log10(tempPower);

            return bandNoise;
        }

        /// <summary>
        /// This function returns the array index of nearest x pixel position
        /// </summary>
        /// <param name="xVal">X coordinate value</param>
        /// <param name="tracePoints">Number of trace points</param>
        /// <returns>Array index</returns>
        private int GetXPos(double xVal, int tracePoints)
        {
            // The midpoint is the fallback index when the time cannot be scaled.
            int midPt = tracePoints / 2;
            double maxLen = 0.0;
            double timeLen = m_UsedCaptureTime.Value;


            // A NaN time or a zero capture time returns tracePoints / 2, e.g. 500 for 1001 points.
            if ((double.IsNaN(xVal)) ||(timeLen == 0))
            {
                return midPt;
            }

            try
            {
                // Scales time linearly across the capture. Example: xVal 2.5e-4 s with a 1e-3 s
                // capture and 1001 points gives 250.0.
                maxLen = (xVal * (tracePoints - 1)) / timeLen;
            }
             catch (Exception e)
            {
                MessageLogger.Instance.Publish("GetXPos", EventLogEntryType.Error, e.ToString());
            }

            // The cast truncates toward zero, so 250.9 becomes 250 and a negative time gives a
            // negative index that the band helpers reject.
            return (int)maxLen;
        }
   }
}
