/*
 * Delegate type for callbacks taking an int array, returning nothing.
 */
namespace BriroDor.Measurements
{
    public delegate void IntArrayArgDel(int[] array);
}
