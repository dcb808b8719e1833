using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Sets up the current SuperSegIndex max so it's always valid relative to SuperSegNum.
    /// </summary>
    public class SuperSegIndexDepInfo : DataObjDepInfo
    {
        #region Fields
        private static Type[] m_superiors =
        {
            typeof(SuperSegNumDepInfo)
        };
        IIntParameter m_superSegNum;
        IIntParameter m_superSegIndex;
        #endregion

        #region Constructors

        public SuperSegIndexDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SuperSegIndex"), data, m_superiors)
        {
            m_superSegNum = data.SafeGet<IIntParameter>("SuperSeg Num");
            m_superSegIndex = data.SafeGet<IIntParameter>("SuperSegIndex");
        }
        #endregion

        #region Public Overrides

        /// <summary>
        /// Adjust the value and state of the target (which is THIS object).
        /// </summary>
        public override void Adjust()
        {
            // Indices are zero-based, so with 4 super segments the highest index is 3.
            m_superSegIndex.MaxValue = m_superSegNum.Value - 1;
        }
        #endregion
    }
}
