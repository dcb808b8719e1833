// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicDiscretePAvTMeasType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum ListSequencerBasicDiscretePAvTMeasType
    {
    }
}
