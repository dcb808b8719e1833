/*
 * Registers the ACP offset parameters held in a data dictionary with the dependency system, for
 * base-station (BS) and mobile-station (MS) sides and for outer and inner offsets. Thin
 * ParameterArrayDepInfo subclasses fetch one parameter array each by key. The list-array classes
 * name a BS/MS pair of those wrappers as superiors and give their base the list key plus the two
 * array keys. The UI classes convert between an enum method array and a boolean array in both
 * directions. The scalar classes copy one value out to every array element on FirstChange and read
 * BS element 0 back on Adjust. Other classes derive a power reference type from the subblock gap,
 * or copy the filter bandwidth into flagged offsets.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Acpr;
using Common.DR;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Ties the inner-offset side list array to the BS and MS side arrays, with OffsetSideSelection
    /// as the element type.
    /// </summary>
    public class InnerOffsetSideListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<OffsetSideSelection>
    {
        public InnerOffsetSideListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys) { }

        /// <summary>
        /// The two wrapper types given to the base as superiors; their order, BS then MS, matches
        /// the second and third keys in DataObjectKeys.
        /// </summary>
        protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetSideArrayDepInfo_BS),
                                                                  typeof(InnerOffsetSideArrayDepInfo_MS) };
        /// <summary>
        /// The list array's own key comes first, followed by the BS array key and then the MS array
        /// key; the list-array classes below all use this order.
        /// </summary>
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys("AcpInnerOffsetSideListArray",
                                                                           "AcpInnerOffsetSideArrayBS",
                                                                           "AcpInnerOffsetSideArrayMS");
    }

    /// <summary>
    /// Passes only the boolean array to the base and overrides nothing, so FirstChange and Adjust
    /// keep their base behaviour; the same holds for the other single-key wrappers here.
    /// </summary>
    public class OffsetMethodArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetMethodArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS")) { }
    }

    public class OffsetMethodArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetMethodArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayMS")) { }
    }

    public class InnerOffsetMethodArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetMethodArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayBS")) { }
    }

    public class InnerOffsetMethodArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetMethodArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayMS")) { }
    }

    /// <summary>
    /// Keeps a UI enum array of OffsetMethod values and a boolean array in step, where true means
    /// RRC. FirstChange pushes enum to boolean and Adjust pulls boolean back to enum. A subclass
    /// supplies the boolean array key and the instigator types that should suppress Adjust.
    /// </summary>
    public abstract class OffsetMethodArrayDepInfoUIBase : ParameterArrayDepInfo
    {
        /// <summary>
        /// Writes true into each boolean element whose matching enum element is RRC and false
        /// otherwise, so a UI array of [RRC, IBW] gives [true, false].
        /// </summary>
        public override void FirstChange()
        {
            IEnumParameterArray offsetMethodArray = GetOffsetMethodArray();

            IBooleanParameterArray offsetMethodBooleanArray = OffsetMethodBooleanArray;
            // Each value of the Offset enum is cast to int and used as an index, so both arrays
            // need an element at every one of those indices.
            foreach (Offset offset in Enum.GetValues(typeof(Offset)))
                offsetMethodBooleanArray[(int)offset].Value = IsOffsetMethodRrc(offsetMethodArray, offset);

        }
        /// <summary>
        /// This is the reverse of FirstChange. Each boolean element becomes RRC when true and IBW
        /// when false, so any enum value other than RRC comes back as IBW after a round trip.
        /// </summary>
        public override void Adjust()
        {
            // Skips the write-back when the change began in a listed instigator type, which the
            // subclasses set to the opposite side's method array wrapper.
            if (IsAdjustAbortRequired())
                return;

            IEnumParameterArray offsetMethodArray = GetOffsetMethodArray();

            IBooleanParameterArray offsetMethodBooleanArray = OffsetMethodBooleanArray;
            foreach (Offset offset in Enum.GetValues(typeof(Offset)))
                offsetMethodArray[(int)offset].Value = GetOffsetMethod(offsetMethodBooleanArray, offset);
        }
        /// <summary>
        /// Returns false when the resolver has no instigator. Otherwise it matches the instigator's
        /// exact runtime type against the list, so a subclass of a listed type does not count as a
        /// match.
        /// </summary>
        private bool IsAdjustAbortRequired()
        {
            return _dependencyResolver.Instigator != null &&
                   AdjustAbortInstigatorTypes.Contains(_dependencyResolver.Instigator.GetType());
        }

        /// <summary>
        /// Looked up in the dictionary again on every access, so each use sees whatever object the
        /// key holds at that moment.
        /// </summary>
        private IBooleanParameterArray OffsetMethodBooleanArray { get { return _data.SafeGet<IBooleanParameterArray>(OffsetMethodBooleanArrayKey); } }
        protected abstract string OffsetMethodBooleanArrayKey { get; }
        /// <summary>
        /// The `as` cast gives null both when ExternalObject is missing and when it is not an enum
        /// array. Both cases end in the same exception.
        /// </summary>
        private IEnumParameterArray GetOffsetMethodArray()
        {
            IEnumParameterArray retval = ExternalObject as IEnumParameterArray;
            if (retval == null)
                throw new NullReferenceException("External object is null");
            return retval;
        }
        /// <summary>
        /// Compares the element's boxed value, cast to OffsetMethod, with RRC. The element must
        /// hold an OffsetMethod, or the cast fails.
        /// </summary>
        private static bool IsOffsetMethodRrc(IEnumParameterArray offsetMethodArray, Offset channel)
        {
            return (OffsetMethod)offsetMethodArray[(int)channel].Value == OffsetMethod.RRC;
        }
        /// <summary>
        /// Maps true to RRC and false to IBW, so the result is always one of those two values.
        /// </summary>
        private static OffsetMethod GetOffsetMethod(IBooleanParameterArray offsetMethodArray, Offset channel)
        {
            bool isRRC = offsetMethodArray[(int)channel].Value;
            return isRRC ? OffsetMethod.RRC : OffsetMethod.IBW;
        }
        /// <summary>
        /// Per-instance list, empty until a subclass constructor adds to it. It is read only by
        /// IsAdjustAbortRequired.
        /// </summary>
        protected readonly Collection<Type> AdjustAbortInstigatorTypes = new Collection<Type>();

        /// <summary>
        /// The param argument becomes ExternalObject, which GetOffsetMethodArray expects to be the
        /// UI enum array. The data argument supplies the dictionary used for the boolean array
        /// lookup.
        /// </summary>
        protected OffsetMethodArrayDepInfoUIBase(IParameterArray param, IDataDictionary data, Type[] superiors)
            : base(param, data, superiors) { }
    }

    /// <summary>
    /// BS outer-offset UI array. It syncs "AcpOffsetMethodArrayBS_UI" with the boolean
    /// "AcpOffsetMethodArrayBS" and depends on the BS boolean wrapper.
    /// </summary>
    public class OffsetMethodArrayDepInfo_BS_UI : OffsetMethodArrayDepInfoUIBase
    {
        public OffsetMethodArrayDepInfo_BS_UI(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetMethodArrayBS_UI") as IEnumParameterArray, dict, Superiors)
        {
            // A change started by the MS outer method array does not write back into the BS UI
            // enum array.
            AdjustAbortInstigatorTypes.Add(typeof(OffsetMethodArrayDepInfo_MS));
        }

        protected static readonly Type[] Superiors = new Type[] { typeof(OffsetMethodArrayDepInfo_BS) };
        protected override string OffsetMethodBooleanArrayKey { get { return "AcpOffsetMethodArrayBS"; } }
    }

    /// <summary>
    /// Inner-offset BS variant. The enum key "AcpInnerOffsetMethodArrayBS_UI" is paired with the
    /// boolean key "AcpInnerOffsetMethodArrayBS".
    /// </summary>
    public class InnerOffsetMethodArrayDepInfo_BS_UI : OffsetMethodArrayDepInfoUIBase
    {
        public InnerOffsetMethodArrayDepInfo_BS_UI(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetMethodArrayBS_UI") as IEnumParameterArray, dict, Superiors)
        {
            // Changes that start in the inner MS method array leave this BS UI array unchanged in
            // Adjust.
            AdjustAbortInstigatorTypes.Add(typeof(InnerOffsetMethodArrayDepInfo_MS));
        }

        protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetMethodArrayDepInfo_BS) };
        protected override string OffsetMethodBooleanArrayKey { get { return "AcpInnerOffsetMethodArrayBS"; } }
    }

    /// <summary>
    /// MS outer-offset UI array, the mirror image of the BS class. Its superior and boolean key use
    /// the MS array.
    /// </summary>
    public class OffsetMethodArrayDepInfo_MS_UI : OffsetMethodArrayDepInfoUIBase
    {
        public OffsetMethodArrayDepInfo_MS_UI(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetMethodArrayMS_UI") as IEnumParameterArray, dict, Superiors)
        {
            // Suppresses Adjust when the BS outer method array started the change.
            AdjustAbortInstigatorTypes.Add(typeof(OffsetMethodArrayDepInfo_BS));
        }

        protected static readonly Type[] Superiors = new Type[] { typeof(OffsetMethodArrayDepInfo_MS) };
        protected override string OffsetMethodBooleanArrayKey { get { return "AcpOffsetMethodArrayMS"; } }
    }

    /// <summary>
    /// Inner-offset MS variant, paired with "AcpInnerOffsetMethodArrayMS".
    /// </summary>
    public class InnerOffsetMethodArrayDepInfo_MS_UI : OffsetMethodArrayDepInfoUIBase
    {
        public InnerOffsetMethodArrayDepInfo_MS_UI(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetMethodArrayMS_UI") as IEnumParameterArray, dict, Superiors)
        {
            // Suppresses Adjust when the inner BS method array started the change.
            AdjustAbortInstigatorTypes.Add(typeof(InnerOffsetMethodArrayDepInfo_BS));
        }

        protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetMethodArrayDepInfo_MS) };
        protected override string OffsetMethodBooleanArrayKey { get { return "AcpInnerOffsetMethodArrayMS"; } }
    }

    /// <summary>
    /// Boolean list array for the outer offset method, built from the BS and MS boolean method
    /// arrays.
    /// </summary>
    public class OffsetMethodListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        public OffsetMethodListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys) { }

        protected static readonly Type[] Superiors = new Type[] { typeof(OffsetMethodArrayDepInfo_BS),
                                                                  typeof(OffsetMethodArrayDepInfo_MS) };
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys("AcpOffsetMethodListArray",
                                                                           "AcpOffsetMethodArrayBS",
                                                                           "AcpOffsetMethodArrayMS");
    }

    /// <summary>
    /// Inner-offset counterpart of OffsetMethodListArrayDepInfo, using the same key order.
    /// </summary>
    public class InnerOffsetMethodListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        public InnerOffsetMethodListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys) { }

        protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetMethodArrayDepInfo_BS), typeof(InnerOffsetMethodArrayDepInfo_MS) };
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys("AcpInnerOffsetMethodListArray",
                                                                           "AcpInnerOffsetMethodArrayBS",
                                                                           "AcpInnerOffsetMethodArrayMS");
    }

    /// <summary>
    /// Wraps the double array of filter alpha values for BS outer offsets. The MS and inner
    /// variants below differ only in their keys.
    /// </summary>
    public class OffsetFilterAlphaArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetFilterAlphaArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS")) { }
    }

    public class OffsetFilterAlphaArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetFilterAlphaArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayMS")) { }
    }
    public class InnerOffsetFilterAlphaArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetFilterAlphaArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayBS")) { }
    }

    public class InnerOffsetFilterAlphaArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetFilterAlphaArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayMS")) { }
    }

    /// <summary>
    /// Double list array for the outer filter alpha, built from the BS and MS alpha arrays.
    /// </summary>
    public class OffsetFilterAlphaListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<double>
    {
        public OffsetFilterAlphaListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys) { }

        protected static readonly Type[] Superiors = new Type[] { typeof(OffsetFilterAlphaArrayDepInfo_BS),
                                                                  typeof(OffsetFilterAlphaArrayDepInfo_MS) };
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys("AcpOffsetFilterAlphaListArray",
                                                                           "AcpOffsetFilterAlphaArrayBS",
                                                                           "AcpOffsetFilterAlphaArrayMS");
    }

    /// <summary>
    /// Inner-offset filter alpha list array, following the same superiors and key pattern as the
    /// outer one.
    /// </summary>
    public class InnerOffsetFilterAlphaListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<double>
    {
        public InnerOffsetFilterAlphaListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys) { }

        protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetFilterAlphaArrayDepInfo_BS),
                                                                  typeof(InnerOffsetFilterAlphaArrayDepInfo_MS) };
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys("AcpInnerOffsetFilterAlphaListArray",
                                                                           "AcpInnerOffsetFilterAlphaArrayBS",
                                                                           "AcpInnerOffsetFilterAlphaArrayMS");
    }
    /// <summary>
    /// Wraps one boolean state parameter under a caller-supplied name. It passes an empty superiors
    /// array, so no dependencies are declared here.
    /// </summary>
    public class InnerOffsetPowerRefTypeStateDepInfo : DataObjDepInfo
    {
        public InnerOffsetPowerRefTypeStateDepInfo(string name, IBooleanParameter innerOffsetPowerRefTypeState)
            : base(innerOffsetPowerRefTypeState, new string[0], name)
        {
        }
    }

    /// <summary>
    /// The boolean array is fetched with `as`, so a key that holds some other type arrives at the
    /// base as null.
    /// </summary>
    public class InnerOffsetPowerRefTypeStateArrayDepInfoBS : ParameterArrayDepInfo
    {
        public InnerOffsetPowerRefTypeStateArrayDepInfoBS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetAutoPowerRefTypeArrayBS") as IBooleanParameterArray) { }
    }

    public class InnerOffsetPowerRefTypeStateArrayDepInfoMS : ParameterArrayDepInfo
    {
        public InnerOffsetPowerRefTypeStateArrayDepInfoMS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetAutoPowerRefTypeArrayMS") as IBooleanParameterArray) { }
    }

    /// <summary>
    /// Boolean list array built from the BS and MS auto power reference type state arrays.
    /// </summary>
    public class InnerOffsetPowerRefTypeStateListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        public InnerOffsetPowerRefTypeStateListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys) { }

        protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetPowerRefTypeStateArrayDepInfoBS),
                                                                  typeof(InnerOffsetPowerRefTypeStateArrayDepInfoMS) };
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys("AcpInnerOffsetAutoPowerRefTypeListArray",
                                                                           "AcpInnerOffsetAutoPowerRefTypeArrayBS",
                                                                           "AcpInnerOffsetAutoPowerRefTypeArrayMS");
    }
    /// <summary>
    /// Chooses one channel's power reference type from the subblock gap, but only while the auto
    /// state flag is true. When the flag is false, the existing type stays as it is.
    /// </summary>
    public class InnerOffsetPowerRefTypeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _offsetPowerRefTypeState;
        private IEnumParameter _offsetPowerRefType;
        private IFrequencyParameter _subblockGap;
        private int _channelIndex;

        /// <summary>
        /// channelIndex selects which rule in UpdatePowerRefType applies. The superior names come
        /// from the caller as strings, not as types.
        /// </summary>
        public InnerOffsetPowerRefTypeDepInfo(string name, int channelIndex, 
                                            IBooleanParameter offsetPowerRefTypeState,
                                            IEnumParameter offsetPowerRefType, 
                                            IFrequencyParameter subblockGap, 
                                            string[] superiors)
            : base(offsetPowerRefType, superiors, name)
        {
            _offsetPowerRefTypeState = offsetPowerRefTypeState;
            _offsetPowerRefType = offsetPowerRefType;
            _channelIndex = channelIndex;
            _subblockGap = subblockGap;
            
        }

        /// <summary>
        /// A first change to the power reference type turns the auto state off, so later Adjust
        /// calls leave the type alone until the state is set true again.
        /// </summary>
        public override void FirstChange()
        {
            _offsetPowerRefTypeState.Value = false;
        }

        public override void Adjust()
        {
            UpdatePowerRefType();
        }

        /// <summary>
        /// Both the state flag and the gap are read when Adjust runs, not when the object is
        /// constructed.
        /// </summary>
        private void UpdatePowerRefType()
        {
            if (!_offsetPowerRefTypeState.Value)
                return;

            double sgValue = _subblockGap.Value;

            // IntegrationBW is the default result. The condition below replaces it only for
            // certain gap ranges and channels.
            _offsetPowerRefType.Value = OffsetPowerRefType.IntegrationBW;

            // `&&` binds tighter than `||`, so each line forms its own clause. For example, a gap
            // of 12E6 gives LargestAdjacentChannel for channel 0 or 1, while a gap of 7E6 gives it
            // only for channel 0. A gap of 20E6 or more, or below 5E6, always gives IntegrationBW.
            if (sgValue >= 5E6 && sgValue < 10E6 && _channelIndex == 0
                || sgValue >= 10E6 && sgValue < 15E6 && (_channelIndex == 0 || _channelIndex == 1)
                || sgValue >= 15E6 && sgValue < 20E6 && _channelIndex == 1)
            {
                _offsetPowerRefType.Value = OffsetPowerRefType.LargestAdjacentChannel;
            }
        }
    }

    public class InnerOffsetPowerRefTypeArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetPowerRefTypeArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetPowerRefTypeArrayBS") as IEnumParameterArray) { }
    }

    public class InnerOffsetPowerRefTypeArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetPowerRefTypeArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetPowerRefTypeArrayMS") as IEnumParameterArray) { }
    }

    /// <summary>
    /// List array of OffsetPowerRefType values, built from the inner BS and MS enum arrays.
    /// </summary>
    public class InnerOffsetPowerRefTypeListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<OffsetPowerRefType>
    {
        public InnerOffsetPowerRefTypeListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys) { }

        protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetPowerRefTypeArrayDepInfo_BS),
                                                                  typeof(InnerOffsetPowerRefTypeArrayDepInfo_MS) };
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys("AcpInnerOffsetPowerRefTypeListArray",
                                                                           "AcpInnerOffsetPowerRefTypeArrayBS",
                                                                           "AcpInnerOffsetPowerRefTypeArrayMS");
    }

    /// <summary>
    /// Wraps the enum array under "AcpOffsetFreqDefineArray" directly through
    /// ParameterArrayDepInfo. It has no list-array base and declares no superiors.
    /// </summary>
    public class OffsetFreqDefineListArrayDepInfo : ParameterArrayDepInfo
    {
        public OffsetFreqDefineListArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetFreqDefineArray") as IEnumParameterArray)
        {
        }
    }

    public class InnerOffsetFreqDefineListArrayDepInfo : ParameterArrayDepInfo
    {
        public InnerOffsetFreqDefineListArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetFreqDefineArray") as IEnumParameterArray)
        {
        }
    }

    /// <summary>
    /// A single boolean offset method kept alongside the per-offset BS and MS method arrays. Its
    /// value spreads to every element on FirstChange and is read back from BS element 0 on Adjust.
    /// </summary>
    public class OffsetMethodDepInfo : DataObjDepInfo
    {
        public OffsetMethodDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("AcpOffsetMethod"), dict, m_superiors)
        {
            this.ConnectDataTouchedEvent();
        }
        /// <summary>
        /// Every element of both the BS and MS arrays receives the scalar's value, so one change
        /// here overwrites any per-offset settings.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameterArray offsetMethodArrayBS = _data.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS");
            IBooleanParameterArray offsetMethodArrayMS = _data.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayMS");
            // Read by key instead of through ExternalObject, so unlike the alpha class this method
            // has no null check before the loops.
            IBooleanParameter offsetMethod = _data.SafeGet<IBooleanParameter>("AcpOffsetMethod");

            foreach (IBooleanParameter offsetMethodArrayElement in offsetMethodArrayBS)
                offsetMethodArrayElement.Value = offsetMethod.Value;
            foreach (IBooleanParameter offsetMethodArrayElement in offsetMethodArrayMS)
                offsetMethodArrayElement.Value = offsetMethod.Value;
        }

        public override void Adjust()
        {
            // Returns without changes when ExternalObject is not a boolean parameter.
            IBooleanParameter myData = this.ExternalObject as IBooleanParameter;
            if (myData == null)
                return;

            IBooleanParameterArray offsetMethodArrayBS = _data.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS");

            //Only offset method of first BS offset is edited here.  Others are synched via DepInfo
            bool offsetMethod = offsetMethodArrayBS[0].Value;
            myData.Value = offsetMethod;
        }

        /// <summary>
        /// Only the BS method array wrapper is a superior. MS elements reach the scalar only
        /// through BS element 0.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(OffsetMethodArrayDepInfo_BS) };
    }

    /// <summary>
    /// The same fan-out and read-back pattern as OffsetMethodDepInfo, applied to the double filter
    /// alpha.
    /// </summary>
    public class OffsetFilterAlphaDepInfo : DataObjDepInfo
    {
        public OffsetFilterAlphaDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetFilterAlpha") as IDoubleParameter, dict, m_superiors)
        {
            this.ConnectDataTouchedEvent();
        }
        public override void FirstChange()
        {
            IDoubleParameterArray offsetFilterAlphaArrayBS = _data.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS");
            IDoubleParameterArray offsetFilterAlphaArrayMS = _data.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayMS");
            // The check comes before both loops, so a missing scalar leaves both arrays untouched.
            IDoubleParameter offsetFilterAlpha = ExternalObject as IDoubleParameter;
            if (offsetFilterAlpha == null)
                return;

            foreach (IDoubleParameter offsetFilterAlphaArrayElement in offsetFilterAlphaArrayBS)
                offsetFilterAlphaArrayElement.Value = offsetFilterAlpha.Value;
            foreach (IDoubleParameter offsetFilterAlphaArrayElement in offsetFilterAlphaArrayMS)
                offsetFilterAlphaArrayElement.Value = offsetFilterAlpha.Value;
        }

        public override void Adjust()
        {
            IDoubleParameter myData = this.ExternalObject as IDoubleParameter;
            if (myData == null)
                return;

            // A missing or mistyped BS array makes the cast give null, and the guarded block then
            // leaves the scalar unchanged.
            IDoubleParameterArray offsetFilterAlphaArrayBS = _data.SafeGet("AcpOffsetFilterAlphaArrayBS") as IDoubleParameterArray;

            if (offsetFilterAlphaArrayBS != null)
            {
                //Only value of first BS offset is edited here.  Others are synched via DepInfo
                double offsetFilterAlpha = offsetFilterAlphaArrayBS[0].Value;
                myData.Value = offsetFilterAlpha;
            }
        }

        private static Type[] m_superiors = new Type[] { typeof(OffsetFilterAlphaArrayDepInfo_BS) };
    }

    /// <summary>
    /// Wraps the enum offset type with no superiors and no overrides.
    /// </summary>
    public class OffsetTypeDepInfo : DataObjDepInfo
    {
        public OffsetTypeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetType") as IEnumParameter)
        {
        }
    }

    /// <summary>
    /// Copies the filter bandwidth into each BS offset whose resolution bandwidth mode flag is
    /// true. It depends on AcpRbwFilterBwDepInfo.
    /// </summary>
    public class OffsetFilterBwArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetFilterBwArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayBS"), dict, m_superiors)
        { }

        /// <summary>
        /// The mode array is indexed with the same i as the filter array, so it needs at least Size
        /// elements. With modes [true, false, true], elements 0 and 2 take the filter bandwidth and
        /// element 1 keeps its own value.
        /// </summary>
        public override void Adjust()
        {
            IEnumParameterArray offsetFilterBwArray = this.ExternalObject as IEnumParameterArray;
            IBooleanParameterArray resBwModeArray = _data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayBS");
            IEnumParameter rbwFilterBw = _data.SafeGet<IEnumParameter>("AcpFilterBandwidth");

            for (int i = 0; i < offsetFilterBwArray.Size; i++)
            {
                if (resBwModeArray[i].Value == true)
                    offsetFilterBwArray[i].Value = rbwFilterBw.Value;
            }
        }

        /// <summary>
        /// This superior lets a filter bandwidth change reach this Adjust.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(AcpRbwFilterBwDepInfo) };
    }

    /// <summary>
    /// MS counterpart. It reads "AcpOffsetResolutionBandwidthModeArrayMS" and writes the MS filter
    /// bandwidth array, using the same per-index rule.
    /// </summary>
    public class OffsetFilterBwArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetFilterBwArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayMS"), dict, m_superiors)
        { }

        public override void Adjust()
        {
            IEnumParameterArray offsetFilterBwArray = this.ExternalObject as IEnumParameterArray;
            IBooleanParameterArray resBwModeArray = _data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayMS");
            IEnumParameter rbwFilterBw = _data.SafeGet<IEnumParameter>("AcpFilterBandwidth");

            for (int i = 0; i < offsetFilterBwArray.Size; i++)
            {
                if (resBwModeArray[i].Value == true)
                    offsetFilterBwArray[i].Value = rbwFilterBw.Value;
            }
            
        }
        /// <summary>
        /// Shares the superior type with the BS class, so the same filter bandwidth change reaches
        /// both sides.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(AcpRbwFilterBwDepInfo) };
    }
}
