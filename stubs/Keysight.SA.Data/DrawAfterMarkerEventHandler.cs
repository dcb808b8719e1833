// Stand-in for the host platform's data model: DrawAfterMarkerEventHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public delegate void DrawAfterMarkerEventHandler(object sender, System.EventArgs e);
}
