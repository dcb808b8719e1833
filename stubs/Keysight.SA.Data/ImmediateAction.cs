// Stand-in for the host platform's data model: ImmediateAction (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ImmediateAction
    {
    }
}
