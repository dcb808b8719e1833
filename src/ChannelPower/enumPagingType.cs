using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Paging actions for result tables
    /// </summary>
    public enum enumPagingType
    {
        /// <summary>
        /// Idle
        /// </summary>
        [ScpiName("IDLE")]
        [GuiName("Idle")]
        [Types.EnumGuiName("PagingTypeIdle")]
        Idle = 0,
        /// <summary>
        /// Previous page
        /// </summary>
        [ScpiName("PREVpage")]
        [GuiName("PrevPage")]
        [Types.EnumGuiName("PagingTypePrevPage")]
        PrevPage = 1,
        /// <summary>
        /// Next page
        /// </summary>
        [ScpiName("NEXTpage")]
        [GuiName("NextPage")]
        [Types.EnumGuiName("PagingTypeNextPage")]
        NextPage = 2,
        /// <summary>
        /// Scroll up
        /// </summary>
        [ScpiName("SCRUp")]
        [GuiName("ScrollUp")]
        [Types.EnumGuiName("PagingTypeScrollUp")]
        ScrollUp = 3,
        /// <summary>
        /// Scroll down
        /// </summary>
        [ScpiName("SCRDown")]
        [GuiName("ScrollDown")]
        [Types.EnumGuiName("PagingTypeScrollDown")]
        ScrollDown = 4,
        /// <summary>
        /// First page
        /// </summary>
        [ScpiName("FIRStpage")]
        [GuiName("FirstPage")]
        [Types.EnumGuiName("PagingTypeFirstPage")]
        FirstPage = 5,
        /// <summary>
        /// Last page
        /// </summary>
        [ScpiName("LASTpage")]
        [GuiName("LastPage")]
        [Types.EnumGuiName("PagingTypeLastPage")]
        LastPage = 6,
    }
}
