// Stand-in for the host platform's VSA engine: AdcDitherStateDepInfoBase (BriroDor.Vsa.LTE.UI.ObjectModel).
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public class AdcDitherStateDepInfoBase
    {
        public AdcDitherStateDepInfoBase() { }
        public AdcDitherStateDepInfoBase(object p0, BriroDor.InstInterfaces.IDataDictionary p1, bool p2, object p3, object p4, object p5, object p6, System.Type p7, System.Type p8, System.Type p9) { }
    }
}
