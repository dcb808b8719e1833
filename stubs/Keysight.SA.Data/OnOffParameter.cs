// Stand-in for the host platform's data model: OnOffParameter (Keysight.SA.Data).
// An enumerated setting of the two values on and off, read as an enum setting too.
namespace Keysight.SA.Data
{
    public class OnOffParameter : EnumParameter<OnOffValue>, IOnOffParameter, IWrapAround
    {
    }
}
