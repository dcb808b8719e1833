// Stand-in for the host platform's data model: IDoubleParameter (Keysight.SA.Data).
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public interface IDoubleParameter : INumericParameter<double>
    {
        bool NanAllowed { get; set; }
        Accuracy Accuracy { get; set; }
    }
}
