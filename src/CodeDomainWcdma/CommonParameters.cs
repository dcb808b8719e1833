namespace BriroDor.Measurements.CodeDomainWcdma;

public class CommonParameters
{
}
