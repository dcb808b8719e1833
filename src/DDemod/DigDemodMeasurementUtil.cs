namespace BriroDor.Measurements.Vsa;

public class DigDemodMeasurementUtil
{
}
