/*
 * Dependency objects that keep a set of measurement parameters consistent: a pre-ADC filter
 * bandwidth derived from the IF bandwidth and filter type, and per-region start time, stop time,
 * state and idle-interval values held both as parameter arrays and as list parameters. Every class
 * except those built on RegionLimitArrayDepInfoBase passes its base a list of superior dependency
 * types. Each class overrides Adjust, and list classes also FirstChange, to rewrite its own
 * parameter from the others. Array classes clamp start against stop one element at a time. List
 * classes rebuild the list from the array, and their FirstChange pushes edited list values back
 * into the array. BS variants take element 0 of the list-parameter arrays and MS variants element
 * 1. The BS stop-time classes branch on the resolver's Instigator to decide whether stop follows
 * start plus interval, is raised to start, or is copied across.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Graph;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Instrument.Shared;

namespace BriroDor.Measurements.PvT1xev
{
    #region PreAdcFilterBwDepInfo
    /// <summary>
    /// Derives the pre-ADC filter bandwidth; runs after the IF bandwidth, the IF filter type and the
    /// filter on/off dependencies, which are listed as superiors.
    /// </summary>
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passed to the base as superiors, which orders this object after the dependencies for the
        /// IF bandwidth, the IF filter type and the on/off flag that Adjust reads.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[] { typeof(InfoBWDepInfo), typeof(InfoBWTypeDepInfo), typeof(PreAdcFilterOnOffDepInfo) };
        private readonly IFrequencyParameter m_IFBW;
        private readonly IEnumParameter m_IFBWType;
        private readonly IFrequencyParameter m_PreAdcFilterBw;
        private readonly IBooleanParameter m_PreAdcFilterBwOnOff;
        private readonly Hashtable m_Platform;

        /// <summary>
        /// The output parameter is looked up twice under the same key, once as the base's target
        /// and once for the field that Adjust writes.
        /// </summary>
        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff");
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        /// <summary>
        /// Worked values: with the filter off, the result is 10e6 whatever the IF settings. With it
        /// on, Gaussian and an IF BW of 1e6 give 2.5e6. With it on, any other filter type and the
        /// same IF BW give 1.25e6. The else branch takes every non-Gaussian value, not only
        /// Flattop.
        /// </summary>
        public override void Adjust()
        {
            // When PreAdcFilterBwOnOff = off, the PreAdcFilterBW is set to external ADC's range
            if (!m_PreAdcFilterBwOnOff.Value)
                m_PreAdcFilterBw.Value = 10e6;
            else
                // When PreAdcFilterBwOnOff = on, the PreAdcFilterBw changes based on IF filter type and IF bandwidth
                // PreAdcFilterBw is basically SPAandU filter which is set to 2.5 * IF BW in Gaussian and 1.25 * IF BW in Flattop
                if ((RBWType)m_IFBWType.Value == RBWType.Gaussian)
                    m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
                else
                    m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
        }
    }
    #endregion

    /// <summary>
    /// Registers one parameter array with the base, with no superiors and no overrides, so
    /// subclasses differ only in the dictionary key that supplies the array.
    /// </summary>
    public abstract class RegionLimitArrayDepInfoBase : ParameterArrayDepInfo
    {
        private readonly IParameterArray m_Array;

        public RegionLimitArrayDepInfoBase(IParameterArray array)
            : base(array)
        {
            m_Array = array;
        }
    }

    public abstract class RegionStartTimeArrayDepInfoBase : ParameterArrayDepInfo
    {
        private readonly ITimeParameterArray m_StartTimeArray;
        private readonly ITimeParameterArray m_StopTimeArray;

        public RegionStartTimeArrayDepInfoBase(ITimeParameterArray startTimeArray, ITimeParameterArray stopTimeArray, Type[] superiors)
            : base(startTimeArray, superiors)
        {
            m_StartTimeArray = startTimeArray;
            m_StopTimeArray = stopTimeArray;
        }

        /// <summary>
        /// Enforces start &lt;= stop per element by lowering start. Worked: start 5e-4 with stop
        /// 3e-4 becomes 3e-4, while start 1e-4 with stop 3e-4 is left alone. The count comes from
        /// the start array, so the stop array needs at least as many elements.
        /// </summary>
        public override void Adjust()
        {
            for (Int32 i = 0; i < m_StartTimeArray.Value.Count; i++)
            {
                if (m_StartTimeArray[i].Value > m_StopTimeArray[i].Value)
                {
                    m_StartTimeArray[i].Value = m_StopTimeArray[i].Value;
                }
            }
        }
    }

    public abstract class RegionStopTimeArrayDepInfoBase : ParameterArrayDepInfo
    {
        private readonly ITimeParameterArray m_StopTimeArray;
        private readonly ITimeParameterArray m_StartTimeArray;

        public RegionStopTimeArrayDepInfoBase(ITimeParameterArray stopTimeArray, ITimeParameterArray startTimeArray, Type[] superiors)
            : base(stopTimeArray, superiors)
        {
            m_StopTimeArray = stopTimeArray;
            m_StartTimeArray = startTimeArray;
        }

        /// <summary>
        /// Mirror of the start-time rule, raising stop instead. Worked: stop 2e-4 with start 6e-4
        /// becomes 6e-4. The count comes from the stop array, so the start array must be at least
        /// as long.
        /// </summary>
        public override void Adjust()
        {
            for (Int32 i = 0; i < m_StopTimeArray.Value.Count; i++)
            {
                if (m_StopTimeArray[i].Value < m_StartTimeArray[i].Value)
                {
                    m_StopTimeArray[i].Value = m_StartTimeArray[i].Value;
                }
            }
        }
    }

    /// <summary>
    /// Keeps a list parameter and a parameter array holding the same values in step. arrayType is
    /// the element type used when Adjust rebuilds the list, for example Boolean for states or
    /// Double for times.
    /// </summary>
    public abstract class RegionLimitListDepInfoBase : DataObjDepInfo
    {
        /// <summary>
        /// Public so subclass overrides of FirstChange can read and rewrite the list before the
        /// base copies it.
        /// </summary>
        public readonly IListParameter m_ListParam;
        public readonly IParameterArray m_Array;
        public readonly Type m_ArrayType;

        public RegionLimitListDepInfoBase(IListParameter listParam, IParameterArray array, Type arrayType, Type[] superiors)
            : base(listParam, superiors)
        {
            m_ListParam = listParam;
            m_Array = array;
            m_ArrayType = arrayType;
        }

        /// <summary>
        /// Copies only the overlapping prefix into the array. If the lengths then differ, Adjust
        /// makes the list match the array. Worked: a 5-item list against a 3-element array copies 3
        /// items and trims the list to 3. A 2-item list copies 2 items and grows the list to 3,
        /// taking the third value from the array.
        /// </summary>
        public override void FirstChange()
        {
            for (int i = 0; i < m_ListParam.Value.Length; i++)
            {
                // Update other settings
                if (i < m_Array.Value.Count)
                {
                    m_Array[i].Value = m_ListParam.Value[i];
                }
            }

            if (m_ListParam.Value.Length != m_Array.Value.Count)
            {
                Adjust();
            }
        }

        /// <summary>
        /// Always rebuilds the whole list from the array, so after it runs the list has exactly the
        /// array's length and values.
        /// </summary>
        public override void Adjust()
        {
            // A typed array of m_ArrayType, not object[], so the new ListValue carries Boolean or
            // Double elements as the subclass chose.
            Array tempArray = Array.CreateInstance(m_ArrayType, m_Array.Value.Count);

            for (Int32 i = 0; i < m_Array.Value.Count; i++)
            {
                tempArray.SetValue(m_Array[i].Value, i);
            }

            m_ListParam.Value = new ListValue(tempArray);
        }
    }
    // State on/off array
    public class RegionUpperStateArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Upper and lower state arrays exist separately for BS and MS; each only registers its
        /// array under its own key.
        /// </summary>
        public RegionUpperStateArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRegionStateArray_BS"))
        {

        }
    }

    public class RegionLowerStateArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerStateArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRegionStateArray_BS"))
        {

        }
    }

    public class RegionUpperStateArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperStateArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRegionStateArray_MS"))
        {

        }
    }

    public class RegionLowerStateArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerStateArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRegionStateArray_MS"))
        {

        }
    }

    // State on/off list
    public class RegionUpperStateListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Takes element 0 of the list-parameter array and names the matching BS state array as
        /// superior, so the list is rebuilt after that array is adjusted.
        /// </summary>
        public RegionUpperStateListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_UpperRegionStateListArray")[0], data.SafeGet<IParameterArray>("PvT_UpperRegionStateArray_BS"), typeof(Boolean), new Type[] { typeof(RegionUpperStateArrayDepInfo_BS) })
        {

        }
    }

    public class RegionLowerStateListDepInfo_BS : RegionLimitListDepInfoBase
    {
        public RegionLowerStateListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerRegionStateListArray")[0], data.SafeGet<IParameterArray>("PvT_LowerRegionStateArray_BS"), typeof(Boolean), new Type[] { typeof(RegionLowerStateArrayDepInfo_BS) })
        {

        }
    }

    public class RegionUpperStateListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Same pairing as the BS class but with element 1 of the list-parameter array and the MS
        /// state array.
        /// </summary>
        public RegionUpperStateListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_UpperRegionStateListArray")[1], data.SafeGet<IParameterArray>("PvT_UpperRegionStateArray_MS"), typeof(Boolean), new Type[] { typeof(RegionUpperStateArrayDepInfo_MS) })
        {

        }
    }

    public class RegionLowerStateListDepInfo_MS : RegionLimitListDepInfoBase
    {
        public RegionLowerStateListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerRegionStateListArray")[1], data.SafeGet<IParameterArray>("PvT_LowerRegionStateArray_MS"), typeof(Boolean), new Type[] { typeof(RegionLowerStateArrayDepInfo_MS) })
        {

        }
    }

    public class ActiveSlotUpperMaskStateDepInfo : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Active-slot mask states use the same plain array registration as the region state
        /// arrays.
        /// </summary>
        public ActiveSlotUpperMaskStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PVT_ActiveSlotUpperMaskState"))
        {
        }
    }

    public class ActiveSlotLowerMaskStateDepInfo : RegionLimitArrayDepInfoBase
    {
        public ActiveSlotLowerMaskStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PVT_ActiveSlotLowerMaskState"))
        {
        }
    }

    // Start time array
    public class RegionStartTimeArrayDepInfo_BS : RegionStartTimeArrayDepInfoBase
    {
        /// <summary>
        /// Clamps the BS start array to the BS stop array and orders itself after the BS stop-array
        /// dependency.
        /// </summary>
        public RegionStartTimeArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS"), data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS"), new Type[] { typeof(RegionStopTimeArrayDepInfo_BS) })
        {

        }
    }

    public class RegionStartTimeArrayDepInfo_MS : RegionStartTimeArrayDepInfoBase
    {
        public RegionStartTimeArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_MS"), data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_MS"), new Type[] { typeof(RegionStopTimeArrayDepInfo_MS) })
        {

        }
    }

    // Start time list
    public class RegionStartTimeListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Element 0 of the start-time list is paired with the BS start array, and the list is
        /// rebuilt as Double values after that array settles.
        /// </summary>
        public RegionStartTimeListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_StartTimeListArray")[0], data.SafeGet<IParameterArray>("PvT_StartTimeArray_BS"), typeof(Double), new Type[] { typeof(RegionStartTimeArrayDepInfo_BS) })
        {

        }

        /// <summary>
        /// Limits each list value to the range -10e-3 to 10e-3 before the base copies values into
        /// the array.
        /// </summary>
        public override void FirstChange()
        {
            Array startTimeArray = Array.CreateInstance(typeof(Double), m_ListParam.Value.Length);
            for (int i = 0; i < m_ListParam.Value.Length; i++)
            {
                // Worked: 0.02 becomes 0.01, -0.5 becomes -0.01, and 0.004 is kept.
                if ((Double)m_ListParam.Value[i] > 10e-3)
                    startTimeArray.SetValue(10e-3, i);
                else if ((Double)m_ListParam.Value[i] < -10e-3)
                    startTimeArray.SetValue(-10e-3, i);
                else
                    startTimeArray.SetValue((Double)m_ListParam.Value[i], i);
            }
            // The clamped list is written first so the base FirstChange copies clamped values, not
            // the raw edit, into the start array.
            m_ListParam.Value = new ListValue(startTimeArray);

            base.FirstChange();
        }
    }


    public class RegionStartTimeListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Unlike the BS list, there is no clamping override here, so base FirstChange copies list
        /// values to the MS array unchanged.
        /// </summary>
        public RegionStartTimeListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_StartTimeListArray")[1], data.SafeGet<IParameterArray>("PvT_StartTimeArray_MS"), typeof(Double), new Type[] { typeof(RegionStartTimeArrayDepInfo_MS) })
        {

        }
    }
    public class ActiveSlotStartTimeDepInfo : RegionStartTimeArrayDepInfoBase
    {
        /// <summary>
        /// Applies the start &lt;= stop rule to the active-slot start and stop time arrays, after
        /// ActiveSlotStopTimeDepInfo.
        /// </summary>
        public ActiveSlotStartTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStartTime"), data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStopTime"), new Type[] { typeof(ActiveSlotStopTimeDepInfo) })
        {

        }
    }

    // Stop time array
    public class RegionStopTimeArrayDepInfo_MS : RegionStopTimeArrayDepInfoBase
    {

        /// <summary>
        /// Raises the MS stop time to the MS start time where it is lower, ordered after the MS
        /// start-array dependency.
        /// </summary>
        public RegionStopTimeArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_MS"), data.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_MS"), new Type[] { typeof(RegionStartTimeArrayDepInfo_MS) })
        {

        }
    }

    // Stop time list
    public class RegionStopTimeListDepInfo_BS : DataObjDepInfo
    {
        /// <summary>
        /// The five types whose names Adjust compares against the instigator. Each branch there
        /// handles one of them.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[] { typeof(IdleSlotIntervalListArrayDepInfo), 
                                                                  typeof(IdleSlotIntervalArrayDepInfo),
                                                                  typeof(RegionStartTimeListDepInfo_BS),
                                                                  typeof(RegionStartTimeArrayDepInfo_BS),
                                                                  typeof(RegionStopTimeArrayDepInfo_BS) };
        private readonly ITimeParameterArray m_StartTimeArray;
        private readonly ITimeParameterArray m_StopTimeArray;
        private readonly ITimeParameterArray m_IntervalArray;
        private readonly IListParameter m_ListStartTimeArray;
        private readonly IListParameter m_ListStopTimeArray;
        private readonly IListParameter m_ListintervalArray;

        /// <summary>
        /// Holds the BS start, stop and interval values both as arrays and as element 0 of their
        /// list-parameter arrays, and writes to all six.
        /// </summary>
        public RegionStopTimeListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_StopTimeListArray")[0], data, m_superiors)
        {
            m_StopTimeArray = data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS");
            m_StartTimeArray = data.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS");
            m_IntervalArray = data.SafeGet<ITimeParameterArray>("PVT_IdleSlotIntervalArray");
            m_ListStartTimeArray = data.SafeGet<ListParameterArray>("PvT_StartTimeListArray")[0];
            m_ListStopTimeArray = data.SafeGet<ListParameterArray>("PvT_StopTimeListArray")[0];
            m_ListintervalArray = data.SafeGet<ListParameterArray>("PVT_IdleSlotIntervalListArray")[0];
        }

        /// <summary>
        /// Runs in four steps when the stop list is edited. It clamps stop, derives start, derives
        /// the interval, then copies all three lists into the arrays. All steps write through the
        /// one local buffer.
        /// </summary>
        public override void FirstChange()
        {
            // Same -10e-3 to 10e-3 limit as the start-time list. Every loop uses the stop list's
            // length, so the other lists and arrays must be at least that long.
            Array stopTimeArray = Array.CreateInstance(typeof(Double), m_ListStopTimeArray.Value.Length);
            for (int i = 0; i < m_ListStopTimeArray.Value.Length; i++)
            {
                if ((Double)m_ListStopTimeArray.Value[i] > 10e-3)
                    stopTimeArray.SetValue(10e-3, i);
                else if ((Double)m_ListStopTimeArray.Value[i] < -10e-3)
                    stopTimeArray.SetValue(-10e-3, i);
                else
                    stopTimeArray.SetValue((Double)m_ListStopTimeArray.Value[i], i);
            }
            m_ListStopTimeArray.Value = new ListValue(stopTimeArray);
            
            // Each buffer element becomes the smaller of the start and stop values read at that
            // index, and the result is written to the start list.
            for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
            {
                if ((Double)m_ListStartTimeArray.Value[i] > (Double)m_ListStopTimeArray.Value[i])
                {
                    stopTimeArray.SetValue((Double)m_ListStopTimeArray.Value[i], i);
                }
                else
                {
                    stopTimeArray.SetValue((Double)m_ListStartTimeArray.Value[i], i);
                }
            }

            m_ListStartTimeArray.Value = new ListValue(stopTimeArray);

            // The interval at each index is stop minus start as read from the two lists, written
            // to the interval list.
            for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++ )
            {
                stopTimeArray.SetValue((Double)m_ListStopTimeArray.Value[i] - (Double)m_ListStartTimeArray.Value[i], i);
            }
            m_ListintervalArray.Value = new ListValue(stopTimeArray);


            // Pushes the three lists into their arrays element by element so the array views match
            // the list views.
            for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
            {
                m_StopTimeArray[i].Value = (Double)m_ListStopTimeArray.Value[i];
                m_StartTimeArray[i].Value = (Double)m_ListStartTimeArray.Value[i];
                m_IntervalArray[i].Value = (Double)m_ListintervalArray.Value[i];
            }

        }

        /// <summary>
        /// Rebuilds the stop list, and in most branches the stop array, according to which
        /// dependency triggered the resolve. An instigator matching none of the names changes
        /// nothing.
        /// </summary>
        public override void Adjust()
        {
            Array stopTimeArray = Array.CreateInstance(typeof(Double), m_ListStopTimeArray.Value.Length);
          
            // With no instigator, the stop array is taken as the source and the list is refreshed
            // from it.
            if (this._dependencyResolver.Instigator == null)
            {
                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    stopTimeArray.SetValue((Double)m_StopTimeArray[i].Value, i);
                }

                m_ListStopTimeArray.Value = new ListValue(stopTimeArray);
                return;
            }

            // Compared by the instigator's Name against each type's simple name, so only the
            // unqualified class name decides the branch.
            String instigatorName = this._dependencyResolver.Instigator.Name;

            // An interval list change sets stop = start + interval from the lists. Worked: start
            // 0.001 and interval 0.004 give stop 0.005, which is then copied into the stop array.
            if (instigatorName == typeof(IdleSlotIntervalListArrayDepInfo).Name)
            {
                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    stopTimeArray.SetValue((Double)m_ListStartTimeArray.Value[i] + (Double)m_ListintervalArray.Value[i], i);
                   
                }
                m_ListStopTimeArray.Value = new ListValue(stopTimeArray);

                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    m_StopTimeArray[i].Value = (Double)m_ListStopTimeArray.Value[i];
                }
            }

            // Same sum, but the interval is read from the array, not the list.
            if (instigatorName == typeof(IdleSlotIntervalArrayDepInfo).Name)
            {
                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    stopTimeArray.SetValue((Double)m_ListStartTimeArray.Value[i] + (Double)m_IntervalArray[i].Value, i);
                }

                m_ListStopTimeArray.Value = new ListValue(stopTimeArray);

                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    m_StopTimeArray[i].Value = (Double)m_ListStopTimeArray.Value[i];
                }
                
                return;
            }

            // A start list change raises each stop below its start to that start. Worked: stop
            // 0.002 with start 0.003 becomes 0.003, while stop 0.005 stays.
            if (instigatorName == typeof(RegionStartTimeListDepInfo_BS).Name)
            {
    
                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    if ((Double)m_ListStopTimeArray.Value[i] < (Double)m_ListStartTimeArray.Value[i])
                    {
                        stopTimeArray.SetValue((Double)m_ListStartTimeArray.Value[i], i);
                    }
                    else
                    {
                        stopTimeArray.SetValue((Double)m_ListStopTimeArray.Value[i], i);
                    }
                }

                m_ListStopTimeArray.Value = new ListValue(stopTimeArray);

                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    m_StopTimeArray[i].Value = (Double)m_ListStopTimeArray.Value[i];
                }

                return;
            }

            // Same raise, but the start values are read from the start array. The comparison still
            // uses the stop list.
            if (instigatorName == typeof(RegionStartTimeArrayDepInfo_BS).Name)
            {
            
                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    if ((Double)m_ListStopTimeArray.Value[i] < m_StartTimeArray[i].Value)
                    {
                        stopTimeArray.SetValue((Double)m_StartTimeArray[i].Value, i); 
                    }
                    else
                    {
                        stopTimeArray.SetValue((Double)m_ListStopTimeArray.Value[i],i);
                    }
                }

                m_ListStopTimeArray.Value = new ListValue(stopTimeArray);

                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    m_StopTimeArray[i].Value = (Double)m_ListStopTimeArray.Value[i];
                }
                return;
            }
            // A stop array change only mirrors the array into the list; the array itself is left
            // as is.
            if (instigatorName == typeof(RegionStopTimeArrayDepInfo_BS).Name)
            {
            
                for (Int32 i = 0; i < m_ListStopTimeArray.Value.Length; i++)
                {
                    stopTimeArray.SetValue((Double)m_StopTimeArray[i].Value, i);
                }

                m_ListStopTimeArray.Value = new ListValue(stopTimeArray);

                return;
            }
        }
    }

    /// <summary>
    /// Element 1 of the stop-time list is paired with the MS stop array and uses the generic list
    /// and array sync with no clamping.
    /// </summary>
    public class RegionStopTimeListDepInfo_MS : RegionLimitListDepInfoBase
    {
        public RegionStopTimeListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_StopTimeListArray")[1], data.SafeGet<IParameterArray>("PvT_StopTimeArray_MS"), typeof(Double), new Type[] { typeof(RegionStopTimeArrayDepInfo_MS) })
        {

        }
    }
    /// <summary>
    /// Unlike the MS stop array, this class reacts differently to an interval change and to a start
    /// change.
    /// </summary>
    public class RegionStopTimeArrayDepInfo_BS : ParameterArrayDepInfo
    {
        private static readonly Type[] m_superiors = new Type[] { typeof(IdleSlotIntervalArrayDepInfo),
                                                                  typeof(RegionStartTimeArrayDepInfo_BS)};
        private readonly ITimeParameterArray m_StopTimeArray;
        private readonly ITimeParameterArray m_StartTimeArray;
        private readonly ITimeParameterArray m_IntervalArray;

        public RegionStopTimeArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS"), data, m_superiors)
        {
            m_StopTimeArray = data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS");
            m_StartTimeArray = data.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS");
            m_IntervalArray = data.SafeGet<ITimeParameterArray>("PVT_IdleSlotIntervalArray");
        }

        public override void Adjust()
        {
            // With no instigator it leaves the array as is, whereas the BS stop list refreshes
            // itself from the array in the same case.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            String instigatorName = this._dependencyResolver.Instigator.Name;

            // Stop time follows start time plus idle slot interval
            if (instigatorName == typeof(IdleSlotIntervalArrayDepInfo).Name)
            {
                // Worked: start 0.002 with interval 0.003 gives stop 0.005, even when that stop is
                // lower than the old one.
                for (Int32 i = 0; i < m_StopTimeArray.Value.Count; i++)
                {
                    m_StopTimeArray[i].Value = m_StartTimeArray[i].Value + m_IntervalArray[i].Value;
                }
                return;
            }

            // Stop time is not allowed before start time
            if (instigatorName == typeof(RegionStartTimeArrayDepInfo_BS).Name)
            {
                for (Int32 i = 0; i < m_StopTimeArray.Value.Count; i++)
                {
                    if (m_StopTimeArray[i].Value < m_StartTimeArray[i].Value)
                    {
                        m_StopTimeArray[i].Value = m_StartTimeArray[i].Value;
                    }
                }
            }
        }
    }
}
