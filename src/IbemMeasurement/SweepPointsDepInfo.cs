/*
 * Manages "Sweep Points": both it and "SweepPointsAuto" are editable only under the Sweep method,
 * and while auto is on the count is derived from the sweep time. The same enable check and
 * derivation run on each Adjust and on the dictionary's Presetted event, which the constructor
 * subscribes to. The first change switches auto off. All parameters are fetched once from the
 * dictionary passed in.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.IbemMeasurement {
    public class SweepPointsDepInfo : DataObjDepInfo {
        IBooleanParameter m_sweepPointsAuto;
        IIntParameter m_sweepPoints;
        ITimeParameter m_sweepTime;
        IEnumParameter m_meaMethod;

        private static Type[] sups = new Type[] { typeof(SweepPointsAutoDepInfo), typeof(SweepTimeDepInfo), typeof(MeasMethodDepInfo) };
        public SweepPointsDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["Sweep Points"],dd, sups) {
            m_sweepPointsAuto = dd.SafeGet<IBooleanParameter>("SweepPointsAuto");
            m_sweepPoints = dd.SafeGet<IIntParameter>("Sweep Points");
            m_sweepTime = dd.SafeGet<ITimeParameter>("Sweep Time");
            m_meaMethod = dd.SafeGet<IEnumParameter>("MeasMethod");
            ((BriroDor.Serialize.ISaveRecallable)dd).Presetted += OnPresetted;
        }

        public override void FirstChange() {
            base.FirstChange();
            // With auto off, the count stays as the user set it until auto is turned on again.
            m_sweepPointsAuto.Value = false;
        }

        public override void Adjust() {
            base.Adjust();
            CheckEnabled();

            if (m_sweepPointsAuto.Value) {
                // The count is one point per 10 × 3.5e-6 of sweep time, truncated, plus one; e.g.
                // a sweep time of 0.036 gives 1 + 1028 = 1029.
                m_sweepPoints.Value =1+ (int)(m_sweepTime.Value / 10 / Constants.SWEEP_SAMPLE_INTERVAL);
            }

        }

        private void OnPresetted(object sender, EventArgs e) {
            CheckEnabled();

            if (m_sweepPointsAuto.Value) {
                m_sweepPoints.Value =1+(int)(m_sweepTime.Value / 10 / Constants.SWEEP_SAMPLE_INTERVAL);
            }
        }

        private void CheckEnabled() {
            // The count and its auto flag are always switched together, disabled for any method
            // other than Sweep.
            if ((MeasureMethod)m_meaMethod.Value != MeasureMethod.Sweep) {
                m_sweepPoints.Enabled = false;
                m_sweepPointsAuto.Enabled = false;
            }
            else {
                m_sweepPoints.Enabled = true;
                m_sweepPointsAuto.Enabled = true;
            }
        }
    }
}
