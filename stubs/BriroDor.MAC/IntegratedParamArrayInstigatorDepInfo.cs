// Stand-in for the host platform's measurement engines and signal processing: IntegratedParamArrayInstigatorDepInfo (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IntegratedParamArrayInstigatorDepInfo : global::Common.DR.DependencyInfo
    {
        public IntegratedParamArrayInstigatorDepInfo(string[] paramKeys, string depInfoName) { }
        public IntegratedParamArrayInstigatorDepInfo() { }
    }
}
