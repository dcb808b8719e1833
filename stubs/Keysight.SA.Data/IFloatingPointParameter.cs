// Stand-in for the host platform's data model: IFloatingPointParameter<T> (Keysight.SA.Data).
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public interface IFloatingPointParameter<T> : INumericParameter<T>
    {
        bool NanAllowed { get; set; }
        Accuracy Accuracy { get; set; }
        Precision Precision { get; set; }
    }
}
