// Stand-in for the host platform's measurement engines and signal processing: IQAcqHandler (BriroDor.MAC).
namespace BriroDor.MAC
{
    public delegate void IQAcqHandler();
}
