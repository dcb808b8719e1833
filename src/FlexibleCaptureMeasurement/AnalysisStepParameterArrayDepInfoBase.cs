/*
 * Base for per-analysis-step array parameters whose element for the current acquisition and
 * analysis step follows a scalar "active" parameter. Adjust computes the element index the same
 * way AnalysisStepActiveParameterDepInfoBase does. It then writes the scalar's value into that
 * element, so edits made through the active parameter are stored back into the array.
 */
using System;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Handles DD for Analysis Step array parameters, which depends on analysis step active arrays.
    /// </summary>
    class AnalysisStepParameterArrayDepInfoBase : global::Common.DR.ParameterArrayDepInfo
    {
        protected IIntParameter m_AcqActive;
        protected IIntParameter m_AnalysisStepActive;
        protected IParameter m_DepParam;
        /// <summary>
        /// Holds the index of the element last written; it is -1 until the first Adjust.
        /// </summary>
        protected int m_RefIndex;

        public AnalysisStepParameterArrayDepInfoBase(IParameterArray paramArray, IParameter paramDep, IDataDictionary data, Type paramDepInfoType)
            : this(paramArray, paramDep, data, paramDepInfoType, null)
        {
        }

        /// <summary>
        /// Only the paired scalar dep info type and any otherSups are sups; the active acquisition
        /// and step are read but not listed.
        /// </summary>
        public AnalysisStepParameterArrayDepInfoBase(IParameterArray paramArray, IParameter paramDep, IDataDictionary data, Type paramDepInfoType, Type[] otherSups)
            : base(paramArray, data,
            FlexCapDepInfoBaseUtility.CombineSups(new Type[] {
                paramDepInfoType}, otherSups))
        {
            this.m_AcqActive = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
            this.m_AnalysisStepActive = this._data.SafeGet<IIntParameter>("List Seq Analysis Step Active");
            this.m_DepParam = paramDep;
            this.m_RefIndex = -1;
        }

        public override void Adjust()
        {
            base.Adjust();
            this.m_RefIndex = FlexCapCommonFunctions.ComputeAnalysisStepReference(
                this.m_AcqActive.Value,
                this.m_AnalysisStepActive.Value);
            this.ExternalObject[this.m_RefIndex].Value = this.m_DepParam.Value;
        }
    }
}
