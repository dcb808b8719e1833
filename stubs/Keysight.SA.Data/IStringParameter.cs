// Stand-in for the host platform's data model: IStringParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IStringParameter : IParameter<string>
    {
    }
}
