/*
 * Calls the measurement's OnUniformZoneUpdatedMs when DepInfoUniformZoneChangedMs,
 * DepInfoZoneInterval, DepInfoZoneOffset or DepInfoULPermbase changes.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoUniformZoneUpdatedMs : DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoUniformZoneUpdatedMs(WimaxOfdmaModAnalysisMeasurement meas)
            : base(new Type[] { typeof (DepInfoUniformZoneChangedMs),
                                typeof(DepInfoZoneInterval),
                                typeof(DepInfoZoneOffset),
                                typeof(DepInfoULPermbase)
                      }
            )
        {
            m_ParentMeas = meas;
        }
        public override void Adjust()
        {
            // Skipped when no instigator is set; otherwise the instigator is passed as sender.
            if (_dependencyResolver.Instigator != null)
            {
                m_ParentMeas.OnUniformZoneUpdatedMs(_dependencyResolver.Instigator, EventArgs.Empty);
            }
        }

    }
}
