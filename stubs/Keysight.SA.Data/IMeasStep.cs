// Stand-in for the host platform's data model: IMeasStep (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMeasStep
    {
    }
}
