// Stand-in for the host platform's data model: ActiveDatabase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ActiveDatabase
    {
        public class ActiveDatabaseEventArgs : System.EventArgs
        {
        }
        public double this[string p0] { get { return default(double); } set { } }
    }
}
