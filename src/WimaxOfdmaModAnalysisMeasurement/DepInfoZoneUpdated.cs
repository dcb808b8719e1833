/*
 * Calls the measurement's UpdateZone when one of the superior types given to the constructor
 * changes.
 */
using System;
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoZoneUpdated:DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoZoneUpdated(WimaxOfdmaModAnalysisMeasurement meas, params Type[] superiors)
            : base(superiors)
        {
            m_ParentMeas = meas;
        }
        public override void Adjust()
        {
            // Skipped when no instigator is set; otherwise the instigator becomes the sender.
            if (_dependencyResolver.Instigator != null)
            {
                m_ParentMeas.UpdateZone(_dependencyResolver.Instigator, EventArgs.Empty);
            }
        }

    }
}
