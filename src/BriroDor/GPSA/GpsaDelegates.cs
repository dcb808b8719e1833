using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Handles a list power command with the given entries.
    /// </summary>
    public delegate void ListPowerCommandDelegate(Keysight.SA.Data.CdfExtensions.ListPowerEntry[] listPowerEntries);

    /// <summary>
    /// Handles a list power query with the given entries.
    /// </summary>
    public delegate ListValue ListPowerQueryDelegate(Keysight.SA.Data.CdfExtensions.ListPowerEntry[] listPowerEntries);

    /// <summary>
    /// Maps one string to another.
    /// </summary>
    internal delegate string OneStringInOut(string arg1);

    /// <summary>
    /// Takes two strings and returns nothing.
    /// </summary>
    internal delegate void TwoStringDelegate(string arg1, string arg2);
}
