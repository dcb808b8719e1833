namespace BriroDor.Measurements;

public class SourceScpiAddressDepInfo
{
}
