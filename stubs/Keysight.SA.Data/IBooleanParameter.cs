// Stand-in for the host platform's data model: IBooleanParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IBooleanParameter : IParameter<bool>
    {
        bool WrapAround { get; set; }
    }
}
