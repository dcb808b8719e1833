/*
 * Dependency-info classes tie spurious-emission range parameters together through the
 * DataObjDepInfo and ParameterArrayDepInfo bases. List parameters and per-range arrays for state,
 * filter type and attenuation mode are kept mirrored. On FirstChange, a list's elements are copied
 * into its array, and Adjust then rebuilds the list from every array element. The attenuation and
 * RF power range array classes set the matching mode element to false the first time a value
 * changes. Other classes apply radio-standard measurement defaults and decide, for the low-band
 * switch bypass, whether the enabled ranges lie above the platform's microwave minimums.
 */
using System;
using System.Collections;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.Types;
using BriroDor.Vsa.UI;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Low-band switch bypass dependency for this measurement. Its only custom logic is
    /// IsMicrowavePath, which compares the enabled ranges with limits from the platform database.
    /// </summary>
    public class LowBandSwitchBypassSpurDepInfo : LowBandSwitchBypassDepInfo
    {
        /// <summary>
        /// Superior names passed to the base: the microwave path control, preamp band, preamp
        /// on/off and range state dep infos by type name. It also lists start and stop frequency
        /// dep info names for indices 0 through 19.
        /// </summary>
        private static readonly string[] m_superiors = new string[] { 
            typeof(MicrowavePathControlDepInfo).Name,
            typeof(InternalPreampBandDepInfo).Name,
            typeof(InternalPreampOnOffDepInfo).Name,
            typeof(SpurRangeStateArrayDepInfo).Name,
            "RangeStartFrequencyDepInfo_0", 
            "RangeStartFrequencyDepInfo_1", 
            "RangeStartFrequencyDepInfo_2", 
            "RangeStartFrequencyDepInfo_3", 
            "RangeStartFrequencyDepInfo_4", 
            "RangeStartFrequencyDepInfo_5", 
            "RangeStartFrequencyDepInfo_6", 
            "RangeStartFrequencyDepInfo_7", 
            "RangeStartFrequencyDepInfo_8",
            "RangeStartFrequencyDepInfo_9", 
            "RangeStartFrequencyDepInfo_10", 
            "RangeStartFrequencyDepInfo_11", 
            "RangeStartFrequencyDepInfo_12", 
            "RangeStartFrequencyDepInfo_13", 
            "RangeStartFrequencyDepInfo_14", 
            "RangeStartFrequencyDepInfo_15", 
            "RangeStartFrequencyDepInfo_16", 
            "RangeStartFrequencyDepInfo_17",
            "RangeStartFrequencyDepInfo_18", 
            "RangeStartFrequencyDepInfo_19",
            "RangeStopFrequencyDepInfo_0", 
            "RangeStopFrequencyDepInfo_1", 
            "RangeStopFrequencyDepInfo_2", 
            "RangeStopFrequencyDepInfo_3", 
            "RangeStopFrequencyDepInfo_4", 
            "RangeStopFrequencyDepInfo_5", 
            "RangeStopFrequencyDepInfo_6", 
            "RangeStopFrequencyDepInfo_7",
            "RangeStopFrequencyDepInfo_8", 
            "RangeStopFrequencyDepInfo_9", 
            "RangeStopFrequencyDepInfo_10", 
            "RangeStopFrequencyDepInfo_11", 
            "RangeStopFrequencyDepInfo_12", 
            "RangeStopFrequencyDepInfo_13", 
            "RangeStopFrequencyDepInfo_14", 
            "RangeStopFrequencyDepInfo_15", 
            "RangeStopFrequencyDepInfo_16", 
            "RangeStopFrequencyDepInfo_17",
            "RangeStopFrequencyDepInfo_18", 
            "RangeStopFrequencyDepInfo_19" }; 

        public LowBandSwitchBypassSpurDepInfo(
                            IDataDictionary dic)
            : base(dic, m_superiors)
        {
        }

        /// <summary>
        /// Empty override, so this class adds no data objects of its own.
        /// </summary>
        protected override void InitializeCustomDataObjects(IDataDictionary dataDictionary)
        {
        }

        /// <summary>
        /// Returns true only when the platform database holds both microwave minimum entries and
        /// both values collected from the enabled ranges are strictly greater than them. Without
        /// either key it returns false.
        /// </summary>
        public override bool IsMicrowavePath()
        {
            bool returnValue = false;

            Hashtable platformDB = _data.SafeGet<Hashtable>(BriroDor.PlatformDatabase.CommonDataNames.PlatformDatabase);
            if (platformDB.ContainsKey(BriroDor.PlatformDatabase.CommonDataNames.UWStartFreqMin) && 
                platformDB.ContainsKey(BriroDor.PlatformDatabase.CommonDataNames.UWStopFreqMin))
            {
                // Both entries are unboxed straight to double, so they must be stored as boxed
                // doubles for the casts to succeed.
                double uwStartFreqMin = (double)platformDB[BriroDor.PlatformDatabase.CommonDataNames.UWStartFreqMin];
                double uwStopFreqMin = (double)platformDB[BriroDor.PlatformDatabase.CommonDataNames.UWStopFreqMin];

                IBooleanParameterArray rangeState = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
                IFrequencyParameterArray rangeStartFrequencys = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
                IFrequencyParameterArray rangeStopFrequencys = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);

                // Both values start at double.MaxValue. If no range is enabled they stay there,
                // exceed both platform minimums and the method returns true.
                double minFrequency = double.MaxValue;
                double maxFrequency = double.MaxValue;
                // Walks c_NumberOfRanges entries, so the state, start and stop arrays must each
                // have at least that many elements.
                for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                {
                    // Disabled ranges are skipped, and only enabled ranges can lower the collected
                    // values.
                    if (rangeState[i].Value)
                    {
                        if (minFrequency > rangeStartFrequencys[i].Value)
                        {
                            minFrequency = rangeStartFrequencys[i].Value;
                        }
                        if (maxFrequency > rangeStopFrequencys[i].Value)
                        {
                            maxFrequency = rangeStopFrequencys[i].Value;
                        }
                    }
                }

                if (minFrequency > uwStartFreqMin && maxFrequency > uwStopFreqMin)
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }
    }

    /// <summary>
    /// Data dependency of the radio standard.
    /// </summary>
    public class RadioStandardDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The radio standard parameter is the governed data object. measMode and the settings
        /// object are kept so FirstChange can use them.
        /// </summary>
        public RadioStandardDepInfo(IEnumParameter radioStandard, MeasMode measMode,
                                    SpuriousEmissionRadioStandardDefaultSettings radioStandardSettings)
            : base(radioStandard)
        {
            // define local data
            m_radioStandard = radioStandard;
            m_measMode = measMode;
            m_radioStandardSettings = radioStandardSettings;
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// First time the user modifies the radio standard, set the K3 per measurement state data members to real RFX.
        /// </summary>
        public override void FirstChange()
        {
            // we need to have real RFX in measurement state - overwrite whatever is there
            if (m_measMode == MeasMode.Measurement && m_radioStandard != null)
            {
                // The enum value is cast to RadioStandard before the defaults are applied. Outside
                // Measurement mode, or with a null parameter, nothing is written.
                m_radioStandardSettings.SetMeasurementDefault((RadioStandard)m_radioStandard.Value);
            }
        }

        private IEnumParameter m_radioStandard;
        private MeasMode m_measMode;
        private SpuriousEmissionRadioStandardDefaultSettings m_radioStandardSettings;
    }

    /// <summary>
    /// Shared dependency that will callback for all dependent parameter array state changes
    /// </summary>
    public class SpurRangeStateArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Wraps the range state array under its own type, which SpurRangeStateListDepInfo and
        /// LowBandSwitchBypassSpurDepInfo both name as a superior.
        /// </summary>
        public SpurRangeStateArrayDepInfo(IBooleanParameterArray rangeStateArray)
            : base(rangeStateArray)
        {
        }
    }

    /// <summary>
    /// Dependency info class for the range state list.
    /// </summary>
    public class SpurRangeStateListDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The list parameter is governed, with SpurRangeStateArrayDepInfo as its superior type.
        /// The array is the per-range copy that is kept in step with the list.
        /// </summary>
        public SpurRangeStateListDepInfo(IListParameter rangeStateList, IBooleanParameterArray rangeStateArray)
            : base(rangeStateList, new Type[] {typeof(SpurRangeStateArrayDepInfo)})
        {
            m_rangeStateList = rangeStateList;
            m_rangeStateArray = rangeStateArray;
        }

        /// <summary>
        /// First time the range state list is set update the range state.
        /// </summary>
        public override void FirstChange()
        {
            ListValue rangeState = m_rangeStateList.Value;
            // Copies only as many elements as the list holds, casting each one to bool. Adjust
            // then rewrites the list from the full array. For example, a 3-element list sets
            // ranges 0 to 2, and the rebuilt list has c_NumberOfRanges entries, the rest taken
            // from the array's existing values.
            for (int i = 0; i < rangeState.Length; i++)
            {
                m_rangeStateArray[i].Value = (bool)rangeState[i];
            }

            Adjust();
        }

        /// <summary>
        /// If the range state array changes update the back pointing range state list.
        /// </summary>
        public override void Adjust()
        {
            // Always builds c_NumberOfRanges entries, so the array must have at least that many
            // elements, and the list is replaced with a new ListValue each time.
            bool[] rangeState = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                rangeState[i] = m_rangeStateArray[i].Value;
            }

            m_rangeStateList.Value = new ListValue(rangeState);
        }

        private IListParameter m_rangeStateList;
        private IBooleanParameterArray m_rangeStateArray;
    }

    /// <summary>
    /// Shared dependency that will callback for all dependent parameter array filter type changes.
    /// </summary>
    public class SpurRangeFilterTypeListDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Unlike the state list, the superiors here are supplied by the caller as names.
        /// </summary>
        public SpurRangeFilterTypeListDepInfo(IListParameter rangeFilterTypeList, IEnumParameterArray rangeFilterTypeArray, string[] superiors)
            : base(rangeFilterTypeList, superiors)
        {
            m_rangeFilterTypeList = rangeFilterTypeList;
            m_rangeFilterTypeArray = rangeFilterTypeArray;
        }

        /// <summary>
        /// First time the range filter type list is set update the range filter type.
        /// </summary>
        public override void FirstChange()
        {
            ListValue rangeFilterType = m_rangeFilterTypeList.Value;
            for (int i = 0; i < rangeFilterType.Length; i++)
            {
                // Each list element is cast to FilterType before it is stored, so the list must
                // hold that enum.
                m_rangeFilterTypeArray[i].Value = (FilterType)rangeFilterType[i];
            }

            Adjust();
        }

        /// <summary>
        /// If the range filter type array changes update the back pointing range filter type list.
        /// </summary>
        public override void Adjust()
        {
            // The rebuilt list always has c_NumberOfRanges entries, each cast to FilterType.
            FilterType[] rangeFilterType = new FilterType[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                rangeFilterType[i] = (FilterType)m_rangeFilterTypeArray[i].Value;
            }

            m_rangeFilterTypeList.Value = new ListValue(rangeFilterType);
        }

        private IListParameter m_rangeFilterTypeList;
        private IEnumParameterArray m_rangeFilterTypeArray;
    }

    /// <summary>
    /// Shared dependency that will callback for all dependent parameter array filter type changes.
    /// </summary>
    public class SpurRangeFilterTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Per-element filter type dependency that stores the caller's name in the inherited _name
        /// field.
        /// </summary>
        public SpurRangeFilterTypeDepInfo(string name, IEnumParameter filterType)
            : base(filterType)
        {
            _name = name;
        }
    }

    /// <summary>
    /// Shared dependency that will callback for all dependent parameter array state changes
    /// </summary>
    public class SpurRangeAttenuationArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The mode array is indexed in step with the attenuation array, so element i of each
        /// refers to the same range.
        /// </summary>
        public SpurRangeAttenuationArrayDepInfo(IRelativeAmplitudeParameterArray rangeAttenuationArray, IBooleanParameterArray rangeAttenuationModeArray)
            : base(rangeAttenuationArray)
        {
            m_rangeAttenuationModeArray = rangeAttenuationModeArray;
        }
        /// <summary>
        /// The first change to an attenuation element sets the mode element at the same index to
        /// false. Other ranges are untouched.
        /// </summary>
        public override void  ElementFirstChanged(int indexThatChanged)
        {
            m_rangeAttenuationModeArray[indexThatChanged].Value = false;
        }
        IBooleanParameterArray m_rangeAttenuationModeArray;
    }

    /// <summary>
    /// Dependency info class for the range attenuation mode list.
    /// </summary>
    public class SpurRangeAttenuationModeListDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Mirrors the attenuation mode array into a list parameter; the superiors are supplied by
        /// the caller as names.
        /// </summary>
        public SpurRangeAttenuationModeListDepInfo(IListParameter rangeAttenuationModeList, IBooleanParameterArray rangeAttenuationModeArray, string[] superiors)
            : base(rangeAttenuationModeList, superiors)
        {
            m_rangeAttenuationModeList = rangeAttenuationModeList;
            m_rangeAttenuationModeArray = rangeAttenuationModeArray;
        }

        /// <summary>
        /// First time the range attenuation mode list is set update the range attenuation mode array.
        /// </summary>
        public override void FirstChange()
        {
            ListValue rangeAttenuationMode = m_rangeAttenuationModeList.Value;
            // Copies list elements into the mode array as bool, up to the list's length. Adjust
            // then pads the list back to the full range count from the array.
            for (int i = 0; i < rangeAttenuationMode.Length; i++)
            {
                m_rangeAttenuationModeArray[i].Value = (bool)rangeAttenuationMode[i];
            }

            Adjust();
        }

        /// <summary>
        /// If the range attenuation mode array changes update the back pointing range attenuation mode list.
        /// </summary>
        public override void Adjust()
        {
            // Rebuilds the list from all c_NumberOfRanges mode elements.
            bool[] rangeAttenuationMode = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                rangeAttenuationMode[i] = m_rangeAttenuationModeArray[i].Value;
            }

            m_rangeAttenuationModeList.Value = new ListValue(rangeAttenuationMode);
        }

        private IListParameter m_rangeAttenuationModeList;
        private IBooleanParameterArray m_rangeAttenuationModeArray;
    }

    /// <summary>
    /// Shared dependency that will callback for all dependent parameter array attenuation mode changes.
    /// </summary>
    public class SpurRangeAttenuationModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Per-element attenuation mode dependency that stores the caller's name in the inherited
        /// _name field.
        /// </summary>
        public SpurRangeAttenuationModeDepInfo(string name, IBooleanParameter attenuationMode)
            : base(attenuationMode)
        {
            _name = name;
        }
    }

    /// <summary>
    /// Follows the attenuation array pattern for RF power range values and their companion mode
    /// array.
    /// </summary>
    public class SpurRangeRfPowerRangeArrayDepInfo : ParameterArrayDepInfo
    {
        public SpurRangeRfPowerRangeArrayDepInfo(IAmplitudeParameterArray rangeRfPowerRangeArray, IBooleanParameterArray rangeRfPowerRangeModeArray)
            : base(rangeRfPowerRangeArray)
        {
            m_rangeRfPowerRangeModeArray = rangeRfPowerRangeModeArray;
        }

        /// <summary>
        /// The first change to a power range element sets the mode element at the same index to
        /// false, and other ranges keep their mode.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            m_rangeRfPowerRangeModeArray[indexThatChanged].Value = false;
        }

        IBooleanParameterArray m_rangeRfPowerRangeModeArray;
    }

}
