using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Dependency support for StopCarrierNum
    /// </summary>
    public class StopNumDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// <para><b>Constructor.</b></para>
        /// <remarks>
        /// <para>Make all data member assigments there since they will be needed for every method.</para>
        /// </remarks>
        /// </summary>
        /// <param name="data"></param>
        public StopNumDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IIntParameter>("StopCarrNum"),
                data)
        {
        }



    }
    /// <summary>
    /// Dependency for StopCarrNum MaxMinValue
    /// </summary>
    public class StopMaxMinDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Keeps the stop carrier number at or above the start carrier number. StartNumDepInfo is
        /// the only superior.
        /// </summary>
        public StopMaxMinDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StopCarrNum"),
                   data,
                   new[] { typeof(StartNumDepInfo) })
        {
            m_stopNum = data.SafeGet<IIntParameter>("StopCarrNum");
            m_startCurrent = data.SafeGet<IIntParameter>("StartCarrNum");
        }
        public override void Adjust()
        {
            // If the start has moved past the stop, the stop jumps to its maximum instead of to
            // the start. For example, with start 100 and stop 50, the stop becomes MaxValue.
            if (m_stopNum.Value < m_startCurrent.Value)
            {
                // This assignment happens before the minimum is raised, so the new value is still
                // checked against the old minimum.
                m_stopNum.Value = m_stopNum.MaxValue;
            }
            // The minimum follows the start value, so stop values below the start cannot be
            // entered later.
            m_stopNum.MinValue = m_startCurrent.Value;
        }
        private IIntParameter m_stopNum;
        private IIntParameter m_startCurrent;
    }
}
