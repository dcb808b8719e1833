// Stand-in for the host platform's services: NoiseSourcePreference (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum NoiseSourcePreference
    {
        Primary,
    }
}
