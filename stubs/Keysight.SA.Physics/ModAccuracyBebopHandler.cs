// Stand-in for the host platform's services: ModAccuracyBebopHandler (Keysight.SA.Physics).
namespace Keysight.SA.Physics
{
    public class ModAccuracyBebopHandler
    {
        public static object DSSSDataModFormat { get; set; }
    }
}
