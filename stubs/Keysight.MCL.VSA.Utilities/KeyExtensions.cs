// Stand-in for the host platform's VSA utilities: the key of an element of a parameter array
// (Keysight.MCL.VSA.Utilities), the array's key and the element's index joined by "__", the
// form in which the VSA measurements store and take apart array-element keys.
namespace Keysight.MCL.VSA.Utilities
{
    public static class KeyExtensions
    {
        public static string KeyArray(this string key, int index) { return key + "__" + index; }
    }
}
