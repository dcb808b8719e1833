/*
 * Calls the measurement's OnSingleBurstUpdatedBs when any of its three superior types changes:
 * DepInfoSingleBParamChangedBs, DepInfoZoneInterval or DepInfoZoneOffset.
 */
using System;
using Common.DR;
using System.ComponentModel.Design;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoSingleBurstUpdatedBs : DR.DependencyInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        public DepInfoSingleBurstUpdatedBs(WimaxOfdmaModAnalysisMeasurement meas)
            : base(new Type[] { typeof(DepInfoSingleBParamChangedBs), 
                                typeof(DepInfoZoneInterval), 
                                typeof(DepInfoZoneOffset)
                                              }
            )
        {
            m_ParentMeas = meas;
        }
        public override void Adjust()
        {
            // The handler gets the instigator as sender and is skipped when none is set.
            if (_dependencyResolver.Instigator != null)
            {
                m_ParentMeas.OnSingleBurstUpdatedBs(_dependencyResolver.Instigator, EventArgs.Empty);
            }
        }
    }
}
