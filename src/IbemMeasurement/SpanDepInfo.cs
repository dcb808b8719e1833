/*
 * Keeps "Span" at a whole odd number of MHz. The first change only rounds the current value; later
 * adjustments that have an instigator first reset the span from "Geography" (23e6 for Others, 81e6
 * for any other value) and then round. Rounding posts an advisory whenever it has to change the
 * value.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IbemMeasurement {
    public class SpanDepInfo : DataObjDepInfo {
        private static Type[] sups = new Type[] { typeof(BTGeographyDepInfo) };
        private IFrequencyParameter m_Span;
        private IEnumParameter m_Geography;
        IMessageService m_messageService = null;

        public SpanDepInfo(BriroDor.InstInterfaces.IDataDictionary dd, BriroDor.InstInterfaces.IMessageService messageService) : base( dd["Span"], dd, sups) {
            m_messageService = messageService;
            m_Span = _data.SafeGet<IFrequencyParameter>("Span");
            m_Geography = _data["Geography"] as IEnumParameter;
        }

        public override void FirstChange() {
            base.FirstChange();
            AdjustSpanToOddMHz();
        }

        public override void Adjust() {
            base.Adjust();
            // With no instigator Adjust stops after the base step, so the span stays as set.
            if (_dependencyResolver.Instigator == null)
                return;
            if ((BtModeStateFactory.Geography)m_Geography.Value == BtModeStateFactory.Geography.Others) {
                m_Span.Value = 23e6;
            }
            else {
                m_Span.Value = 81e6;
            }

            AdjustSpanToOddMHz();

        }

        /// <summary>
        /// Truncates to whole MHz, then bumps even values up: 22.5e6 gives 23e6, 23.7e6 gives 23e6
        /// and 24e6 gives 25e6; only an exact odd value such as 23e6 passes without the advisory.
        /// </summary>
        private void AdjustSpanToOddMHz() {

            double span = m_Span.Value / 1e6;
            int spanInt = (int)(span);
            if (span - spanInt != 0) {// span is not integer
                m_messageService.PostAdvisoryMsg("Span has to be odd MHz");

                if (spanInt % 2 == 0)
                    spanInt++;
            }
            else {
                if (spanInt % 2 == 0) {
                    m_messageService.PostAdvisoryMsg("Span has to be odd MHz");
                    spanInt++;
                }
            }
            m_Span.Value = spanInt * 1e6;
        }
    }

}
