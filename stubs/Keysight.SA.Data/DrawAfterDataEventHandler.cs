// Stand-in for the host platform's data model: DrawAfterDataEventHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public delegate void DrawAfterDataEventHandler(object sender, System.EventArgs e);
}
