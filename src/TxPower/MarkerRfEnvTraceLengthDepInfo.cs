using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info class for recalculating MarkerRfEnvTraceLength
    /// </summary>
    public class MarkerRfEnvTraceLengthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public MarkerRfEnvTraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TXP_RfEnvTraceLength"), data, m_superiors)
        {            
        }

        /// <summary>
        /// FirstChange.
        /// </summary>
        public override void FirstChange()
        {
            // The superiors list is empty. Only direct changes to the trace length reach this, and
            // first change adds nothing to the base.
            base.FirstChange();
        }

        #region Setting up Superiors, Inferiors and Self Adjust

        /// <summary>
        /// The superiors of this dependency adjustment.
        /// </summary>
        static Type[] m_superiors = new Type[0];
        #endregion
    }
}
