// Stand-in for the host platform's data model: OnOffParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OnOffParameter : Parameter<OnOffValue>, IOnOffParameter, IWrapAround
    {
        public bool WrapAround { get; set; }
    }
}
