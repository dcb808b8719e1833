namespace BriroDor.Measurements;

public class SourceSelectedDepInfo
{
}
