// Stand-in for the host platform's VSA engine: ListSequencerDiscretePAvTFilterType (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum ListSequencerDiscretePAvTFilterType
    {
    }
}
