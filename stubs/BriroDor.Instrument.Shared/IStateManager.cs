// Stand-in for the host platform's physics and hardware layer: IStateManager (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public interface IStateManager
    {
        void SavePowerOnPersistents(object a0, string a1);
    }
}
