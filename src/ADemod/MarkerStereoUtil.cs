/*
 * Maps a stereo marker trace to the number of the display window holding it, with the object
 * overload unwrapping an IEnumParameter value before mapping.
 */
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    ///  Marker Utility class for Stereo
    /// </summary>
    internal class MarkerStereoUtil
    {
        public static int Window(MarkerTrace_Stereo trace)
        {
            switch (trace)
            {
                case MarkerTrace_Stereo.RfSpectrum:
                    return 1;
                case MarkerTrace_Stereo.MPXSpectrum:
                case MarkerTrace_Stereo.MonoSpectrum:
                case MarkerTrace_Stereo.StereoSpectrum:
                case MarkerTrace_Stereo.LeftSpectrum:
                case MarkerTrace_Stereo.RightSpectrum:
                    return 3;
                // Any trace not listed above, including values outside the enum, falls back to
                // window 2.
                default:
                    return 2;
            }
        }
        public static int Window(object trace)
        {
            return Window((MarkerTrace_Stereo)((trace as Keysight.SA.Data.IEnumParameter).Value));
        }
    }
}
