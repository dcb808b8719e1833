/*
 * Dependency-resolver classes for the PvT measurement tie its settings in a data dictionary to the
 * objects and parameters that use them. RegionLimitPackageDepInfo reads the radio device, chooses
 * the base-station (_BS) or mobile-station (_MS) set of per-region limit arrays, and copies each
 * region's entries into the RegionParameters objects it was given. The two threshold input-buffer
 * classes copy values between one shared threshold level and a separate absolute or relative
 * buffer, depending on the threshold type. The three trace-state classes act when a limit-mask,
 * max-hold or min-hold state is false: they switch off any marker placed on the affected trace and
 * move it to the RF envelope trace.
 */
using System;
using System.Collections;
using BriroDor.Instrument.Shared;
using MeasCore;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Fills a caller-supplied list of RegionParameters from one of two parallel sets of 17
    /// parameter arrays, chosen by the radio device. The type list given to the base names 35
    /// dependency-info classes: the radio device plus a _BS and an _MS class for each of the 17
    /// arrays. Every array that Adjust reads therefore appears in that list.
    /// </summary>
    public class RegionLimitPackageDepInfo : global::Common.DR.DependencyInfo
    {
        /// <summary>
        /// Number of regions that Adjust copies. It is set only in the constructor, and it is not
        /// checked against the list size or the array sizes.
        /// </summary>
        private int m_maxNumOfRegions;

        /// <summary>
        /// Held by reference, so Adjust changes the caller's RegionParameters objects in place.
        /// Each element is cast to RegionParameters when read.
        /// </summary>
        private readonly ArrayList m_RegionParameterList;

        /// <summary>
        /// Bound through DicUtil.SafeBind with an `as` cast, so it is null if the bound object is
        /// not an IEnumParameter&lt;RadioDevice&gt;.
        /// </summary>
        private readonly IEnumParameter<RadioDevice> m_RadioDevice;

        /// <summary>
        /// The base-station set of arrays, one slot per region. Each field pairs by name with a
        /// field in the mobile-station set below.
        /// </summary>
        private readonly IBooleanParameterArray m_RegionStateArray_BS;
        private readonly IDoubleParameterArray m_StartTimeArray_BS;
        private readonly IDoubleParameterArray m_StopTimeArray_BS;
        private readonly IEnumParameterArray m_UpperFailConditionArray_BS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStartArray_BS;
        private readonly IBooleanParameterArray m_UpperAbsLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStopArray_BS;
        private readonly IDoubleParameterArray m_UpperRelLimitStartArray_BS;
        private readonly IBooleanParameterArray m_UpperRelLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_UpperRelLimitStopArray_BS;
        private readonly IEnumParameterArray m_LowerFailConditionArray_BS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStartArray_BS;
        private readonly IBooleanParameterArray m_LowerAbsLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStopArray_BS;
        private readonly IDoubleParameterArray m_LowerRelLimitStartArray_BS;
        private readonly IBooleanParameterArray m_LowerRelLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_LowerRelLimitStopArray_BS;

        /// <summary>
        /// The mobile-station set. Its members correspond one to one, in the same order, to the _BS
        /// fields above, and Adjust selects them together as a unit.
        /// </summary>
        private readonly IBooleanParameterArray m_RegionStateArray_MS;
        private readonly IDoubleParameterArray m_StartTimeArray_MS;
        private readonly IDoubleParameterArray m_StopTimeArray_MS;
        private readonly IEnumParameterArray m_UpperFailConditionArray_MS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStartArray_MS;
        private readonly IBooleanParameterArray m_UpperAbsLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStopArray_MS;
        private readonly IDoubleParameterArray m_UpperRelLimitStartArray_MS;
        private readonly IBooleanParameterArray m_UpperRelLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_UpperRelLimitStopArray_MS;
        private readonly IEnumParameterArray m_LowerFailConditionArray_MS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStartArray_MS;
        private readonly IBooleanParameterArray m_LowerAbsLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStopArray_MS;
        private readonly IDoubleParameterArray m_LowerRelLimitStartArray_MS;
        private readonly IBooleanParameterArray m_LowerRelLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_LowerRelLimitStopArray_MS;


        /// <summary>
        /// Binds all 34 arrays and the radio device once, at construction. Adjust then only reads
        /// the stored references and does no further dictionary lookups.
        /// </summary>
        public RegionLimitPackageDepInfo(ArrayList regParams, BriroDor.InstInterfaces.IDataDictionary data, int maxNumOfRegions)
            : base(new Type[] { 
            typeof(RadioDeviceDepInfo),                            
            typeof(RegionStateArrayDepInfo_BS),
            typeof(RegionStateArrayDepInfo_MS),
            typeof(RegionStartTimeArrayDepInfo_BS),
            typeof(RegionStartTimeArrayDepInfo_MS),
            typeof(RegionStopTimeArrayDepInfo_BS),
            typeof(RegionStopTimeArrayDepInfo_MS),
            typeof(RegionUpperFailConditionArrayDepInfo_BS),
            typeof(RegionUpperFailConditionArrayDepInfo_MS),
            typeof(RegionUpperAbsStartArrayDepInfo_BS),
            typeof(RegionUpperAbsStartArrayDepInfo_MS),
            typeof(RegionUpperAbsStopAutoArrayDepInfo_BS),
            typeof(RegionUpperAbsStopAutoArrayDepInfo_MS),
            typeof(RegionUpperAbsStopArrayDepInfo_BS),
            typeof(RegionUpperAbsStopArrayDepInfo_MS),
            typeof(RegionUpperRelStartArrayDepInfo_BS),
            typeof(RegionUpperRelStartArrayDepInfo_MS),
            typeof(RegionUpperRelStopAutoArrayDepInfo_BS),
            typeof(RegionUpperRelStopAutoArrayDepInfo_MS),            
            typeof(RegionUpperRelStopArrayDepInfo_BS),
            typeof(RegionUpperRelStopArrayDepInfo_MS),
            typeof(RegionLowerFailConditionArrayDepInfo_BS),
            typeof(RegionLowerFailConditionArrayDepInfo_MS),
            typeof(RegionLowerAbsStartArrayDepInfo_BS),
            typeof(RegionLowerAbsStartArrayDepInfo_MS),
            typeof(RegionLowerAbsStopAutoArrayDepInfo_BS),
            typeof(RegionLowerAbsStopAutoArrayDepInfo_MS),
            typeof(RegionLowerAbsStopArrayDepInfo_BS),
            typeof(RegionLowerAbsStopArrayDepInfo_MS),
            typeof(RegionLowerRelStartArrayDepInfo_BS),
            typeof(RegionLowerRelStartArrayDepInfo_MS),
            typeof(RegionLowerRelStopAutoArrayDepInfo_BS),
            typeof(RegionLowerRelStopAutoArrayDepInfo_MS),
            typeof(RegionLowerRelStopArrayDepInfo_BS),
            typeof(RegionLowerRelStopArrayDepInfo_MS)
            })
        {

            this.m_maxNumOfRegions = maxNumOfRegions;

            m_RegionParameterList = regParams;

            // The radio device is bound with DicUtil.SafeBind, unlike the SafeGet calls used for
            // most of the arrays below.
            m_RadioDevice = DicUtil.SafeBind(data, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;

            m_RegionStateArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_RegionStateArray_BS");
            m_StartTimeArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_StartTimeArray_BS");
            m_StopTimeArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_StopTimeArray_BS");
            // The fail-condition arrays are read through the plain indexer with an explicit cast.
            // That cast throws InvalidCastException if the entry exists but holds another type,
            // and gives null if the entry is null.
            m_UpperFailConditionArray_BS = (IEnumParameterArray)data["PvT_UpperFailConditionArray_BS"];
            m_UpperAbsLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStartArray_BS");
            m_UpperAbsLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_UpperAbsStopAutoArray_BS");
            m_UpperAbsLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStopArray_BS");
            m_UpperRelLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStartArray_BS");
            m_UpperRelLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_UpperRelStopAutoArray_BS");
            m_UpperRelLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStopArray_BS");
            m_LowerFailConditionArray_BS = (IEnumParameterArray)data["PvT_LowerFailConditionArray_BS"];
            m_LowerAbsLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStartArray_BS");
            m_LowerAbsLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_LowerAbsStopAutoArray_BS");
            m_LowerAbsLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStopArray_BS");
            m_LowerRelLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStartArray_BS");
            m_LowerRelLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_LowerRelStopAutoArray_BS");
            m_LowerRelLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStopArray_BS");

            m_RegionStateArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_RegionStateArray_MS");
            m_StartTimeArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_StartTimeArray_MS");
            m_StopTimeArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_StopTimeArray_MS");
            m_UpperFailConditionArray_MS = (IEnumParameterArray)data["PvT_UpperFailConditionArray_MS"];
            m_UpperAbsLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStartArray_MS");
            m_UpperAbsLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_UpperAbsStopAutoArray_MS");
            m_UpperAbsLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStopArray_MS");
            m_UpperRelLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStartArray_MS");
            m_UpperRelLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_UpperRelStopAutoArray_MS");
            m_UpperRelLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStopArray_MS");
            m_LowerFailConditionArray_MS = (IEnumParameterArray)data["PvT_LowerFailConditionArray_MS"];
            m_LowerAbsLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStartArray_MS");
            m_LowerAbsLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_LowerAbsStopAutoArray_MS");
            m_LowerAbsLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStopArray_MS");
            m_LowerRelLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStartArray_MS");
            m_LowerRelLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_LowerRelStopAutoArray_MS");
            m_LowerRelLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStopArray_MS");
        }

        /// <summary>
        /// Copies every limit setting of each region, from index 0 up to m_maxNumOfRegions - 1,
        /// from the arrays that match the current radio device into the matching RegionParameters.
        /// Each call overwrites all fields of those objects.
        /// </summary>
        public override void Adjust()
        {
            // These locals start as null and are filled as a complete set by the switch below.
            // Only BaseStation and MobileStation assign them, so for any other device value they
            // all stay null.
            IBooleanParameterArray regionStateArray =  null;
            IDoubleParameterArray startTimeArray= null;
            IDoubleParameterArray stopTimeArray=null;
            IEnumParameterArray upperFailConditionArray= null;
            IDoubleParameterArray upperAbsLimitStartArray= null;
            IBooleanParameterArray upperAbsLimitStopAutoArray= null;
            IDoubleParameterArray upperAbsLimitStopArray= null;
            IDoubleParameterArray upperRelLimitStartArray= null;
            IBooleanParameterArray upperRelLimitStopAutoArray= null;
            IDoubleParameterArray upperRelLimitStopArray= null;
            IEnumParameterArray lowerFailConditionArray= null;
            IDoubleParameterArray lowerAbsLimitStartArray= null;
            IBooleanParameterArray lowerAbsLimitStopAutoArray= null;
            IDoubleParameterArray lowerAbsLimitStopArray= null;
            IDoubleParameterArray lowerRelLimitStartArray= null;
            IBooleanParameterArray lowerRelLimitStopAutoArray= null;
            IDoubleParameterArray lowerRelLimitStopArray= null;

            RadioDevice radioDevice = m_RadioDevice.Value;

            switch (radioDevice)
            {
                case RadioDevice.BaseStation:
                    regionStateArray = m_RegionStateArray_BS;
                    startTimeArray = m_StartTimeArray_BS;
                    stopTimeArray = m_StopTimeArray_BS;
                    upperFailConditionArray = m_UpperFailConditionArray_BS;
                    upperAbsLimitStartArray = m_UpperAbsLimitStartArray_BS;
                    upperAbsLimitStopAutoArray = m_UpperAbsLimitStopAutoArray_BS;
                    upperAbsLimitStopArray = m_UpperAbsLimitStopArray_BS;
                    upperRelLimitStartArray = m_UpperRelLimitStartArray_BS;
                    upperRelLimitStopAutoArray = m_UpperRelLimitStopAutoArray_BS;
                    upperRelLimitStopArray = m_UpperRelLimitStopArray_BS;
                    lowerFailConditionArray = m_LowerFailConditionArray_BS;
                    lowerAbsLimitStartArray = m_LowerAbsLimitStartArray_BS;
                    lowerAbsLimitStopAutoArray = m_LowerAbsLimitStopAutoArray_BS;
                    lowerAbsLimitStopArray = m_LowerAbsLimitStopArray_BS;
                    lowerRelLimitStartArray = m_LowerRelLimitStartArray_BS;
                    lowerRelLimitStopAutoArray = m_LowerRelLimitStopAutoArray_BS;
                    lowerRelLimitStopArray = m_LowerRelLimitStopArray_BS;
                    break;
                case RadioDevice.MobileStation:
                    regionStateArray = m_RegionStateArray_MS;
                    startTimeArray = m_StartTimeArray_MS;
                    stopTimeArray = m_StopTimeArray_MS;
                    upperFailConditionArray = m_UpperFailConditionArray_MS;
                    upperAbsLimitStartArray = m_UpperAbsLimitStartArray_MS;
                    upperAbsLimitStopAutoArray = m_UpperAbsLimitStopAutoArray_MS;
                    upperAbsLimitStopArray = m_UpperAbsLimitStopArray_MS;
                    upperRelLimitStartArray = m_UpperRelLimitStartArray_MS;
                    upperRelLimitStopAutoArray = m_UpperRelLimitStopAutoArray_MS;
                    upperRelLimitStopArray = m_UpperRelLimitStopArray_MS;
                    lowerFailConditionArray = m_LowerFailConditionArray_MS;
                    lowerAbsLimitStartArray = m_LowerAbsLimitStartArray_MS;
                    lowerAbsLimitStopAutoArray = m_LowerAbsLimitStopAutoArray_MS;
                    lowerAbsLimitStopArray = m_LowerAbsLimitStopArray_MS;
                    lowerRelLimitStartArray = m_LowerRelLimitStartArray_MS;
                    lowerRelLimitStopAutoArray = m_LowerRelLimitStopAutoArray_MS;
                    lowerRelLimitStopArray = m_LowerRelLimitStopArray_MS;
                    break;
            }

            // This loop expects the list and every selected array to have at least
            // m_maxNumOfRegions elements. For example, with 3 regions and MobileStation selected,
            // elements 0 to 2 of each _MS array go into list entries 0 to 2. The _BS arrays are
            // not read.
            for (int i = 0; i < this.m_maxNumOfRegions; i++)
            {
                RegionParameters regParams = (RegionParameters)m_RegionParameterList[i];
                // Each object's Index is overwritten with its position in the list, so the index
                // always matches the slot the object came from.
                regParams.Index = i;
                regParams.IsEnable = regionStateArray[i].Value;
                regParams.StartTime = startTimeArray[i].Value;
                regParams.StopTime = stopTimeArray[i].Value;
                // The enum array stores the fail condition as a plain enum value. It is cast here
                // to AbsRelAndOrType, so the order of that enum must match the values stored in
                // the array.
                regParams.UpperLimitFailCondition = (AbsRelAndOrType)upperFailConditionArray[i].Value;
                regParams.UpperAbsLimitStart = upperAbsLimitStartArray[i].Value;
                // The auto flag is copied into the IsXxxStopSame property. The stop value itself
                // is still copied on the next line whatever the flag is, and the same applies to
                // the other three stop pairs.
                regParams.IsUpperAbsLimitStopSame = upperAbsLimitStopAutoArray[i].Value;
                regParams.UpperAbsLimitStop = upperAbsLimitStopArray[i].Value;
                regParams.UpperRelLimitStart = upperRelLimitStartArray[i].Value;
                regParams.IsUpperRelLimitStopSame = upperRelLimitStopAutoArray[i].Value;
                regParams.UpperRelLimitStop = upperRelLimitStopArray[i].Value;
                regParams.LowerLimitFailCondition = (AbsRelAndOrType)lowerFailConditionArray[i].Value;
                regParams.LowerAbsLimitStart = lowerAbsLimitStartArray[i].Value;
                regParams.IsLowerAbsLimitStopSame = lowerAbsLimitStopAutoArray[i].Value;
                regParams.LowerAbsLimitStop = lowerAbsLimitStopArray[i].Value;
                regParams.LowerRelLimitStart = lowerRelLimitStartArray[i].Value;
                regParams.IsLowerRelLimitStopSame = lowerRelLimitStopAutoArray[i].Value;
                regParams.LowerRelLimitStop = lowerRelLimitStopArray[i].Value;
            }
        }
    }


    /// <summary>
    /// Ties the threshold-type enum parameter to the base class. If the bound object is not an
    /// IParameter, the `as` cast gives null to the base.
    /// </summary>
    public class ThresholdTypeDepInfo : global::Common.DR.DataObjDepInfo
    {


        public ThresholdTypeDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_ThresholdType", typeof(Keysight.SA.Data.IEnumParameter)) as IParameter)
        {
        }


    }

    /// <summary>
    /// Ties the current maximum power amplitude parameter to the base class. This class does not
    /// override FirstChange or Adjust.
    /// </summary>
    public class CurrentMaxPointDepInfo : global::Common.DR.DataObjDepInfo
    {
        public CurrentMaxPointDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PVT_CurrentMaxPwr", typeof(IAmplitudeParameter)) as IParameter)
        {
        }
    }
    /// <summary>
    /// Ties the threshold level to the base class. Both threshold input-buffer classes below name
    /// this class as their superior.
    /// </summary>
    public class ThresholdLvlDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ThresholdLvlDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_ThresholdLvl", typeof(IDoubleParameter)) as IParameter)
        {
        }
    }

    /// <summary>
    /// Keeps an absolute-amplitude buffer next to the shared threshold level. When the threshold
    /// type is Absolute, FirstChange loads the level from this buffer, and Adjust always copies the
    /// level back into the buffer.
    /// </summary>
    public class AbsAmplitudeThresholdLvlInputBufferDepInfo : global::Common.DR.DataObjDepInfo
    {

        private IEnumParameter m_ThresholdType;
        private IDoubleParameter m_ThresholdLvl;
        private IAmplitudeParameter m_AbsAmpThresholdInputBuffer;

        /// <summary>
        /// A static array, so every instance shares the same single superior, ThresholdLvlDepInfo.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(ThresholdLvlDepInfo) };

        /// <summary>
        /// The base constructor stores the bound buffer and the dictionary. The body then reads
        /// them back through the protected _externalObj and _data members, so the buffer bound here
        /// is the same object as m_AbsAmpThresholdInputBuffer.
        /// </summary>
        public AbsAmplitudeThresholdLvlInputBufferDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_AbsAmpThresholdInputBuffer", typeof(IAmplitudeParameter)) as IDataObject,
                   data,
                   m_superiors)
        {
            m_ThresholdType = DicUtil.SafeBind(_data, "PvT_ThresholdType", typeof(IEnumParameter)) as IEnumParameter;
            m_ThresholdLvl = DicUtil.SafeBind(_data, "PvT_ThresholdLvl", typeof(IDoubleParameter)) as IDoubleParameter;
            // An explicit cast, so a bound object of another type throws here. A null bound object
            // stays null.
            m_AbsAmpThresholdInputBuffer = (IAmplitudeParameter)_externalObj;
        }

        /// <summary>
        /// Acts only for the Absolute type. The enum value is cast to AbsRelType before the
        /// comparison. For Relative, the level is left for the relative-buffer class to set.
        /// </summary>
        public override void FirstChange()
        {
            if(((AbsRelType)m_ThresholdType.Value)==AbsRelType.Absolute)
            {
                m_ThresholdLvl.Value = m_AbsAmpThresholdInputBuffer.Value;
            }
        }

        /// <summary>
        /// Copies with no condition. For example, if the level is 10, this buffer becomes 10
        /// whatever the threshold type is.
        /// </summary>
        public override void Adjust()
        {
            m_AbsAmpThresholdInputBuffer.Value = m_ThresholdLvl.Value;
        }
    }

    /// <summary>
    /// The relative-amplitude counterpart of the absolute buffer class above. It has the same
    /// binding and superior, but it loads the level only when the threshold type is Relative.
    /// </summary>
    public class RelAmplitudeThresholdLvlInputBufferDepInfo : global::Common.DR.DataObjDepInfo
    {


        private IEnumParameter m_ThresholdType;
        private IDoubleParameter m_ThresholdLvl;
        private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer;

        private static Type[] m_superiors = new Type[] { typeof(ThresholdLvlDepInfo) };

        public RelAmplitudeThresholdLvlInputBufferDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_RelAmpThresholdInputBuffer", typeof(IRelativeAmplitudeParameter)) as IDataObject,
                   data,
                   m_superiors)
        {
            m_ThresholdType = DicUtil.SafeBind(_data, "PvT_ThresholdType", typeof(IEnumParameter)) as IEnumParameter;
            m_ThresholdLvl = DicUtil.SafeBind(_data, "PvT_ThresholdLvl", typeof(IDoubleParameter)) as IDoubleParameter;
            m_RelAmpThresholdInputBuffer = (IRelativeAmplitudeParameter)_externalObj;
        }

        /// <summary>
        /// Restores the level from the relative buffer only when the type is Relative. In the
        /// Absolute case nothing is written here.
        /// </summary>
        public override void FirstChange()
        {
            if (((AbsRelType)m_ThresholdType.Value) == AbsRelType.Relative)
            {
                m_ThresholdLvl.Value = m_RelAmpThresholdInputBuffer.Value;
            }
        }

        /// <summary>
        /// Like the absolute version, it copies the current level into the buffer with no check on
        /// the threshold type.
        /// </summary>
        public override void Adjust()
        {
            m_RelAmpThresholdInputBuffer.Value = m_ThresholdLvl.Value;
        }

    }




    /// <summary>
    /// This Class is a DR (dependency resolver) class for a trace parameter.
    /// Derived classes set the trace ID.
    /// </summary>
    public class TraceBaseDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Protected, so derived constructors can set it directly. The base constructor does not
        /// assign it, so it stays 0 unless a subclass or the ID setter changes it.
        /// </summary>
        protected int m_ID;
        public int ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }
        /// <summary>
        /// Passes the trace list parameter and the dictionary straight to the base class and sets
        /// nothing else.
        /// </summary>
        public TraceBaseDepInfo(SAListParameter<float> theTrace, BriroDor.InstInterfaces.IDataDictionary data)
            : base(theTrace, data)
        {
        }
    }


    /// <summary>
    /// This class is a DR (dependency resolver) class for the RF envelope trace.
    /// </summary>   
    public class RfEnvelopeTraceDepInfo : TraceBaseDepInfo
    {
        public RfEnvelopeTraceDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace"), data)
        {
            // A fixed ID of -10 for this trace, set after the base constructor has run.
            m_ID = -10;
        }
    }

    /// <summary>
    /// Acts when the limit-mask state becomes false. It clears every marker that sits on an upper
    /// or lower limit-mask trace and moves it to the RF envelope trace. The enum used depends on
    /// the measurement mode given to the constructor.
    /// </summary>
    public class LimitMaskStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Chooses whether marker trace values are read as MarkerTraceType_WiMAX or
        /// MarkerTraceType_GsmEdge. For any other mode the markers are left unchanged.
        /// </summary>
        private MeasMode m_measMode;

        public LimitMaskStateDepInfo(BriroDor.InstInterfaces.IDataDictionary data, MeasMode measMode)
            : base(data.SafeGet<IBooleanParameter>("PVT_LimitMaskState"), data)
        {
            m_measMode = measMode;
        }

        /// <summary>
        /// Only the false state triggers a change. While the state is true, markers on mask traces
        /// stay where they are.
        /// </summary>
        public override void FirstChange()
        {
            if (!(((IBooleanParameter)ExternalObject).Value))
            {
                // If MarkerTraceEnum is missing or has another type, the `as` cast gives null and
                // the method does nothing.
                IEnumParameterArray msTraceEnumArrayOld = _data["MarkerTraceEnum"] as IEnumParameterArray;
                if (msTraceEnumArrayOld != null)
                {
                    // Loops over every marker slot. For example, in WiMAXOFDMA with traces
                    // [Rfenvelope, UpperLimitMask, LowerLimitMask], markers 1 and 2 are switched
                    // off and set to Rfenvelope, and marker 0 is left as it is.
                    for (int j = 0; j < msTraceEnumArrayOld.Size; j++)
                    {
                        // The mode does not change inside the loop, so every marker takes the same
                        // branch. The switch stays inside the loop so that each case handles one
                        // slot j.
                        switch (m_measMode)
                        {
                            case MeasMode.WiMAXOFDMA:
                                if ((MarkerTraceType_WiMAX)msTraceEnumArrayOld[j].Value == MarkerTraceType_WiMAX.UpperLimitMask ||
                                    (MarkerTraceType_WiMAX)msTraceEnumArrayOld[j].Value == MarkerTraceType_WiMAX.LowerLimitMask)
                                {
                                    // MarkerState is looked up again for each match and indexed
                                    // with the same j, so it is read as parallel to
                                    // MarkerTraceEnum. If it is missing, only the trace is
                                    // changed.
                                    IBooleanParameterArray markerStateOld = _data["MarkerState"] as IBooleanParameterArray;
                                    if (markerStateOld != null)
                                        markerStateOld[j].Value = false;
                                    // The marker is switched off before its trace is moved to
                                    // Rfenvelope. This keeps it from staying active on a trace
                                    // that is no longer shown.
                                    msTraceEnumArrayOld[j].Value = MarkerTraceType_WiMAX.Rfenvelope;
                                }
                                break;
                            case MeasMode.RFBurst:
                            case MeasMode.RFBurstGenConn:
                                if ((MarkerTraceType_GsmEdge)msTraceEnumArrayOld[j].Value == MarkerTraceType_GsmEdge.UpperLimitMask ||
                                    (MarkerTraceType_GsmEdge)msTraceEnumArrayOld[j].Value == MarkerTraceType_GsmEdge.LowerLimitMask)
                                {
                                    IBooleanParameterArray markerStateOld = _data["MarkerState"] as IBooleanParameterArray;
                                    if (markerStateOld != null)
                                        markerStateOld[j].Value = false;
                                    msTraceEnumArrayOld[j].Value = MarkerTraceType_GsmEdge.Rfenvelope;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Uses the same pattern as LimitMaskStateDepInfo, but the trigger is the max-hold state
    /// turning false. Only markers on the Maxhold trace are switched off and moved to Rfenvelope.
    /// </summary>
    public class MaxHoldStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        private MeasMode m_measMode;

        public MaxHoldStateDepInfo(BriroDor.InstInterfaces.IDataDictionary data, MeasMode measMode)
            : base(data.SafeGet<IBooleanParameter>("PVT_MaxHoldState"), data)
        {
            m_measMode = measMode;
        }

        /// <summary>
        /// In both mode branches it checks a single trace value, Maxhold, not the upper/lower pair
        /// that the limit-mask class checks.
        /// </summary>
        public override void FirstChange()
        {
            if (!(((IBooleanParameter)ExternalObject).Value))
            {
                IEnumParameterArray msTraceEnumArrayOld = _data["MarkerTraceEnum"] as IEnumParameterArray;
                if (msTraceEnumArrayOld != null)
                {
                    for (int j = 0; j < msTraceEnumArrayOld.Size; j++)
                    {
                        switch (m_measMode)
                        {
                            case MeasMode.WiMAXOFDMA:
                                // The cast uses the WiMAX enum. RFBurst and RFBurstGenConn use the
                                // GsmEdge enum in the case below.
                                if ((MarkerTraceType_WiMAX)msTraceEnumArrayOld[j].Value == MarkerTraceType_WiMAX.Maxhold)
                                {
                                    IBooleanParameterArray markerStateOld = _data["MarkerState"] as IBooleanParameterArray;
                                    if (markerStateOld != null)
                                        markerStateOld[j].Value = false;
                                    msTraceEnumArrayOld[j].Value = MarkerTraceType_WiMAX.Rfenvelope;
                                }
                                break;
                            case MeasMode.RFBurst:
                            case MeasMode.RFBurstGenConn:
                                if ((MarkerTraceType_GsmEdge)msTraceEnumArrayOld[j].Value == MarkerTraceType_GsmEdge.Maxhold)
                                {
                                    IBooleanParameterArray markerStateOld = _data["MarkerState"] as IBooleanParameterArray;
                                    if (markerStateOld != null)
                                        markerStateOld[j].Value = false;
                                    msTraceEnumArrayOld[j].Value = MarkerTraceType_GsmEdge.Rfenvelope;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same pattern again, for the min-hold state. When that state is false, markers on
    /// the Minhold trace are switched off and moved to Rfenvelope, and markers on other traces are
    /// left unchanged.
    /// </summary>
    public class MinHoldStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        private MeasMode m_measMode;

        public MinHoldStateDepInfo(BriroDor.InstInterfaces.IDataDictionary data, MeasMode measMode)
            : base(data.SafeGet<IBooleanParameter>("PVT_MinHoldState"), data)
        {
            m_measMode = measMode;
        }

        public override void FirstChange()
        {
            if (!(((IBooleanParameter)ExternalObject).Value))
            {
                IEnumParameterArray msTraceEnumArrayOld = _data["MarkerTraceEnum"] as IEnumParameterArray;
                if (msTraceEnumArrayOld != null)
                {
                    for (int j = 0; j < msTraceEnumArrayOld.Size; j++)
                    {
                        switch (m_measMode)
                        {
                            case MeasMode.WiMAXOFDMA:
                                // For example, in WiMAXOFDMA with traces [Minhold, Maxhold], only
                                // marker 0 changes. The Maxhold marker stays, because this class
                                // checks only Minhold.
                                if ((MarkerTraceType_WiMAX)msTraceEnumArrayOld[j].Value == MarkerTraceType_WiMAX.Minhold)
                                {
                                    IBooleanParameterArray markerStateOld = _data["MarkerState"] as IBooleanParameterArray;
                                    if (markerStateOld != null)
                                        markerStateOld[j].Value = false;
                                    msTraceEnumArrayOld[j].Value = MarkerTraceType_WiMAX.Rfenvelope;
                                }
                                break;
                            case MeasMode.RFBurst:
                            case MeasMode.RFBurstGenConn:
                                if ((MarkerTraceType_GsmEdge)msTraceEnumArrayOld[j].Value == MarkerTraceType_GsmEdge.Minhold)
                                {
                                    IBooleanParameterArray markerStateOld = _data["MarkerState"] as IBooleanParameterArray;
                                    if (markerStateOld != null)
                                        markerStateOld[j].Value = false;
                                    msTraceEnumArrayOld[j].Value = MarkerTraceType_GsmEdge.Rfenvelope;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
}
