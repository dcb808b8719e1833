// Stand-in for the host platform's physics and hardware layer: IBaseFactory (BriroDor.Instrument).
namespace BriroDor.Instrument
{
    public interface IBaseFactory
    {
    }
}
