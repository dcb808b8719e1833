// Stand-in for the host platform's services: ListSequencerGmskPferResults (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class ListSequencerGmskPferResults
    {
    }
}
