using System.Collections;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan;

/// <summary>
/// The signal analyzer helpers that the frequency scan imports by name. The status bit handling
/// stands in EmiUtilities and is shared with the other EMI measurements.
/// </summary>
public static class CommonSAUtilities
{
}
