/*
 * Keeps LPS_DeltaTime equal to LPS_SampleInterval. SampleIntervalDepInfo is its only superior, and
 * Adjust copies the interval into the delta time after the base adjustment has run.
 */
using System;
using DRCL = Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class DeltaTimeDepInfo : DRCL.DataObjDepInfo
    {
        public DeltaTimeDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<ITimeParameter>("LPS_DeltaTime"),
            data, m_superiors)
        {
            m_DeltaTime = data.SafeGet<ITimeParameter>("LPS_DeltaTime");
            m_SampleInterval = data.SafeGet<ITimeParameter>("LPS_SampleInterval");
        }

        public override void Adjust()
        {
            base.Adjust();

            m_DeltaTime.Value = m_SampleInterval.Value;
        }

        #region FIELDS

        /// <summary>
        /// Static so the constructor can hand it to the base initializer, where instance fields
        /// cannot yet be referenced.
        /// </summary>
        private static Type[] m_superiors = new Type[] 
        {
            typeof(SampleIntervalDepInfo)
        };

        private ITimeParameter m_DeltaTime;
        private ITimeParameter m_SampleInterval;

        #endregion

    }
}
