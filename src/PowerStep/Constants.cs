
/*
 * Holds the PowerStep upper bound of 135 total slots as a compile-time constant.
 */
namespace BriroDor.Measurements.PowerStep
{
    public class Constants
    {
        #region Constructor

        public Constants()
        { }

        #endregion

        #region Constants

        public const int MaxTotalSlotsNum = 135;

        #endregion
    }
}
