// Stand-in for the host platform's services: Diagram (Agilent.TMFramework.MeasurementUIModel).
namespace Agilent.TMFramework.MeasurementUIModel
{
    public class Diagram
    {
        public static object NoiseFigure { get; set; }
    }
}
