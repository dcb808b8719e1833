// Stand-in for the host platform's services: SAScpiStatusNumber (BriroDor.Application).
namespace BriroDor.Application
{
    public class SAScpiStatusNumber
    {
        public static object EEXTLOADDR { get; set; }
        public static object ENOSENS { get; set; }
        public static object ESELF { get; set; }
    }
}
