// Stand-in for the host platform's data model: EnumDisplayNameDelegate (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public delegate void EnumDisplayNameDelegate();
}
