namespace BriroDor.Measurements
{
    public class TdscdmaUtilities
    {
        // One entry per slot of the sub-frame in SlotWidth and SlotStartTime.
        public const int SlotNumber = 9;

        // The value a result holds when the measurement could not produce it.
        public const int InvalidResult = -999;

        /// <summary>
        /// The values are in seconds, one entry per slot, and they are indexed the same way as
        /// SlotStartTime. For example, slot 1 starts at 0.0007 s and is 0.00005 s wide.
        /// </summary>
        public static readonly double[] SlotWidth = {
            0.0006625, 0.00005, 0.0001, 0.0006625,
            0.0006625, 0.0006625, 0.0006625, 0.0006625,
            0.0006625  };
        /// <summary>
        /// This array is not readonly, so any caller can overwrite these shared start times.
        /// </summary>
        public static double[] SlotStartTime = {
            0, 0.0007, 0.000825, 0.00095,
            0.001625, 0.0023, 0.002975, 0.00365,
            0.004325} ;
    }
}
