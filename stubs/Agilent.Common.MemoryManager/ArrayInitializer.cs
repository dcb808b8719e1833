// Part of the stand-in for the host platform's services (Agilent.Common.MemoryManager):
// fills a new array with values or segments made one per element.
namespace Agilent.Common.MemoryManager
{
    public static class ArrayInitializer
    {
        public static T[] Initialize<T>(this T[] array, global::System.Func<T> create)
        {
            for (int i = 0; i < array.Length; i++) array[i] = create();
            return array;
        }
    }
}
