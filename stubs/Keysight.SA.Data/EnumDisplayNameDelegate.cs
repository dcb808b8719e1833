// Stand-in for the host platform's data model: EnumDisplayNameDelegate (Keysight.SA.Data), gives
// the display name of an enum value.
namespace Keysight.SA.Data
{
    public delegate string EnumDisplayNameDelegate(System.Enum value);
}
