namespace BriroDor.Measurements;

public class SpectrumMaskTemplateFile
{
}
