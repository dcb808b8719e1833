// Stand-in for the host platform's services: AllowableParentsAttribute (BriroDor.Common).
namespace BriroDor.Common
{
    public class AllowableParentsAttribute : System.Attribute
    {
        public AllowableParentsAttribute(string[] parents) { }
        public AllowableParentsAttribute() { }
    }
}
