/*
 * Aborts and restarts the owning measurement whenever one of its superiors changes.
 */
using System;
using Common.DR;
using BriroDor.Application;

namespace BriroDor.Measurements.Ccdf
{
    public class CcdfForceRestartDepInfo : DependencyInfo
    {
        private readonly MeasurementBase _theMeasurement = null;
        public CcdfForceRestartDepInfo(MeasurementBase aMeasurement, Type[] supriorList)
            : base(supriorList)
        {
            _theMeasurement = aMeasurement;
        }
        public override void Adjust()
        {
            // The restart is skipped when acquisition points started the change.
            if (!(_dependencyResolver.Instigator is AcqPointsDepInfo))
                _theMeasurement.AbortAndRestart();
        }
    }
}
