/*
 * Enums for a flexible-capture measurement, with SCPI and GUI names per member. Values count up
 * from 0, so DOWN is 0, UP 1, DOWN_THEN_UP 2 and UP_THEN_DOWN 3.
 */
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public class FlexCapEnums
    {
        public enum FlexCapILPCPattern
        {
            [ScpiName("DOWN")]
            [GuiName("Down")]
            DOWN = 0,

            [ScpiName("UP")]
            [GuiName("Up")]
            UP,

            [ScpiName("BOTH")]
            [GuiName("Both")]
            DOWN_THEN_UP,
            /// <summary>
            /// Unlike the other three members, UP_THEN_DOWN carries no ScpiName or GuiName
            /// attribute.
            /// </summary>
            UP_THEN_DOWN,
        }

        public enum FlexCapSlowIQStatus
        {
            [ScpiName("PENDing")]
            [GuiName("Pending")]
            PENDING = 0,

            [ScpiName("DONe")]
            [GuiName("Done")]
            DONE = 1,
        }
    }
}
