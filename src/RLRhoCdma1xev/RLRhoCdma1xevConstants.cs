namespace BriroDor.Measurements.RLRhoCdma1xev;

public class RLRhoCdma1xevConstants
{
}
