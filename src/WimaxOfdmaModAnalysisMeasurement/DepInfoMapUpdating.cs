/*
 * Turns the measurement's OfdmaMapUpdating event into a dependency change by subscribing the base
 * OnChanged handler in the constructor.
 */
using System;
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoMapUpdating:DR.DependencyInfo
    {
        public DepInfoMapUpdating(WimaxOfdmaModAnalysisMeasurement meas, params Type[] superiors) : base(superiors)
        {
            meas.OfdmaMapUpdating += OnChanged;                      
        }
    }

}
