/*
 * Forces the AM rejection flag off while the measurement type is DANL and restores the earlier
 * value once the type leaves DANL. m_previousState keeps the value from before the override, and
 * m_inDanl records whether an override is active. The object is passed to the base constructor
 * with the MeasTypeDepInfo type.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    public class AMRejectionDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_amRejection;
        IEnumParameter m_measType;
        bool m_previousState = false;
        /// <summary>
        /// Only Adjust sets this flag, so only an override made in Adjust can be undone later.
        /// </summary>
        bool m_inDanl = false;

        public AMRejectionDepInfo(IBooleanParameter amRejection, IEnumParameter measType)
            : base(amRejection, typeof(MeasTypeDepInfo))
        {
            this.m_amRejection = amRejection;
            this.m_measType = measType;
        }

        public override void FirstChange()
        {
            // This path only clears the flag. It does not save m_previousState or set m_inDanl, so
            // leaving DANL afterwards restores nothing from here.
            if (m_measType.Value.Equals(MeasType.DANL))
            {
                m_amRejection.Value = false;
            }
        }

        public override void Adjust()
        {
            // With no instigator, neither the override nor the restore happens.
            if (_dependencyResolver.Instigator == null) return;

            if (m_measType.Value.Equals(MeasType.DANL))
            {
                m_previousState = m_amRejection.Value;
                m_amRejection.Value = false;
                m_inDanl = true;
            }
            else
            {
                // The restore happens only on the first non-DANL Adjust after an override, so
                // later adjustments keep the user's own setting.
                if (m_inDanl)
                {
                    m_amRejection.Value = m_previousState;
                }
                m_inDanl = false;
            }

        }
    }
}
