/*
 * Forwards a change among the given superior types to the measurement's EnableMapUpdated handler,
 * passing the instigator as sender.
 */
using System;
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoEnableMapUpdated:DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoEnableMapUpdated(WimaxOfdmaModAnalysisMeasurement meas, params Type[] superiors)
            : base(superiors)
        {
            m_ParentMeas = meas;
        }

        public override void Adjust()
        {
            // The handler is skipped when no instigator is set.
            if (_dependencyResolver.Instigator != null)
            {
                m_ParentMeas.EnableMapUpdated(_dependencyResolver.Instigator, EventArgs.Empty);
            }
        }
    }
}
