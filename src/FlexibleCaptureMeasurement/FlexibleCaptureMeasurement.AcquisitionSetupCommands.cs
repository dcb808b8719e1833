/*
 * Holds the per-acquisition setting handlers of the flexible capture measurement. Acquisitions are
 * numbered from 1, and each setting lives in its own parameter array indexed by acqNumber - 1.
 * Each single command checks the number with FlexCapCommonFunctions.CheckAcqExist and then writes
 * one slot; each single query first sets its ref output to a fallback and overwrites it only when
 * the acquisition exists. List commands feed element i to acquisition i + 1 through the single
 * command, with m_RestartPendingState raised for the whole loop. List queries build an array sized
 * by m_NumberOfAcq and return it as an SAListValue.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using Keysight.SA.Data;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;
    using BriroDor.Types;
    using BriroDor.Application;
    using BriroDor.InstCache;
    using BriroDor.Instrument;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using InstString = BriroDor.InstCache.InstString;
    using ListSequencerRadioStandard = BriroDor.Types.ListSequencerRadioStandard;
    using ListSequencerCooperationType = BriroDor.Types.ListSequencerCooperationType;
    using MimoSwitchPathType = BriroDor.Types.MimoSwitchPathType;
    using MimoSwitchType = BriroDor.Types.MimoSwitchType;
    using RfInputPort = BriroDor.Types.RfInputPort;


    /// <summary>
    /// Base measurement class for the Flexible Capture Measurement.
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase,
                                              ISAMMeasurement,
                                              IFlexCaptureMeasurement,
                                              IDataContainer
    {
        /// <summary>
        /// Sets an acquisition's radio band only if its current radio standard supports that band,
        /// so the standard has to be set before the band. For example, acqNumber 3 checks the
        /// standard held in m_AcqRadioStandard[2].
        /// </summary>
        private void AcquisitionSetupRadioBandCommand(int acqNumber, ListSequencerRadioBand radioBand)
        {
            // Any acquisition number rejected by CheckAcqExist makes this command return with
            // nothing changed.
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            ListSequencerRadioStandard radioStandard = 
                            (ListSequencerRadioStandard)m_AcqRadioStandard[acqNumber - 1].Value;

            // A band that does not belong to the standard is reported as a SettingsConflict error,
            // and the stored band stays as it was.
            if (!FlexCapCommonFunctions.CheckBandAndRadioStandard(radioStandard, radioBand))
            {
                // The message joins the band, the standard and the acquisition text from
                // buildErrorString, so the user can see which acquisition failed.
                string msg = "Radio Band " + radioBand + " not available in Radio Standard " +
                             radioStandard + FlexCapCommonFunctions.buildErrorString(acqNumber);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, msg);
                return;
            }
            // The band is written through FlexCapCommonFunctions and not to a field here, and
            // every band read in this class goes back through GetRadioBand.
            FlexCapCommonFunctions.SetRadioBand(acqNumber, radioBand);
        }

        /// <summary>
        /// The output is reset to enum value 0 first, so an acquisition that does not exist reads
        /// back as 0.
        /// </summary>
        private void AcquisitionSetupRadioBandQuery(int acqNumber, ref ListSequencerRadioBand radioBand)
        {
            radioBand = (ListSequencerRadioBand)0;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            
            radioBand = FlexCapCommonFunctions.GetRadioBand(acqNumber); 

        }
        /// <summary>
        /// The device is stored as given, with no check against the acquisition's standard or band.
        /// </summary>
        private void AcquisitionSetupRadioDeviceCommand(int acqNumber, RadioDevice radioDevice)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqDevice[acqNumber - 1].Value = radioDevice;
        }

        private void AcquisitionSetupRadioDeviceQuery(int acqNumber, ref RadioDevice radioDevice)
        {
            radioDevice = (RadioDevice)0;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            radioDevice = (RadioDevice)m_AcqDevice[acqNumber - 1].Value;

        }

        /// <summary>
        /// Writes one number that means a frequency or a channel, depending on the acquisition's
        /// current band, so the band must be set before this value.
        /// </summary>
        private void AcquisitionSetupChannelFrequencyCommand(int acqNumber, double chFreq)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            ListSequencerRadioBand radioBand = FlexCapCommonFunctions.GetRadioBand(acqNumber);
            // A Frequency band stores the value unchanged in m_AcqFrequency, and the channel slot
            // is left as it was.
            if (radioBand == ListSequencerRadioBand.Frequency)
            {
                m_AcqFrequency[acqNumber - 1].Value = chFreq;
            }
            else
            {
                // Any other band stores a channel, and the (int) cast drops the fractional part
                // toward zero: 12.7 becomes channel 12. The frequency slot is left as it was.
                m_AcqChannel[acqNumber - 1].Value = (int)chFreq;
            }
        }

        /// <summary>
        /// Reads back from whichever array the current band selects, so changing the band changes
        /// what this returns even if no value was written. It returns -1 when the acquisition does
        /// not exist.
        /// </summary>
        private void AcquisitionSetupChannelFrequencyQuery(int acqNumber, ref double chFreq)
        {
            chFreq = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            ListSequencerRadioBand radioBand = FlexCapCommonFunctions.GetRadioBand(acqNumber);
            if (radioBand == ListSequencerRadioBand.Frequency)
            {
                chFreq = m_AcqFrequency[acqNumber - 1].Value;
            }
            else
            {
                // The integer channel widens to double, so channel 12 comes back as 12.0.
                chFreq = m_AcqChannel[acqNumber - 1].Value;
            }
        }

        /// <summary>
        /// Writes the frequency slot whatever the band is. When the band is not Frequency, this
        /// value is not what the combined channel/frequency query returns.
        /// </summary>
        private void AcquisitionSetupFrequencyCommand(int acqNumber, double frequency)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqFrequency[acqNumber - 1].Value = frequency;
        }

        private void AcquisitionSetupFrequencyQuery(int acqNumber, ref double frequency)
        {
            frequency = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            frequency = m_AcqFrequency[acqNumber - 1].Value;
        }

        /// <summary>
        /// Writes the channel slot whatever the band is, just as the frequency command above does.
        /// </summary>
        private void AcquisitionSetupChannelNumberCommand(int acqNumber, int channel)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqChannel[acqNumber - 1].Value = channel;
        }

        private void AcquisitionSetupChannelNumberQuery(int acqNumber, ref int channel)
        {
            channel = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            channel = m_AcqChannel[acqNumber - 1].Value;
        }

        private void AcquisitionSetupAverageNumberCommand(int acqNumber, int avgNum)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqAvgNumber[acqNumber - 1].Value = avgNum;
        }

        /// <summary>
        /// The -1 fallback is used when the acquisition does not exist. The other numeric queries
        /// below follow the same pattern.
        /// </summary>
        private void AcquisitionSetupAverageNumberQuery(int acqNumber, ref int avgNum)
        {
            avgNum = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            avgNum = m_AcqAvgNumber[acqNumber - 1].Value;
        }

        private void AcquisitionSetupDurationTimeCommand(int acqNumber, double duration)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqDuration[acqNumber - 1].Value = duration;
        }

        private void AcquisitionSetupDurationTimeQuery(int acqNumber, ref double duration)
        {
            duration = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            duration = m_AcqDuration[acqNumber - 1].Value;
        }

        /// <summary>
        /// Stores the peak power with no range check here.
        /// </summary>
        private void AcquisitionSetupPeakPowerCommand(int acqNumber, double peakPower)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqPeakPower[acqNumber - 1].Value = peakPower;
        }

        private void AcquisitionSetupPeakPowerQuery(int acqNumber, ref double peakPower)
        {
            peakPower = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            peakPower = m_AcqPeakPower[acqNumber - 1].Value;
        }

        /// <summary>
        /// The IF gain is stored only when RF input power ranging is unavailable or
        /// OPTIMIZED_MEMORY is off. When both are true, the command returns silently and the old
        /// value is kept.
        /// </summary>
        private void AcquisitionSetupIfGainCommand(int acqNumber, ListSequencerInstrumentGain ifGain)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            // This same two-part condition also gates the electronic attenuation and multiport
            // adapter gain settings, in both command and query, so the three settings behave the
            // same way.
            if (!(IoUtils.RFInputPowerRangingAvailable && FlexCapConstants.OPTIMIZED_MEMORY))
            {
                m_AcqInstrumentGainEnum[acqNumber - 1].Value = ifGain;
            }
        }

        /// <summary>
        /// Returns NA in two cases: when the acquisition does not exist, and when ranging with
        /// optimized memory hides the stored gain.
        /// </summary>
        private void AcquisitionSetupIfGainQuery(int acqNumber, ref ListSequencerInstrumentGain ifGain)
        {
            ifGain = ListSequencerInstrumentGain.NA;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            if (!(IoUtils.RFInputPowerRangingAvailable && FlexCapConstants.OPTIMIZED_MEMORY))
            {
                ifGain = (ListSequencerInstrumentGain)m_AcqInstrumentGainEnum[acqNumber - 1].Value;
            }
            else
            {
                ifGain = ListSequencerInstrumentGain.NA;
            }
        }

        /// <summary>
        /// Stores the transition time for this acquisition with no check beyond the acquisition's
        /// existence.
        /// </summary>
        private void AcquisitionSetupTransTimeCommand(int acqNumber, double transTime)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqTransitionTime[acqNumber - 1].Value = transTime;
        }

        private void AcquisitionSetupTransTimeQuery(int acqNumber, ref double transTime)
        {
            transTime = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            transTime = m_AcqTransitionTime[acqNumber - 1].Value;
        }

        private void AcquisitionSetupInputTriggerTypeCommand(int acqNumber, ListSequencerTriggerInput inputTriggerType)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqInputTrigger[acqNumber - 1].Value = inputTriggerType;
        }

        /// <summary>
        /// The fallback for a missing acquisition is Timer, not an out-of-range value, so a missing
        /// acquisition cannot be told apart from one that really uses Timer.
        /// </summary>
        private void AcquisitionSetupInputTriggerTypeQuery(int acqNumber, ref ListSequencerTriggerInput inputTriggerType)
        {
            inputTriggerType = ListSequencerTriggerInput.Timer;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            inputTriggerType = (ListSequencerTriggerInput)m_AcqInputTrigger[acqNumber - 1].Value;
        }

        /// <summary>
        /// Stores the trigger level with no check against the chosen trigger type.
        /// </summary>
        private void AcquisitionSetupInputTriggerLevelCommand(int acqNumber, double inputTriggerLevel)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqTriggerLevel[acqNumber - 1].Value = inputTriggerLevel;
        }

        private void AcquisitionSetupInputTriggerLevelQuery(int acqNumber, ref double inputTriggerLevel)
        {
            inputTriggerLevel = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            inputTriggerLevel = m_AcqTriggerLevel[acqNumber - 1].Value;
        }

        private void AcquisitionSetupInputTriggerDelayCommand(int acqNumber, double inputTriggerDelay)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqTriggerDelay[acqNumber - 1].Value = inputTriggerDelay;
        }

        private void AcquisitionSetupInputTriggerDelayQuery(int acqNumber, ref double inputTriggerDelay)
        {
            inputTriggerDelay = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            inputTriggerDelay = m_AcqTriggerDelay[acqNumber - 1].Value;
        }

        /// <summary>
        /// Uses the same gating as the IF gain: in ranging mode with optimized memory, the
        /// attenuation command is ignored.
        /// </summary>
        private void AcquisitionSetupElecAttenCommand(int acqNumber, double elecAtten)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            if (!(IoUtils.RFInputPowerRangingAvailable && FlexCapConstants.OPTIMIZED_MEMORY))
            {
                m_AcqElectronicAtten[acqNumber - 1].Value = elecAtten;
            }
        }

        /// <summary>
        /// Returns -1 for a missing acquisition but a fixed -20 in ranging mode, so the two cases
        /// give different values.
        /// </summary>
        private void AcquisitionSetupElecAttenQuery(int acqNumber, ref double elecAtten)
        {
            elecAtten = -1;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            if (!(IoUtils.RFInputPowerRangingAvailable && FlexCapConstants.OPTIMIZED_MEMORY))
            {
                elecAtten = m_AcqElectronicAtten[acqNumber - 1].Value;
            }
            else
            {
                // In this mode the stored attenuation is never read, whatever was written earlier.
                elecAtten = -20;
            }
        }

        private void AcquisitionSetupOutputTriggerTypeCommand(int acqNumber,
            ListSequencerTriggerOutput outputTriggerType)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqOutputTrigger[acqNumber - 1].Value = outputTriggerType;
        }

        /// <summary>
        /// A missing acquisition reads back as Off.
        /// </summary>
        private void AcquisitionSetupOutputTriggerTypeQuery(int acqNumber, 
            ref ListSequencerTriggerOutput outputTriggerType)
        {
            outputTriggerType = ListSequencerTriggerOutput.Off;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            outputTriggerType = (ListSequencerTriggerOutput)m_AcqOutputTrigger[acqNumber - 1].Value;
        }

        private void AcquisitionSetupMPAdapterInputCommand(int acqNumber, MultiportAdapterInputPort mpaIputPort)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            m_AcqMPAdapterInputport[acqNumber - 1].Value = mpaIputPort;
        }

        /// <summary>
        /// A missing acquisition reads back as enum value 0.
        /// </summary>
        private void AcquisitionSetupMPAdapterInputQuery(int acqNumber, ref MultiportAdapterInputPort mpaIputPort)
        {
            mpaIputPort = (MultiportAdapterInputPort)0;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            mpaIputPort = (MultiportAdapterInputPort)m_AcqMPAdapterInputport[acqNumber - 1].Value;
        }

        /// <summary>
        /// The boolean is stored in the preamp array m_AcqMPAdapterPreamp, and the same ranging and
        /// optimized-memory gating as the IF gain applies.
        /// </summary>
        private void AcquisitionSetupMPAdapterGainCommand(int acqNumber, bool mpaGain)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            if (!(IoUtils.RFInputPowerRangingAvailable && FlexCapConstants.OPTIMIZED_MEMORY))
            {
                m_AcqMPAdapterPreamp[acqNumber - 1].Value = mpaGain;
            }
        }

        /// <summary>
        /// Returns false both for a missing acquisition and in ranging mode, so false does not
        /// prove the preamp was turned off.
        /// </summary>
        private void AcquisitionSetupMPAdapterGainQuery(int acqNumber, ref bool mpaGain)
        {
            mpaGain = false;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            if (!(IoUtils.RFInputPowerRangingAvailable && FlexCapConstants.OPTIMIZED_MEMORY))
            {
                mpaGain = m_AcqMPAdapterPreamp[acqNumber - 1].Value;
            }
            else
            {
                mpaGain = false;
            }
        }

        /// <summary>
        /// Only AshMimo is checked for switch availability before it is stored; every other
        /// cooperation type is stored without a check.
        /// </summary>
        private void AcquisitionSetupCooperationTypeCommand(int acqNumber, ListSequencerCooperationType cooperationType)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            // If CheckSwitchMimoAvailable(true) fails, the command returns and the previous
            // cooperation type is kept.
            if (cooperationType == ListSequencerCooperationType.AshMimo &&
               !FlexCapCommonFunctions.CheckSwitchMimoAvailable(true))
                return;

            m_AcqCooperationType[acqNumber - 1].Value = cooperationType;
        }

        private void AcquisitionSetupCooperationTypeQuery(int acqNumber, ref ListSequencerCooperationType cooperationType)
        {
            cooperationType = ListSequencerCooperationType.None;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            cooperationType = (ListSequencerCooperationType)m_AcqCooperationType[acqNumber - 1].Value;
        }


        /// <summary>
        /// The port is stored only after CheckAcqRfInputType accepts it for this acquisition. A
        /// rejected port leaves the previous value.
        /// </summary>
        private void AcquisitionSetupSignalInputCommand(int acqNumber, RfInputPort acqSignalIputPort)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            if (!FlexCapCommonFunctions.CheckAcqRfInputType(acqNumber, acqSignalIputPort, true))
                return;

            m_AcqSignalInputPort[acqNumber - 1].Value = acqSignalIputPort;
        }

        private void AcquisitionSetupSignalInputQuery(int acqNumber, ref RfInputPort acqSignalIputPort)
        {
            // A missing acquisition reads back as SpectrumAnalyzer.
            acqSignalIputPort = RfInputPort.SpectrumAnalyzer;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            acqSignalIputPort = (RfInputPort)m_AcqSignalInputPort[acqNumber - 1].Value;
        }


        /// <summary>
        /// Applies element i to acquisition i + 1. For example, a three-element list sets
        /// acquisitions 1, 2 and 3 and leaves any later ones unchanged.
        /// </summary>
        private void AcquisitionSetupRadioStandardListCommand(ListValue radioStandardList)
        {
            // The flag is set before the first element and cleared after the last, so it stays
            // true for the whole batch of single writes.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < radioStandardList.Length; i++)
            {
                AcquisitionSetupRadioStandardCommand((i + 1), (ListSequencerRadioStandard)radioStandardList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Reads m_AcqRadioStandard directly for indices 0 to m_NumberOfAcq - 1, without
        /// CheckAcqExist. The array must therefore hold at least that many slots.
        /// </summary>
        private ListValue AcquisitionSetupRadioStandardListQuery()
        {
            ListSequencerRadioStandard[] radioStandard = new ListSequencerRadioStandard[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                radioStandard[i] = (ListSequencerRadioStandard)m_AcqRadioStandard[i].Value;

            }
            return new SAListValue(radioStandard);
        }


        /// <summary>
        /// Each element is checked against that acquisition's current standard. A mismatched
        /// element posts its own error and is skipped, while the other elements are still applied.
        /// The radio standard list should therefore be sent first.
        /// </summary>
        private void AcquisitionSetupRadioBandListCommand(ListValue radioBandList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < radioBandList.Length; i++)
            {
                AcquisitionSetupRadioBandCommand((i + 1), (ListSequencerRadioBand)radioBandList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Uses GetRadioBand for acquisitions 1 to m_NumberOfAcq, the same source the single band
        /// query reads.
        /// </summary>
        private ListValue AcquisitionSetupRadioBandListQuery()
        {
            ListSequencerRadioBand[] radioBand = new ListSequencerRadioBand[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                radioBand[i] = FlexCapCommonFunctions.GetRadioBand(i + 1);
            }
            return new SAListValue(radioBand);
        }

        /// <summary>
        /// Stores each device element through the single command; extra elements beyond the
        /// existing acquisitions are dropped by CheckAcqExist.
        /// </summary>
        private void AcquisitionSetupRadioDeviceListCommand(ListValue radioDeviceList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < radioDeviceList.Length; i++)
            {
                AcquisitionSetupRadioDeviceCommand((i + 1), (RadioDevice)radioDeviceList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Reads m_AcqDevice directly by zero-based index, with no existence check.
        /// </summary>
        private ListValue AcquisitionSetupRadioDeviceListQuery()
        {
            RadioDevice[] radioDevice = new RadioDevice[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                radioDevice[i] = (RadioDevice)m_AcqDevice[i].Value;

            }
            return new SAListValue(radioDevice);
        }

        /// <summary>
        /// Each element is routed by that acquisition's band at the moment it is applied. With
        /// bands {Frequency, channel band} and values {1e9, 5.6}, acquisition 1 stores 1e9 Hz and
        /// acquisition 2 stores channel 5.
        /// </summary>
        private void AcquisitionSetupChannelFrequencyListCommand(ListValue channelFrequencyList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < channelFrequencyList.Length; i++)
            {
                AcquisitionSetupChannelFrequencyCommand((i + 1), (double)channelFrequencyList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Calls the single query for each slot, so each element is either -1 or the value from the
        /// array its band selects.
        /// </summary>
        private ListValue AcquisitionSetupChannelFrequencyListQuery()
        {
            double[] channelFrequency = new double[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupChannelFrequencyQuery(i + 1, ref channelFrequency[i]);
            }
            return new SAListValue(channelFrequency);
        }

        /// <summary>
        /// Writes every element to the frequency array whatever the bands are.
        /// </summary>
        private void AcquisitionSetupFrequencyListCommand(ListValue frequencyList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < frequencyList.Length; i++)
            {
                AcquisitionSetupFrequencyCommand((i + 1), (double)frequencyList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Each element reads m_AcqFrequency through the single query and falls back to -1 for a
        /// missing acquisition.
        /// </summary>
        private ListValue AcquisitionSetupFrequencyListQuery()
        {
            double[] frequency = new double[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupFrequencyQuery(i + 1, ref frequency[i]);
            }
            return new SAListValue(frequency);
        }

        /// <summary>
        /// Each element is cast to int before the single channel command stores it.
        /// </summary>
        private void AcquisitionSetupChannelNumberListCommand(ListValue channelNumList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < channelNumList.Length; i++)
            {
                AcquisitionSetupChannelNumberCommand((i + 1), (int)channelNumList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        private ListValue AcquisitionSetupChannelNumberListQuery()
        {
            int[] channelNum = new int[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupChannelNumberQuery(i + 1, ref channelNum[i]);
            }
            return new SAListValue(channelNum);
        }

        /// <summary>
        /// Each element goes to the single average-count command for acquisition i + 1.
        /// </summary>
        private void AcquisitionSetupAverageNumberListCommand(ListValue avgNumList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < avgNumList.Length; i++)
            {
                AcquisitionSetupAverageNumberCommand((i + 1), (int)avgNumList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        private ListValue AcquisitionSetupAverageNumberListQuery()
        {
            int[] avgNum = new int[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupAverageNumberQuery(i + 1, ref avgNum[i]);
            }
            return new SAListValue(avgNum);
        }

        /// <summary>
        /// Each element goes to the single peak power command; there is no batch-level range check.
        /// </summary>
        private void AcquisitionSetupPeakPowerListCommand(ListValue peakPowerList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < peakPowerList.Length; i++)
            {
                AcquisitionSetupPeakPowerCommand((i + 1), (double)peakPowerList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        private ListValue AcquisitionSetupPeakPowerListQuery()
        {
            double[] peakPower = new double[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupPeakPowerQuery(i + 1, ref peakPower[i]);
            }
            return new SAListValue(peakPower);
        }

        /// <summary>
        /// In ranging mode with optimized memory, every element is ignored by the single command,
        /// but the restart flag is still raised and cleared.
        /// </summary>
        private void AcquisitionSetupIfGainListCommand(ListValue ifGainList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < ifGainList.Length; i++)
            {
                AcquisitionSetupIfGainCommand((i + 1), (ListSequencerInstrumentGain)ifGainList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// In ranging mode the returned list is all NA, one entry per acquisition.
        /// </summary>
        private ListValue AcquisitionSetupIfGainListQuery()
        {
            ListSequencerInstrumentGain[] ifGain = new ListSequencerInstrumentGain[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupIfGainQuery(i + 1, ref ifGain[i]);
            }
            return new SAListValue(ifGain);
        }

        /// <summary>
        /// Each element becomes the transition time of acquisition i + 1.
        /// </summary>
        private void AcquisitionSetupTransTimeListCommand(ListValue transTimeList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < transTimeList.Length; i++)
            {
                AcquisitionSetupTransTimeCommand((i + 1), (double)transTimeList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Each element is read through the single transition-time query.
        /// </summary>
        private ListValue AcquisitionSetupTransTimeListQuery()
        {
            double[] transTime = new double[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupTransTimeQuery(i + 1, ref transTime[i]);
            }
            return new SAListValue(transTime);
        }

        /// <summary>
        /// Each element becomes the duration of acquisition i + 1.
        /// </summary>
        private void AcquisitionSetupDurationTimeListCommand(ListValue durationTimeList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < durationTimeList.Length; i++)
            {
                AcquisitionSetupDurationTimeCommand((i + 1), (double)durationTimeList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Builds the duration list through the single query, one entry per acquisition.
        /// </summary>
        private ListValue AcquisitionSetupDurationTimeListQuery()
        {
            double[] durationTime = new double[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupDurationTimeQuery(i + 1, ref durationTime[i]);
            }
            return new SAListValue(durationTime);
        }

        /// <summary>
        /// Each element is cast to the trigger input enum and stored without checking the trigger
        /// level.
        /// </summary>
        private void AcquisitionSetupInputTriggerTypeListCommand(ListValue inputTriggerTypeList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < inputTriggerTypeList.Length; i++)
            {
                AcquisitionSetupInputTriggerTypeCommand((i + 1), (ListSequencerTriggerInput)inputTriggerTypeList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// An entry whose acquisition is missing would come back as Timer, the single query's
        /// fallback.
        /// </summary>
        private ListValue AcquisitionSetupInputTriggerTypeListQuery()
        {
            ListSequencerTriggerInput[] inputTriggerType = new ListSequencerTriggerInput[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupInputTriggerTypeQuery(i + 1, ref inputTriggerType[i]);
            }
            return new SAListValue(inputTriggerType);
        }

        /// <summary>
        /// Each element is stored as the trigger level of acquisition i + 1.
        /// </summary>
        private void AcquisitionSetupInputTriggerLevelListCommand(ListValue inputTriggerLevelList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < inputTriggerLevelList.Length; i++)
            {
                AcquisitionSetupInputTriggerLevelCommand((i + 1), (double)inputTriggerLevelList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Builds the trigger level list one acquisition at a time through the single query, with
        /// -1 for any acquisition that does not exist.
        /// </summary>
        private ListValue AcquisitionSetupInputTriggerLevelListQuery()
        {
            double[] inputTriggerLevel = new double[m_NumberOfAcq.Value];
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupInputTriggerLevelQuery(i + 1, ref inputTriggerLevel[i]);
            }
            return new SAListValue(inputTriggerLevel);
        }
    }
}
