/*
 * Builds the display-menu parameters for this measurement: which summary row is selected, whether
 * all summary items show, which view is selected, and a progress percentage. The view choice is
 * reachable through a SCPI command and saved with instrument state. The progress value is kept out
 * of save and recall.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application;

namespace BriroDor.Measurements.LteAdvCevm
{
    /// <summary>
    /// display menu state factory for LteAdvCevm measurement.
    /// </summary>
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        private IIntParameter m_selectedRowNum;
        private IBooleanParameter m_showAllSummaryItems;
        private IEnumParameter m_viewSelect;

        private IDoubleParameter m_progressPercentage;

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayStateFactory() : base("DisplayStateFactory")
        {
            // Row numbering starts at 1, so 1 is both the default and the minimum, and there is no
            // practical upper limit.
            this.m_selectedRowNum = new IntParameter
            {
                Key = SAMParameterNameString.SelectedRowNum,
                DefaultValue = 1,
                Value = 1,
                MinValue = 1,
                MaxValue = int.MaxValue
            };

            this.m_showAllSummaryItems = new BooleanParameter
            {
                Key = SAMParameterNameString.ShowAllSummaryItems,
                DefaultValue = false
            };

            m_viewSelect = new EnumParameter<ViewSelect>()
            {
                Key = SAMParameterNameString.ViewSelect,
                DefaultValue = ViewSelect.RESULT,
                Value = ViewSelect.RESULT,
                SaveRecallType = SaveRecallTypeFlags.State
            };
            // Binds the view parameter to its SCPI command, so remote control and the menu change
            // the same value.
            this.SetScpiCommand(this.m_viewSelect, ":DISPlay:CEVM:VIEW[:SELect]");


            // Limited to 0 through 100 and shown with no decimals plus a percent sign. For
            // example, 42.7 displays as "43%".
            this.m_progressPercentage = new DoubleParameter
            {
                Key = "ProgressPercentage",
                MinValue = 0,
                MaxValue = 100,
                FormatString = "{0:F0}",
                FormattedValueSuffix = "%",
                SaveRecallType = SaveRecallTypeFlags.None,
            };

        }
    }
}
