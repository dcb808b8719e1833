using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    ///  Marker Utility class for AM
    /// </summary>
    internal class MarkerUtil
    {
        public static int Window(MarkerTrace trace)
        {
            // FM demodulation adds RF envelope and raw demod windows; all other traces fall
            // back to window 2.
            if (ADemodUtils.CurrentDemodType == DemodType.FM)
                switch (trace)
                {
                    case MarkerTrace.RfSpectrum:
                        return 1;
                    case MarkerTrace.AfSpectrum:
                        return 3;
                    case MarkerTrace.RfEnvelope:
                        return 4;
                    case MarkerTrace.DemodRaw:
                        return 5;
                    default:
                        return 2;
                }
            else
                switch (trace)
                {
                    case MarkerTrace.RfSpectrum:
                        return 1;
                    case MarkerTrace.AfSpectrum:
                        return 3;
                    default:
                        return 2;
                }
        }
        /// <summary>
        /// Expects an IEnumParameter whose value is a MarkerTrace; any other object makes the "as"
        /// cast null and the access throws.
        /// </summary>
        public static int Window(object trace)
        {
            //casting being done
            return Window((MarkerTrace)((trace as Keysight.SA.Data.IEnumParameter).Value));
        }
    }
}
