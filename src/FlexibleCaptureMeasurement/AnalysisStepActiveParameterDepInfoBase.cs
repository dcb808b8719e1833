/*
 * Base for scalar "active" parameters that each show one element of a per-analysis-step array. On
 * each Adjust it turns the active acquisition and the active analysis step into an array index
 * through FlexCapCommonFunctions.ComputeAnalysisStepReference. It then copies that array element
 * into the scalar. AnalysisStepParameterArrayDepInfoBase makes the reverse copy, from scalar into
 * the same element, and each pair names the other's type as a sup; the Interval, Offset and Meas
 * Bit Map pairs are wired this way.
 */
using System;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Handles DD for Analysis Step Active parameter, which depends on active acq and active analysis step.
    /// </summary>
    class AnalysisStepActiveParameterDepInfoBase : global::Common.DR.DataObjDepInfo
    {
        protected IIntParameter m_AcqActive;
        protected IIntParameter m_AnalysisStepActive;
        protected IParameterArray m_DepArray;
        /// <summary>
        /// Holds the last computed array index; it is -1 until the first Adjust.
        /// </summary>
        protected int m_RefIndex;

        public AnalysisStepActiveParameterDepInfoBase(IParameter param, IParameterArray depParamArray, IDataDictionary data, Type arrayDepInfoType)
            : this(param, depParamArray, data, arrayDepInfoType, null)
        {
        }

        /// <summary>
        /// The sups are the active acquisition, the active analysis step and the paired array dep
        /// info, combined with any otherSups.
        /// </summary>
        public AnalysisStepActiveParameterDepInfoBase(IParameter param, IParameterArray depParamArray, IDataDictionary data, Type arrayDepInfoType, Type[] otherSups)
            : base(param, data,
            FlexCapDepInfoBaseUtility.CombineSups(new Type[] {
                typeof(AcqActiveDepInfo), 
                typeof(AnalysisStepActiveDepInfo),
                arrayDepInfoType }, otherSups))
        {
            this.m_AcqActive = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
            this.m_AnalysisStepActive = this._data.SafeGet<IIntParameter>("List Seq Analysis Step Active");
            this.m_DepArray = depParamArray;
            this.m_RefIndex = -1;
        }

        public override void Adjust()
        {
            base.Adjust();
            this.m_RefIndex = FlexCapCommonFunctions.ComputeAnalysisStepReference(
                this.m_AcqActive.Value,
                this.m_AnalysisStepActive.Value);
            // The value is written with Enabled forced to true, then the earlier Enabled state is
            // put back, so the parameter ends with the enabled state it had before.
            bool enabled = this.ExternalObject.Enabled;
            this.ExternalObject.Enabled = true;
            this.ExternalObject.Value = this.m_DepArray[this.m_RefIndex].Value;
            this.ExternalObject.Enabled = enabled;
        }
    }
}
