// Stand-in for the host platform's data model: IListParameter (Keysight.SA.Data).
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public interface IListParameter : IParameter<ListValue>
    {
        IParameter ElementType { get; set; }
        int MaxLength { get; set; }
        string MaxLengthErrorMessage { get; set; }
    }
}
