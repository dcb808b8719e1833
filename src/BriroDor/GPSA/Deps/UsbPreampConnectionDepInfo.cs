namespace BriroDor.Measurements;

public class UsbPreampConnectionDepInfo
{
}
