/*
 * Calls the measurement's OnUniformZoneUpdatedBs when DepInfoUniformZoneChangedBs,
 * DepInfoZoneInterval or DepInfoZoneOffset changes.
 */
using Keysight.SA.Data;
using Common.DR;
using System;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoUniformZoneUpdatedBs : DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoUniformZoneUpdatedBs(WimaxOfdmaModAnalysisMeasurement meas)
            : base(new Type[] { typeof (DepInfoUniformZoneChangedBs),
                                typeof(DepInfoZoneInterval),
                                typeof(DepInfoZoneOffset)
                     }
            )
        {
            m_ParentMeas = meas;
        }
        public override void Adjust()
        {
            // Skipped when no instigator is set; otherwise the instigator is passed as sender to
            // the measurement.
            if (_dependencyResolver.Instigator != null)
            {
                m_ParentMeas.OnUniformZoneUpdatedBs(_dependencyResolver.Instigator, EventArgs.Empty);
            }
        }

    }
}
