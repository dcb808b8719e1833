// Stand-in for the host platform's services: _averageState (BriroDor.Application).
namespace BriroDor.Application
{
    public enum _averageState
    {
        CustomerVisible,
        DefaultEnableState,
        DefaultValue,
        Enabled,
        FormattedValue,
        SaveRecallType,
        Value,
        ValueChanged,
    }
}
