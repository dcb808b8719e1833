/*
 * Reuses the shared sweep time, sweep time auto and sweep points parameters from the data
 * dictionary rather than creating its own, and overwrites their defaults and current values for
 * the monitor spectrum.
 */
namespace BriroDor.Measurements.MonitorSpectrum
{
    using System.ComponentModel;

    using BriroDor.Application;
    using Keysight.SA.Data;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    [DesignerCategory("")]
    public class MonitorSpecSweepControlParamStateFactory : StateFactoryBase
    {
        private ITimeParameter m_sweepTime;
        private IBooleanParameter m_sweepTimeAuto;
        private IIntParameter m_sweepPoints;

        public MonitorSpecSweepControlParamStateFactory(IDataDictionary data)
        {
            ConfigureComponent(data);
        }

        private void ConfigureComponent(IDataDictionary data)
        {
            m_sweepTime = data.SafeGet<ITimeParameter>("Sweep Time");
            m_sweepTimeAuto = data.SafeGet<IBooleanParameter>("Sweep Time Auto");
            m_sweepPoints = data.SafeGet<IIntParameter>("Sweep Points");

            // Sets a 10 ms sweep time with auto on, and 1001 points with a minimum of 1; for a
            // single point MarkerWidthStepProvider returns a width of zero.
            m_sweepTime.DefaultValue = 10 * 1e-3;
            m_sweepTime.Value = m_sweepTime.DefaultValue;

            m_sweepTimeAuto.DefaultValue = true;
            m_sweepTimeAuto.Value = true;

            m_sweepPoints.DefaultValue = 1001;
            m_sweepPoints.MinValue = 1;
            m_sweepPoints.Value = m_sweepPoints.DefaultValue;
        }
    }
}
