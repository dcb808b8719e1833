// Stand-in for the host platform's services: IMeas (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public interface IMeas
    {
    }
}
