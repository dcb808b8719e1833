// Stand-in for the host platform's services: SaveRecallableTypes (BriroDor.FPGA).
namespace BriroDor.FPGA
{
    public enum SaveRecallableTypes
    {
        NO_SAVE_RECALL,
    }
}
