/*
 * Dependency-tracking classes that keep derived parameters of the combined GSM measurement in step
 * with the values they depend on. Each class wraps one parameter or parameter array from the data
 * dictionary and names its superiors, the dependency infos it follows. It recomputes in Adjust or
 * FirstChange when the resolver runs it. The view classes turn PvT state into enable flags and a
 * burst bitmask, and copy one burst's results at one frequency into single view parameters. The
 * region classes reload per-frequency mask arrays from a shared list of RegionParameters, and the
 * start and stop time classes clamp each other so a region's start never passes its stop.
 */
using System;
using System.Collections;

using BriroDor.InstInterfaces;
using BriroDor.Measurements.PvT;

using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    #region Dependency Traking
    //================================================
    // Dependency Traking
    //================================================

    //depedancy info classses
    public class ViewPvtCatEnableDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Superiors are given by name; the second is built with typeof(...).Name, so renaming
        /// SweepStateArrayDepInfo changes the name passed here.
        /// </summary>
        private static string[] m_superiors = new string[] { "PvtTestStateDepInfo", typeof(SweepStateArrayDepInfo).Name };
        private readonly Keysight.SA.Data.IBooleanParameterArray m_ViewPvtCatEnableArray;

        public ViewPvtCatEnableDepInfo(IDataDictionary data)
            : base(data, "ViewPvtCatEnableArray", m_superiors, typeof(ViewPvtCatEnableDepInfo).Name)
        {
            // The base exposes the tracked dictionary entry as _externalObj; this cast throws
            // InvalidCastException if that entry is not a boolean parameter array.
            m_ViewPvtCatEnableArray = (Keysight.SA.Data.IBooleanParameterArray)_externalObj;
        }

        /// <summary>
        /// Each category flag is the AND of the global PvtTestState and the matching
        /// SweepStateArray element. With PvtTestState false, every flag becomes false whatever the
        /// sweep states are.
        /// </summary>
        public override void Adjust()
        {
            bool pvtEnable = DDUtil.ExtractBoolVal(_data, "PvtTestState");
            Keysight.SA.Data.IBooleanParameterArray sweepStateArray = _data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("SweepStateArray");
            // The loop runs over this array's Size and indexes SweepStateArray with the same i, so
            // the sweep array must be at least as long.
            for (int i = 0; i < m_ViewPvtCatEnableArray.Size; i++)
            {
                bool state = false;
                if (pvtEnable && sweepStateArray[i].Value)
                {
                    state = true;
                }
                m_ViewPvtCatEnableArray[i].Value = state;
            }
        }
    }
    public class ViewPvtEnableDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The test bitmap from ViewPvtTestBitDepInfo is a superior, so this array is rebuilt
        /// whenever that bitmask or the measurement selection changes.
        /// </summary>
        private static string[] m_superiors = new string[] { "PvtMeasSelArrayDepInfo", "ViewPvtTestBitDepInfo" };
        private readonly Keysight.SA.Data.IBooleanParameterArray m_ViewPvtEnableArray;

        public ViewPvtEnableDepInfo(IDataDictionary data)
            : base(data, "ViewPvtEnableArray", m_superiors, typeof(ViewPvtEnableDepInfo).Name)
        {
            m_ViewPvtEnableArray = (Keysight.SA.Data.IBooleanParameterArray)_externalObj;
        }

        /// <summary>
        /// Expands the 16-bit burst mask into a flat array of 16 blocks of 6 flags, where flag
        /// i*6+j belongs to burst i and measurement selection j. The target array must hold at
        /// least 96 elements, and PvtMeasSelArray at least 6.
        /// </summary>
        public override void Adjust()
        {
            int testBit = DDUtil.ExtractIntVal(_data, "ViewPvtTestBit");
            Keysight.SA.Data.IBooleanParameterArray pvtMeasSelArray = _data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("PvtMeasSelArray");
            int index = 0;
            // Worked case: testBit 0b101 gives bursts 0 and 2 a copy of PvtMeasSelArray[0..5] at
            // indices 0-5 and 12-17, while burst 1 (indices 6-11) and bursts 3-15 are all false.
            for (int i = 0; i < 16; i++)
            {
                // Only the lowest bit is tested; the shift at the end of each pass moves the next
                // burst's bit into that position.
                if ((testBit & 0x0001) != 0)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        bool state = false;
                        if (pvtMeasSelArray[j].Value)
                        {
                            state = true;
                        }
                        // index advances by exactly 6 in both branches, so each burst's block
                        // stays aligned at i*6 whether or not it is enabled.
                        m_ViewPvtEnableArray[index++].Value = state;
                    }
                }
                else
                {
                    for (int j = 0; j < 6; j++)
                    {
                        m_ViewPvtEnableArray[index++].Value = false;
                    }
                }
                // The value comes from ViewPvtTestBit, which is masked with a non-negative mask,
                // so this right shift only brings in zero bits.
                testBit = testBit >> 1;
            }
        }
    }
    /// <summary>
    /// Reacts to a change of the selected burst by refreshing the single view parameters from the
    /// per-frequency result arrays. ViewFreqIndexDepInfo has the same body, so any change here must
    /// be mirrored there.
    /// </summary>
    public class ViewBurstIndexDepInfo : DataObjDepInfo
    {
        private GsmCombinedMeasurement m_meas;

        //constructor
        public ViewBurstIndexDepInfo(GsmCombinedMeasurement meas, IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ViewBurstIndex"), data)
        {
            m_meas = meas;
        }

        /// <summary>
        /// Both ViewFreqIndex and ViewBurstIndex are treated as 1-based. The frequency picks which
        /// suffixed arrays to read, and the burst picks the element inside them.
        /// </summary>
        public override void FirstChange()
        {
            Keysight.SA.Data.IIntParameter freqIdxPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewFreqIndex");
            Keysight.SA.Data.IIntParameter burstIdxPara = (Keysight.SA.Data.IIntParameter)_externalObj;
            // The suffix is the 0-based frequency, e.g. ViewFreqIndex 2 reads "PvtTestResult_1",
            // "FirstErrorTime_1" and so on.
            string index = (freqIdxPara.Value - 1).ToString();

            Keysight.SA.Data.IIntParameter viewpvtTestResPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewPvtTestResult");
            Keysight.SA.Data.IIntParameterArray pvtTestResPara = (Keysight.SA.Data.IIntParameterArray)_data.SafeGet("PvtTestResult_" + index);
            Keysight.SA.Data.ITimeParameter view1stErrTimePara = (Keysight.SA.Data.ITimeParameter)_data.SafeGet("View1stErrorTime");
            Keysight.SA.Data.ITimeParameterArray firstTimeErrPara = (Keysight.SA.Data.ITimeParameterArray)_data.SafeGet("FirstErrorTime_" + index);
            Keysight.SA.Data.IIntParameter viewPvTSamplesPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewPvTNumOfSamples");
            Keysight.SA.Data.SAListParameterArray<float> pvtResultTracePara = _data.SafeGet<Keysight.SA.Data.SAListParameterArray<float>>("PvTResultTrace_" + index);
            Keysight.SA.Data.IAmplitudeParameter viewAvgPwrPara = (Keysight.SA.Data.IAmplitudeParameter)_data.SafeGet("ViewAveragedPwr");
            Keysight.SA.Data.IAmplitudeParameterArray powerAvgPara = (Keysight.SA.Data.IAmplitudeParameterArray)_data.SafeGet("AveragedPwr_" + index);
            Keysight.SA.Data.IAmplitudeParameter viewMaxPwrPara = (Keysight.SA.Data.IAmplitudeParameter)_data.SafeGet("ViewCurrentMaxPwr");
            Keysight.SA.Data.IAmplitudeParameterArray currentMaxPwrPara = (Keysight.SA.Data.IAmplitudeParameterArray)_data.SafeGet("CurrentMaxPwr_" + index);
            Keysight.SA.Data.IIntParameter viewOffsetPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewPvTOffset");
            Keysight.SA.Data.IIntParameterArray eachOffsetSampleArr = (Keysight.SA.Data.IIntParameterArray)_data.SafeGet("EachOffsetSamples_" + index);

            // Converts to a 0-based element, e.g. ViewBurstIndex 3 reads element 2. A burst index
            // of 0 or above the array length gives an index outside the arrays.
            int burstIndex = burstIdxPara.Value - 1;
            viewpvtTestResPara.Value = pvtTestResPara[burstIndex].Value;
            view1stErrTimePara.Value = firstTimeErrPara[burstIndex].Value;
            // The sample count is not stored separately; it is the length of the selected burst's
            // trace list.
            viewPvTSamplesPara.Value = ((Keysight.Ccl.Api.UI.ListValue)pvtResultTracePara[burstIndex].Value).Length;
            viewAvgPwrPara.Value = powerAvgPara[burstIndex].Value;
            viewMaxPwrPara.Value = currentMaxPwrPara[burstIndex].Value;
            viewOffsetPara.Value = eachOffsetSampleArr[burstIndex].Value;

            // The measurement is told to refresh its status only after all six view values are
            // written.
            m_meas.SetStatusForUpdate();
        }
    }
    /// <summary>
    /// Same refresh as ViewBurstIndexDepInfo, but triggered by a change of the selected frequency.
    /// Here the frequency comes from the tracked object and the burst from the dictionary.
    /// </summary>
    public class ViewFreqIndexDepInfo : DataObjDepInfo
    {
        private GsmCombinedMeasurement m_meas;

        //constructor
        public ViewFreqIndexDepInfo(GsmCombinedMeasurement meas, IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ViewFreqIndex"), data)
        {
            m_meas = meas;
        }

        public override void FirstChange()
        {
            Keysight.SA.Data.IIntParameter freqIdxPara = (Keysight.SA.Data.IIntParameter)_externalObj;
            Keysight.SA.Data.IIntParameter burstIdxPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewBurstIndex");
            // The 0-based suffix, e.g. ViewFreqIndex 1 reads arrays ending in "_0". The burst
            // index is kept as is, so the same burst position is shown at the new frequency.
            string index = (freqIdxPara.Value - 1).ToString();

            Keysight.SA.Data.IIntParameter viewpvtTestResPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewPvtTestResult");
            Keysight.SA.Data.IIntParameterArray pvtTestResPara = (Keysight.SA.Data.IIntParameterArray)_data.SafeGet("PvtTestResult_" + index);
            Keysight.SA.Data.ITimeParameter view1stErrTimePara = (Keysight.SA.Data.ITimeParameter)_data.SafeGet("View1stErrorTime");
            Keysight.SA.Data.ITimeParameterArray firstTimeErrPara = (Keysight.SA.Data.ITimeParameterArray)_data.SafeGet("FirstErrorTime_" + index);
            Keysight.SA.Data.IIntParameter viewPvTSamplesPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewPvTNumOfSamples");
            Keysight.SA.Data.SAListParameterArray<float> pvtResultTracePara = _data.SafeGet<Keysight.SA.Data.SAListParameterArray<float>>("PvTResultTrace_" + index);
            Keysight.SA.Data.IAmplitudeParameter viewAvgPwrPara = (Keysight.SA.Data.IAmplitudeParameter)_data.SafeGet("ViewAveragedPwr");
            Keysight.SA.Data.IAmplitudeParameterArray powerAvgPara = (Keysight.SA.Data.IAmplitudeParameterArray)_data.SafeGet("AveragedPwr_" + index);
            Keysight.SA.Data.IAmplitudeParameter viewMaxPwrPara = (Keysight.SA.Data.IAmplitudeParameter)_data.SafeGet("ViewCurrentMaxPwr");
            Keysight.SA.Data.IAmplitudeParameterArray currentMaxPwrPara = (Keysight.SA.Data.IAmplitudeParameterArray)_data.SafeGet("CurrentMaxPwr_" + index);
            Keysight.SA.Data.IIntParameter viewOffsetPara = (Keysight.SA.Data.IIntParameter)_data.SafeGet("ViewPvTOffset");
            Keysight.SA.Data.IIntParameterArray eachOffsetSampleArr = (Keysight.SA.Data.IIntParameterArray)_data.SafeGet("EachOffsetSamples_" + index);

            int burstIndex = burstIdxPara.Value - 1;
            viewpvtTestResPara.Value = pvtTestResPara[burstIndex].Value;
            view1stErrTimePara.Value = firstTimeErrPara[burstIndex].Value;
            viewPvTSamplesPara.Value = ((Keysight.Ccl.Api.UI.ListValue)pvtResultTracePara[burstIndex].Value).Length;
            viewAvgPwrPara.Value = powerAvgPara[burstIndex].Value;
            viewMaxPwrPara.Value = currentMaxPwrPara[burstIndex].Value;
            viewOffsetPara.Value = eachOffsetSampleArr[burstIndex].Value;

            m_meas.SetStatusForUpdate();
        }
    }

    /// <summary>
    /// Superiors cover every input of the bitmask, namely the burst count, both test states, both
    /// bitmaps and both backups. A change in any one of them therefore recomputes it.
    /// </summary>
    public class ViewPvtTestBitDepInfo : DataObjDepInfo
    {
        public ViewPvtTestBitDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ViewPvtTestBit"), data,
                                     new string[] {typeof(NumOfBurstsDepInfo).Name,
                                                   "PvtTestStateDepInfo",
                                                   "PvtSecondaryStateDepInfo",
                                                   "PvtTestBitmapDepInfo",
                                                   "PvtTestStateBackupDepInfo",
                                                   "PvtTestBitmapBackupDepInfo"},
                                     typeof(ViewPvtTestBitDepInfo).Name)
        {
        }

        /// <summary>
        /// Builds the burst mask by OR-ing the enabled bitmaps, then drops bits beyond the number
        /// of bursts.
        /// </summary>
        public override void Adjust()
        {
            Keysight.SA.Data.IIntParameter viewTestBitPara = (Keysight.SA.Data.IIntParameter)_externalObj;
            int testBit = 0;

            Keysight.SA.Data.IBooleanParameter pvtTestStatePara = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PvtTestState");
            Keysight.SA.Data.IBooleanParameter pvtScondaryStatePara = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PvtSecondaryState");
            // With PvtTestState off, testBit stays 0, so every burst is reported as not under
            // test.
            if (pvtTestStatePara.Value)
            {
                Keysight.SA.Data.IIntParameterArray pvtTestBitmapArrPara = _data.SafeGet<Keysight.SA.Data.IIntParameterArray>("PvtTestBitmapArray");
                Keysight.SA.Data.IBooleanParameterArray pvtTestStateBackupPara = _data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("PvtTestStateBackup");
                // Element 0 of each array belongs to the first endpoint and element 1 to the
                // second, as used below.
                Keysight.SA.Data.IIntParameterArray pvtTestBitmapBackupArrPara = _data.SafeGet<Keysight.SA.Data.IIntParameterArray>("PvtTestBitmapBackupArray");
                //PVT endpoint0
                {
                    //Eanble check
                    if (pvtTestBitmapArrPara[0].Value != 0)
                    {
                        testBit = testBit | pvtTestBitmapArrPara[0].Value;
                    }
                    //Backup Check
                    if (pvtTestStateBackupPara[0].Value == true)
                    {
                        testBit = testBit | pvtTestBitmapBackupArrPara[0].Value;
                    }
                }
                //PVT endpoint1
                if (pvtScondaryStatePara.Value)
                {
                    //Enable check
                    if (pvtTestBitmapArrPara[1].Value != 0)
                    {
                        testBit = testBit | pvtTestBitmapArrPara[1].Value;
                    }
                    //Backup Check
                    if (pvtTestStateBackupPara[1].Value == true)
                    {
                        testBit = testBit | pvtTestBitmapBackupArrPara[1].Value;
                    }
                }
            }

            int burstCount = DDUtil.ExtractIntVal(_data, "NumOfBursts");
            // Keeps only the low burstCount bits, e.g. NumOfBursts 3 gives (1<<3)-1 = 7 (0b111). A
            // burstCount of 0 gives a mask of 0.
            int maxMask = (1 << burstCount) - 1;

            // Worked case: bitmap[0] = 0b1010 OR backup bitmap[0] = 0b0001 gives 0b1011; with 3
            // bursts the stored value is 0b1011 & 0b111 = 0b011.
            viewTestBitPara.Value = testBit & maxMask;
        }
    }
    /// <summary>
    /// Tracks no parameter of its own; any change in the given superiors, passed as types or as
    /// names, makes Adjust call the measurement's ReprocessCalc.
    /// </summary>
    public class RecalcDepInfo : DependencyInfo
    {
        private GsmCombinedMeasurement m_meas;
        //constructor
        public RecalcDepInfo(GsmCombinedMeasurement meas, Type[] superiors)
            : base(superiors)
        {
            m_meas = meas;
        }
        public RecalcDepInfo(GsmCombinedMeasurement meas, string[] superiors)
            : base(superiors)
        {
            m_meas = meas;
        }
        public override void Adjust()
        {
            m_meas.ReprocessCalc();
        }
    }
    /// <summary>
    /// Tracks the PresetMask boolean and adds no behaviour. The region array classes list it as
    /// their superior, so a change to it triggers their reload.
    /// </summary>
    public class PresetMaskDepInfo : DataObjDepInfo
    {
        public PresetMaskDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PresetMask"), data)
        {
        }
    }
    /// <summary>
    /// Reloads the region enable flags of one frequency slot from the shared RegionParameters list.
    /// The suffix selects the "_n" parameter and the dependency name.
    /// </summary>
    public class RegionStateArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The list is shared with the caller and read by position; it must hold at least 25
        /// RegionParameters, and each element is cast to RegionParameters.
        /// </summary>
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionStateArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT RegionStateArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionStateArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            // The suffix is 0-based and FreqIndex is compared as 1-based, e.g. suffix 0 acts only
            // while FreqIndex is 1.
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            // Adjust does nothing unless the resolver reports an instigator.
            if (_dependencyResolver.Instigator != null)
            {
                // The "as" cast yields null when FreqIndex is missing or of another type, and the
                // null check then skips the reload.
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //RegionState
                        ExternalObject[i].Value = newRegPara.IsEnable;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Keeps the region start times of one frequency slot in step with their stop times, and
    /// reloads them on preset.
    /// </summary>
    public class RegionStartTimeArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly Keysight.SA.Data.ITimeParameterArray m_StartTimeArray;
        private readonly Keysight.SA.Data.ITimeParameterArray m_StopTimeArray;
        private readonly int m_index;
        public RegionStartTimeArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT StartTimeArray_" + suffix.ToString(),
                   new string[] { "RegionStopTimeArrayDepInfo" + suffix.ToString(), typeof(PresetMaskDepInfo).Name }, "RegionStartTimeArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_StartTimeArray = data["PvT StartTimeArray_" + suffix.ToString()] as Keysight.SA.Data.ITimeParameterArray;
            m_StopTimeArray = data["PvT StopTimeArray_" + suffix.ToString()] as Keysight.SA.Data.ITimeParameterArray;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            // The instigator type picks the action: a stop-time change clamps, a preset reloads,
            // and any other instigator does nothing.
            if (_dependencyResolver.Instigator is RegionStopTimeArrayDepInfo)
            {
                // The loop uses the start array's Count and indexes the stop array with the same
                // i, so both arrays must be the same length.
                for (int i = 0; i < m_StartTimeArray.Value.Count; i++)
                {
                    //check if start > stop
                    if (m_StartTimeArray[i].Value > m_StopTimeArray[i].Value)
                    {
                        m_StartTimeArray[i].Value = m_StopTimeArray[i].Value;
                    }
                }
            }
            else if (_dependencyResolver.Instigator is PresetMaskDepInfo)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //StartTime
                        ExternalObject[i].Value = newRegPara.StartTime;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Mirror of RegionStartTimeArrayDepInfo that keeps the stop times of one frequency slot from
    /// falling below the start times.
    /// </summary>
    public class RegionStopTimeArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly Keysight.SA.Data.ITimeParameterArray m_StopTimeArray;
        private readonly Keysight.SA.Data.ITimeParameterArray m_StartTimeArray;
        private readonly int m_index;
        public RegionStopTimeArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT StopTimeArray_" + suffix.ToString(),
                   new string[] { "RegionStartTimeArrayDepInfo" + suffix.ToString(), typeof(PresetMaskDepInfo).Name }, "RegionStopTimeArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_StopTimeArray = data["PvT StopTimeArray_" + suffix.ToString()] as Keysight.SA.Data.ITimeParameterArray;
            m_StartTimeArray = data["PvT StartTimeArray_" + suffix.ToString()] as Keysight.SA.Data.ITimeParameterArray;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            // When the start array instigated the change, each stop below its start is raised to
            // it, e.g. start 12 and stop 8 becomes stop 12. The edited start value is kept.
            if (_dependencyResolver.Instigator is RegionStartTimeArrayDepInfo)
            {
                for (int i = 0; i < m_StopTimeArray.Value.Count; i++)
                {
                    //check if stop < start
                    if (m_StopTimeArray[i].Value < m_StartTimeArray[i].Value)
                    {
                        m_StopTimeArray[i].Value = m_StartTimeArray[i].Value;
                    }
                }
            }
            else if (_dependencyResolver.Instigator is PresetMaskDepInfo)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //StopTime
                        ExternalObject[i].Value = newRegPara.StopTime;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reloads the upper-limit fail condition of all 25 regions for one frequency slot, with the
    /// same FreqIndex gate as the other region classes.
    /// </summary>
    public class RegionUpperFailConditionArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionUpperFailConditionArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT UpperFailConditionArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionUpperFailConditionArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //Upper FC
                        ExternalObject[i].Value = newRegPara.UpperLimitFailCondition;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Reloads the upper absolute limit start of all 25 regions for one frequency slot when the
    /// slot matches FreqIndex.
    /// </summary>
    public class RegionUpperAbsStartArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionUpperAbsStartArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT UpperAbsStartArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionUpperAbsStartArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //UpperAbsStart
                        ExternalObject[i].Value = newRegPara.UpperAbsLimitStart;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Reloads the flag marking each upper absolute stop as equal to its start, for all 25 regions
    /// of the matching slot.
    /// </summary>
    public class RegionUpperAbsStopAutoArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionUpperAbsStopAutoArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT UpperAbsStopAutoArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionUpperAbsStopAutoArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //Abs Stop Same As start
                        ExternalObject[i].Value = newRegPara.IsUpperAbsLimitStopSame;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Reloads the upper absolute limit stop of all 25 regions; the stored value is copied as is,
    /// whatever the matching stop-auto flag says.
    /// </summary>
    public class RegionUpperAbsStopArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionUpperAbsStopArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT UpperAbsStopArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionUpperAbsStopArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //UpperAbsStop
                        ExternalObject[i].Value = newRegPara.UpperAbsLimitStop;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Reloads the upper relative limit start of all 25 regions for the frequency slot that matches
    /// FreqIndex.
    /// </summary>
    public class RegionUpperRelStartArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionUpperRelStartArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT UpperRelStartArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionUpperRelStartArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //UpperRelLimitStart
                        ExternalObject[i].Value = newRegPara.UpperRelLimitStart;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Reloads the flag marking each upper relative stop as equal to its start, for all 25 regions
    /// of the matching slot.
    /// </summary>
    public class RegionUpperRelStopAutoArrayDepInfo : ParameterArrayDepInfo
    {

        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionUpperRelStopAutoArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT UpperRelStopAutoArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionUpperRelStopAutoArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //RegionUpperRelStop Same As Start
                        ExternalObject[i].Value = newRegPara.IsUpperRelLimitStopSame;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Reloads the upper relative limit stop of all 25 regions of the matching slot, copied
    /// directly from the stored list.
    /// </summary>
    public class RegionUpperRelStopArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionUpperRelStopArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT UpperRelStopArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionUpperRelStopArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //UpperRelLimitStop
                        ExternalObject[i].Value = newRegPara.UpperRelLimitStop;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Reloads the lower-limit fail condition of all 25 regions for one frequency slot, gated on an
    /// instigator and on FreqIndex like the other region classes.
    /// </summary>
    public class RegionLowerFailConditionArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ArrayList m_OldRegionParameterList;
        private readonly int m_index;
        public RegionLowerFailConditionArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
            : base(data, "PvT LowerFailConditionArray_" + suffix.ToString(),
                   new string[] { typeof(PresetMaskDepInfo).Name }, "RegionLowerFailConditionArrayDepInfo" + suffix.ToString())
        {
            m_OldRegionParameterList = regParams;
            m_index = suffix + 1;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                Keysight.SA.Data.IIntParameter freqIndex = (_data["FreqIndex"] as Keysight.SA.Data.IIntParameter);
                if (freqIndex != null && freqIndex.Value == m_index)
                {
                    for (int i = 0; i < 25; i++)
                    {
                        RegionParameters newRegPara = (RegionParameters)m_OldRegionParameterList[i];
                        //Lower FC
                        ExternalObject[i].Value = newRegPara.LowerLimitFailCondition;
                    }

                }
            }
        }
    }


    #endregion
}
