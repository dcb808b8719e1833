// Stand-in for the host platform's measurement engines and signal processing: IdDataSaveRecallType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum IdDataSaveRecallType
    {
        Regular,
    }
}
