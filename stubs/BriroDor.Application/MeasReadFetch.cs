// Stand-in for the host platform's services: MeasReadFetch (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasReadFetch
    {
        public global::Keysight.Ccl.Api.UI.ListValue OnUpdate(object a0) => default;
        public global::Keysight.Ccl.Api.UI.ListValue OnUpdate(int a0) => default;
        public virtual void ConnectScpi(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree) { }
        public object _isZeroBase { get; set; }
        public object _maxSuffix { get; set; }
        public string _nodeName { get; set; }
        public event global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchQuery;
        public event global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureQuery;
        public event global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate OnReadQuery;
        public MeasReadFetch(string a0, int a1, bool a2, global::System.Func<int, global::Keysight.Ccl.Api.UI.ListValue> a3) { }
        public MeasReadFetch() { }
        public delegate void ListValueQueryDelagate();
    }
}
