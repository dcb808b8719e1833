// Stand-in for the host platform's services: ParamProxy (BriroDor.Application).
namespace BriroDor.Application
{
    public class ParamProxy
    {
        public object Parameter { get; set; }
        public object Value { get; set; }
    }
}
