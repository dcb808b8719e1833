// Stand-in for the host platform's data model: IStringParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IStringParameter : IParameter<string>
    {
        int MaximumLength { get; set; }
        bool TrimWhitespace { get; set; }
    }
}
