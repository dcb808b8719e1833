// Stand-in for the host platform's data model: IExpRepeatParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IExpRepeatParameter : IParameter
    {
        bool WrapAround { get; set; }
    }
}
