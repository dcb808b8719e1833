/*
 * Turns the GPSA list-mode settings into per-entry input records for a ListSweepEngine and also
 * fills the engine's shared inputs. UpdateZeroLengthVal copies the scalar (non-list) settings into
 * m_zeroLengthVal, which every list lookup falls back to when a list is empty. It also records the
 * first entry's trigger source and writes the settings that never vary per entry straight into the
 * engine inputs. SetUpParam then walks the list sequence under a lock on the engine, fills each
 * ParamList entry from the matching list values and the detector and trigger choices, and finally
 * decides batch mode. Until UpdateZeroLengthVal has run, the fallbacks are the constructor
 * defaults and entry 0's trigger is the default TriggerSource value.
 * SetPreselectorCenterAdjustOffset later patches only the entry at the engine's current index.
 */
using System;
using System.Collections;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.SystemInternal;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    /// <summary>
    ///  ListSweepEngine Adapter.
    ///  This class deals with translating  GPSA list and scalar mode paramters into
    ///  arrays to be fed into the ListSweepEngine
    /// </summary>
    public class LSEngineAdapter
    {
        private ListSweepEngine m_engine;
        private ListParamGroup m_param;
        private Hashtable m_platform;
        /// <summary>
        /// Trigger source for list entry 0, captured from the "TriggerSource" setting in
        /// UpdateZeroLengthVal; SetUpParam writes it to ParamList[0] and never runs SetTrigSource
        /// for that entry.
        /// </summary>
        private TriggerSource m_firstTrig;
        /// <summary>
        /// Fallback values used for any list that is empty; the constructor sets trigger and
        /// detector defaults and UpdateZeroLengthVal overwrites most of the rest.
        /// </summary>
        protected ListSweepEngine.InputParam m_zeroLengthVal;

        public LSEngineAdapter(ListSweepEngine engine, ListParamGroup paramGroup, Hashtable platformConfig)
        {
            m_engine = engine;
            m_param = paramGroup;
            m_platform = platformConfig;

            // Defaults for the fallback record before any settings are read: no delay or holdoff,
            // log-average detector, and a free-run trigger on the positive slope.
            m_zeroLengthVal = new ListSweepEngine.InputParam();
            m_zeroLengthVal.TrigDelay = 0;
            m_zeroLengthVal.TrigHoldOff = 0;
            SetDetectorType(LSDetectorType.Lavg, m_zeroLengthVal);
            m_zeroLengthVal.TrigSource = TriggerSource.FreeRun;
            m_zeroLengthVal.TrigSlope = Slope.Pos;
            m_zeroLengthVal.TrigLevel = 1.2;
        }

        /// <summary>
        /// Picks one value for a list entry: an empty list gives zeroLengthVal, an index inside the
        /// list gives that element, and an index past the end falls back to element 0. For example,
        /// with FreqList {1e9, 2e9}, index 1 gives 2e9 and index 5 gives 1e9.
        /// </summary>
        private T GetVal<T>(int index, IListParameter param, T zeroLengthVal)
        {
            T val = zeroLengthVal;

            if (param.Value.Length <= 0)
            {
                val = zeroLengthVal;
            }
            else if (index < param.Value.Length)
            {
                val = (T)param.Value[index];
            }
            else
            {
                val = (T)param.Value[0];
            }

            return val;
        }

        /// <summary>
        /// Same rule as GetVal, applied to the RBW shape list; an empty list uses the shape that
        /// UpdateZeroLengthVal read from "Resolution Bandwidth Shape".
        /// </summary>
        private RbwShape GetRBWType(int index)
        {
            if (m_param.RBWTypeList.Value.Length <= 0)
            {
                return m_zeroLengthVal.RBWType;
            }
            if (index < m_param.RBWTypeList.Value.Length)
            {
                return (RbwShape)m_param.RBWTypeList.Value[index];
            }
            else
            {
                return (RbwShape)m_param.RBWTypeList.Value[0];
            }
        }

        /// <summary>
        /// Same rule as GetVal, applied to the detector list, with Lavg when the list is empty.
        /// </summary>
        private LSDetectorType GetDetector(int index)
        {
            if (m_param.DetectorList.Value.Length <= 0)
            {
                return LSDetectorType.Lavg;
            }

            if (index < m_param.DetectorList.Value.Length)
            {
                return (LSDetectorType)m_param.DetectorList.Value[index];
            }
            else
            {
                return (LSDetectorType)m_param.DetectorList.Value[0];
            }
        }

        /// <summary>
        /// Same fallback rule as GetVal, but an empty list gives FreeRun.
        /// </summary>
        private LSTrigSource GetTrigSource(int index)
        {
            if (m_param.TrigSourceList.Value.Length <= 0)
            {
                return LSTrigSource.FreeRun;
            }

            if (index < m_param.TrigSourceList.Value.Length)
            {
                return (LSTrigSource)m_param.TrigSourceList.Value[index];
            }

            return (LSTrigSource)m_param.TrigSourceList.Value[0];
        }

        /// <summary>
        /// Extract non list mode parameters values.  This includes both trigSource that is set by list mode
        /// and the confiuguration paarmeters that are set in the display configuration settings.
        /// </summary>
        /// <param name="data"></param>
        public void UpdateZeroLengthVal(IDataDictionary data)
        {
            // A null dictionary leaves both the fallback record and the engine inputs unchanged.
            if (data == null)
            {
                return;
            }

            // Any exception is logged and swallowed. Assignments made before the failing read keep
            // their new values, and the later ones are skipped.
            try
            {
                m_zeroLengthVal.Freq = data.SafeGet<IDoubleParameter>("Center Frequency").Value;
                m_zeroLengthVal.SweepTime = data.SafeGet<IDoubleParameter>("Sweep Time").Value;
                m_zeroLengthVal.Rbw = data.SafeGet<IDoubleParameter>("Resolution Band Width").Value;
                m_zeroLengthVal.Vbw = data.SafeGet<IDoubleParameter>("Video Bandwidth").Value;
                m_zeroLengthVal.MechAtten = data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
                m_zeroLengthVal.ElecAtten = data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                m_zeroLengthVal.RBWType = ((RbwShapeEnumParam)data["Resolution Bandwidth Shape"]).Value;
                // Preselector centering is always off in the fallback record; per-entry values
                // come only from PreselectorCenterList.
                m_zeroLengthVal.PreselectorCenter = false;
                // Saved in m_firstTrig rather than in m_zeroLengthVal, because SetUpParam uses it
                // as entry 0's trigger source.
                IEnumParameter trigSrc = (IEnumParameter)data.SafeGet<IEnumParameter>("TriggerSource");
                this.m_firstTrig = (TriggerSource)trigSrc.Value;
                // Reset to 0 first, so a dictionary without "Pxi Backplane Trigger Line" does not
                // keep a line from an earlier call.
                m_zeroLengthVal.PxiBackplaneTrigInLine = 0;
                if (data.Contains("Pxi Backplane Trigger Line"))
                {
                    IIntParameter pxiBacplaneBackInLine = data.SafeGet<IIntParameter>("Pxi Backplane Trigger Line");
                    if (pxiBacplaneBackInLine != null)
                    {
                        m_zeroLengthVal.PxiBackplaneTrigInLine = pxiBacplaneBackInLine.Value;
                    }
                }

                //some parameters are not dependent on List length
                //for example: AdcDither, ParkLOMode, ParkLOFrequency, ParkYTF, and Preamp mode
                //this is because their UI is independent of list engine mode and they always take single values
                //so, they are applied to the engine inputs directly and used all the time

                AdcDitherEnumParam adcDither = data["Adc Dither"] as AdcDitherEnumParam;
                // Each of these settings is applied only when data holds it as the expected
                // parameter type, since the as cast gives null otherwise; in that case the engine
                // keeps its previous value.
                if (adcDither != null)
                {
                    m_engine.Inputs.AdcDither = adcDither.Value;
                }

                ParkLOModeEnumParam parklo = data["ParkLOMode"] as ParkLOModeEnumParam;
                if (parklo != null)
                {
                    m_engine.Inputs.ParkLOMode = parklo.Value;
                }

                IFrequencyParameter parkloFreqValueFrequency = data["ParkLOFrequency"] as IFrequencyParameter;
                if (parkloFreqValueFrequency != null)
                {
                    m_engine.Inputs.ParkLOFrequency = parkloFreqValueFrequency.Value;
                }

                IBooleanParameter parkYTFValue = data["ParkYTF"] as IBooleanParameter;
                if (parkYTFValue != null)
                {
                    m_engine.Inputs.ParkPreselector = parkYTFValue.Value;
                }

                PreampModeEnumParam preampModeValue = data["Internal Preamp Mode"] as PreampModeEnumParam;
                if (preampModeValue != null)
                {
                    PreampMode enumValue = preampModeValue.Value;
                    // Maps the UI preamp mode onto the engine enum: On and Off map directly, and
                    // any other value becomes Auto.
                    if (enumValue == PreampMode.On)
                    {
                        m_engine.Inputs.PreampMode = MAC.PhysicsEnums.PreAmpMode.On;
                    }
                    else if (enumValue == PreampMode.Off)
                    {
                        m_engine.Inputs.PreampMode = MAC.PhysicsEnums.PreAmpMode.Off;
                    }
                    else
                    {
                        m_engine.Inputs.PreampMode = MAC.PhysicsEnums.PreAmpMode.Auto;
                    }
                }

                // Band locks and microwave path state are refreshed here as well; SetUpParam
                // repeats the same call.
                SetupNonListParameters(data);
            }
            catch (Exception e)
            {
                MessageLogger.Instance.PublishException(e);
            }
        }

        /// <summary>
        /// Translates a list detector choice into detector and averaging settings on param.
        /// Single-detector types use Detector1 only. Pkav, Prms and Davg use two detectors, a
        /// positive-peak Detector1 and a normal Detector2, and differ only in their averaging
        /// types. Unknown values behave like Lavg.
        /// </summary>
        private void SetDetectorType(LSDetectorType dType, ListSweepEngine.InputParam param)
        {
            switch (dType)
            {
                case LSDetectorType.Lavg:
                    param.NumOfDetectors = 1;
                    param.AvgType1 = AverageType.LogScale;
                    param.Detector1 = BriroDor.Types.Detector.Normal;
                    break;
                case LSDetectorType.Vavg:
                    param.NumOfDetectors = 1;
                    param.AvgType1 = AverageType.Average;
                    param.Detector1 = BriroDor.Types.Detector.Normal;
                    break;
                case LSDetectorType.RMS:
                    param.NumOfDetectors = 1;
                    param.AvgType1 = AverageType.RMS;
                    param.Detector1 = BriroDor.Types.Detector.Normal;
                    break;
                // The negative-peak, positive-peak and sample detectors are all paired with RMS
                // averaging.
                case LSDetectorType.Negative:
                    param.NumOfDetectors = 1;
                    param.AvgType1 = AverageType.RMS;
                    param.Detector1 = BriroDor.Types.Detector.Negative;
                    break;
                case LSDetectorType.Positive:
                    param.NumOfDetectors = 1;
                    param.AvgType1 = AverageType.RMS;
                    param.Detector1 = BriroDor.Types.Detector.Positive;
                    break;
                case LSDetectorType.Sample:
                    param.NumOfDetectors = 1;
                    param.AvgType1 = AverageType.RMS;
                    param.Detector1 = BriroDor.Types.Detector.Sample;
                    break;
                case LSDetectorType.Pkav:
                    param.NumOfDetectors = 2;
                    param.AvgType1 = AverageType.Average;
                    param.Detector1 = BriroDor.Types.Detector.Positive;
                    param.AvgType2 = AverageType.Average;
                    param.Detector2 = BriroDor.Types.Detector.Normal;
                    break;
                case LSDetectorType.Prms:
                    param.NumOfDetectors = 2;
                    param.AvgType1 = AverageType.RMS;
                    param.Detector1 = BriroDor.Types.Detector.Positive;
                    param.AvgType2 = AverageType.RMS;
                    param.Detector2 = BriroDor.Types.Detector.Normal;
                    break;
                case LSDetectorType.Davg:
                    param.NumOfDetectors = 2;
                    param.AvgType1 = AverageType.RMS;
                    param.Detector1 = BriroDor.Types.Detector.Positive;
                    param.AvgType2 = AverageType.Average;
                    param.Detector2 = BriroDor.Types.Detector.Normal;
                    break;
                default:
                    param.NumOfDetectors = 1;
                    param.AvgType1 = AverageType.LogScale;
                    param.Detector1 = BriroDor.Types.Detector.Normal;
                    break;
            }
        }

        /// <summary>
        /// Writes the engine trigger source for one entry and mirrors it into CurrentTriggerSource,
        /// so after SetUpParam that parameter shows the last entry's source. Bus and unknown
        /// sources run as FreeRun; SetUpParam records bus triggering separately in BusTrigger.
        /// </summary>
        private void SetTrigSource(LSTrigSource trigSource, ListSweepEngine.InputParam param)
        {
            switch (trigSource)
            {
                case LSTrigSource.External1:
                    param.TrigSource = TriggerSource.External1;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.External1;
                    break;
                case LSTrigSource.External2:
                    param.TrigSource = TriggerSource.External2;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.External2;
                    break;
                case LSTrigSource.FreeRun:
                    param.TrigSource = TriggerSource.FreeRun;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.FreeRun;
                    break;
                case LSTrigSource.Bus:
                    param.TrigSource = TriggerSource.FreeRun;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.FreeRun;
                    break;
                case LSTrigSource.Lan:
                    param.TrigSource = TriggerSource.Lan;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.Lan;
                    break;
                case LSTrigSource.Alarm:
                    param.TrigSource = TriggerSource.Alarm;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.Alarm;
                    break;
                case LSTrigSource.Pxi:
                    param.TrigSource = TriggerSource.Pxi;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.Pxi;
                    break;
                default:
                    param.TrigSource = TriggerSource.FreeRun;
                    this.m_param.CurrentTriggerSource.Value = TriggerSource.FreeRun;
                    break;
            }
        }

        /// <summary>
        /// The trigger slope is engine-wide, not per entry: it takes the first element of
        /// TrigSlopeList, or the positive fallback slope when the list is empty.
        /// </summary>
        private void SetTrigSlope()
        {
            if (this.m_param.TrigSlopeList.Value.Length <= 0)
            {
                m_engine.Inputs.TriggerSlope = m_zeroLengthVal.TrigSlope;
            }
            else
            {
                m_engine.Inputs.TriggerSlope = (Slope)this.m_param.TrigSlopeList.Value[0];
            }
        }

        /// <summary>
        /// Sets the inputs that have no list form. Band locks are set only when present as integer
        /// parameters; the preselector and bypass flags come from MicrowavePathStateUtility on
        /// every call.
        /// </summary>
        private void SetupNonListParameters(IDataDictionary data)
        {
            IIntParameter bandLock = data["Bandlock"] as IIntParameter;
            if (bandLock != null)
            {
                m_engine.Inputs.BandLock = bandLock.Value;
            }

            IIntParameter loBandLock = data["LoBandlock"] as IIntParameter;
            if (loBandLock != null)
            {
                m_engine.Inputs.LoBandLock = loBandLock.Value;
            }

            m_engine.Inputs.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(data);
            m_engine.Inputs.BypassLowbandSwitch = MicrowavePathStateUtility.SetupLowBandSwitchBypass(data);
            m_engine.Inputs.BypassMechAttenuation = MicrowavePathStateUtility.SetupMechAttenBypass(data);
        }

        /// <summary>
        /// Rebuilds every engine entry from the list parameters. The lock on the engine object
        /// keeps other code that locks the engine from seeing a half-filled parameter list.
        /// </summary>
        public void SetUpParam(IDataDictionary data)
        {
            lock (m_engine)
            {
                // ListLength follows ListSequence. The loop below reads ListSequence[i] for every
                // ParamList entry, so the sequence must be at least as long as ParamList.
                this.m_engine.ListLength = m_param.ListSequence.Value.Length;
                
                // Entry 0 takes the trigger captured by UpdateZeroLengthVal; the loop skips
                // SetTrigSource for it.
                if (this.m_engine.ParamList.Length != 0)
                {
                    this.m_engine.ParamList[0].TrigSource = m_firstTrig;
                }

                for (int i = 0; i < this.m_engine.ParamList.Length; i++)
                {
                    // Sequence values are 1-based positions in the lists, so they are shifted to
                    // 0-based. For sequence {3, 1} and a two-element FreqList, entry 0 asks for
                    // index 2, which is past the end and falls back to FreqList[0]; entry 1 also
                    // gets FreqList[0].
                    double guiIndex = (double)this.m_param.ListSequence.Value[i];
                    int index = (int)guiIndex - 1;

					this.m_engine.ParamList[i].Freq = GetVal<double>(index, this.m_param.FreqList, this.m_zeroLengthVal.Freq);
                    this.m_engine.ParamList[i].MechAtten = GetVal<double>(index, this.m_param.MechAttenList, this.m_zeroLengthVal.MechAtten);
                    this.m_engine.ParamList[i].ElecAtten = GetVal<double>(index, this.m_param.ElecAttenList, this.m_zeroLengthVal.ElecAtten);
                    // Electronic attenuation is bypassed when the global bypass flag is on or when
                    // this entry's attenuation is exactly 0.
                    this.m_engine.ParamList[i].ElecAttenBypass = this.m_param.ElecAttenBypass.Value || this.m_engine.ParamList[i].ElecAtten == 0;
                    this.m_engine.ParamList[i].Rbw = GetVal<double>(index, this.m_param.RBWList, this.m_zeroLengthVal.Rbw);
                    this.m_engine.ParamList[i].Vbw = GetVal<double>(index, this.m_param.VBWList, this.m_zeroLengthVal.Vbw);
                    this.m_engine.ParamList[i].SweepTime = GetVal<double>(index, this.m_param.SweepTimeList, this.m_zeroLengthVal.SweepTime);
                    this.m_engine.ParamList[i].TrigDelay = GetVal<double>(index, this.m_param.TrigDelayList, this.m_zeroLengthVal.TrigDelay);
                    this.m_engine.ParamList[i].TrigLevel = GetVal<double>(index, this.m_param.TrigLevelList, this.m_zeroLengthVal.TrigLevel);
                    this.m_engine.ParamList[i].TrigHoldOff = GetVal<double>(index, this.m_param.TrigHoldOffList, this.m_zeroLengthVal.TrigHoldOff);
                    this.m_engine.ParamList[i].PreselectorCenter = GetVal<bool>(index, this.m_param.PreselectorCenterList, this.m_zeroLengthVal.PreselectorCenter);
                    this.m_engine.ParamList[i].PreselectorAdjust = GetVal<double>(index, this.m_param.PreselectorAdjustList, this.m_zeroLengthVal.PreselectorAdjust);
                    this.m_engine.ParamList[i].PxiBackplaneTrigInLine = GetVal<int>(index, this.m_param.PxiBackPlaneTrigLineList, this.m_zeroLengthVal.PxiBackplaneTrigInLine);
                    
                    this.m_engine.ParamList[i].RBWType = GetRBWType(index);

                    // Detector and trigger source are looked up by list position i, not by the
                    // sequence index used for the other values.
                    SetDetectorType(GetDetector(i), this.m_engine.ParamList[i]);
                    LSTrigSource trigSource = GetTrigSource(i);

                    if (i > 0)
                    {
                        SetTrigSource(trigSource, this.m_engine.ParamList[i]);
                    }

                    // Bus triggering is kept as a separate flag because SetTrigSource runs a Bus
                    // entry as FreeRun.
                    this.m_engine.BusTrigger[i] = (trigSource == LSTrigSource.Bus);
                    // Runs on every pass but sets the same engine-wide slope each time.
                    SetTrigSlope();
                }
                // FreqSyn's value is cast directly to PhaseNoiseOpt, so its numeric value must
                // match a PhaseNoiseOpt member.
                m_engine.Inputs.PhaseNoiseOpt = (PhaseNoiseOpt)m_param.FreqSyn.Value;
                m_engine.Inputs.DetermineLoMode = true;
                SetupNonListParameters(data);

                // Batch mode needs at least two entries and the BatchMode setting; even then it is
                // turned off when entry 1 waits on a bus trigger.
                if (this.m_engine.ParamList.Length > 1 && this.m_param.BatchMode.Value == true)
                {
                    if (this.m_engine.BusTrigger[1])
                    {
                        this.m_engine.IsBatchMode = false;  // This prevents stale data from being applied to the second list entry
                    }
                    else
                    {
                        this.m_engine.IsBatchMode = true;
                    }
                }
                else
                {
                    this.m_engine.IsBatchMode = false;
                }
            }
        }

        /// <summary>
        /// Overwrites the preselector adjust of the entry at the engine's current index; the next
        /// SetUpParam replaces it from PreselectorAdjustList or the fallback.
        /// </summary>
        public void SetPreselectorCenterAdjustOffset(double offsetFrequency)
        {
            m_engine.ParamList[m_engine.CurrentIndex].PreselectorAdjust = offsetFrequency;
        }
    }
}
