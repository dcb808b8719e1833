/*
 * Dependency infos that link measurement parameters in the data dictionary, each one looking up
 * its parameters by key when it is constructed. Each also hands its base a list of other
 * dependency-info types. The trigger-output infos change no values; they only post a
 * settings-conflict warning when the chosen output mode is neither Pass nor Off. The list-sequence
 * infos keep the 1-based active acquisition index within the acquisition count. They also copy
 * values in both directions between a scalar parameter and the array element of the active
 * acquisition, so each paired class names the other's type. CombineSups joins the fixed and extra
 * type lists given to the two generic bases.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System.Collections.Generic;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.Ccl.Api;
    using Keysight.SA.Data;

    using DataObjDepInfo = global::Common.DR.DataObjDepInfo;

    #region Dependency Infos single measurement

    /// <summary>
    /// Binds the base dependency handling to the boolean "Continuous Mode" parameter found in the
    /// dictionary and adds no logic of its own.
    /// </summary>
    internal class AppContinuousModDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Instantiate and init
        /// </summary>
        /// <param name="data">The data dictionary</param>
        public AppContinuousModDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Continuous Mode"), data)
        {
        }
    }

    /// <summary>
    /// Same pattern as above, bound to the "Impedance" parameter.
    /// </summary>
    internal class SystemImpedance : DataObjDepInfo
    {
        /// <summary>
        /// Instantiate and init
        /// </summary>
        /// <param name="data">The data dictionary</param>
        public SystemImpedance(IDataDictionary data)
            : base(data.SafeGet<IImpedanceParameter>("Impedance"), data)
        {
        }
    }

    /// <summary>
    /// Watches the "Trig1Out" enum parameter; SystemTrig1OutDepInfo is the only type in sups handed
    /// to the base.
    /// </summary>
    internal class SeqAnTrig1OutDepInfo : DependencyInfo
    {
        public SeqAnTrig1OutDepInfo(IDataDictionary dict) : base(sups)
        {
            this.m_TrigOutParam = dict.SafeGet<IEnumParameter>("Trig1Out");
            // Adjust reads this field on every call without checking it again, so the dictionary
            // lookup has to succeed here.
            AssertUtil.DebugAssert("SeqAnTrig1OutDepInfo", m_TrigOutParam != null);
        }

        public override void Adjust()
        {
            base.Adjust();

            TrigOutMode mode = (TrigOutMode)m_TrigOutParam.Value;

            // Pass and Off are accepted silently. Any other mode keeps its value and only raises a
            // SettingsConflict warning, so the setting is reported as ignored rather than
            // rejected.
            if (mode != TrigOutMode.Pass && mode != TrigOutMode.Off)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

                msgService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Trig 1 output ignored");
            }
        }

        /// <summary>
        /// Base class(es)
        /// </summary>
        private static System.Type[] sups = new System.Type[] { typeof(SystemTrig1OutDepInfo) };

        /// <summary>
        /// The Trigger 1 output field in the data dictionary
        /// </summary>
        private IEnumParameter m_TrigOutParam;
    }

    /// <summary>
    /// Same behaviour as the Trig1 class, for the "Trig3Out" parameter and with
    /// SystemTrig3OutDepInfo in sups.
    /// </summary>
    internal class SeqAnTrig3OutDepInfo : DependencyInfo
    {
        public SeqAnTrig3OutDepInfo(IDataDictionary dict)
            : base(sups)
        {
            this.m_TrigOut3Param = dict.SafeGet<IEnumParameter>("Trig3Out");
            AssertUtil.DebugAssert("SeqAnTrig3OutDepInfo", m_TrigOut3Param != null);
        }

        public override void Adjust()
        {
            base.Adjust();

            TrigOutMode mode = (TrigOutMode)m_TrigOut3Param.Value;

            if (mode != TrigOutMode.Pass && mode != TrigOutMode.Off)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

                msgService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Trig 3 output ignored");
            }
        }

        /// <summary>
        /// Base class(es)
        /// </summary>
        private static System.Type[] sups = new System.Type[] { typeof(SystemTrig3OutDepInfo) };

        /// <summary>
        /// The Trigger 3 output field in the data dictionary
        /// </summary>
        private IEnumParameter m_TrigOut3Param;
    }

    #endregion

    #region Dependency Infos list-control
    /// <summary>
    /// DepInfo for "NumberOfAcq"
    /// </summary>
    internal class NumberOfAcqDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public NumberOfAcqDepInfo(IDataDictionary data)
            : base(data["List Seq Number of Acquisitions"], data, sups, null)
        {
            // Kept as an int parameter so FirstChange can compare Value with PreviousValue.
            m_NumberOfAcq = this._data.SafeGet<IIntParameter>("List Seq Number of Acquisitions");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Only the size of the change is checked: going from 3 to 5 acquisitions passes 2, and
            // going from 5 to 3 passes -2. When the check fails, the previous count is put back
            // and an OutOfMemory error is posted, which undoes the edit.
            if (!FlexCapCommonFunctions.CheckTotalAnalysisStepCount(m_NumberOfAcq.Value - m_NumberOfAcq.PreviousValue))
            {
                m_NumberOfAcq.Value = m_NumberOfAcq.PreviousValue;

                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.OutOfMemory, "Total analysis step reaches its limitation");
            }
        }

        /// <summary>
        /// No dependency-info types are passed to the base for the acquisition count.
        /// </summary>
        private static System.Type[] sups = new System.Type[] { };

        private IIntParameter m_NumberOfAcq;
    }

    /// <summary>
    /// DepInfo for "AcqActive"
    /// </summary>
    internal class AcqActiveDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">data dictionary</param>
        public AcqActiveDepInfo(IDataDictionary data)
            : base(data["List Seq Acq Active"], data, sups, null)
        {
            m_AcqActive = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
            m_NumberOfAcquisition = this._data.SafeGet<IIntParameter>("List Seq Number of Acquisitions");
        }

        public override void Adjust()
        {
            base.Adjust();

            // Caps the 1-based active index at the acquisition count; with 4 acquisitions the
            // active index can be at most 4. NumberOfAcqDepInfo is listed in sups because this cap
            // follows the count.
            m_AcqActive.MaxValue = m_NumberOfAcquisition.Value;
        }

        private static System.Type[] sups = new System.Type[] { typeof(NumberOfAcqDepInfo) };

        private IIntParameter m_AcqActive;

        private IIntParameter m_NumberOfAcquisition;
    }

    internal static class FlexCapDepInfoBaseUtility
    {
        /// <summary>
        /// Concatenates two type lists with sup1 first. If one list is null, the other array itself
        /// is returned, not a copy, and two nulls give null. Example: {A, B} and {C} give {A, B,
        /// C}.
        /// </summary>
        public static System.Type[] CombineSups(System.Type[] sup1, System.Type[] sup2)
        {
            if (sup1 == null)
            {
                return sup2;
            }

            if (sup2 == null)
            {
                return sup1;
            }

            System.Type[] combinedSups = new System.Type[sup1.Length + sup2.Length];
            sup1.CopyTo(combinedSups, 0);
            // sup2's elements are placed directly after sup1's elements.
            sup2.CopyTo(combinedSups, sup1.Length);

            return combinedSups;
        }
    }

    /// <summary>
    /// Base class for DepInfo from "AcqActive" to other fields
    /// </summary>
    internal class AcqActiveParameterDepInfoBase : DataObjDepInfo
    {
        /// <summary>
        /// Overload with no extra types; the null it forwards makes CombineSups return only
        /// AcqActiveDepInfo and arrayDepInfoType.
        /// </summary>
        public AcqActiveParameterDepInfoBase(
            IParameter param, IParameterArray depParamArray, IDataDictionary data, System.Type arrayDepInfoType)
            : this(param, depParamArray, data, arrayDepInfoType, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="param">parameter of the object the depinfo is attached to</param>
        /// <param name="depParamArray">parameter array to dep on</param>
        /// <param name="data">data dictionary</param>
        /// <param name="arrayDepInfoType">type of ParameterArrayDepInfo of the depParamArray</param>
        public AcqActiveParameterDepInfoBase(
            IParameter param, IParameterArray depParamArray, IDataDictionary data, System.Type arrayDepInfoType, System.Type[] otherSups)
            : base(param, data, FlexCapDepInfoBaseUtility.CombineSups(new System.Type[] { typeof(AcqActiveDepInfo), arrayDepInfoType }, otherSups))
        {
            // Same 1-based active index that AcqActiveDepInfo keeps within the acquisition count.
            m_AcqActive = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
            m_DepArray = depParamArray;
        }

        public override void Adjust()
        {
            base.Adjust();

            // The previous Enabled state is saved, forced true for the write and then restored, so
            // a disabled parameter still follows the array.
            bool b = this.ExternalObject.Enabled;
            this.ExternalObject.Enabled = true;
            // The active index is 1-based: AcqActive 1 reads element 0 and AcqActive 3 reads
            // element 2.
            this.ExternalObject.Value = m_DepArray[m_AcqActive.Value - 1].Value;
            this.ExternalObject.Enabled = b;
        }

        protected IIntParameter m_AcqActive;

        /// <summary>
        /// we depend on the array of data in the meas
        /// </summary>
        protected IParameterArray m_DepArray;
    }

    /// <summary>
    /// Base class for DepInfo from field to "AcqActive"
    /// </summary>
    internal class AcqParameterArrayDepInfoBase : ParameterArrayDepInfo
    {
        /// <summary>
        /// Overload passing null for extra types, so only paramDepInfoType reaches the base.
        /// </summary>
        public AcqParameterArrayDepInfoBase(
            IParameterArray paramArray, IParameter depParam, IDataDictionary data, System.Type paramDepInfoType)
            : this(paramArray, depParam, data, paramDepInfoType, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="paramArray">array of params the depinfo is attached to</param>
        /// <param name="depParam">param to dep on</param>
        /// <param name="data">data dictionary</param>
        /// <param name="paramDepInfoType">type of ParameterDepInfo of the depParam</param>
        public AcqParameterArrayDepInfoBase(
            IParameterArray paramArray, IParameter depParam, IDataDictionary data, System.Type paramDepInfoType, System.Type[] otherSups)
            : base(paramArray, data, FlexCapDepInfoBaseUtility.CombineSups(new System.Type[] { paramDepInfoType }, otherSups))
        {
            m_AcqActive = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
            m_DepParam = depParam;
        }

        public override void Adjust()
        {
            base.Adjust();

            // Mirror of AcqActiveParameterDepInfoBase.Adjust: the scalar's value is written into
            // the active acquisition's element, again at index AcqActive - 1.
            this.ExternalObject[m_AcqActive.Value - 1].Value = m_DepParam.Value;
        }
        
        /// <summary>
        /// 1-based index of the acquisition whose element receives the scalar value.
        /// </summary>
        protected IIntParameter m_AcqActive;

        /// <summary>
        /// we depend on the param in the meas
        /// </summary>
        protected IParameter m_DepParam;
    }

    /// <summary>
    /// DepInfo for "AcqActiveAcverageNumber"
    /// </summary>
    internal class AcqActiveAvgNumberDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public AcqActiveAvgNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Avg Number"),
                   data.SafeGet<IParameterArray>("List Seq Acq Avg Number"), data,
                   typeof(AcqAvgNumberDepInfo))
        {
        }
    }

    /// <summary>
    /// DepInfo for "AcqAcverageNumber"
    /// </summary>
    internal class AcqAvgNumberDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public AcqAvgNumberDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IParameterArray>("List Seq Acq Avg Number"),
                   data.SafeGet<IParameter>("List Seq Active Avg Number"), data,
                   typeof(AcqActiveAvgNumberDepInfo))
        {
        }
    }

    /// <summary>
    /// DepInfo for "AcqActiveRadioStandard"
    /// </summary>
    internal class AcqActiveRadioStandardDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public AcqActiveRadioStandardDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Radio Standard"),
                   data.SafeGet<IParameterArray>("List Seq Acq Radio Standard"), data,
                   typeof(AcqRadioStandardDepInfo))
        {
        }
    }
    #endregion
}
