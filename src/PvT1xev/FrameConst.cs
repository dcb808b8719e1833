/*
 * Groups fixed double values as compile-time constants in an internal class, so only code in this
 * assembly can refer to them.
 */
namespace BriroDor.Measurements.PvT1xev {
    internal class FrameConst {
        public const double halfSlotDuration = 0.0008333333333333334;
        public const double burstWidthTime = 0.00018229166666666667;
        public const double downLinkRatio = 0.21875;
        public const double chipTime = 8.138020833333334e-07;
        public const double displayMarginTime = 0.00032552083333333337;
    }
}
