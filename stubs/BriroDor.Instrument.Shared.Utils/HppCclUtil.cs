// Stand-in for the host platform's physics and hardware layer: HppCclUtil (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class HppCclUtil
    {
        public delegate void Delegate();
        public class Delegate_int
        {
        }
        public class Delegate_int_string
        {
        }
        public class str_Delegate_int
        {
        }
    }
}
