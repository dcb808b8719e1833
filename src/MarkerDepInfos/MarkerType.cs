namespace BriroDor.Measurements.MarkerDepInfos;

public enum MarkerType
{
}
