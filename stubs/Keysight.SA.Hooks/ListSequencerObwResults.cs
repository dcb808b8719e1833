// Stand-in for the host platform's services: ListSequencerObwResults (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class ListSequencerObwResults
    {
    }
}
