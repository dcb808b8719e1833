namespace BriroDor.Measurements.LtePvT;

public class IFPathSelectionDepInfo
{
}
