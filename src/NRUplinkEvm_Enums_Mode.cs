#region -> Using Directives <-
using System.Windows.Forms;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// Selects which component carrier a result applies to. Each member has an explicit value, so
    /// the numbers stay fixed even if members are reordered.
    /// </summary>
    public enum NR5GExtendedCarrier
    {
        /// <summary>
        /// All is -1 so that CC0 through CC4 keep values equal to their zero-based carrier index,
        /// for example CC3 = 3. Only a negative value marks the every-carrier choice.
        /// </summary>
        [ScpiName("ALL")]  // ScpiName is the name seen in the SCPI command.
        [GuiName("All")]   // GuiName is the name seen on the box GUI.
        All = -1,
        /// <summary>
        /// The first carrier. The ScpiName and GuiName must stay identical to each other for remote
        /// commands and the display to agree.
        /// </summary>
        [ScpiName("CC0")]  // ScpiName is the name seen in the SCPI command.
        [GuiName("CC0")]   // GuiName is the name seen on the box GUI.
        CC0 = 0,
        /// <summary>
        /// Each carrier's value equals the digit in its name, a pattern that CC2 to CC4 keep as
        /// well.
        /// </summary>
        [ScpiName("CC1")]  // ScpiName is the name seen in the SCPI command.
        [GuiName("CC1")]   // GuiName is the name seen on the box GUI.
        CC1 = 1,
        [ScpiName("CC2")]  // ScpiName is the name seen in the SCPI command.
        [GuiName("CC2")]   // GuiName is the name seen on the box GUI.
        CC2 = 2,
        [ScpiName("CC3")]  // ScpiName is the name seen in the SCPI command.
        [GuiName("CC3")]   // GuiName is the name seen on the box GUI.
        CC3 = 3,
        /// <summary>
        /// The highest carrier index this enum can express. A sixth carrier would need a new member
        /// with value 5.
        /// </summary>
        [ScpiName("CC4")]  // ScpiName is the name seen in the SCPI command.
        [GuiName("CC4")]   // GuiName is the name seen on the box GUI.
        CC4 = 4,
    }

    /// <summary>
    /// This enum gives only ScpiName attributes and no GuiName. The values are implicit, so
    /// Positive = 0 and Negative = 1.
    /// </summary>
    public enum NR5GInterferenceOffsetSide
    {
        /// <summary>
        /// The capitals in the ScpiName mark the short form of the remote-command keyword,
        /// following the usual SCPI spelling rule.
        /// </summary>
        [ScpiName("POSitive")]
        Positive,
        /// <summary>
        /// The capitals are the short form, so NEG is accepted as well as the full word.
        /// </summary>
        [ScpiName("NEGative")]
        Negative,
    }

    /// <summary>
    /// Uses implicit values, so Outer = 0 and Inner = 1. Swapping the members would change both
    /// numbers.
    /// </summary>
    public enum NR5GInterferenceRegionType
    {
        /// <summary>
        /// The ScpiName and GuiName differ in case only, so the remote-command spelling and the
        /// display text must be edited together.
        /// </summary>
        [ScpiName("OUTer")]
        [GuiName("Outer")]
        Outer,
        /// <summary>
        /// The capitals mark the short remote-command form, so INN is accepted.
        /// </summary>
        [ScpiName("INNer")]
        [GuiName("Inner")]
        Inner,
    }
}
