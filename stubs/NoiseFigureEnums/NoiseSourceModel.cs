// Stand-in for the host platform's services: NoiseSourceModel (NoiseFigureEnums).
namespace NoiseFigureEnums
{
    public class NoiseSourceModel
    {
        public static object Agilent_346A { get; set; }
    }
}
