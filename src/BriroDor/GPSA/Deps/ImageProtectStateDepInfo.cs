namespace BriroDor.Measurements;

public class ImageProtectStateDepInfo
{
}
