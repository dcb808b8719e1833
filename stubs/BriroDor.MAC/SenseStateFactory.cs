// Stand-in for the host platform's measurement engines and signal processing: SenseStateFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SenseStateFactory : BriroDor.Application.StateFactoryBase
    {
        public SenseStateFactory(Keysight.SA.Data.DataDictionary p0) { }
        public SenseStateFactory() { }
        public SenseStateFactory(BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
