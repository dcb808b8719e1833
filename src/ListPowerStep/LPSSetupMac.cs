/*
 * Configures one of two acquisition engines from the parameters in the data dictionary: the
 * IQ-capture MAC or the swept MAC. SetMacOnSetup takes the DataObject.SyncRoot lock and reads
 * DataAcqMode once. It then calls a fixed sequence of setup helpers, each of which writes only to
 * the MAC that matches that mode, runs the setup assistant and clears the Y auto-scale flag. Both
 * list builders scan a 50-slot set of sweep-point arrays and compact the enabled slots into a
 * reusable per-point array. The swept builder also splits the total point count into per-point
 * buckets. Gate level and polarity come from the first enabled point whose gate source is not
 * None.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.MAC.ListInfo;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using BriroDor.MAC.MiscEnums;
using PeriodTrigSyncSource = BriroDor.Types.PeriodTrigSyncSource;
using Slope = BriroDor.Types.Slope;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// LPSSetupMac provides the methods used to populate the
    /// LPS measurement's MAC object.
    /// </summary>
    public class LPSSetupMac
    {
        #region Mac members

        /// <summary>
        /// hold MAC class of ListPowerStep
        /// </summary>
        private MAC.ListPowerStep m_IqMacMeas;

        /// <summary>
        /// hold MAC class of Sweep ListPowerStep
        /// </summary>
        private MAC.ListSweepPowerStep m_SweepMacMeas;

        /// <summary>
        /// Reusable per-point IQ list. It is reallocated only when the number of enabled points
        /// changes, and it is handed to the IQ MAC as HWAccListIqConfig.
        /// </summary>
        private Keysight.SA.Data.ListIqInfo[] m_listIqInfo;

        /// <summary>
        /// Reusable per-point sweep list. It is reallocated only when the enabled count changes,
        /// and it is handed to the swept MAC as HWAccListSweepConfig.
        /// </summary>
        private Utils.ListInfo.ListSweepInfo[] m_listSweepInfo;

        /// <summary>
        /// Built over the swept MAC in the constructor and run at the end of every SetMacOnSetup,
        /// whichever acquisition mode is active.
        /// </summary>
        private SetupAssistant m_setupAssistant;

        /// <summary>
        /// hold DataDictionary
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// flag which specify do y auto scale or not
        /// </summary>
        private IBooleanParameter m_DoYAutoScale_RfEnv;
        /// <summary>
        /// Passed unchanged to InputOutputUtility.GetExtGainValue when the attenuation settings are
        /// applied.
        /// </summary>
        private bool m_useExtGainBtsMs;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas">ListPowerStep Measurement referrence</param>
        /// <param name="iqMacMeas">ListPowerStep MAC referrence</param>
        /// <param name="sweepMacMeas">ListSweepPowerStep MAC referrence</param>
        /// <param name="data">DataDictionary referrence</param>
        /// <param name="useExtGainBtsMs">BTS-MS use ExtGain?</param>
        public LPSSetupMac(Application.MeasurementBase meas, MAC.ListPowerStep iqMacMeas, MAC.ListSweepPowerStep sweepMacMeas, IDataDictionary data, bool useExtGainBtsMs)
        {
            // The references are stored as given and are not null-checked; every later setup call
            // dereferences them.
            m_IqMacMeas = iqMacMeas;
            m_SweepMacMeas = sweepMacMeas;
            m_data = data;
            m_useExtGainBtsMs = useExtGainBtsMs;

            // Get do y auto scale_RfEnv parameter
            m_DoYAutoScale_RfEnv = (IBooleanParameter)data.SafeGet("LPS_DoYAutoScale_RfEnv");

            // Both lists start empty, so the first setup allocates them whenever the enabled point
            // count is not zero.
            this.m_listIqInfo = new ListIqInfo[0];
            m_listSweepInfo = new ListSweepInfo[0];
            // The assistant and amplitude correction are tied to the swept MAC even when the IQ
            // path is later used.
            m_setupAssistant = new SetupAssistant(meas, m_SweepMacMeas);

            // Initialising the assistant comes before setting the apply-correction state, both
            // against the swept MAC's AmpcorHandler.
            AmplitudeCorrectionUtilities.InitSetupAssistant(this.m_setupAssistant, this.m_SweepMacMeas.AmpcorHandler, meas.MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(this.m_SweepMacMeas.AmpcorHandler, meas.MeasConfig);
        }

        /// <summary>
        /// Reset MAC(DMD and others) 
        /// </summary>
        /// <param name="meas">lpstep measurement</param>
        public void SetMacOnSetup(LPSMeasurement meas)
        {
            // All helpers below read and write data-dictionary parameters. Holding the shared lock
            // keeps other code that takes the same lock from changing them partway through the
            // setup.
            lock (DataObject.SyncRoot)
            {
                // Reload value of data acq mode
                IEnumParameter dataAcqModeParam = (IEnumParameter)m_data.SafeGet("DataAcqMode");
                // The mode is read once and passed to every helper, so they all take the same IQ
                // or swept branch.
                DataAcqMode dataAcqMode = (DataAcqMode)dataAcqModeParam.Value;

                // List setup runs first. It also sets gate parameters through SetIqMacGateParams
                // or SetSweepMacGateParams before the IF, attenuation, IF gain, trigger and
                // diagnostic settings are applied.
                SetupMacParameters(dataAcqMode, meas);
                SetupIFBwParameters(dataAcqMode);
                SetupAttenParameters(dataAcqMode);
                SetupIFGain(dataAcqMode);
                SetMacTriggerParams(dataAcqMode);
                SetupDiagAcqParams(dataAcqMode);

                // The assistant runs only after every MAC property for this setup has been
                // written.
                m_setupAssistant.Run();

                // reset do y Autoscale
                m_DoYAutoScale_RfEnv.Value = false;
            }
        }

        /// <summary>
        /// Reset MAC Acquisition time
        /// </summary>
        /// <param name="acqTime">acq time value</param>
        public void ResetMacAcqTime(double acqTime)
        {
            // Only the IQ MAC is touched; the swept path takes its timing from SweepTime in
            // SetupSweepListInfo.
            this.m_IqMacMeas.AcquisitionTime = acqTime;
        }

        /// <summary>
        /// Setup MAC parameter
        /// </summary>
        /// <param name="dataAcqMode">Data acquisition mode IQ/Sweep</param>
        /// <param name="meas">lpstep measurement</param>
        private void SetupMacParameters(DataAcqMode dataAcqMode, LPSMeasurement meas)
        {
            // The IQ path sets no averaging; averaging state, count and type are written only to
            // the swept MAC.
            if (dataAcqMode == DataAcqMode.IqCapture)
            {
                this.SetupIqListInfo();
            }
            else
            {
                // Set average parameter
                this.m_SweepMacMeas.AverageState = meas.AverageState.Value;
                this.m_SweepMacMeas.AverageNumber = meas.AverageNumber.Value;
                IEnumParameter averageTypeParam = (IEnumParameter)m_data.SafeGet("Average Type");
                // Log maps to Log and Rms maps to RMS. Any other stored value also falls back to
                // RMS.
                switch ((StateFactoryAverage.LpstAverageType)averageTypeParam.Value)
                {
                    case StateFactoryAverage.LpstAverageType.Log:
                        m_SweepMacMeas.AverageType = Instrument.Shared.AverageEnums.AverageType.Log;
                        break;
                    case StateFactoryAverage.LpstAverageType.Rms:
                            m_SweepMacMeas.AverageType = Instrument.Shared.AverageEnums.AverageType.RMS;
                        break;
                    default:
                        m_SweepMacMeas.AverageType = Instrument.Shared.AverageEnums.AverageType.RMS;
                        break;
                }
                SetupSweepListInfo();
            }
        }

        /// <summary>
        /// Set iq list type parameters
        /// </summary>
        private void SetupIqListInfo()
        {
            // Output settings are pushed before the list fields so this method then owns the
            // acquisition, preselector and list properties.
            InputOutputUtility.SetOutputValues(m_data, m_IqMacMeas);

            // The LPS capture time becomes the IQ acquisition time. ResetMacAcqTime can later
            // overwrite it.
            m_IqMacMeas.AcquisitionTime = ((ITimeParameter)m_data.SafeGet("LPS_CaptureTime")).Value;
            m_IqMacMeas.PreSelectorOffset = ((IFrequencyParameter)m_data.SafeGet("Preselector Adjust")).Value;
            m_IqMacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_IqMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
            // The boolean parameter is mapped to the On or Off dither enum.
            if (((IBooleanParameter)m_data.SafeGet("LPS_AdcDither")).Value == true)
            {
                m_IqMacMeas.ADCDither = AdcDither.On;
            }
            else
            {
                m_IqMacMeas.ADCDither = AdcDither.Off;
            }

            // These arrays are indexed from 0 to 49 below, so each must hold at least 50 entries.
            IBooleanParameterArray stateArrayParam = (IBooleanParameterArray)m_data.SafeGet("SweepStateArray");
            IFrequencyParameterArray freqArrayParam = (IFrequencyParameterArray)m_data.SafeGet("SweepFreqArray");
            ITimeParameterArray timeArrayParam = (ITimeParameterArray)m_data.SafeGet("SweepTimeArray");
            IRelativeAmplitudeParameterArray eAttArrayParam = (IRelativeAmplitudeParameterArray)m_data.SafeGet("SweepEAttArray");
            IEnumParameterArray gateSourceParam = (IEnumParameterArray)m_data.SafeGet("SweepGateSourceArray");
            ITimeParameterArray gateRecoveryArrayParam = (ITimeParameterArray)m_data.SafeGet("SweepGateRecoveryTimeArray");

            // -999 is a negative sentinel: firstFreq takes the frequency of the first enabled slot
            // because the check only passes while it is still below zero.
            int numSweepPt = 0;
            double firstFreq = -999d;
            ListSweepGateSource loSourceMemo = ListSweepGateSource.None;
            // Example: slots 3, 7 and 12 enabled with gate sources None, Video and ExtRear give
            // numSweepPt 3, firstFreq from slot 3 and loSourceMemo Video, because only the first
            // non-None source is kept.
            for (int i = 0; i < 50; i++)
            {
                if (stateArrayParam[i].Value == true)
                {
                    if (firstFreq < 0d)
                    {
                        firstFreq = freqArrayParam[i].Value;
                    }
                    if (loSourceMemo == ListSweepGateSource.None && loSourceMemo != (ListSweepGateSource)gateSourceParam[i].Value)
                    {
                        loSourceMemo = (ListSweepGateSource)gateSourceParam[i].Value;
                    }
                    numSweepPt++;
                }
            }

            // Zero or one enabled point builds no list. One point tunes the centre to that point's
            // frequency, and none falls back to "Center Frequency". numSweepPt is forced to 0 so
            // the list becomes empty; for example, only slot 5 enabled gives centre = freq[5] and
            // a list of length 0.
            if (numSweepPt <= 1)
            {
                if (numSweepPt == 1)
                {
                    m_IqMacMeas.CenterFrequency = firstFreq;
                }
                else
                {
                    m_IqMacMeas.CenterFrequency = ((IFrequencyParameter)m_data.SafeGet("Center Frequency")).Value;
                }
                numSweepPt = 0;
            }
            else
            {
                // With two or more points the centre is the first enabled point's frequency, and
                // the per-point frequencies travel in the list.
                m_IqMacMeas.CenterFrequency = firstFreq;
            }

            // Existing ListIqInfo objects are reused when the count is unchanged, and their fields
            // are overwritten below. A count change discards them and allocates fresh ones.
            if (m_listIqInfo == null || m_listIqInfo.Length != numSweepPt)
            {
                this.m_listIqInfo = new ListIqInfo[numSweepPt];
                for (int i = 0; i < numSweepPt; i++)
                {
                    this.m_listIqInfo[i] = new ListIqInfo();
                }
            }

            // Each enabled slot i fills the next free entry p, so disabled slots leave no gaps.
            // For example, slots 3, 7 and 12 land in entries 0, 1 and 2.
            if (numSweepPt > 1)
            {
                int p = 0;
                for (int i = 0; i < 50; i++)
                {
                    if (stateArrayParam[i].Value == true)
                    {
                        this.m_listIqInfo[p].Frequency = freqArrayParam[i].Value;
                        this.m_listIqInfo[p].EAtten = eAttArrayParam[i].Value;
                        this.m_listIqInfo[p].Time = timeArrayParam[i].Value;
                        this.m_listIqInfo[p].GateSource = this.convGateSource((ListSweepGateSource)gateSourceParam[i].Value);
                        this.m_listIqInfo[p].GateRecovery = gateRecoveryArrayParam[i].Value;
                        p++;
                    }
                }
            }

            // The list reference is assigned even when it is empty. Gate recovery is always Auto
            // and the gate method is always bucket-aligned for this measurement.
            m_IqMacMeas.HWAccListIqConfig = this.m_listIqInfo;
            this.m_IqMacMeas.GateRecoveryMode = BriroDor.MAC.PhysicsEnums.AutoManual.Auto;
            this.m_IqMacMeas.GateMethod = BriroDor.MAC.PhysicsEnums.PhysicsGateMethod.BucketAligned;

            // Gate level and polarity follow the first non-None gate source found in the scan. If
            // every enabled point is None, polarity falls back to Positive.
            this.SetIqMacGateParams(loSourceMemo);

        }

        /// <summary>
        /// Set sweep list type parameters
        /// </summary>
        private void SetupSweepListInfo()
        {
            // Mirrors SetupIqListInfo for the swept MAC, but it always builds a list, even for one
            // enabled point, and it also sizes buckets.
            InputOutputUtility.SetOutputValues(m_data, m_SweepMacMeas);

            // The capture time is used as the total sweep time.
            m_SweepMacMeas.SweepTime = ((ITimeParameter)m_data.SafeGet("LPS_CaptureTime")).Value;
            m_SweepMacMeas.PreSelectorOffset = ((IFrequencyParameter)m_data.SafeGet("Preselector Adjust")).Value;
            m_SweepMacMeas.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_SweepMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

            IBooleanParameterArray stateArrayParam = (IBooleanParameterArray)m_data.SafeGet("SweepStateArray");
            IFrequencyParameterArray freqArrayParam = (IFrequencyParameterArray)m_data.SafeGet("SweepFreqArray");
            IRelativeAmplitudeParameterArray eAttArrayParam = (IRelativeAmplitudeParameterArray)m_data.SafeGet("SweepEAttArray");
            ITimeParameterArray timeArrayParam = (ITimeParameterArray)m_data.SafeGet("SweepTimeArray");
            IEnumParameterArray gateSourceParam = (IEnumParameterArray)m_data.SafeGet("SweepGateSourceArray");
            IIntParameter dataAmountParam = (IIntParameter)m_data.SafeGet("TotalSweepPoints");
            ITimeParameterArray gateRecoveryArrayParam = (ITimeParameterArray)m_data.SafeGet("SweepGateRecoveryTimeArray");

            // Besides the first frequency, first gate source and count, this scan sums the dwell
            // times of all enabled points.
            int numSweepPt = 0;
            double firstFreq = -999d;
            double sumTime = 0;
            ListSweepGateSource loSourceMemo = ListSweepGateSource.None;
            for (int i = 0; i < 50; i++)
            {
                if (stateArrayParam[i].Value == true)
                {
                    sumTime += timeArrayParam[i].Value;

                    if (firstFreq < 0d)
                    {
                        firstFreq = freqArrayParam[i].Value;
                    }
                    if (loSourceMemo == ListSweepGateSource.None && loSourceMemo != (ListSweepGateSource)gateSourceParam[i].Value)
                    {
                        loSourceMemo = (ListSweepGateSource)gateSourceParam[i].Value;
                    }
                    numSweepPt++;
                }
            }

            // The summed time is spread over the intervals between TotalSweepPoints points.
            // Example: point times of 1 ms and 2 ms with 31 total points give dwell = 3 ms / 30 =
            // 0.1 ms.
            double dwell = sumTime / (dataAmountParam.Value - 1);
                            
            // A changed enabled count reallocates the list. Otherwise the existing ListSweepInfo
            // objects are reused and overwritten.
            if (m_listSweepInfo == null || m_listSweepInfo.Length != numSweepPt)
            {                
                this.m_listSweepInfo = new ListSweepInfo[numSweepPt];
                for (int i = 0; i < numSweepPt; i++)
                {
                    this.m_listSweepInfo[i] = new ListSweepInfo();
                }
            }

            // Buckets come from the running total time minus the buckets already assigned times
            // dwell, rounded half up by Floor(x + 0.5). Rounding error is therefore carried into
            // the next point instead of accumulating. Example: 1 ms gives 1/0.1 = 10 buckets; then
            // 3 ms − 10×0.1 ms = 2 ms gives 20 buckets, for a sum of 30.
            int checkNbucketSum = 0;
            int pointIndex = 0;
            int nbucketInt = 0;
            double totalTime = 0.0;
            double nbucketDouble = 0.0;

            for (int i = 0; i < 50; i++)
            {
                if (stateArrayParam[i].Value == true)
                {
                    this.m_listSweepInfo[pointIndex].Frequency = freqArrayParam[i].Value;
                    this.m_listSweepInfo[pointIndex].EAtten = eAttArrayParam[i].Value;
                    this.m_listSweepInfo[pointIndex].GateSource = this.convGateSource((ListSweepGateSource)gateSourceParam[i].Value);
                    this.m_listSweepInfo[pointIndex].GateRecovery = gateRecoveryArrayParam[i].Value;

                    totalTime += timeArrayParam[i].Value;
                    nbucketDouble = totalTime - checkNbucketSum*dwell;
                    nbucketInt = (int)System.Math.Floor(nbucketDouble/dwell + 0.5);
                    this.m_listSweepInfo[pointIndex].NBuckets = nbucketInt;
                    checkNbucketSum += nbucketInt;

                    pointIndex++;
                }
            }

            // N points span N−1 intervals, so the sum normally falls one short and the extra
            // bucket goes to the last point; in the example 30 + 1 = 31 makes the last point 21.
            // Any other mismatch returns early. Span, centre, list config, gates, data amount and
            // detector are then not written and keep their earlier values.
            if (checkNbucketSum + 1 == dataAmountParam.Value)
            {
                this.m_listSweepInfo[numSweepPt - 1].NBuckets += 1;
            }
            else if (checkNbucketSum != dataAmountParam.Value)
            {
                // Bucket count doesn't match the number of sweep points
                return;
            }

            // Span and centre are fixed constants here and do not depend on the list frequencies,
            // which reach the MAC through HWAccListSweepConfig.
            this.m_SweepMacMeas.Span = 100.0 * 1e9;
            this.m_SweepMacMeas.CenterFrequency = 50.0 * 1e9;

            this.m_SweepMacMeas.HWAccListSweepConfig = this.m_listSweepInfo;
            this.m_SweepMacMeas.GateRecoveryMode = BriroDor.MAC.PhysicsEnums.AutoManual.Auto;
            this.m_SweepMacMeas.GateMethod = BriroDor.MAC.PhysicsEnums.PhysicsGateMethod.BucketAligned;
            this.SetSweepMacGateParams(loSourceMemo);
            
            // DataAmount equals TotalSweepPoints, which the bucket sum has just been made to
            // match.
            this.m_SweepMacMeas.DataAmount = dataAmountParam.Value;

            // The stored detector is mapped through getDetectorMode.
            IEnumParameter detectorParam = (IEnumParameter)m_data.SafeGet("Detector");
            m_SweepMacMeas.DetectorMode = getDetectorMode((Types.Detector)detectorParam.Value);
        }

        /// <summary>
        /// Maps each list gate source to the MAC list enum with the same meaning; Period becomes
        /// Periodic. Any value not listed falls back to None.
        /// </summary>
        private ListInfoGateSource convGateSource(ListSweepGateSource source)
        {
            ListInfoGateSource ret = ListInfoGateSource.None;
            switch (source)
            {
                case ListSweepGateSource.None:
                    ret = ListInfoGateSource.None;
                    break;
                case ListSweepGateSource.ExtFront:
                    ret = ListInfoGateSource.ExtFront;
                    break;
                case ListSweepGateSource.ExtRear:
                    ret = ListInfoGateSource.ExtRear;
                    break;
                case ListSweepGateSource.Period:
                    ret = ListInfoGateSource.Periodic;
                    break;
                case ListSweepGateSource.RFBurst:
                    ret = ListInfoGateSource.RFBurst;
                    break;
                case ListSweepGateSource.Video:
                    ret = ListInfoGateSource.Video;
                    break;
                default:
                    ret = ListInfoGateSource.None;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Sets the IQ MAC gate level and polarity from one gate source. RFBurst reads the RF-burst
        /// level and slope. ExtRear reads index 0 and ExtFront reads index 1 of the external level
        /// and slope arrays. Period reads only a level, chosen by the periodic sync source. Video,
        /// None and unknown sources leave the level unchanged.
        /// </summary>
        private void SetIqMacGateParams(ListSweepGateSource source)
        {
            IEnumParameter gatePolarityParam = null;

            switch (source)
            {
                case ListSweepGateSource.RFBurst:
                    m_IqMacMeas.GateLevel = ((IAmplitudeParameter)m_data.SafeGet("RFBurst Trigger Level Abs")).Value;
                    gatePolarityParam = (IEnumParameter)m_data.SafeGet("RFBurst Trigger Slope");
                    break;
                case ListSweepGateSource.ExtRear:	// EXT2
                    m_IqMacMeas.GateLevel = ((IAmplitudeParameterArray)m_data.SafeGet("External Array Trigger Level"))[0].Value;
                    gatePolarityParam = ((IEnumParameterArray)m_data.SafeGet("External Array Trigger Slope"))[0];
                    break;
                case ListSweepGateSource.ExtFront:	// EXT1
                    m_IqMacMeas.GateLevel = ((IAmplitudeParameterArray)m_data.SafeGet("External Array Trigger Level"))[1].Value;
                    gatePolarityParam = ((IEnumParameterArray)m_data.SafeGet("External Array Trigger Slope"))[1];
                    break;
                case ListSweepGateSource.Period:
                    IEnumParameter periodicTimerTriggerSource
                        = (IEnumParameter)m_data.SafeGet("Periodic Timer Sync Source");
                    // Only the level is set for Period; gatePolarityParam stays null, so polarity
                    // becomes Positive below. An unlisted sync source leaves the level unchanged.
                    switch ((PeriodTrigSyncSource)periodicTimerTriggerSource.Value)
                    {
                        case PeriodTrigSyncSource.External1:
                            m_IqMacMeas.GateLevel = ((IDoubleParameter)m_data.SafeGet("External1 Trigger Level")).Value;
                            break;
                        case PeriodTrigSyncSource.External2:
                            m_IqMacMeas.GateLevel = ((IDoubleParameter)m_data.SafeGet("External2 Trigger Level")).Value;
                            break;
                        case PeriodTrigSyncSource.RfBurst:
                            m_IqMacMeas.GateLevel = ((IDoubleParameter)m_data.SafeGet("RFBurst Trigger Level Abs")).Value;
                            break;
                        default:
                            break;
                    }
                    break;
                case ListSweepGateSource.Video:
                case ListSweepGateSource.None:
                default:
                    break;
            }

            // A slope value other than Positive or Negative leaves the previous polarity in place.
            // A null parameter, as for Period, Video or None, forces Positive.
            if (gatePolarityParam != null)
            {
                switch ((Slope)gatePolarityParam.Value)
                {
                    case Slope.Positive:
                        m_IqMacMeas.GatePolarity = GatePolarity.Positive;
                        break;
                    case Slope.Negative:
                        m_IqMacMeas.GatePolarity = GatePolarity.Negative;
                        break;
                    default:
                        break;
                }
            } else {
				// HS2 Compatibility: If "None", set positive.
                m_IqMacMeas.GatePolarity = GatePolarity.Positive;
			}
        }

        /// <summary>
        /// Same mapping as SetIqMacGateParams, applied to the swept MAC. It then always writes gate
        /// holdoff and holdoff type, whatever the source.
        /// </summary>
        private void SetSweepMacGateParams(ListSweepGateSource source)
        {
            IEnumParameter gatePolarityParam = null;

            switch (source)
            {
                case ListSweepGateSource.RFBurst:
                    m_SweepMacMeas.GateLevel = ((IAmplitudeParameter)m_data.SafeGet("RFBurst Trigger Level Abs")).Value;
                    gatePolarityParam = (IEnumParameter)m_data.SafeGet("RFBurst Trigger Slope");
                    break;
                case ListSweepGateSource.ExtRear:	// EXT2
                    m_SweepMacMeas.GateLevel = ((IAmplitudeParameterArray)m_data.SafeGet("External Array Trigger Level"))[0].Value;
                    gatePolarityParam = ((IEnumParameterArray)m_data.SafeGet("External Array Trigger Slope"))[0];
                    break;
                case ListSweepGateSource.ExtFront:	// EXT1
                    m_SweepMacMeas.GateLevel = ((IAmplitudeParameterArray)m_data.SafeGet("External Array Trigger Level"))[1].Value;
                    gatePolarityParam = (IEnumParameter)((IEnumParameterArray)m_data.SafeGet("External Array Trigger Slope"))[1];
                    break;
                case ListSweepGateSource.Period:
                    IEnumParameter periodicTimerTriggerSource
                        = (IEnumParameter)m_data.SafeGet("Periodic Timer Sync Source");
                    // As in the IQ variant, Period sets only the level; polarity then falls
                    // through to Positive.
                    switch ((PeriodTrigSyncSource)periodicTimerTriggerSource.Value)
                    {
                        case PeriodTrigSyncSource.External1:
                            m_SweepMacMeas.GateLevel = ((IDoubleParameter)m_data.SafeGet("External1 Trigger Level")).Value;
                            break;
                        case PeriodTrigSyncSource.External2:
                            m_SweepMacMeas.GateLevel = ((IDoubleParameter)m_data.SafeGet("External2 Trigger Level")).Value;
                            break;
                        case PeriodTrigSyncSource.RfBurst:
                            m_SweepMacMeas.GateLevel = ((IDoubleParameter)m_data.SafeGet("RFBurst Trigger Level Abs")).Value;
                            break;
                        default:
                            break;
                    }
                    break;
                case ListSweepGateSource.Video:
                case ListSweepGateSource.None:
                default:
                    break;
            }

            if (gatePolarityParam != null)
            {
                switch ((Slope)gatePolarityParam.Value)
                {
                    case Slope.Positive:
                        m_SweepMacMeas.GatePolarity = GatePolarity.Positive;
                        break;
                    case Slope.Negative:
                        m_SweepMacMeas.GatePolarity = GatePolarity.Negative;
                        break;
                    default:
                        break;
                }
            } else {
				// HS2 compatibility: If "None", set positive.
                m_SweepMacMeas.GatePolarity = GatePolarity.Positive;
			}

			// Holdoff and its type are copied for every source, including None, so they are
			// applied even when no gate source is in use.
			m_SweepMacMeas.GateHoldoff = m_data.SafeGet<ITimeParameter>("LpstGateHoldoff").Value;
			m_SweepMacMeas.GateHoldoffType = (Types.TriggerHoldoffType)m_data.SafeGet<IEnumParameter>("LpstGateHoldoffType").Value;
        }

        /// <summary>
        /// Setup IFBW parameters
        /// </summary>
        /// <param name="mode">IQ/Sweep mode</param>
        private void SetupIFBwParameters(DataAcqMode mode)
        {
            // Both paths read the same LPS_InfoBw and LPS_IFFilterType parameters. IQ uses them as
            // IF bandwidth and filter shape, and also sets IF type, time corrections and pre-ADC
            // filter. The swept path uses them as RBW and RBW type, plus the video bandwidth.
            if (mode == DataAcqMode.IqCapture)
            {
                m_IqMacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(this.m_data, true);
                m_IqMacMeas.IFBW = ((IFrequencyParameter)m_data.SafeGet("LPS_InfoBw")).Value;
                m_IqMacMeas.FilterShape = (RBWType)((IEnumParameter)this.m_data.SafeGet("LPS_IFFilterType")).Value;
                m_IqMacMeas.TimeCorrections = (OnOff)((IEnumParameter)this.m_data.SafeGet("LPS_IFFlatnessOnOff")).Value;
                m_IqMacMeas.PreFilterBW = ((IFrequencyParameter)this.m_data.SafeGet("LPS_PreAdcFilterBw")).Value;
            }
            else
            {
                m_SweepMacMeas.ResolutionBW = ((IFrequencyParameter)this.m_data.SafeGet("LPS_InfoBw")).Value;
                m_SweepMacMeas.ResolutionBWType = (RBWType)((IEnumParameter)this.m_data.SafeGet("LPS_IFFilterType")).Value;
                m_SweepMacMeas.VideoBW = this.m_data.SafeGet<IFrequencyParameter>("Video Bandwidth").Value;
            }
        }

        /// <summary>
        /// Setup attenuation parameters
        /// </summary>
        /// <param name="mode">IQ/Sweep mode</param>
        private void SetupAttenParameters(DataAcqMode mode)
        {
            // The preamp is bypassed when it is off. When it is on, Full and Low map directly, and
            // any other band value also falls back to bypass.
            IBooleanParameter preAmpParam = (IBooleanParameter)m_data.SafeGet("Internal Preamp");
            IEnumParameter preAmpBandParam = (IEnumParameter)m_data.SafeGet("Internal Preamp Band");
            PreAmpMode preAmpMode;
            if (preAmpParam.Value)
            {
                switch ((BriroDor.Types.PreampBand)preAmpBandParam.Value)
                {
                    case BriroDor.Types.PreampBand.Full:
                        preAmpMode = PreAmpMode.Full;
                        break;
                    case BriroDor.Types.PreampBand.Low:
                        preAmpMode = PreAmpMode.Low;
                        break;
                    default:
                        preAmpMode = PreAmpMode.BypassWithSeparateModels;
                        break;
                }
            }
            else
            {
                preAmpMode = PreAmpMode.BypassWithSeparateModels;
            }
            
            // The mechanical and electrical attenuation and the bypass flag are copied the same
            // way for both MACs.
            if (mode == DataAcqMode.IqCapture)
            {
                this.m_IqMacMeas.MechAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Mechanical Atten");
                this.m_IqMacMeas.ElecAttBypass = DDUtil.ExtractBoolVal(this.m_data, "Electrical Atten Bypass");
                this.m_IqMacMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Electrical Atten");
                this.m_IqMacMeas.PreAmpMode = preAmpMode;
                // External gain enters the IQ MAC as negative external attenuation. For example, a
                // gain value of 10 gives ExternalAtten −10.
                this.m_IqMacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, m_useExtGainBtsMs);
            }
            else
            {
                m_SweepMacMeas.MechanicalAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Mechanical Atten");
                m_SweepMacMeas.ElectricalAttenuationBypass = DDUtil.ExtractBoolVal(this.m_data, "Electrical Atten Bypass");
                m_SweepMacMeas.ElectricalAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Electrical Atten");
                m_SweepMacMeas.PreAmpMode = preAmpMode;
                // The swept MAC takes the same gain with its sign unchanged as an amplitude
                // adjustment. For example, 10 gives AmplitudeAdjustment 10.
                m_SweepMacMeas.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data, m_useExtGainBtsMs);
            }
        }

        /// <summary>
        /// Setup IfGain parameters
        /// </summary>
        /// <param name="mode">IQ/Sweep mode</param>
        private void SetupIFGain(DataAcqMode mode)
        {
            // Autorange resets LPS_IFGainHW to its default and uses 10 if that default is true,
            // otherwise 0. Low uses 0, and any other setting uses 10. Only the IQ MAC receives the
            // result.
            IBooleanParameter ifGainHwParam = m_data.SafeGet<IBooleanParameter>("LPS_IFGainHW");
            IEnumParameter ifGainParam = m_data.SafeGet<IEnumParameter>("LPS_IFGain");
            double ifGainValue = 0.0;
            if ((eIFGain)ifGainParam.Value == eIFGain.Autorange)
            {
                // This write goes back into the data dictionary, so Autorange also resets the
                // stored hardware flag in swept mode, where the computed gain is then unused.
                ifGainHwParam.Value = ifGainHwParam.DefaultValue;
                if (ifGainHwParam.Value == true)
                {
                    ifGainValue = 10.0;
                }
                else
                {
                    ifGainValue = 0.0;
                }
            }
            else if ((eIFGain)ifGainParam.Value == eIFGain.Low)
            {
                ifGainValue = 0.0;
            }
            else
            {
                ifGainValue = 10.0;
            }
            if (mode == DataAcqMode.IqCapture)
            {
                this.m_IqMacMeas.IFGain = ifGainValue;
            }
        }

        /// <summary>
        /// Set parameter of MAC trigger
        /// </summary>
        /// <param name="mode">IQ/Sweep mode</param>
        private void SetMacTriggerParams(DataAcqMode mode)
        {
            // Both MACs are handled through IMacEngine so one trigger call serves either mode.
            MAC.IMacEngine mac;
            if (mode == DataAcqMode.IqCapture)
            {
                mac = m_IqMacMeas;
            }
            else
            {
                mac = m_SweepMacMeas;
            }

            // A stored maximum RF envelope power is passed on only when it lies from −900 to 30
            // inclusive. A null parameter, the default below −900, or a value above 30 uses the
            // overload without a level. Example: −20 is passed on, while −999 is not.
            IAmplitudeParameter maxCurtRfEnvPwrParam = m_data.SafeGet<IAmplitudeParameter>("LPS_MaxCurrentRfEnvPwr");
            if (maxCurtRfEnvPwrParam == null
                || maxCurtRfEnvPwrParam.Value < -900               // -999 is Default
                || maxCurtRfEnvPwrParam.Value > 30)
            {
                TriggerUtils.SetMacParameters(mac, m_data);
            }
            else
            {
                TriggerUtils.SetMacParameters(mac, m_data, maxCurtRfEnvPwrParam.Value);
            }
        }

        /// <summary>
        /// Setup parameters of DiagAcq
        /// </summary>
        /// <param name="mode">Data acquisition mode IQ/Sweep</param>
        private void SetupDiagAcqParams(DataAcqMode mode)
        {
            // Copies the diagnostic data source location type, location and simulation type to
            // whichever MAC matches the mode.
            if (mode == DataAcqMode.IqCapture)
            {
                this.m_IqMacMeas.DataSourceLocationType = (LocationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).Value;
                this.m_IqMacMeas.DataSourceLocation = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
                this.m_IqMacMeas.DataSourceSimulationType = (SimulationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).Value;
            }
            else
            {
                this.m_SweepMacMeas.DataSourceLocationType = (LocationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).Value;
                this.m_SweepMacMeas.DataSourceLocation = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
                this.m_SweepMacMeas.DataSourceSimulationType = (SimulationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).Value;
            }
        }

        /// <summary>
        /// Convert to Detector Type from Spectrum Type
        /// </summary>
        /// <param name="detector">Spectrum Type</param>
        /// <returns>Detector Type</returns>
        private DetectorMode getDetectorMode(Types.Detector detector)
        {
            // Auto maps to Rms and Normal maps to Log. Positive, Sample and Negative map by name,
            // and any other detector keeps the Rms default.
            DetectorMode ret = DetectorMode.Rms;
            switch (detector)
            {
                case Types.Detector.Auto:
                    ret = DetectorMode.Rms;
                    break;
                case Types.Detector.Normal:
                    ret = DetectorMode.Log;
                    break;
                case Types.Detector.Positive:
                    ret = DetectorMode.Positive;
                    break;
                case Types.Detector.Sample:
                    ret = DetectorMode.Sample;
                    break;
                case Types.Detector.Negative:
                    ret = DetectorMode.Negative;
                    break;
            }
            return ret;
        }
        #endregion
    }
}
