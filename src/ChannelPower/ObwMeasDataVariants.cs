namespace BriroDor.Measurements;

/// <summary>
/// Imported by ChannelPower/VmaChpMeas.cs, ChannelPower/ZigbeeChpMeasurement.cs under a name
/// that none of its code uses; no member is called.
/// </summary>
public class ObwMeasDataVariants
{
}
