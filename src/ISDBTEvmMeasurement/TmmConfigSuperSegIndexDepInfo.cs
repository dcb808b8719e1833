using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Sets up the current TmmConfigSuperSegIndex max so it's always valid relative to SuperSegNum.
    /// </summary>
    public class TmmConfigSuperSegIndexDepInfo : DataObjDepInfo
    {
        #region Fields
        private static Type[] m_superiors =
        {
            typeof(SuperSegNumDepInfo)
        };
        IIntParameter m_superSegNum;
        IIntParameter m_TmmConfigSuperSegIndex;
        #endregion

        #region Constructors

        public TmmConfigSuperSegIndexDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TmmConfigSuperSegIndex"), data, m_superiors)
        {
            m_superSegNum = data.SafeGet<IIntParameter>("SuperSeg Num");
            m_TmmConfigSuperSegIndex = data.SafeGet<IIntParameter>("TmmConfigSuperSegIndex");
        }
        #endregion

        #region Public Overrides

        /// <summary>
        /// Adjust the value and state of the target (which is THIS object).
        /// </summary>
        public override void Adjust()
        {
            // Zero-based index: a super segment count of 4 allows indices 0 to 3, so the maximum
            // tracks the count minus one.
            m_TmmConfigSuperSegIndex.MaxValue = m_superSegNum.Value - 1;
        }
        #endregion
    }
}
