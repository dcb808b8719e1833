/*
 * Calls the measurement's OnSingleBurstUpdatedMs when its superior types change. These are the
 * single-burst parameter group, zone interval and zone offset, plus DepInfoULPermbase, which the
 * base-station counterpart lacks.
 */
using System;
using Common.DR;
using System.ComponentModel.Design;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoSingleBurstUpdatedMs : DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoSingleBurstUpdatedMs(WimaxOfdmaModAnalysisMeasurement meas)
            : base(new Type[] { 
                                typeof(DepInfoSingleBParamChangedMs), 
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
                m_ParentMeas.OnSingleBurstUpdatedMs(_dependencyResolver.Instigator, EventArgs.Empty);
            }
        }
    }
}
