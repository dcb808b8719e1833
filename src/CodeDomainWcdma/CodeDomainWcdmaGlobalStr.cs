namespace BriroDor.Measurements.CodeDomainWcdma;

public class CodeDomainWcdmaGlobalStr
{
}
