/*
 * Holds the fixed name "ViewSelect" as a readonly instance field.
 */
namespace BriroDor.Measurements.Display.SAM
{
	internal class SAMDisplayNameStrings
	{
        public readonly string ViewSelect = "ViewSelect";
	}
}
