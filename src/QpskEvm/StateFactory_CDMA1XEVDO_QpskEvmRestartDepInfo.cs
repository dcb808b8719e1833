/*
 * Aborts and restarts the measurement each time Adjust runs, which follows a change in any of the
 * five superior types listed in m_superiors.
 */
using BriroDor.Application;
using BriroDor.Application.CDMA1XEVDO;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class StateFactory_CDMA1XEVDO_QpskEvmRestartDepInfo : DependencyInfo
    {
        #region Constructors and destructor

        /// <summary>
        /// The static m_superiors is initialized before any instance is built, so the base
        /// constructor receives the filled array even though the field is declared below.
        /// </summary>
        public StateFactory_CDMA1XEVDO_QpskEvmRestartDepInfo(IMeasurement theMeas)
            : base(m_superiors)
        {
            m_theMeas = theMeas;
        }

        #endregion Constructors and destructor

        public override void Adjust()
        {
            m_theMeas.AbortAndRestart();
        }

        private IMeasurement m_theMeas;

        private static System.Type[] m_superiors = new System.Type[]
        {
            typeof (CDMA1xEVDOTriggerDepInfo),
            typeof (CDMA1XEVDOMeasIntervalDepInfo),
            typeof (CDMA1XEVDO_Meas_OI_Offset_DepInfo),
            typeof(CDMA1XEVDO_Meas_OI_Interval_DepInfo),
            typeof(CDMA1XEVDO_QPSKEVM_Mode_PresetOI_ValueDepInfo)
        }; 
   }
}
