/*
 * Limits the symbol time adjustment from below by the guard interval and snaps it to a fixed step
 * of 0.78125. FirstChange and Adjust run the same two steps after the base call, and the guard
 * interval node is the only superior.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class SymbolTimeAdjustDepInfo : DataObjDepInfo
    {
        public SymbolTimeAdjustDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.SymbolTimeAdjust), data,
            m_superiors)
        {
            m_symbolTimeAdjust = _data.SafeGet<IDoubleParameter>(NameStrings.SymbolTimeAdjust);
            m_guardIntervalDouble = _data.SafeGet<IDoubleParameter>(NameStrings.GuardIntervalDouble);
        }
        private IDoubleParameter m_symbolTimeAdjust;
        private IDoubleParameter m_guardIntervalDouble;

        #region IDataState Imp
        public override void FirstChange()
        {
            base.FirstChange();
            // The floor is the guard interval times -100: a guard interval of 0.25 gives -25, so
            // -40 becomes -25. There is no upper limit here.
            if (m_symbolTimeAdjust.Value < -m_guardIntervalDouble.Value * 100.0)
            {
                m_symbolTimeAdjust.Value = -m_guardIntervalDouble.Value * 100.0;    // limit to tGuard (as a percentage)
            }

            // Round the value
            int na = (int)Math.Round((m_symbolTimeAdjust.Value) / 0.78125);
            // Rounding uses Math.Round's default to-even mode: 1.0 / 0.78125 = 1.28 rounds to 1
            // and gives 0.78125, while -25 / 0.78125 = -32 exactly, so -25 stays.
            m_symbolTimeAdjust.Value = na * 0.78125;
        }
        public override void Adjust()
        {
            base.Adjust();
            if (m_symbolTimeAdjust.Value < -m_guardIntervalDouble.Value * 100.0)
            {
                m_symbolTimeAdjust.Value = -m_guardIntervalDouble.Value * 100.0;    // limit to tGuard (as a percentage)
            }
            // Round the value
            int na = (int)Math.Round((m_symbolTimeAdjust.Value) / 0.78125);
            m_symbolTimeAdjust.Value = na * 0.78125;
        }
        #endregion
        private static Type[] m_superiors = { typeof(GuardIntervalDepInfo) };
    }
}
