namespace BriroDor.Measurements.WlanCommon;

public class IFPathSelectionStateFactory
{
}
