// Stand-in for the host platform's VSA engine: IMeasMessage (AgtVsaDataLib), a measurement's message list.
namespace AgtVsaDataLib
{
    public interface IMeasMessage
    {
        string TopMessage { get; }
    }
}
