namespace BriroDor.LteAdv
{
    /// <summary>
    /// The device a per-device setting array is indexed by: the base station first, then the
    /// mobile station.
    /// </summary>
    public enum DeviceLabel
    {
        BTS = 0,
        MS = 1,
    }
}
