// Stand-in for the host platform's command (SCPI) and UI layer: DigitalBusMark2StateDepInfo (Keysight.Ccl.Api),
// a dependency of the dependency resolver like its marker-1 sibling.
namespace Keysight.Ccl.Api
{
    public class DigitalBusMark2StateDepInfo : global::Common.DR.DependencyInfo
    {
        public DigitalBusMark2StateDepInfo(object dataDictionary) { }
    }
}
