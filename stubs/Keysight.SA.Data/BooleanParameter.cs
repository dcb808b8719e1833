// Stand-in for the host platform's data model: BooleanParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BooleanParameter : Parameter<bool>, IBooleanParameter, IWrapAround
    {
        public bool WrapAround { get; set; }
    }
}
