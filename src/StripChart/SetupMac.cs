/*
 * Copies the strip chart settings from the data dictionary into the MAC StripChart object before a
 * measurement runs. SetMacOnSetup holds DataObject.SyncRoot while SetupOtherParameters does the
 * work. That method sets capture time and bucket count, copies frequency, bandwidth, attenuation,
 * preamp, analog out and trigger settings, and calls CalculateDetectorMap to pick the detectors
 * for up to three traces. The Gaussian RBW from the previous call is kept, so a change in it puts
 * the measurement into its initial settling mode. CalculateDetectorMap also writes into the shared
 * mapping array which trace index each detector list entry reads.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.Measurements.Misc;



namespace BriroDor.Measurements.StripChart
{
    public class SetupMac
    {
        private MAC.StripChart m_macMeas;
        private IDataDictionary m_data;
        private StripChartMeasurement m_meas;
        /// <summary>
        /// Count of distinct detector traces chosen by CalculateDetectorMap. It is later clamped to
        /// at least 1 for SimultaneousTraces.
        /// </summary>
        private int m_numDetectors;
        /// <summary>
        /// Detectors for trace slots 0 to 2. They start as average, and a slot that is not refilled
        /// keeps its earlier value.
        /// </summary>
        private Detector[] m_detectors;

        private IEnumParameter m_emcStandard;
        private double m_dwellTime;
        /// <summary>
        /// Gaussian RBW seen on the previous setup. It starts at 0, so on the first call any
        /// nonzero RBW counts as a change.
        /// </summary>
        private double m_prevRbwx;
        private double m_peakPowerHolder = -999;

        private IEnumParameter m_lisnType;          //LISN Type
        private IEnumParameter m_userPortLine;
        private IEnumParameter m_lisnPEarth;        //LISN PEARTH
        private IBooleanParameter prescan_HighPassFilterMode;

        /// <summary>
        /// Parameter references are fetched once here, and their values are read again on every
        /// setup call.
        /// </summary>
        public SetupMac(StripChartMeasurement meas, MAC.StripChart macMeas, IDataDictionary data, bool useExtGainBtsMs)
        {
            m_macMeas = macMeas;
            m_data = data;
            m_meas = meas;
            m_detectors = new Detector[] {Detector.average, Detector.average, Detector.average};
            m_emcStandard = m_data.SafeGet<IEnumParameter>(Names.EmcStandard);
            m_lisnType = m_data.SafeGet<IEnumParameter>("LISNType");
            m_lisnPEarth = m_data.SafeGet<IEnumParameter>("LISNPEarth");
            m_userPortLine = m_data.SafeGet<IEnumParameter>("UserPortLine");
            prescan_HighPassFilterMode = m_data.SafeGet<IBooleanParameter>("HighPassFilterMode");
        }

        public void SetMacOnSetup()
        {
            // The lock keeps dictionary values from changing while they are copied into the MAC
            // object.
            lock (DataObject.SyncRoot)
            {
                SetupOtherParameters();
            }
        }

        private void SetupOtherParameters()
        {
            m_dwellTime = m_data.SafeGet<ITimeParameter>(Names.MeasTime).Value;

            // A new Gaussian RBW forces settling mode. This method never clears the flag, so it
            // stays set until the measurement resets it.
            if (m_prevRbwx != m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value)
            {
                m_meas.EMIDetInitialSettlingMode = true;
            }

            // In settling mode the capture is 10 with a 0.01 dwell, so the bucket count is 10 /
            // 0.01 = 1000.
            if (m_meas.EMIDetInitialSettlingMode)
            {
                m_macMeas.CaptureTime = 10; // This would be the settling time
                m_dwellTime = 0.01;
                m_macMeas.StripChartMode = true; //To force CBW filters to stay constant
            }
            else
            {
                // Outside settling the capture is always 1. A measure time above 0.1 gives a 0.1
                // dwell and 10 buckets, otherwise a 0.01 dwell and 100 buckets.
                if (m_dwellTime > 0.1)
                {
                    m_macMeas.CaptureTime = 1;
                    m_dwellTime = 0.1;
                }
                else
                {
                    m_macMeas.CaptureTime = 1;
                    m_dwellTime = 0.01;
                }
                m_macMeas.StripChartMode = false;
            }

            // The cast truncates the quotient, so the bucket count is always a whole number.
            m_macMeas.NumberOfBuckets = (int) (m_macMeas.CaptureTime / m_dwellTime);


            // RPG processing is flagged only when the knob started the update and no settling is
            // pending.
            if (m_meas.IsRPGInitiated && !m_meas.EMIDetInitialSettlingMode)
            {
                m_meas.IsProcessingRPG = true;
            }
            m_macMeas.EMIDetInitialSettlingMode = m_meas.EMIDetInitialSettlingMode;

            // This is read after the comparison above so that the next call can detect a change.
            m_prevRbwx = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;

            m_macMeas.AnalogDemod.Active = false; //CBW does not support Analog demod

            m_macMeas.Span = m_data.SafeGet<IFrequencyParameter>("Span").Value;
            m_macMeas.CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            m_macMeas.ResolutionBW = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            m_macMeas.ResolutionBWType = "Gaussian";
            m_macMeas.UncompensatedRBW = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
            m_macMeas.EmcStandard = (EmcStandard) m_emcStandard.Value;
            // All three video bandwidths are ten times the Gaussian RBW; for example, a 100 kHz
            // RBW gives 1 MHz.
            m_macMeas.VideoBW = 10 * m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            m_macMeas.VideoBW2 = 10 * m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            m_macMeas.VideoBW3 = 10 * m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
            // This must run before the trace count and detector modes below, since they read the
            // count and slots it fills.
            CalculateDetectorMap();

            m_macMeas.SimultaneousTraces = m_numDetectors < 1 ? 1 : m_numDetectors;
            m_macMeas.DetectorMode = SetDetectorType(m_detectors[0]);
            m_macMeas.Detector2Mode = SetDetectorType(m_detectors[1]);
            m_macMeas.Detector3Mode = SetDetectorType(m_detectors[2]);

            m_macMeas.VbwAvgType = Types.AverageType.RMS;
            m_macMeas.VbwAvgType2 = Types.AverageType.RMS;
            m_macMeas.VbwAvgType3 = Types.AverageType.RMS;
            m_macMeas.PreSelectorOffset = m_data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
            // Set hardware parameters
            m_macMeas.MechanicalAttenuation = m_data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
            m_macMeas.ElectricalAttenuationBypass = m_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_macMeas.ElectricalAttenuation = m_data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
            // Preamp on with the Full band selects HighBand, on with any other band selects
            // Enabled, and off selects Disabled.
            if (m_data.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                if (m_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value.Equals(PreampBand.Full))
                {
                    m_macMeas.PreAmpMode = PreAmpMode.HighBand;
                }
                else
                {
                    m_macMeas.PreAmpMode = PreAmpMode.Enabled;
                }
            }
            else
            {
                m_macMeas.PreAmpMode = PreAmpMode.Disabled;
            }
            // Analog out is driven only by demod type, Off giving Off and any other type giving
            // Normal.
            var ar = (DemodType)(m_data.SafeGet<IEnumParameter>("DemodType").Value);
            if (ar == DemodType.Off)
            {
                m_macMeas.SAInputOutputs.AnalogOut = AnalogOutMode.Off;
            }else
            {
                m_macMeas.SAInputOutputs.AnalogOut = AnalogOutMode.Normal;
            }
            TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder);

             // Phase noise optimization is applied only when that entry is an IIntParameter;
             // otherwise the MAC value stays unchanged.
             IIntParameter macros = m_data["Phase Noise Opt"] as IIntParameter;
             if (macros != null)
             {
                 m_macMeas.PhaseNoiseOpt = macros.Value;
             }

            m_macMeas.SetupOnly = m_data.SafeGet<IBooleanParameter>("SetupOnly").Value;
        }


        /// <summary>
        /// Picks the distinct detectors to run, in slot order, and writes each detector list
        /// entry's slot index into the mapping array. Entries whose detector is not picked keep
        /// their old mapping.
        /// </summary>
        private void CalculateDetectorMap()
        {
            IEnumParameterArray detList = m_data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            IBooleanParameterArray detState = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            IIntParameterArray detMapping = m_data.SafeGet<IIntParameterArray>(Names.BargraphDetectorMapping);
           
            IEnumParameter analogOut = m_data.SafeGet<IEnumParameter>("Analog Out");
            IEnumParameter demodType = m_data.SafeGet<IEnumParameter>("DemodType");

            // When demod or analog out is active, only one detector is used.
            if (((DemodType) demodType.Value != DemodType.Off) || (AnalogOutMode) analogOut.Value != AnalogOutMode.Off)
            {

                ListDictionary detTypes = new ListDictionary();
                for (int dt = 0; dt < detList.Size; dt++)
                {
                    // Only entry 0 is taken, whatever its state, so a non-empty list gives exactly
                    // one trace.
                    if (dt == 0)
                    {
                        Detector d = (Detector) detList[dt].Value;
                        detTypes[d] = true;
                    }
                }
                m_numDetectors = detTypes.Count;
                IDictionaryEnumerator iter = detTypes.GetEnumerator();
                int indx = 0;
                while (iter.MoveNext())
                {
                    Detector dt = (Detector) iter.Key;
                    m_detectors[indx] = dt;
                    // Every list entry with the same detector as the chosen one maps to slot 0,
                    // selected or not.
                    for (int detm = 0; detm < detList.Size; detm++)
                    {
                        var ty = (Detector) detList[detm].Value;
                        if (ty == dt)
                        {
                            detMapping[detm].Value = indx;
                        }
                    }
                    ++indx;
                }
            }
            else
            {
                // Otherwise the selected entries are de-duplicated by detector. ListDictionary
                // enumerates keys in the order they were first added, and that order sets the slot
                // numbers.
                ListDictionary selDetTypes = new ListDictionary();
                for (int dt = 0; dt < detList.Size; dt++)
                {
                    if (detState[dt].Value)
                    {
                        Detector d = (Detector) detList[dt].Value;
                        selDetTypes[d] = true;
                    }
                }
                m_numDetectors = selDetTypes.Count;
                IDictionaryEnumerator selDetes = selDetTypes.GetEnumerator();
                ListDictionary detTypes = new ListDictionary();
                Boolean posPeakDetPresent = false;
                Boolean negPeakDetPresent = false;
                Boolean sampleDetPresent = false;
                Boolean avgDetPresent = false;
                while (selDetes.MoveNext())
                {
                    if ((Detector) selDetes.Key == Detector.negativePeak)
                    {
                        negPeakDetPresent = true;
                    }
                    if ((Detector) selDetes.Key == Detector.sample)
                    {
                        sampleDetPresent = true;
                    }
                    if ((Detector) selDetes.Key == Detector.positivePeak)
                    {
                        posPeakDetPresent = true;
                    }
                    if ((Detector) selDetes.Key == Detector.average)
                    {
                        avgDetPresent = true;
                    }
                }
                // Increase the number of detector values when sample is selected with 2 detectors.
                if (m_numDetectors == 2 & avgDetPresent && posPeakDetPresent | negPeakDetPresent && m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value == 75000)
                {
                    // The condition groups as (count is 2 and average selected) and (positive or
                    // negative peak selected) and RBW exactly 75000. For example, average plus
                    // positive peak at 75 kHz gains a sample trace and becomes three traces.
                    sampleDetPresent = true;
                    m_numDetectors = 3;
                }

                // With negative peak selected, it always takes slot 0.
                if (negPeakDetPresent)
                {
                    Detector d = Detector.negativePeak;
                    detTypes[d] = true;
                    // This groups as (count is 3 and sample present) or positive peak present.
                    // When it holds, sample and then positive peak follow negative peak ahead of
                    // any other detector.
                    if (m_numDetectors == 3 & sampleDetPresent || posPeakDetPresent)
                    {
                        if (sampleDetPresent)
                        {
                            detTypes[Detector.sample] = true;
                        }
                        if (posPeakDetPresent)
                        {
                            detTypes[Detector.positivePeak] = true;
                        }
                    }
                    
                    // Remaining selected detectors are appended. Setting a key that already exists
                    // does not move it, so earlier slot positions stay put.
                    IDictionaryEnumerator iter = selDetTypes.GetEnumerator();
                    while (iter.MoveNext())
                    {
                        if (m_numDetectors == 3 & sampleDetPresent || posPeakDetPresent)
                        {
                            if ((Detector) iter.Key != Detector.negativePeak && (Detector) iter.Key != Detector.sample &&
                                (Detector) iter.Key != Detector.positivePeak)
                            {
                                Detector dt = (Detector) iter.Key;
                                detTypes[dt] = true;
                            }
                        }
                        else if ((Detector) iter.Key != Detector.negativePeak)
                        {
                            Detector dt = (Detector) iter.Key;
                            detTypes[dt] = true;
                        }
                    }

                    // Slots are numbered in dictionary order. For example, negative peak with
                    // sample at two detectors gives negative peak 0 and sample 1.
                    IDictionaryEnumerator iter1 = detTypes.GetEnumerator();
                    int indx = 0;
                    while (iter1.MoveNext())
                    {
                        Detector dt = (Detector) iter1.Key;
                        m_detectors[indx] = dt;
                        for (int detm = 0; detm < detList.Size; detm++)
                        {
                            Detector det = (Detector) detList[detm].Value;
                            if (det == dt)
                            {
                                detMapping[detm].Value = indx;
                            }
                        }
                        ++indx;
                    }
                }
                else
                {
                    // Increase the number of detector values when sample is selected with 2 detectors.
                    if (m_numDetectors >= 2 & sampleDetPresent || posPeakDetPresent)
                    {
                        // The first check groups as (count at least 2 and sample present) or
                        // positive peak present. Sample then goes first and positive peak next.
                        // For example, average plus positive peak at 75 kHz becomes sample 0,
                        // positive peak 1 and average 2.
                        if (sampleDetPresent)
                        {
                            detTypes[Detector.sample] = true;
                        }
                        if (posPeakDetPresent)
                        {
                            detTypes[Detector.positivePeak] = true;
                        }
                    }
                    // The loop's test differs from the one above, which requires a count of 3. So
                    // with two detectors, sample and average, this takes the else path, and the
                    // existing sample key keeps slot 0.
                    IDictionaryEnumerator iter = selDetTypes.GetEnumerator();
                    while (iter.MoveNext())
                    {
                        if (m_numDetectors == 3 & sampleDetPresent || posPeakDetPresent)
                        {
                            if ((Detector) iter.Key != Detector.sample && (Detector) iter.Key != Detector.positivePeak)
                            {
                                Detector dt = (Detector) iter.Key;
                                detTypes[dt] = true;
                            }
                        }
                        else
                        {
                            Detector dt = (Detector) iter.Key;
                            detTypes[dt] = true;
                        }
                    }

                    // Each list entry whose detector matches a slot is pointed at that slot index.
                    IDictionaryEnumerator iter1 = detTypes.GetEnumerator();
                    int indx = 0;
                    while (iter1.MoveNext())
                    {
                        Detector dt = (Detector) iter1.Key;
                        m_detectors[indx] = dt;
                        for (int detm = 0; detm < detList.Size; detm++)
                        {
                            Detector det = (Detector) detList[detm].Value;
                            if (det == dt)
                            {
                                detMapping[detm].Value = indx;
                            }
                        }
                        ++indx;
                    }
                }
            }
        }

        /// <summary>
        /// The normal detector becomes the Sampler mode here. Every other detector is converted by
        /// EnumMappingUtils.
        /// </summary>
        private DetectorMode SetDetectorType(object obj)
        {
            Detector det = (Detector) obj;
            if (det == Detector.normal)
                return DetectorMode.Sampler;
            return EnumMappingUtils.SetDetectorType((Detector) obj);
        }

    }
}
