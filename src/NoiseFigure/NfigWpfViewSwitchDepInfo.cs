using System;
using System.Linq;
using BriroDor.Types;
using Agilent.TMFrameworkInternal;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// ViewSwitch Dependency for Wpf native controls
    /// Handle common settings for Layout and ViewType, create this for all Wpf measurments
    /// </summary>
    internal class NfigWpfViewSwitchDepInfo : WpfSimpleViewSwitchDepInfo
    {
        private Keysight.SA.Data.IEnumParameter m_Layout;
        private Keysight.SA.Data.IEnumParameter m_ViewType;
        private Keysight.SA.Data.IBooleanParameter m_MarkerTable;
        private Keysight.SA.Data.IOnOffParameter m_OverlayTraces;

        /// <summary>
        /// All four parameters must be in the dictionary. ViewType is looked up by literal name
        /// rather than a NameStrings constant.
        /// </summary>
        public NfigWpfViewSwitchDepInfo(IDataDictionary data, string[] superiors)
            : base(data, superiors)
        {
            m_Layout = data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Layout);
            m_ViewType = data.SafeGet<Keysight.SA.Data.IEnumParameter>("ViewType");
            m_MarkerTable = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.MarkerTable);
            m_OverlayTraces = data.SafeGet<Keysight.SA.Data.IOnOffParameter>(NameStrings.OverlayedTraces);
        }

        /// <summary>
        /// Executed once when the Instrigator value changes
        /// sync Layout base on ViewSwitch & to make the syncronize behave when turn "LayoutAuto" to false. 
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Layout is read before the switch so we can tell whether this change actually moved
            // it.
            var layout0 = (NoiseFigureEnums.Layout)m_Layout.Value;
            var viewSwitch0 = (NoiseFigureEnums.ViewType)m_ViewType.Value;
            switch (viewSwitch0)
            {
                //set Layout to "Graph" while "View" switches in to "Graph or Overlay".
                //this will let Layout consist with the View when leaving "Table or Meter"
                //always do this even when the View has not changes eg form "Graph" to "Graph"
                //this will let Layout consist with the View when leaving "Layout Auto"
                case NoiseFigureEnums.ViewType.Graph:
                case NoiseFigureEnums.ViewType.MarkerTable:
                case NoiseFigureEnums.ViewType.Overlay:
                case NoiseFigureEnums.ViewType.OverlayMarkerTable:
                    m_Layout.Value = NoiseFigureEnums.Layout.Graph;
                    break;
                case NoiseFigureEnums.ViewType.Table:
                    m_Layout.Value = NoiseFigureEnums.Layout.Table;
                    break;
                case NoiseFigureEnums.ViewType.Meter:
                    m_Layout.Value = NoiseFigureEnums.Layout.Meter;
                    break;
            }

            // MarkerTable stays on only for the two marker-table views.
            m_MarkerTable.Value = (viewSwitch0 == NoiseFigureEnums.ViewType.MarkerTable) || (viewSwitch0 == NoiseFigureEnums.ViewType.OverlayMarkerTable);

            //when it does need to change any settings then LayoutAutoDepInfo won't have the chance to turn off layout
            if (layout0 == NoiseFigureEnums.Layout.Graph && (NoiseFigureEnums.Layout)m_Layout.Value == NoiseFigureEnums.Layout.Graph)
            {
                return;
            }
            var layoutAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.LayoutAuto);
            layoutAuto.Value = false;
        }

        
        /// <summary>
        /// Executed each time the Instigator value changes
        /// sync VireSwitch base on Layout
        /// </summary>
        public override void Adjust()
        {
            //don't change value when OverlayedTraces changes or MarkerTable changes
            if (this._dependencyResolver.Instigator != null &&
                (string.Equals(this._dependencyResolver.Instigator.Name, NameStrings.MarkerTable)
                || string.Equals(this._dependencyResolver.Instigator.Name, typeof(OverlayedTracesDepInfo).Name)))
            {
                if (m_MarkerTable.Value)
                {
                    m_ViewType.Value = m_OverlayTraces.Value == Keysight.SA.Data.OnOffValue.Off ?
                        NoiseFigureEnums.ViewType.MarkerTable : NoiseFigureEnums.ViewType.OverlayMarkerTable;
                }
                else
                {
                    m_ViewType.Value = m_OverlayTraces.Value == Keysight.SA.Data.OnOffValue.Off ?
                        NoiseFigureEnums.ViewType.Graph : NoiseFigureEnums.ViewType.Overlay;
                }

                m_Layout.Value = NoiseFigureEnums.Layout.Graph;
            }
            else
            {
                //set ViewType to default
                //whichever we start from, if we switch to "Meter" or "Table" mode that we should
                //use thier own ViewType to display.
                //this will let ViewType consist with the Layout when leaving "Layout Auto"
                switch ((NoiseFigureEnums.Layout)m_Layout.Value)
                {
                    case NoiseFigureEnums.Layout.Graph:
                        m_ViewType.Value = m_OverlayTraces.Value == Keysight.SA.Data.OnOffValue.Off ?
                            NoiseFigureEnums.ViewType.Graph : NoiseFigureEnums.ViewType.Overlay;
                        break;
                    case NoiseFigureEnums.Layout.Meter:
                        m_ViewType.Value = NoiseFigureEnums.ViewType.Meter;
                        break;
                    case NoiseFigureEnums.Layout.Table:
                        m_ViewType.Value = NoiseFigureEnums.ViewType.Table;
                        break;
                }
            }

            // MarkerTable is synced again from the final ViewType before base.Adjust so both stay
            // consistent.
            var viewType = (NoiseFigureEnums.ViewType)m_ViewType.Value;
            m_MarkerTable.Value = (viewType == NoiseFigureEnums.ViewType.MarkerTable) || (viewType == NoiseFigureEnums.ViewType.OverlayMarkerTable);
            base.Adjust();
		}
	}
}
