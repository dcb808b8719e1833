// Stand-in for the host platform's data model: StateType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum StateType
    {
        Circle,
        Continuous,
        Ellipse,
        FilledBox,
        Preset,
        Recall,
        Square,
    }
}
