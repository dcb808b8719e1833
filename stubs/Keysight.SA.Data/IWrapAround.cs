// Stand-in for the host platform's data model: IWrapAround (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IWrapAround
    {
        bool WrapAround { get; set; }
    }
}
