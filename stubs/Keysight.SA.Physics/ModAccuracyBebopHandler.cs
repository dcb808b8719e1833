// Stand-in for the host platform's services: ModAccuracyBebopHandler (Keysight.SA.Physics).
namespace Keysight.SA.Physics
{
    public class ModAccuracyBebopHandler
    {
        public enum DSSSDataModFormat { modAuto, BARKER1, BARKER2, CCK5_5or11, CCK5_5or11_CE, PBCC5_5, PBCC11, PBCC22, PBCC33 }
    }
}
