// Stand-in for the host platform's data model: IExpRepeatParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IExpRepeatParameter : IParameter<ExpRepeatParameter.ExpRepeat>
    {
        bool WrapAround { get; set; }
    }
}
