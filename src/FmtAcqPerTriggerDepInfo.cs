using System;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Like other per-source acquisitions, but the mask criteria can cap the maximum at 1.
    /// </summary>
    public class FmtAcqPerTriggerDepInfo : TriggerAcqPerTriggerDepInfo
    {
        /// <summary>
        /// Adds the criteria as superior so the maximum is recomputed when they change.
        /// </summary>
        protected static string[] m_sups = new string[] {   
            "AverageStateDepInfo",            // adding this to superior list because when state changes,AcqsPerTrigger Max changes
            "TraceStorageDepthDepInfo",       // adding this to superior list because when depth changes,AcqsPerTrigger Max changes
            "AverageNumberDepInfo",           // adding this to superior list because when depth changes,AcqsPerTrigger Max changes
            "FmtTriggerCriteriaDepInfo" };    // because when trigger critera is chanaged, AcqsPerTrigger Max is changed

        private IEnumParameter m_fmtTrigCriteria;

        public FmtAcqPerTriggerDepInfo(IDataDictionary dict) :
            base(dict, "FmtAcqPerTrigger", "FmtAcqPerTriggerDepInfo",m_sups)
        {
            m_fmtTrigCriteria = dict.SafeGet<IEnumParameter>("FmtTriggerCriteria");
        }

        protected override void UpdateMax()
        {
            // Entirely-inside or entirely-outside criteria allow only one acquisition per trigger.
            if (m_fmtTrigCriteria.Value.Equals(FmtMaskTrigCriteria.EntirelyInsidePattle) ||
                m_fmtTrigCriteria.Value.Equals(FmtMaskTrigCriteria.EntirelyOutsidePattle))
            {
                this._acqsPerTrigger.MaxValue = 1;
            }
            else
            {
                base.UpdateMax();
            }
        }
    }
}
