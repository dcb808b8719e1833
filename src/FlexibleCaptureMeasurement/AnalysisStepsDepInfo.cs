/*
 * Stores the current List Seq Analysis Step Active value into the active acquisition's slot of the
 * List Seq Analysis Step array. This is the opposite direction from AnalysisStepActiveDepInfo,
 * which reloads the scalar from that slot.
 */
using System;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

using Common.DR;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Steps.
    /// </summary>
    internal class AnalysisStepsDepInfo : ParameterArrayDepInfo
    {
        IIntParameter m_AcqActive;
        IIntParameter m_AnalysisStepActive;
        IIntParameterArray m_AnalysisSteps;
        IIntParameterArray m_NumberofAnalysisSteps;
        /// <summary>
        /// AnalysisStepActiveDepInfo is the only sup.
        /// </summary>
        private static Type[] sups = { typeof(AnalysisStepActiveDepInfo) };

        public AnalysisStepsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Analysis Step"), data, sups)
        {
            this.m_AcqActive = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
            this.m_AnalysisStepActive = this._data.SafeGet<IIntParameter>("List Seq Analysis Step Active");
            this.m_AnalysisSteps = this._data.SafeGet<IIntParameterArray>("List Seq Analysis Step");
            this.m_NumberofAnalysisSteps = this._data.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Acq Active counts from 1: with Acq Active 3 and step 2 active, element 2 of the
            // array becomes 2.
            this.m_AnalysisSteps[this.m_AcqActive.Value - 1].Value = this.m_AnalysisStepActive.Value;
        }
    }
}
