/*
 * Keys under which MarkerDataHandlerQpskEvm fetches its display parameters. The last three equal
 * keys in NameStringDisplay.
 */
namespace BriroDor.Measurements.QpskEvm
{
    public class QpskEvmMarkerNameStrings
    {
        public readonly static string IqPointsPerChip = "Points per Chip";
        public readonly static string DispChipOffset = "ChipOffset";
        public readonly static string DispChipInterval = "IqChips";
        public readonly static string DispInterpolation = "Interpolation";
    }
}
