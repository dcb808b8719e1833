// Stand-in for the host platform's data model: IOnOffParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IOnOffParameter : IParameter<OnOffValue>
    {
        bool WrapAround { get; set; }
    }
}
