namespace BriroDor.Measurements;

/// <summary>
/// A dependency info of the USB preamplifier connection, named as a superior by the
/// attenuation, reference level and noise figure rules; nothing in the project builds one.
/// </summary>
public class UsbPreampConnectionDepInfo
{
}
