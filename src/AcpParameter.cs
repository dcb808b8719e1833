/*
 * Keeps related ACP measurement settings consistent through DepInfo objects that a dependency
 * resolver calls when a parameter changes. Two array DepInfos copy a marker's trace choice between
 * an integer trace array and a trace enum array, one element at a time, at the index that changed.
 * Noise-correction DepInfos turn correction off, or reject turning it on, depending on the
 * instrument model, flags in the platform database and the measurement method. They also set a
 * flag that a new noise trace is needed when a listed setting changes while correction is on. The
 * remaining classes wrap per-station offset arrays, and a generic base merges base-station and
 * mobile-station arrays into one list parameter array indexed by radio device.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Acpr;
using BriroDor.Types;
using BriroDor.Utils;
using Common;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System.ComponentModel.Design;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Copies a marker's trace choice from the integer ACP trace array into the common trace enum
    /// array. AcpTraceArrayDepInfo does the reverse copy, so the two arrays hold the same trace at
    /// each index.
    /// </summary>
    public class MarkerCommonTraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray m_commonTraceArray = null;
        private IIntParameterArray m_acpTraceArray = null;
        /// <summary>
        /// Maps integer trace numbers to marker trace enum values. The keys are boxed ints, so a
        /// lookup with the array's int value finds the matching entry.
        /// </summary>
        private Hashtable m_conversionTable;

        /// <summary>
        /// Passing AcpTraceArrayDepInfo as the superior type means Adjust runs after a change to
        /// the integer trace array.
        /// </summary>
        public MarkerCommonTraceArrayDepInfo(IEnumParameterArray commonTraceArray, IIntParameterArray acpTraceArray) : base(commonTraceArray, typeof(AcpTraceArrayDepInfo))
        {
            m_commonTraceArray = commonTraceArray;
            m_acpTraceArray = acpTraceArray;

            m_conversionTable = new Hashtable();
            // Only trace numbers 1, 2 and 3 have an entry. Any other integer value has no mapping.
            m_conversionTable.Add(1, AcprMarkerParamStateFactory.MarkerTraceEnum.Trace1);
            m_conversionTable.Add(2, AcprMarkerParamStateFactory.MarkerTraceEnum.Trace2);
            m_conversionTable.Add(3, AcprMarkerParamStateFactory.MarkerTraceEnum.Trace3);
        }
        public override void Adjust()
        {
            // The instigator must be an array DepInfo so that ChangedIndex names the element that
            // was edited. If the change came from any other kind of DepInfo, nothing is copied.
            var instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (instigator != null)
            {
                // Only the changed element is converted. For example, if element 0 of the integer
                // array became 2, the table yields Trace2, and that value is written to element 0
                // of the common array.
                m_commonTraceArray[instigator.ChangedIndex].Value = (AcprMarkerParamStateFactory.MarkerTraceEnum)m_conversionTable[m_acpTraceArray[instigator.ChangedIndex].Value];
            }
        }
    }

    /// <summary>
    /// Reverse of MarkerCommonTraceArrayDepInfo: writes the trace enum choice back into the integer
    /// ACP trace array. The two classes name each other as superiors, so each array is updated
    /// after a change to the other.
    /// </summary>
    public class AcpTraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IIntParameterArray   m_acpTraceArray = null;
        private IEnumParameterArray m_commonTraceArray = null;

        public AcpTraceArrayDepInfo(IIntParameterArray acpTraceArray, IEnumParameterArray commonTraceArray)
            : base(acpTraceArray, typeof(MarkerCommonTraceArrayDepInfo))
        {
            m_acpTraceArray = acpTraceArray;
            m_commonTraceArray = commonTraceArray;
        }
        public override void Adjust()
        {
            var instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (instigator != null)
            {
                // The enum is cast straight to int, so this element receives the enum member's
                // underlying value rather than going through the lookup table.
                m_acpTraceArray[instigator.ChangedIndex].Value = (int)m_commonTraceArray[instigator.ChangedIndex].Value;
            }
        }
    }

    /// <summary>
    /// Checks the noise correction switch against model, hardware and measurement method. It either
    /// refuses to turn correction on or forces it off, and posts a message in each case.
    /// </summary>
    class AcpNoiseCorrectionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// With the measurement method DepInfo as superior, Adjust runs again after the method
        /// changes. That lets a method change force correction off.
        /// </summary>
        static Type[] _superiors = new[]
                                              {
                                                typeof (AcpMethodDepInfo)
                                              };

        public AcpNoiseCorrectionDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("AcpNoiseCorrection"), dic, _superiors)
        {
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Handles a direct change to noise correction. It rejects turning it on when the platform
        /// database reports no support, except for one combination on M90XA models.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            var DB = _data.SafeGet<Hashtable>("PlatformDatabase");
            var methodObject = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            var messageService = InstrumentServiceProvider.GetService<IMessageService>();
            string model = InstrumentServiceProvider.GetService<ISystemApplication>().Model;
            // Upper-casing the model makes the M90XA prefix test ignore case.
            var isMxa = model.ToUpper().StartsWith("M90XA");
            // True only for an M90XA model with stepped buckets available and FastPower as the
            // method. In that case the rejection below is skipped, even when the database reports
            // noise correction as unsupported.
            var NotSupported =
                isMxa &&
                DB.SafeGet<bool>("SteppedBucketsAvailable") &&
                (AclrEnum.MeasurementMethod)methodObject.Value ==
                AclrEnum.MeasurementMethod.FastPower;

            // Rejection needs all three conditions: correction was just turned on, the database
            // flag is false, and the M90XA/stepped-buckets/FastPower combination does not apply.
            if (((IBooleanParameter) ExternalObject).Value &&
                    (DB.SafeGet<bool>("NoiseCorrectionSupported") == false) && (!NotSupported) )
            {
                // Chooses which error to post. On an M90XA with stepped buckets and a method other
                // than FastPower, the error is a settings conflict naming the method. Every other
                // rejected case is reported as missing hardware.
                if (isMxa && DB.SafeGet<bool>("SteppedBucketsAvailable") && (AclrEnum.MeasurementMethod)methodObject.Value != AclrEnum.MeasurementMethod.FastPower)
                {
                    messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict_SCPI_Error, "Feature not supported for this Meas Method");
                }

                else
                    messageService.PostErrorMsg(ScpiStatusNumber.HardwareMissing_SCPI_Error, MessageResource.Common_HardwareMissing);
                ((IBooleanParameter)ExternalObject).Value = false;
            }
            else
            {
                // When the request is accepted and stepped buckets are available, the message line
                // is cleared. This removes any earlier conflict message.
                if (DB.SafeGet<bool>("SteppedBucketsAvailable"))
                {
                    messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// Runs after the measurement method changes. If correction is already on in a combination
        /// that does not allow it, correction is turned off here with a warning, because the method
        /// change itself cannot be refused.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            var MeasParam = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            var NoiseCorrParam = ((IBooleanParameter)ExternalObject);
            var DB = _data.SafeGet<Hashtable>("PlatformDatabase");
            string model = InstrumentServiceProvider.GetService<ISystemApplication>().Model;
            var isMxa = model.ToUpper().StartsWith("M90XA");
            // Noise Correction is not allowed when SBA is present and meas method is not FastPower. In such cases
            // set Noise Correctin to Off. And send a warning message.
            if (isMxa && DB.SafeGet<bool>("SteppedBucketsAvailable") &&
                (AclrEnum.MeasurementMethod) MeasParam.Value != AclrEnum.MeasurementMethod.FastPower && NoiseCorrParam.Value)
            {
                // Turning the switch off before the warning is posted means the parameter already
                // shows Off when the warning appears.
                NoiseCorrParam.Value = false;
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostWarningMsg(ScpiStatusNumber.SettingsConflict_SCPI_Error, "Force Noise Correction to Off, because it is only supported with FastPower MeasMethod");
            }
        }
    }

    // Flags that a new noise trace acquisition is needed when noise
    // correction is on and instrument parameters which require a new
    // noise capture are adjusted.
    class NoiseTraceAcquisitionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors are listed by DepInfo name, not by Type. A string entry can therefore name a
        /// DepInfo class without a reference to its type.
        /// </summary>
        static string[] _superiors = new[]
                                       {
                                           typeof(InternalPreampOnOffDepInfo).Name,
                                           typeof(InternalPreampBandDepInfo).Name,
                                           typeof(RbwDepInfo).Name,
                                           typeof(RbwAutoDepInfo).Name,
                                           typeof(AcpRbwFilterTypeDepInfo).Name,
                                           typeof(AcpRbwFilterBwDepInfo).Name,
                                           typeof(VbwDepInfo).Name,
                                           typeof(CenterFreqDepInfo).Name,
                                           typeof(SpanDepInfo).Name,
                                           typeof(SweepPointsDepInfo).Name,
                                           typeof(ElecAttenDepInfo).Name,
                                           typeof(ElecAttenOnDepInfo).Name,
                                           typeof(ElecAttBypassDepInfo).Name,
                                           typeof(PhaseNoiseOptDepInfo).Name,
                                           typeof(AcpMethodDepInfo).Name,
                                           typeof(AcpNoiseCorrectionDepInfo).Name,

                                           @"ExternalUsbPreampConnectedDepInfo",
                                       };

        public NoiseTraceAcquisitionDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("AcpNoisePowerAcquisitionNeeded"), dic, _superiors)
        {
        }

        /// <summary>
        /// Only ever sets the acquisition-needed flag to true. It never clears it, so once a
        /// superior change sets the flag while correction is on, the flag stays set until something
        /// else resets it.
        /// </summary>
        public override void Adjust()
        {
            var noiseRev = ExternalObject as IBooleanParameter;
            // Debug check that the wrapped object is the boolean acquisition-needed flag. Without
            // that object, the assignment below has nothing to write to.
            AssertUtil.DebugAssert("NoiseTraceAcquisitionDepInfo.Adjust",
                noiseRev != null, "ExternalObject must be AcpNoisePowerAcquisitionNeeded",
                "ExternalObject was null or cannot be cast to IBooleanParameter.", null);

            var noiseCorrl = _data.SafeGet<IBooleanParameter>("AcpNoiseCorrection");
            // If correction is off, the flag is left as it is. Changes to the listed settings then
            // do not request a noise capture.
            if (noiseCorrl.Value == true)
            {
                noiseRev.Value = true;
            }
        }
    }

    #region List Array Related DepInfos

    /// <summary>
    /// Each wrapper below ties one per-station offset array, looked up by its dictionary key, to a
    /// DepInfo. Other DepInfos can then name it as a superior. The 'as' cast passes null to the
    /// base if the stored object is not the expected array type.
    /// </summary>
    public class OffsetFrequencyArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetFrequencyArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetFrequencyArray_BS") as IFrequencyParameterArray) { }
    }
    public class OffsetFrequencyArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetFrequencyArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetFrequencyArray_MS") as IFrequencyParameterArray) { }
    }

    public class InnerOffsetFrequencyArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetFrequencyArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetFrequencyArray_BS") as IFrequencyParameterArray) { }
    }
    public class InnerOffsetFrequencyArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetFrequencyArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetFrequencyArray_MS") as IFrequencyParameterArray) { }
    }

    public class OffsetIntegrationBandwidthArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetIntegrationBandwidthArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetIntegrationBandwidthArray_BS") as IFrequencyParameterArray) { }
    }
    public class OffsetIntegrationBandwidthArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetIntegrationBandwidthArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetIntegrationBandwidthArray_MS") as IFrequencyParameterArray) { }
    }

    public class InnerOffsetIntegrationBandwidthArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetIntegrationBandwidthArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetIntegrationBandwidthArray_BS") as IFrequencyParameterArray) { }
    }
    public class InnerOffsetIntegrationBandwidthArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetIntegrationBandwidthArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetIntegrationBandwidthArray_MS") as IFrequencyParameterArray) { }
    }

    /// <summary>
    /// Keeps one list parameter array in step with a base-station array and a mobile-station array.
    /// The list has one element per radio device, and each element is a ListValue with one entry
    /// per Offset member. T is the element type used for casts in both directions.
    /// </summary>
    public abstract class ListArraySyncWithParameterArrraysDepInfoBase<T> : ParameterArrayDepInfo
    {
        #region Class - ObjectKeys

        /// <summary>
        /// Holds the three dictionary keys a derived class supplies: the list array and the two
        /// station arrays. The properties cannot be changed after construction.
        /// </summary>
        public class ObjectKeys
        {
            protected ObjectKeys()
            { }

            public ObjectKeys(string listArrayKey, string paramArrayBsKey, string paramArrayMsKey)
            {
                ListArrayKey = listArrayKey;
                ParamArrayBsKey = paramArrayBsKey;
                ParamArrayMsKey = paramArrayMsKey;
            }

            #region Properties

            public string ListArrayKey { get; private set; }
            public string ParamArrayBsKey { get; private set; }
            public string ParamArrayMsKey { get; private set; }

            #endregion
        }

        #endregion

        /// <summary>
        /// The list array becomes the external object. If the key does not resolve to an
        /// IListParameterArray, the base gets null, and GetExternalObject throws on first use.
        /// </summary>
        protected ListArraySyncWithParameterArrraysDepInfoBase(
            IDataDictionary data,
            Type[] superiors,
            ObjectKeys keys) :
            base(data.SafeGet(keys.ListArrayKey) as IListParameterArray, data, superiors)
        {
            Keys = keys;
        }

        /// <summary>
        /// Runs once, first copying from list to arrays and then from arrays to list. Existing list
        /// values are loaded into both station arrays. The list is then rebuilt from the arrays, so
        /// it ends up with exactly one entry per Offset member even if it started shorter.
        /// </summary>
        public override void FirstChange()
        {
            SubstituteListValuesToArray(GetListBs(), ParamArrayBS);
            SubstituteListValuesToArray(GetListMs(), ParamArrayMS);
            SyncValues();
        }
        
        /// <summary>
        /// Later changes flow one way only, from the station arrays into the list. Editing the list
        /// directly is not copied back to the arrays here.
        /// </summary>
        public override void Adjust()
        {
            SyncValues();
        }

        /// <summary>
        /// Rebuilds both list elements in full from the arrays, base station first and then mobile
        /// station.
        /// </summary>
        private void SyncValues()
        {
            SubstituteArrayValuesToList(GetExternalObject(), ParamArrayBS, RadioDevice.BaseStation);
            SubstituteArrayValuesToList(GetExternalObject(), ParamArrayMS, RadioDevice.MobileStation);
        }

        private ListValue GetListBs()
        {
            return GetList(RadioDevice.BaseStation);
        }
        private ListValue GetListMs()
        {
            return GetList(RadioDevice.MobileStation);
        }

        /// <summary>
        /// Uses the RadioDevice value as the index into the list array. The list must therefore
        /// hold an element at each device's integer value.
        /// </summary>
        private ListValue GetList(RadioDevice radioDevice)
        {
            var listArrayObject = GetExternalObject();
            return listArrayObject[(int)radioDevice].Value;
        }

        /// <summary>
        /// Uses each Offset member's integer value as the array index. If the list holds fewer
        /// entries than an index needs, that array element keeps its current value. For example,
        /// with three list entries, elements 0 to 2 are copied and the rest are left as they were.
        /// </summary>
        private static void SubstituteListValuesToArray(ListValue listValue, IParameterArray parameterArray)
        {
            var keys = Enum.GetValues(typeof(Offset));
            foreach (var key in keys)
            {
                if (listValue.Length > (int)key)
                {
                    parameterArray[(int)key].Value = (T)listValue[(int)key];
                }
            }
        }

        /// <summary>
        /// Reads one array element per Offset member, cast to T, and replaces the device's list
        /// element with a new ListValue built from them. The new value does not depend on the
        /// list's previous length.
        /// </summary>
        private static void SubstituteArrayValuesToList(IListParameterArray listArray, IParameterArray parameterArray, RadioDevice radioDevice)
        {
            var values = new Collection<T>();

            foreach (int i in Enum.GetValues(typeof(Offset)))
            {
                values.Add((T)parameterArray[i].Value);
            }

            listArray[(int)radioDevice].Value = new ListValue(values.ToArray());
        }

        // this DepInfo only accepts list value
        private IListParameterArray GetExternalObject()
        {
            // Any external object that is not a list parameter array, null included, stops the
            // sync with an exception instead of writing to nothing.
            var externalObject = ExternalObject as IListParameterArray;
            if (externalObject == null)
                throw new NullReferenceException("External object is null.");
            return externalObject;
        }

        protected ObjectKeys Keys { get; set; }

        /// <summary>
        /// The station arrays are looked up by key on every access. Virtual so a derived class can
        /// supply the arrays another way.
        /// </summary>
        protected virtual IParameterArray ParamArrayBS
        {
            get
            {
                return _data.SafeGet<IParameterArray>(Keys.ParamArrayBsKey);
            }
        }

        protected virtual IParameterArray ParamArrayMS
        {
            get
            {
                return _data.SafeGet<IParameterArray>(Keys.ParamArrayMsKey);
            }
        }
    }


    public class OffsetVideoBwStateArrayDepInfoBS : ParameterArrayDepInfo
    {
        public OffsetVideoBwStateArrayDepInfoBS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetVideoBandwidthStateArrayBS") as IBooleanParameterArray) { }
    }
    public class OffsetVideoBwStateArrayDepInfoMS : ParameterArrayDepInfo
    {
        public OffsetVideoBwStateArrayDepInfoMS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetVideoBandwidthStateArrayMS") as IBooleanParameterArray) { }
    }
    public class InnerOffsetVideoBwStateArrayDepInfoBS : ParameterArrayDepInfo
    {
        public InnerOffsetVideoBwStateArrayDepInfoBS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetVideoBandwidthStateArrayBS") as IBooleanParameterArray) { }
    }
    public class InnerOffsetVideoBwStateArrayDepInfoMS : ParameterArrayDepInfo
    {
        public InnerOffsetVideoBwStateArrayDepInfoMS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetVideoBandwidthStateArrayMS") as IBooleanParameterArray) { }
    }

    public class OffsetFrequencyStateArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetFrequencyStateArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetFrequencyStateArrayBS") as IBooleanParameterArray) { }
    }
    public class OffsetFrequencyStateArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetFrequencyStateArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetFrequencyStateArrayMS") as IBooleanParameterArray) { }
    }
    public class InnerOffsetFrequencyStateArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetFrequencyStateArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetFrequencyStateArrayBS") as IBooleanParameterArray) { }
    }
    public class InnerOffsetFrequencyStateArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetFrequencyStateArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetFrequencyStateArrayMS") as IBooleanParameterArray) { }
    }

    public class OffsetFailConditionArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetFailConditionArrayDepInfo_BS(IDataDictionary dict)
                       : base(dict.SafeGet("AcpOffsetFailConditionArrayBS") as IEnumParameterArray) { }
    }
    public class OffsetFailConditionArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetFailConditionArrayDepInfo_MS(IDataDictionary dict)
           : base(dict.SafeGet("AcpOffsetFailConditionArrayMS") as IEnumParameterArray) { }
    }
    public class InnerOffsetFailConditionArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetFailConditionArrayDepInfo_BS(IDataDictionary dict)
                       : base(dict.SafeGet("AcpInnerOffsetFailConditionArrayBS") as IEnumParameterArray) { }
    }
    public class InnerOffsetFailConditionArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetFailConditionArrayDepInfo_MS(IDataDictionary dict)
           : base(dict.SafeGet("AcpInnerOffsetFailConditionArrayMS") as IEnumParameterArray) { }
    }

    public class OffsetSideArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public OffsetSideArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetSideArrayBS") as IEnumParameterArray) { }
    }
    public class OffsetSideArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public OffsetSideArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpOffsetSideArrayMS") as IEnumParameterArray) { }
    }
    public class InnerOffsetSideArrayDepInfo_BS : ParameterArrayDepInfo
    {
        public InnerOffsetSideArrayDepInfo_BS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetSideArrayBS") as IEnumParameterArray) { }
    }
    public class InnerOffsetSideArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public InnerOffsetSideArrayDepInfo_MS(IDataDictionary dict)
            : base(dict.SafeGet("AcpInnerOffsetSideArrayMS") as IEnumParameterArray) { }
    }

    //  ListArrays sync with ParameterArray
    public class OffsetFrequencyStateListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        /// <summary>
        /// Both station array DepInfos are superiors, so a change to either station's offset states
        /// triggers Adjust and resyncs the list.
        /// </summary>
        protected static readonly Type[] Superiors = new[]
        {
            typeof(OffsetFrequencyStateArrayDepInfo_BS),
            typeof(OffsetFrequencyStateArrayDepInfo_MS),
        };

        /// <summary>
        /// The list key and the two station keys must name objects of matching element type, here
        /// bool, or the casts in the base fail.
        /// </summary>
        private static readonly ObjectKeys DataObjectKeys =
            new ObjectKeys(
                "AcpOffsetFrequencyStateListArray",
                "AcpOffsetFrequencyStateArrayBS",
                "AcpOffsetFrequencyStateArrayMS");

        public OffsetFrequencyStateListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        { }
    }

    public class InnerOffsetFrequencyStateListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        protected static readonly Type[] Superiors = new[]
        {
            typeof(InnerOffsetFrequencyStateArrayDepInfo_BS),
            typeof(InnerOffsetFrequencyStateArrayDepInfo_MS),
        };

        private static readonly ObjectKeys DataObjectKeys =
            new ObjectKeys(
                "AcpInnerOffsetFrequencyStateListArray",
                "AcpInnerOffsetFrequencyStateArrayBS",
                "AcpInnerOffsetFrequencyStateArrayMS");

        public InnerOffsetFrequencyStateListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        { }
    }

    public class OffsetVideoBwStateListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        protected static readonly Type[] Superiors = new[]
        {
            typeof(OffsetVideoBwStateArrayDepInfoBS),
            typeof(OffsetVideoBwStateArrayDepInfoMS),
        };

        private static readonly ObjectKeys DataObjectKeys =
            new ObjectKeys(
                "AcpOffsetVideoBandwidthStateListArray",
                "AcpOffsetVideoBandwidthStateArrayBS",
                "AcpOffsetVideoBandwidthStateArrayMS");

        public OffsetVideoBwStateListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        { }
    }

    public class InnerOffsetVideoBwStateListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        protected static readonly Type[] Superiors = new[]
        {
            typeof(InnerOffsetVideoBwStateArrayDepInfoBS),
            typeof(InnerOffsetVideoBwStateArrayDepInfoMS),
        };

        private static readonly ObjectKeys DataObjectKeys =
            new ObjectKeys(
                "AcpInnerOffsetVideoBandwidthStateListArray",
                "AcpInnerOffsetVideoBandwidthStateArrayBS",
                "AcpInnerOffsetVideoBandwidthStateArrayMS");

        public InnerOffsetVideoBwStateListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        { }
    }

    /// <summary>
    /// Uses FailCondition as T, so both station arrays and the list hold FailCondition values.
    /// </summary>
    public class OffsetFailConditionListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<FailCondition>
    {
        protected static readonly Type[] Superiors = new[]
        {
            typeof(OffsetFailConditionArrayDepInfo_BS),
            typeof(OffsetFailConditionArrayDepInfo_MS),
        };

        private static readonly ObjectKeys DataObjectKeys =
            new ObjectKeys(
                "AcpOffsetFailConditionListArray",
                "AcpOffsetFailConditionArrayBS",
                "AcpOffsetFailConditionArrayMS");

        public OffsetFailConditionListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        { }
    }

    public class InnerOffsetFailConditionListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<FailCondition>
    {
        protected static readonly Type[] Superiors = new[]
        {
            typeof(InnerOffsetFailConditionArrayDepInfo_BS),
            typeof(InnerOffsetFailConditionArrayDepInfo_MS),
        };

        private static readonly ObjectKeys DataObjectKeys =
            new ObjectKeys(
                "AcpInnerOffsetFailConditionListArray",
                "AcpInnerOffsetFailConditionArrayBS",
                "AcpInnerOffsetFailConditionArrayMS");

        public InnerOffsetFailConditionListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        { }
    }

    /// <summary>
    /// Uses OffsetSideSelection as T. Unlike the other groups, offset side has no inner-offset list
    /// sync in this file.
    /// </summary>
    public class OffsetSideListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<OffsetSideSelection>
    {
        protected static readonly Type[] Superiors = new[]
        {
            typeof(OffsetSideArrayDepInfo_BS),
            typeof(OffsetSideArrayDepInfo_MS),
        };

        private static readonly ObjectKeys DataObjectKeys =
            new ObjectKeys(
                "AcpOffsetSideListArray",
                "AcpOffsetSideArrayBS",
                "AcpOffsetSideArrayMS");

        public OffsetSideListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        { }
    }
    #endregion
}
