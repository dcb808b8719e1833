/*
 * Manages Sweep Points from SweepPointsAuto, Sweep Time and MeasMethod, adjusting after their
 * dependency infos. It also listens for the dictionary's Presetted event, so a preset re-applies
 * the same enable state and point count without a base adjustment.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class SweepPointsDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_sweepPointsAuto;
        private IIntParameter m_sweepPoints;
        private ITimeParameter m_sweepTime;
        private IEnumParameter m_meaMethod;

        private static System.Type[] sups = new System.Type[] { typeof(SweepPointsAutoDepInfo), typeof(SweepTimeDepInfo), typeof(MeasMethodDepInfo) };

        public SweepPointsDepInfo(IDataDictionary dd)
			: base((IParameter)dd["Sweep Points"], dd, sups)
		{
			m_sweepPointsAuto = dd.SafeGet<IBooleanParameter>("SweepPointsAuto");
            m_sweepPoints = dd.SafeGet<IIntParameter>("Sweep Points");
            m_sweepTime = dd.SafeGet<ITimeParameter>("Sweep Time");
			m_meaMethod = dd.SafeGet<IEnumParameter>("MeasMethod");

			// The handler is attached for the dictionary's lifetime and is never detached in this
			// class.
			dd.Presetted += OnPresetted;
        }

        public override void FirstChange()
        {
            // The first change always switches auto point calculation off.
            base.FirstChange();
            m_sweepPointsAuto.Value = false;
        }

        public override void Adjust()
        {
			base.Adjust();

            // Enable state is set before the automatic count, so both controls follow MeasMethod
            // even when auto is off.
            CheckEnabled();

            if (m_sweepPointsAuto.Value)
            {
                // Automatic count is one more than the whole number of 3.5 µs intervals in the
                // sweep time, so 1 ms gives 285 intervals and 286 points.
                m_sweepPoints.Value = 1 + (int)(m_sweepTime.Value / Constants.SWEEP_SAMPLE_INTERVAL);
            }
        }

		//ACP needs to override this to make sure preset enables SweepPoints.
		private void OnPresetted(object sender, System.EventArgs e)
		{
			CheckEnabled();

			if (m_sweepPointsAuto.Value)
			{
				m_sweepPoints.Value = 1 + (int)(m_sweepTime.Value / Constants.SWEEP_SAMPLE_INTERVAL);
			}
		}

        /// <summary>
        /// Sweep Points and SweepPointsAuto are editable only for the Sweep method and are disabled
        /// for every other method.
        /// </summary>
        private void CheckEnabled()
        {
            if (((MeasureMethod)m_meaMethod.Value) != MeasureMethod.Sweep)
            {
                m_sweepPoints.Enabled = false;
                m_sweepPointsAuto.Enabled = false;
            }
            else
            {
                m_sweepPoints.Enabled = true;
                m_sweepPointsAuto.Enabled = true;
            }
        }
    }
}
