/*
 * Calls the measurement's UpdateMap when one of the given superior types changes and an instigator
 * is set. Unlike its siblings, it passes itself as sender, not the instigator.
 */
using System;
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoMapUpdated:DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoMapUpdated(WimaxOfdmaModAnalysisMeasurement meas, params Type[] superiors)
            : base(superiors)
        {
            m_ParentMeas = meas;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                m_ParentMeas.UpdateMap(this, EventArgs.Empty);
            }
        }
    }
}
