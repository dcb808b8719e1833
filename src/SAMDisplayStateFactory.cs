/*
 * Builds the view-selection, selected-row and show-all-summary parameters for a measurement
 * display and holds the string keys shared by such parameters. The view parameter uses a
 * caller-supplied enum type and default when one is given, else the built-in ViewSelect enum
 * defaulting to Result, and its SCPI path embeds the measurement node name.
 */
using System;
using System.ComponentModel;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	[DesignerCategory("")]
    public class SAMDisplayStateFactory : StateFactoryBase
    {
        protected IEnumParameter m_viewSelect;
        private IIntParameter m_selectedRowNum;
        private IBooleanParameter m_showAllSummaryItems;

        /// <summary>
        /// Each member carries its SCPI token and its GUI label.
        /// </summary>
        public enum ViewSelect
        {
            [ScpiName("MLISt"), GuiName("Summary")]
            Summary,
            [ScpiName("PARameter"), GuiName("Parameter")]
            Parameter,
            [ScpiName("RESult"), GuiName("Result")]
            Result
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SAMDisplayStateFactory(Type viewSelectType, object defaultView, string measNode)
            : base("SAMDisplayStateFactory")
        {
            // For View Select
            if (viewSelectType != null)
            {
                // defaultView is used unchanged as both the default and, below, the current value.
                m_viewSelect = new EnumParameter(viewSelectType, true, null);
                m_viewSelect.Key = SAMParameterNameString.ViewSelect;
                m_viewSelect.DefaultValue = defaultView;
            }
            else
            {
                m_viewSelect = new EnumParameter<ViewSelect>(true, null);
                m_viewSelect.Key = SAMParameterNameString.ViewSelect;
                m_viewSelect.DefaultValue = ViewSelect.Result;
            }

            // Copied after the branch, so either enum starts on its own default.
            m_viewSelect.Value = m_viewSelect.DefaultValue;
            m_viewSelect.SaveRecallType = SaveRecallType.Saved;
            // With measNode "ACP" the command becomes ":DISPlay:ACP:VIEW1[:SELect]".
            SetScpiCommand(m_viewSelect, ":DISPlay:" + measNode + ":VIEW1[:SELect]");

            // For Selected Row Number
            m_selectedRowNum = new IntParameter();
            m_selectedRowNum.Key = SAMParameterNameString.SelectedRowNum;
            // Rows are counted from 1, with no practical upper bound.
            m_selectedRowNum.DefaultValue = 1;
            m_selectedRowNum.Value = 1;
            m_selectedRowNum.MinValue = 1;
            m_selectedRowNum.MaxValue = int.MaxValue;
			
            // For ShowAllSummarydItems
            m_showAllSummaryItems = new BooleanParameter();
            m_showAllSummaryItems.Key = SAMParameterNameString.ShowAllSummaryItems;
            // Only the default is set here; unlike the row number, Value is not assigned.
            m_showAllSummaryItems.DefaultValue = false;
        }
    }

	[DesignerCategory("")]
    public class SAMParameterNameString
    {
        /// <summary>
        /// Read-only keys used as parameter keys; this file uses only the first three.
        /// </summary>
        public static readonly string ViewSelect = "ViewSelect";
        public static readonly string SelectedRowNum = "SelectedRowNum";
        public static readonly string ShowAllSummaryItems = "ShowAllSummaryItems";
        public static readonly string AverageDemodNumber = "AverageDemodNumber";
        public static readonly string AverageOrfsNumber = "AverageOrfsNumber";
        public static readonly string AveragePvTNumber = "AveragePvTNumber";
        public static readonly string LoMode = "LoMode";
        public static readonly string UseEattn = "UseEattn";
        public static readonly string EattnOffset = "EattnOffset";
        public static readonly string EattnRecovery = "EattnRecovery";
        public static readonly string RadioFormat = "RadioFormat";
        public static readonly string ZeroSpanState = "ZeroSpanState";
        public static readonly string HarmonicsState = "HarmonicsState";
        public static readonly string HarmonicsFreqListSCPI = "HarmonicsFreqListSCPI";
    }
}
