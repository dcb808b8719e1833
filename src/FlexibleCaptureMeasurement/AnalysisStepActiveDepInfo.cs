/*
 * Keeps List Seq Analysis Step Active in step with the acquisition chosen by List Seq Acq Active.
 * Each Adjust caps the value at that acquisition's active step count, then reloads it from the
 * acquisition's slot in List Seq Analysis Step. AnalysisStepsDepInfo writes the same slot back, so
 * the scalar and the array mirror each other.
 */
using System;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

using Common.DR;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Step Active.
    /// </summary>
    internal class AnalysisStepActiveDepInfo : DataObjDepInfo
    {
        IIntParameter m_AcqActive;
        IIntParameter m_AnalysisStepActive;
        IIntParameterArray m_AnalysisSteps;
        IIntParameter m_NumberofAnalysisStepActive;
        /// <summary>
        /// Listed as sups: the active acquisition and its active analysis step count are what
        /// Adjust reads.
        /// </summary>
        private static Type[] sups = { typeof(AcqActiveDepInfo), typeof(NumberOfAnalysisStepsActiveDepInfo) };

        public AnalysisStepActiveDepInfo(IDataDictionary data)
            : base(data["List Seq Analysis Step Active"], data, sups, null)
        {
            this.m_AcqActive = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
            this.m_AnalysisStepActive = this._data.SafeGet<IIntParameter>("List Seq Analysis Step Active");
            this.m_AnalysisSteps = this._data.SafeGet<IIntParameterArray>("List Seq Analysis Step");
            this.m_NumberofAnalysisStepActive = this._data.SafeGet<IIntParameter>("List Seq Number of Analysis Steps Active");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The maximum is set before the value, so the reloaded step is written against the new
            // limit.
            this.m_AnalysisStepActive.MaxValue = this.m_NumberofAnalysisStepActive.Value;
            // The array is 0-based while Acq Active counts from 1: with Acq Active 2 and the array
            // holding [1, 3], the value becomes 3.
            this.m_AnalysisStepActive.Value = this.m_AnalysisSteps[this.m_AcqActive.Value - 1].Value;
        }
    }
}
