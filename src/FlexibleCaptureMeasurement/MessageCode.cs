namespace BriroDor.Measurements.CodeDomainWcdma;

public class MessageCode
{
}
