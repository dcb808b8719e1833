namespace BriroDor.Measurements;

public class ImageProtectDepInfo
{
}
