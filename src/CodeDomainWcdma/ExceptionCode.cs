namespace BriroDor.Measurements.CodeDomainWcdma;

public class ExceptionCode
{
}
