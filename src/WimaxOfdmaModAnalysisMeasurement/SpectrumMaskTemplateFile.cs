namespace BriroDor.Measurements.SpectrumMaskTemplateFile;

/// <summary>
/// A spectrum mask template file, imported by the WiMAX measurement under an alias that no code
/// of it uses.
/// </summary>
public class SpectrumMaskTemplateFile
{
}
