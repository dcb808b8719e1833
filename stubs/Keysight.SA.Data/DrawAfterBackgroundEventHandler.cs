// Stand-in for the host platform's data model: DrawAfterBackgroundEventHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public delegate void DrawAfterBackgroundEventHandler(object sender, System.EventArgs e);
}
