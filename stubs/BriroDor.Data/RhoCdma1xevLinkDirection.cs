// Stand-in for the host platform's data model: RhoCdma1xevLinkDirection (BriroDor.Data).
namespace BriroDor.Data
{
    public enum RhoCdma1xevLinkDirection
    {
        Forward,
        Auto,
    }
}
