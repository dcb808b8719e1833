/*
 * Sets up view-selection state for the APD measurement. An empty list of view parameters is
 * published in the shared data dictionary under "ViewList". The view type defaults to the APD
 * trace view, and an APD-trace-view flag defaults to on.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.Apd
{
	[DesignerCategory("")]
    public class ViewDisplayStateFactory : StateFactoryBase
    {
        private IDataDictionary m_data;

        // List of view parameters, both for audit and selection.
        private List<IBooleanParameter> m_viewList;
        private IEnumParameter m_viewType;

        // Internal parameters for audit
        private IBooleanParameter m_apdTraceViewOn;


        /// <summary>
        /// Constructor.
        /// </summary>
        public ViewDisplayStateFactory(IDataDictionary data)
            : base("ViewDisplayStateFactory")

        {
            m_data = data;

            // The list object itself is stored, so parameters later added through m_viewList
            // appear to any reader of the dictionary entry; it starts empty.
            m_viewList = new List<IBooleanParameter>();
            m_data["ViewList"] = m_viewList;

            m_viewType = new EnumParameter<ViewType>(true, null);
            m_viewType.Key = "ViewType";
            m_viewType.DefaultValue = ViewType.APDTrace;
            m_viewType.Value = m_viewType.DefaultValue;

            // APD Trace view
            m_apdTraceViewOn = new BooleanParameter();
            m_apdTraceViewOn.Key = NameStrings.APDTraceViewOn;
            m_apdTraceViewOn.DefaultValue = true;
            m_apdTraceViewOn.Value = m_apdTraceViewOn.DefaultValue;
        }
    }
}
