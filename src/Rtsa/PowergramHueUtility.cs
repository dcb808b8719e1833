using Keysight.SA.Data;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class includes methods required for calculation in Power powergram view
    /// </summary>
    public class PowergramHueUtility
    {
        /// <summary>
        /// Reference hue must stay at least this far above bottom hue; for example bottom 30 forces
        /// reference to at least 40.
        /// </summary>
        private const int _minHueDelta = 10; //minimum difference between Ref and Bottom Hue values
        /// <summary>
        /// MinHueDelta Property
        /// </summary>
        public static int MinimumHueDelta { get { return _minHueDelta; } }
    }
}
