/*
 * Delegate that returns a ListValue for a given int index.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public delegate Keysight.Ccl.Api.UI.ListValue ListParameterArrayQuery(int index);
}
