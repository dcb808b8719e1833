namespace BriroDor.Measurements.Common;

public class Graph
{
}
