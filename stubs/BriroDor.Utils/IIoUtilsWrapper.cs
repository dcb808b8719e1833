// Stand-in for the host platform's services: IIoUtilsWrapper (BriroDor.Utils).
namespace BriroDor.Utils
{
    public interface IIoUtilsWrapper
    {
        global::Keysight.SA.Data.IEnumParameter InputPort { get; }
    }
}
