/*
 * Measures a WLAN burst from one IQ capture and derives a trigger level, a peak power and an
 * estimated packet length from it. Callers set the public properties and then call Operate, which
 * runs CaptureIqRawData (itself driven by SetupParameterIqAcquisition) and reads the captured
 * samples back from the acquisition engine. If the capture reports an ADC overload, it is repeated
 * once with 30 dB of mechanical attenuation and a fresh power range. The mechanical attenuation
 * read back after each capture is kept in a field and applied to the next capture. The burst
 * length in samples comes from CalculatePacketLength, which overwrites the sample array in place.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.MeasurementOperation
{
    /// <summary>
    /// Output of AutoLeveling.Operate; fields it cannot compute keep the defaults that Operate
    /// sets, -999 for the levels and 0 for the length and time.
    /// </summary>
    public struct AutoLevelingResult
    {
        public double EstimatedTriggerLevel
        {
            get;
            set;
        }

        public int EstimatedPacketLength
        {
            get;
            set;
        }

        public double PeakPowerLevel
        {
            get;
            set;
        }

        public double BurstLength
        {
            get;
            set;
        }

        public double EstimatedPacketTime
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds one acquisition engine plus the data dictionary and platform database it reads setup
    /// values from; the platform database must contain an "LOMapping" entry.
    /// </summary>
    [DesignerCategory("")]
    public class AutoLeveling
    {
        #region private variables

        private int m_videoDecimation = 1;

        private IMacSyncEngine m_acqEngine;
        private IDataDictionary m_data;
        private Hashtable m_platformDB;

        private double m_centFreq;
        private double m_ifbw;
        private IFAutomationType m_ifTypeAuto;
        private double m_iqAcqTime;
        /// <summary>
        /// Mechanical attenuation read back after the last capture and applied at the start of the
        /// next one; it starts at 0.
        /// </summary>
        private double m_mAttenCurrValue;

        private double m_amplitudeAdjustment;
        /// <summary>
        /// Set only by CaptureIqRawData, and it reflects the last acquisition run, which is the
        /// retry when a retry happened.
        /// </summary>
        private bool m_isIfOverload;
        #endregion

        /// <summary>
        /// Prefilter (preselector) bandwidth in Hz written on every IQ setup.
        /// </summary>
        public const double DEFAULT_PREFILTER_BW = 7000000.0;
        /// <summary>
        /// Keys looked for in the engine's "ErrorsAndWarnings" table; either one marks the capture
        /// as IF-overloaded.
        /// </summary>
        public const int ERROR_INDEX_HW_ADC_OVERLOAD = 1011;
        public const int WARNING_INDEX_HW_ADC_OVERLOAD = 1084;
        /// <summary>
        /// Mechanical attenuation in dB used for the single retry after an overload.
        /// </summary>
        public const double LIMIT_M_ATTEN_VALUE = 30.0;

        // Burst estimation
        public const double PK_TRIG_RATIO_OFDM = 30.0;
        /// <summary>
        /// Decibels subtracted from the peak level to get the trigger level: 22.5 for DSSS_CCK and
        /// 30 for every other standard.
        /// </summary>
        public const double PK_TRIG_RATIO_DSSS = 22.5;
        public const double DSSS_CHIP_RATE = 11000000.0;
        public const double OFDM_SYM_LEN_LONGGI = 4e-6;
        public const double OFDM_SYM_LEN = 3.2e-6;
        public const double ACQ_TIME_NOT160MHz = 30e-3;
        public const double ACQ_TIME_160MHz = 19e-3;

        public AutoLeveling(IMacSyncEngine theAcqEngine, IDataDictionary data, Hashtable pb)
        {
            m_acqEngine = theAcqEngine;
            m_data = data;
            m_platformDB = pb;
        }

        public double CentFreq
        {
            get { return m_centFreq; }
            set { m_centFreq = value; }
        }

        public double IfBw
        {
            get { return m_ifbw; }
            set { m_ifbw = value; }
        }

        public IFAutomationType IfTypeAuto
        {
            get { return m_ifTypeAuto; }
            set { m_ifTypeAuto = value; }
        }

        public double IqAcqTime
        {
            get { return m_iqAcqTime; }
            set { m_iqAcqTime = value; }
        }

        /// <summary>
        /// Write-only; the value goes straight into the engine's "RFInputPowerRange" variable and
        /// is not stored here.
        /// </summary>
        public RFInputPowerRange RFInputPowerRange
        {
            set
            {
                m_acqEngine.Variables["RFInputPowerRange"].Value = value;
            }
        }

        public double AmplitudeAdjustment
        {
            get { return m_amplitudeAdjustment; }
            set { m_amplitudeAdjustment = value; }
        }

        public bool IsIfOverload
        {
            get { return m_isIfOverload; }
        }

        public int VideoDecimation
        {
            get { return m_videoDecimation; }
            set { m_videoDecimation = value; }
        }
        public WLANRadioStandard RadioStandard
        {
            get;
            set;
        }

        /// <summary>
        /// Guard interval as a fraction of the 3.2 µs OFDM symbol; it is used only in Operate's
        /// default branch.
        /// </summary>
        public double GiLength
        {
            get;
            set;
        }

        /// <summary>
        /// Window length in samples for the sliding maximum in CalculatePacketLength; it must be
        /// smaller than the number of acquired points, or Operate stops with no packet length.
        /// </summary>
        public int HoldOffPointNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the result with its defaults if the capture fails, and returns it with only the
        /// peak and trigger levels filled in if no complete burst is found.
        /// </summary>
        public AutoLevelingResult Operate()
        {
            var result = new AutoLevelingResult() 
                { 
                    EstimatedPacketLength = 0, 
                    EstimatedTriggerLevel = -999, 
                    PeakPowerLevel = -999, 
                    EstimatedPacketTime = 0 }
                    ;

            var captureSucceeded = CaptureIqRawData();
            if (!captureSucceeded)
            {
                return result;
            }

            var iqData = ((float[])m_acqEngine.Variables["DataFloat"].Value);
            var actualPoints = ((int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value);

            var maxMag = MathUtilities.MagMax(iqData, 0, actualPoints);
            var maxLevel = MagToDBm(maxMag);
            result.PeakPowerLevel = maxLevel;
            // Example: a peak of -10 dBm gives a trigger level of -32.5 dBm for DSSS_CCK and -40
            // dBm for OFDM.
            result.EstimatedTriggerLevel = maxLevel - (RadioStandard == WLANRadioStandard.DSSS_CCK ? PK_TRIG_RATIO_DSSS : PK_TRIG_RATIO_OFDM);

            // The threshold is -30 dB relative to the peak power, and this call overwrites iqData,
            // so the raw samples cannot be used after this point.
            var numPoints = CalculatePacketLength(HoldOffPointNumber, -30.0, iqData, actualPoints);

            if (numPoints == -999)
            {
                return result;
            }

            var samplingInterval = (double)m_acqEngine.Variables["SampleInterval"].Value;
            // The sample count is turned into a duration with (numPoints - 1) intervals.
            var packetTime = samplingInterval * (numPoints - 1);
            result.EstimatedPacketTime = packetTime;

            switch (RadioStandard)
            {
                case WLANRadioStandard.DSSS_CCK:
                    // Chips at 11 Mchip/s; for example, a 1 ms burst gives 11000.
                    result.EstimatedPacketLength = (int)(packetTime * DSSS_CHIP_RATE);
                    break;

                case WLANRadioStandard.OFDM_WITH_LONGGI:
                    // Symbols of 4 µs; for example, a 100 µs burst gives 25.
                    result.EstimatedPacketLength = (int)(packetTime / OFDM_SYM_LEN_LONGGI);
                    break;

                default:
                    // The symbol time is 3.2 µs scaled by the guard fraction; with GiLength 0.25
                    // it is 4 µs, so a 100 µs burst again gives 25 symbols.
                    result.EstimatedPacketLength = (int)(packetTime / (OFDM_SYM_LEN * (1 + GiLength)));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Turns interleaved I/Q pairs into power in dB, 10·log10(I²+Q²), and writes pair i into
        /// element i of the same array. This works in place because pair i sits at indices 2i and
        /// 2i+1, which are never before i and are never overwritten before they are read. A pair of
        /// zeros gives negative infinity. Returns the highest value, or -999 if actualPoints is 0.
        /// </summary>
        private float ConvertToDbMagSqr(float[] iqTrace, int actualPoints)
        {
            var max = -999.0f;
            for (int i = 0; i < actualPoints; i++)
            {
                iqTrace[i] = (float)(10*Math.Log10((iqTrace[i*2]*iqTrace[i*2]) + (iqTrace[i*2 + 1]*iqTrace[i*2 + 1])));
                    //Convert Mag to DB.
                if (max < iqTrace[i])
                {
                    max = iqTrace[i];
                }
            }
            return max;
        }

        /// <summary>
        /// Returns the burst length in samples, or -999 when the data has no burst that both rises
        /// and falls. The power trace is first shifted so its peak is 0 dB. Each sample is then
        /// replaced by the maximum of the next holdOffPoint samples, so dips shorter than the
        /// window are bridged. After that the code looks for the first rise above the threshold and
        /// the next fall below it.
        /// </summary>
        private int CalculatePacketLength(int holdOffPoint, double holdOffThreshold, float[] iqRawData, int actualPoints)
        {
            var max = ConvertToDbMagSqr(iqRawData,actualPoints);

            for (int i = 0; i < actualPoints; i++)
            {
                iqRawData[i] -= max;
            }

            var burstStart = 0;
            var burstEnd = 0;

            // A window at least as long as the data leaves no complete window, so the method
            // returns -999.
            if (actualPoints > holdOffPoint)
            {
                // Writing element i is safe because later windows start after i.
                for (int i = 0; i < (actualPoints - holdOffPoint) ; i++)
                {
                    var mag = -999.0f;
                    for (int j = 0; j < holdOffPoint; j++)
                    {
                        if (mag < iqRawData[i + j])
                        {
                            mag = iqRawData[i + j];
                        }
                    }
                    iqRawData[i] = mag;
                }

                // Fill the delta between actualPoints and (actualPoints - holdoff) with the last holdOff point.
                for (int i = (actualPoints - holdOffPoint); i < actualPoints; i++)
                {
                    iqRawData[i] = iqRawData[(actualPoints - holdOffPoint) - 1];
                }

                var availPoints = 0;
                // Find out burst start

                if (iqRawData[availPoints] > holdOffThreshold)
                {
                    while ((availPoints < actualPoints) && (iqRawData[availPoints] > holdOffThreshold))
                    {
                        availPoints++;
                    }
                    if (availPoints == actualPoints)
                    {
                        return -999;
                    }
                }

                while ((availPoints < actualPoints) && (iqRawData[availPoints] < holdOffThreshold))
                {
                    availPoints++;
                }
                // If no rising edge is found, availPoints equals actualPoints, the end search
                // below does nothing, and the method returns -999.
                if (availPoints < actualPoints)
                {
                    burstStart = availPoints;
                }

                // Find out burst end
                while ((availPoints < actualPoints) && (iqRawData[availPoints] > holdOffThreshold))
                {
                    availPoints++;
                }

                // A burst still above the threshold at the last sample has no known end and is
                // rejected.
                if (availPoints < actualPoints)
                {
                    burstEnd = availPoints;
                }
                else
                {
                    return -999;
                }
            }
            else
            {
                // invalid case, actualPoint should be bigger than holdOffPoint.
                return -999;
            }

            return (burstEnd - burstStart);
        }

        /// <summary>
        /// Takes a linear magnitude and returns dBm. Magnitudes below 2.5e-15 are clamped to avoid
        /// the log of zero, which puts a floor at about -292 dB before the input correction is
        /// added.
        /// </summary>
        private static double MagToDBm(double x)
        {
            double v = ((x < 2.5e-15) ? 2.5e-15 : x);
            return 20.0 * Math.Log10(v) + IoUtils.GetVoltsSqToDbmForInput();
        }

        /// <summary>
        /// Runs the acquisition once and, on an ADC overload, reconfigures the engine and runs it
        /// again. Returns false if either run fails or if no sample data came back.
        /// </summary>
        private bool CaptureIqRawData()
        {
            bool captureSucceeded;

            SetupParameterIqAcquisition();
            // Run an IQ acquisition here for DMB and 1011 LC error function.
            captureSucceeded = m_acqEngine.Execute();

            if (!captureSucceeded)
                return false;


            m_isIfOverload = false;
            var errorsAndWarnings = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;

            foreach (var ewID in errorsAndWarnings.Keys)
            {
                if ((int) ewID == ERROR_INDEX_HW_ADC_OVERLOAD || (int) ewID == WARNING_INDEX_HW_ADC_OVERLOAD )
                    m_isIfOverload = true;
            }

            if (m_isIfOverload)
            {
                // The retry bypasses the electronic attenuator and uses the fixed mechanical
                // attenuation, together with a one-acquisition power range built from the
                // dictionary's center frequency, range maximum, peak-to-mean ratio and mixer
                // offset.
                m_acqEngine.Variables["ElecAttBypass"].Value = true;
                m_acqEngine.Variables["ElecAttenuation"].Value = 0.0;
                m_acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_VALUE;

                var powerRanges = new RFInputPowerRange();
                powerRanges.NumAcquistions = 1;
                powerRanges.CenterFrequency[0] = DDUtil.ExtractDoubleVal(m_data, "Center Frequency");
                var RangeMaxValue = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm").MaxValue;
                   powerRanges.PeakPower[0] = RangeMaxValue;
                   powerRanges.PeakToAveragePowerRatio[0] = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard").Value;
                   powerRanges.MixerLevelOffset[0] = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset").Value;
                   powerRanges.RangingMode[0] = PowerRangingMode.modes_gtoi_minnoise;
                // Goes through the property setter, so the range is written into the engine before
                // the second Execute.
                this.RFInputPowerRange = powerRanges;

                // Run an IQ acquisition here for DMB and 1011 LC error function.
                captureSucceeded = m_acqEngine.Execute();

                if (!captureSucceeded)
                    return false;

                m_isIfOverload = false;
                errorsAndWarnings = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;

                foreach (var ewID in errorsAndWarnings.Keys)
                {
                    if ((int)ewID == ERROR_INDEX_HW_ADC_OVERLOAD || (int)ewID == WARNING_INDEX_HW_ADC_OVERLOAD)
                        m_isIfOverload = true;
                }
            }

            // Keeping the attenuation that was actually used means the next call starts from it,
            // so an overload attenuation carries over to later Operate calls.
            this.m_mAttenCurrValue = (double)m_acqEngine.Variables["MechAttenuation"].Value;

            var actualPoints = (int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
            var iqData = (float[])m_acqEngine.Variables["DataFloat"].Value;

            if (iqData == null || iqData.Length == 0 || actualPoints <= 0)
            {
                return false;
            }

            return true;
        }

        private void SetupParameterIqAcquisition()
        {
            m_acqEngine.Variables["ElecAttBypass"].Value = true;
            m_acqEngine.Variables["ElecAttenuation"].Value = 0.0;
            // The electronic attenuator is always bypassed; only the mechanical attenuation
            // remembered from the last capture is applied.
            m_acqEngine.Variables["MechAttenuation"].Value = this.m_mAttenCurrValue;

            m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_acqEngine.Variables["LowBandSwitchBypass"].Value =
                MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);


            m_acqEngine.Variables["AcquisitionPoints"].Value = 0; // Actual acquisition points is set in MAC by direving from acqTime and IFBW.
            if (this.RadioStandard == WLANRadioStandard.OFDM_WITH_LONGGI || this.RadioStandard == WLANRadioStandard.OFDM_WITHOUT_LONGGI || this.RadioStandard == WLANRadioStandard.OFDM2004)
            {
                m_acqEngine.Variables["AcquisitionTime"].Value = 0.02; // We want a large range of meausrement (10MHz BW + 7MHz preselector) so ACQ time has to be short. - 20ms should be enough for up to 80MHz bandwidth with 2Mhz steps.
            }
            else
            {
                m_acqEngine.Variables["AcquisitionTime"].Value = 0.005; // We want a large range of meausrement (10MHz BW + 7MHz preselector) so ACQ time has to be short.
            }

            m_acqEngine.Variables["CenterFrequency"].Value = this.m_centFreq;
            m_acqEngine.Variables["DataFormat"].Value = Agilent.SAPhysics.SweptBuckets.DataFormat.modes_gtof_Float_2xNDataFormatInPhase; //Trim runs on interleaved I and Q
            m_acqEngine.Variables["IFBW"].Value = this.m_ifbw;
            m_acqEngine.Variables["IFTypeAuto"].Value = this.m_ifTypeAuto;

            var loMap = m_platformDB["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", loMap != null);

            Keysight.SA.Data.IntParameter phaseOpt = (IntParameter)m_data["Phase Noise Opt"];

            // The LO mode is set only when the dictionary has a phase-noise option; otherwise the
            // engine keeps its current value.
            if (phaseOpt != null)
            {
                m_acqEngine.Variables["LOMode"].Value = loMap.Mapping(phaseOpt.Value,
                                                                      AcquisitionTech.modes_gtoa_Spect,
                                                                      0.0,
                                                                      Double.NaN,
                                                                      PNOMappingTable.modes_gtopm_SecondLO)
                                                                .ToMacEnum();
            }

            m_acqEngine.Variables["PreFilterBW"].Value = DEFAULT_PREFILTER_BW; //Preselector
            m_acqEngine.Variables["PreFilterEnable"].Value = PhysicsEnums.PreFilterEnable.modes_gtoe_AutoSelect;
            // IfBw must be set before Operate; for example, 25 MHz gives 40 ns, and a value left
            // at zero gives positive infinity.
            m_acqEngine.Variables["SampleTime"].Value = 1/m_ifbw;
            m_acqEngine.Variables["VideoDecimation"].Value = m_videoDecimation; // Use only IFBW
            // An internal trigger, so the capture does not wait for an external event.
            m_acqEngine.Variables["TriggerSource"].Value = Types.TriggerSource.modes_gtots_Internal;
        }
    }
}
