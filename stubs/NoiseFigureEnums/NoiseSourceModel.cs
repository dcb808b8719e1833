// Stand-in for the host platform's services: NoiseSourceModel (NoiseFigureEnums).
namespace NoiseFigureEnums
{
    public enum NoiseSourceModel
    {
        Agilent_346A,
    }
}
