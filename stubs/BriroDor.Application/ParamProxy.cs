// Stand-in for the host platform's services: ParamProxy (BriroDor.Application).
namespace BriroDor.Application
{
    public class ParamProxy
    {
        public global::Keysight.SA.Data.IParameter Parameter { get; set; }
        public object Value { get; set; }
    }
}
