/*
 * Raises this dependency by hooking the base OnChanged handler to the map changer's
 * OfdmaMapUpdated event at construction.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoMapUpdateCompleted : DR.DependencyInfo
    {
        IOfdmaMapChanger m_Parent;
        public DepInfoMapUpdateCompleted(IOfdmaMapChanger meas)
        {
            m_Parent = meas;
            meas.OfdmaMapUpdated += OnChanged;
        }

    }
}
