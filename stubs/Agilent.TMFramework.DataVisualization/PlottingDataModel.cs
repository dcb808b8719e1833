// Stand-in for the host platform's services: PlottingDataModel (Agilent.TMFramework.DataVisualization).
namespace Agilent.TMFramework.DataVisualization
{
    public class PlottingDataModel
    {
    }
}
