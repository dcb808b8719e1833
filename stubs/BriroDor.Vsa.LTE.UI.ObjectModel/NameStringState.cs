// Stand-in for the host platform's VSA engine: NameStringState (BriroDor.Vsa.LTE.UI.ObjectModel).
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public enum NameStringState
    {
    }
}
