/*
 * Translates the disturbance analyzer's data-dictionary settings into a zero-span MAC measurement
 * setup. SetMacOnSetup takes DataObject.SyncRoot and runs SetupOtherParameters. That method sets a
 * fixed 4 s capture of 0.5 ms buckets, tuning, bandwidths, attenuation, preamp and trigger, then
 * calls CalculateDetectorMap to choose the detectors. The detector map gathers the distinct
 * detectors of traces that are on, gives each a MAC channel and writes that channel into the
 * bargraph mapping of every trace using it. With AM demodulation and audio analog output, Sample,
 * Negative Peak and Quasi Peak move to the front. The previous RBW is kept between calls to detect
 * changes.
 */
using System;
using System.Collections.Specialized;

using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.SA.Data;
using InstConfiguration;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Sets up the MAC measurement depending on the data object.
    /// </summary>
    public class SetupMac
    {
        #region Private Variables
        private BriroDor.MAC.DisturbanceAnalyzer m_macMeas;
        private IDataDictionary m_data;
        private DanMeasurement m_meas;
        private int m_numDetectors;
        /// <summary>
        /// Detector for each of the three MAC channels. Entries at or beyond m_numDetectors keep
        /// whatever they held before.
        /// </summary>
        private Detector[] m_detectors;
        private double m_dwellTime;
        /// <summary>
        /// RBW from the previous setup. It starts at 0, so the first setup with a nonzero RBW
        /// counts as a change.
        /// </summary>
        private double m_prevRbwx;
        /// <summary>
        /// Peak power passed to TriggerUtils. Nothing in this class assigns it after
        /// initialization.
        /// </summary>
        private double m_peakPowerHolder = -999;
        #endregion

        /// <summary>
        /// All three channels start as Peak until CalculateDetectorMap runs.
        /// </summary>
        public SetupMac(DanMeasurement meas, BriroDor.MAC.DisturbanceAnalyzer macMeas, IDataDictionary data, bool useExtGainBtsMs)
        {
            m_macMeas = macMeas;
            m_data = data;
            m_meas = meas;

            m_detectors = new Detector[3] { Detector.Peak, Detector.Peak, Detector.Peak };
        }

        #region Public methods

        /// <summary>
        /// Holds DataObject.SyncRoot while the setup reads dictionary parameters and writes the
        /// bargraph mapping.
        /// </summary>
        public void SetMacOnSetup()
        {
            lock (DataObject.SyncRoot)
            {
                SetupOtherParameters();
            }
        }

        #endregion

        #region Private methods
        private void SetupOtherParameters()
        {
            m_dwellTime = m_data.SafeGet<ITimeParameter>(NameStrings.MeasTime).Value;
            // An RBW change since the previous setup puts the measurement into EMI detector
            // initial settling mode. This method only sets the flag and never clears it.
            if (m_prevRbwx != m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value)
                m_meas.EMIDetInitialSettlingMode = true;

            // A fixed 4 s capture at 0.5 ms per bucket gives 4 / 0.0005 = 8000 strip-chart
            // buckets. DanTraceSerializer writes rows at the same 0.5 ms spacing.
            m_macMeas.CaptureTime = 4;
            m_dwellTime = 0.0005; // .5 msec

            m_macMeas.StripChartMode = true;
            m_macMeas.NumberOfBuckets = (int)(m_macMeas.CaptureTime / m_dwellTime);

            // RPG processing starts only when RPG was initiated and no settling is pending.
            if (m_meas.IsRPGInitiated && !m_meas.EMIDetInitialSettlingMode)
                m_meas.IsProcessingRPG = true;
            m_macMeas.EMIDetInitialSettlingMode = m_meas.EMIDetInitialSettlingMode;
            // Stored after the comparison above, so the next call detects changes relative to this
            // one.
            m_prevRbwx = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;

            // Zero span: the MAC measures at the center frequency over time.
            m_macMeas.Span = 0;

            m_macMeas.CenterFrequency = m_data.SafeGet<IFrequencyParameter>(NameStrings.Frequency).Value;
            m_macMeas.ResolutionBW = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            m_macMeas.ResolutionBWType = "Gaussian";
            // All three video bandwidths are ten times the Gaussian RBW, each with RMS averaging
            // set below.
            m_macMeas.VideoBW = 10 * m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            m_macMeas.VideoBW2 = 10 * m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            m_macMeas.VideoBW3 = 10 * m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;

            // Must run before the detector modes are assigned, since it fills m_detectors and
            // m_numDetectors. With no trace on, the MAC still gets one trace.
            CalculateDetectorMap();
            m_macMeas.SimultaneousTraces = (m_numDetectors < 1 ? 1 : m_numDetectors);
            m_macMeas.DetectorMode = EnumMappingUtils.SetDetectorType(m_detectors[0]);
            m_macMeas.Detector2Mode = EnumMappingUtils.SetDetectorType(m_detectors[1]);
            m_macMeas.Detector3Mode = EnumMappingUtils.SetDetectorType(m_detectors[2]);

            m_macMeas.VbwAvgType = AverageType.Rms;
            m_macMeas.VbwAvgType2 = AverageType.Rms;
            m_macMeas.VbwAvgType3 = AverageType.Rms;

            m_macMeas.Correction = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Correction).Value;
            m_macMeas.PreSelectorOffset = m_data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
            m_macMeas.MechanicalAttenuation = m_data.SafeGet<IDoubleParameter>(NameStrings.Attenuation).Value;
            m_macMeas.ElectricalAttenuationBypass = m_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_macMeas.ElectricalAttenuation = m_data.SafeGet<IDoubleParameter>("Electrical Atten").Value;

            // The preamp is off unless Internal Preamp is set; then the Mixer band selects the
            // mixer preamp and any other band the full-band preamp.
            if (m_data.SafeGet<IBooleanParameter>("Internal Preamp").Value)
                if (m_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value.Equals(PreampBand.Mixer))
                    m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.MixerPreamp;
                else
                    m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.FullBandPreamp;
            else
                m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;

            TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder);

            // Applied only when the entry is an IIntParameter; otherwise the MAC's phase noise
            // option is left unchanged.
            IIntParameter phaseNoiseOpt = m_data["Phase Noise Opt"] as IIntParameter;
            if (phaseNoiseOpt != null)
            {
                m_macMeas.PhaseNoiseOpt = phaseNoiseOpt.Value;
            }
            m_macMeas.SetupOnly = m_data.SafeGet<IBooleanParameter>("SetupOnly").Value;
        }

        /// <summary>
        /// ListDictionary enumerates keys in insertion order, so channel numbers follow first
        /// appearance. Assigning an existing key only updates its value and keeps its place.
        /// </summary>
        private void CalculateDetectorMap()
        {
            IEnumParameterArray detectorArray = m_data.SafeGet<IEnumParameterArray>(NameStrings.TraceDetector);
            IBooleanParameterArray tracesState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.TraceState);
            IIntParameterArray barGraghTracesMapping = m_data.SafeGet<IIntParameterArray>(Names.BargraphDetectorMapping);
            IEnumParameter analogOut = m_data.SafeGet<IEnumParameter>("Analog Out");
            IEnumParameter demodMeasDemodType = m_data.SafeGet<IEnumParameter>("DemodType");

            // Outside AM audio output the detector of every trace that is on is used. Every trace
            // with the same detector is mapped to the same MAC channel.
            if ((DemodType)demodMeasDemodType.Value != DemodType.AM || (AnalogOutMode)analogOut.Value != AnalogOutMode.Audio)
            {
                ListDictionary dictionary = new ListDictionary();
                // Traces that are off contribute no detector. The mapping loop below still updates
                // any trace, on or off, whose detector matches a channel, and traces with other
                // detectors keep their old mapping.
                for (int index = 0; index < detectorArray.Size; index++)
                {
                    if (tracesState[index].Value)
                    {
                        Detector det = (Detector)detectorArray[index].Value;
                        dictionary[det] = true;
                    }
                }

                // Example: traces on with Peak, Quasi Peak, Peak give two channels, Peak 0 and
                // Quasi Peak 1, with both Peak traces mapped to 0.
                m_numDetectors = dictionary.Count;
                System.Collections.IDictionaryEnumerator enumerator = dictionary.GetEnumerator();
                int i = 0;
                while (enumerator.MoveNext())
                {
                    Detector det = (Detector)enumerator.Key;
                    m_detectors[i] = det;
                    for (int j = 0; j < detectorArray.Size; j++)
                    {
                        Detector nextDet = (Detector)detectorArray[j].Value;

                        if (nextDet == det)
                        {
                            barGraghTracesMapping[j].Value = i;
                        }
                    }
                    i++;
                }
            }
            else
            {
                ListDictionary dictionary = new ListDictionary();
                for (int index = 0; index < detectorArray.Size; index++)
                {
                    if (tracesState[index].Value)
                    {
                        Detector det = (Detector)detectorArray[index].Value;
                        dictionary[det] = true;
                    }
                }

                m_numDetectors = dictionary.Count;
                System.Collections.IDictionaryEnumerator enumerator = dictionary.GetEnumerator();

                // Holds the same distinct detectors as dictionary, reordered for AM audio output.
                ListDictionary MacDetector = new ListDictionary();

                bool isContainSampled = false;
                bool isContainNegPeak = false;
                bool isContainQuasiPeak = false;

                // Records which of Sample, Negative Peak and Quasi Peak are among the enabled
                // detectors.
                while (enumerator.MoveNext())
                {
                    if ((Detector)enumerator.Key == Detector.Sample)
                        isContainSampled = true;
                    if ((Detector)enumerator.Key == Detector.NegativePeak)
                        isContainNegPeak = true;
                    if ((Detector)enumerator.Key == Detector.QuasiPeak)
                        isContainQuasiPeak = true;
                }

                if (isContainSampled)
                {
                    Detector det = Detector.Sample;

                    MacDetector[det] = true;

                    // && binds before ||, so this holds whenever Quasi Peak is present, or with
                    // three detectors that include Negative Peak. Negative Peak then follows
                    // Sample, then Quasi Peak.
                    if (m_numDetectors == 3 && isContainNegPeak || isContainQuasiPeak)
                    {
                        if (isContainNegPeak)
                        MacDetector[Detector.NegativePeak] = true;
                        if (isContainQuasiPeak)
                        MacDetector[Detector.QuasiPeak] = true;
                    }

                    enumerator = dictionary.GetEnumerator();
                    // Adds the remaining detectors in their original order; keys already placed
                    // keep their position.
                    while (enumerator.MoveNext())
                    {
                        if (m_numDetectors == 3 && isContainNegPeak || isContainQuasiPeak)
                        {
                            if ((Detector)enumerator.Key != Detector.Sample && (Detector)enumerator.Key != Detector.NegativePeak && (Detector)enumerator.Key != Detector.QuasiPeak)
                            {
                                Detector nextDet = (Detector)enumerator.Key;
                                MacDetector[nextDet] = true;
                            }
                        }
                        else
                        {
                            if ((Detector)enumerator.Key != Detector.Sample)
                            {
                                Detector nextDet = (Detector)enumerator.Key;
                                MacDetector[nextDet] = true;
                            }
                        }
                    }

                    // Example: Peak, Sample and Quasi Peak on give Sample 0, Quasi Peak 1 and Peak
                    // 2.
                    System.Collections.IDictionaryEnumerator macEnumerator = MacDetector.GetEnumerator();
                    int i = 0;
                    while (macEnumerator.MoveNext())
                    {
                        Detector macDet = (Detector)macEnumerator.Key;
                        m_detectors[i] = macDet;
                        for (int index = 0; index < detectorArray.Size; index++)
                        {
                            Detector nextDet = (Detector)detectorArray[index].Value; ;

                            if (nextDet == macDet)
                            {
                                barGraghTracesMapping[index].Value = i;
                            }
                        }
                        i++;
                    }
                }
                else
                {
                    // Without Sample, Negative Peak and Quasi Peak go first when Quasi Peak is
                    // present, or when two or more detectors include Negative Peak. Example: Peak
                    // and Negative Peak on give Negative Peak 0 and Peak 1.
                    if (m_numDetectors >= 2 && isContainNegPeak || isContainQuasiPeak)
                    {
                        if (isContainNegPeak)
                            MacDetector[Detector.NegativePeak] = true;
                        if (isContainQuasiPeak)
                            MacDetector[Detector.QuasiPeak] = true;
                    }

                    // Appends the other enabled detectors in their original order; re-assigning a
                    // key already in MacDetector doesn't move it.
                    enumerator = dictionary.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (m_numDetectors == 3 && isContainNegPeak || isContainQuasiPeak)
                        {
                            if ((Detector)enumerator.Key != Detector.NegativePeak && (Detector)enumerator.Key != Detector.QuasiPeak)
                            {
                                Detector nextDet = (Detector)enumerator.Key;
                                MacDetector[nextDet] = true;
                            }
                        }
                        else
                        {
                            Detector nextDet = (Detector)enumerator.Key;
                            MacDetector[nextDet] = true;
                        }
                    }

                    // Channel numbers follow MacDetector's order; every trace whose detector
                    // matches gets that channel in the bargraph mapping.
                    System.Collections.IDictionaryEnumerator macEnumerator = MacDetector.GetEnumerator();
                    int i = 0;
                    while (macEnumerator.MoveNext())
                    {
                        Detector macDet = (Detector)macEnumerator.Key;
                        m_detectors[i] = macDet;
                        for (int index = 0; index < detectorArray.Size; index++)
                        {
                            Detector nextDet = (Detector)detectorArray[index].Value; ;

                            if (nextDet == macDet)
                            {
                                barGraghTracesMapping[index].Value = i;
                            }
                        }
                        i++;
                    }
                }
            }
        }
        #endregion
    }
}
