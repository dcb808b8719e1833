/*
 * Keeps a boolean restart flag in step with two enum settings: true when the radio device is BTS
 * or the limit state is Custom, false otherwise.
 */
using Common.DR;
using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    internal class IsRestartNeededDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_limitState;
        private IEnumParameter m_radioDevice;
        /// <summary>
        /// Also passed to the base, together with the superiors list.
        /// </summary>
        private IBooleanParameter m_isRestartNeeded;

        public IsRestartNeededDepInfo(IBooleanParameter isRestartNeeded, IEnumParameter radioDevice, IEnumParameter limitState, string[] superiors)
            : base(isRestartNeeded, superiors)
        {
            m_limitState = limitState;
            m_radioDevice = radioDevice;
            m_isRestartNeeded = isRestartNeeded;
        }



        public override void Adjust()
        {
            // The radio device is tested first, so with BTS the limit state is never read.
            if ((RadioDevice)m_radioDevice.Value == RadioDevice.BTS)
                m_isRestartNeeded.Value = true;
            else if ((BriroDor.MAC.Sem.LimitState)m_limitState.Value == BriroDor.MAC.Sem.LimitState.Custom)
                m_isRestartNeeded.Value = true;
            else
                m_isRestartNeeded.Value = false;
        }
    }
}
