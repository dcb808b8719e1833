/*
 * Restarts the measurement's result processing when a superior, given either by type or by name,
 * changes.
 */
using System;
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoRestartProcess : DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoRestartProcess(WimaxOfdmaModAnalysisMeasurement meas, params Type[] superiors)
            : base(superiors)
        {
            m_ParentMeas = meas;
        }
        /// <summary>
        /// Same behavior, with the superiors named by string instead of by type.
        /// </summary>
        public DepInfoRestartProcess(WimaxOfdmaModAnalysisMeasurement meas, string[] superiorNames)
            : base(superiorNames)
        {
            m_ParentMeas = meas;

        }
        public override void Adjust()
        {
            // Changes raised by a radio device switch, a radio standard switch or either preset
            // profile do not restart. A null instigator matches none of these, so it still
            // restarts, with null as sender.
            var dontRestart = (((_dependencyResolver.Instigator is DepInfoRadioDeviceChange) ||
                                   (_dependencyResolver.Instigator is DepInfoRadioStandardChange))
                                || ((_dependencyResolver.Instigator is DepInfoPresetProfile80216e2005) ||
                                    (_dependencyResolver.Instigator is DepInfoPresetProfileWiBro)));
            if (!dontRestart)
            {
                m_ParentMeas.RestartProcessResults(_dependencyResolver.Instigator, EventArgs.Empty);
            }
        }
    }

}
