namespace BriroDor.Measurements.Lte;

public class LteEvmRbStateRecall
{
}
