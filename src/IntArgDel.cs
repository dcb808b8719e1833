/*
 * Delegate type for callbacks taking one int and returning nothing.
 */
namespace BriroDor.Measurements
{
    public delegate void IntArgDel(int val);
}
