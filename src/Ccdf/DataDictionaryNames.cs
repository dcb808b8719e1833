namespace BriroDor.Measurements.Ccdf;

public class DataDictionaryNames
{
}
