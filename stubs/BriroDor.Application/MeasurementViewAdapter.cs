// Stand-in for the host platform's services: MeasurementViewAdapter (BriroDor.Application).
// Keeps a measurement's views (name and the parameter that selects it), its display title and how the title shows in SCPI.
using System.Collections.Generic;

namespace BriroDor.Application
{
    public class MeasurementViewAdapter
    {
        public enum DisplayTitleScpi
        {
            ANALyzer,
            APD,
            AppName,
            Askip,
            CAlc,
            Custom,
            Default,
            Disable,
            DisplayScpiOnly,
            DisplayTitle,
            DisplayTitleScpiCMMBEVM,
            False,
            IDN,
            Ibem,
            IncludeDisplayTitleInterface,
            LPSTep,
            ListSequence,
            MeasStatusPerTrace,
            Meas_View,
            ModAccuracy,
            ModAnalysis,
            Mode,
            MODE,
            NONE,
            No,
            NoDisplayTitleScpi,
            NoForceOff,
            NoScpiName,
            NoScpiView,
            NoTitle,
            None,
            Normal,
            NotSupported,
            Off,
            On,
            RHO,
            RfFixed,
            Root,
            STANDARD,
            Scpi,
            ScpiSuffix,
            Short,
            Spectral_Flatness,
            Stock,
            Supported,
            caption,
            meas_name,
            viewtype,
            z_WimaxModAnalysisMeasurement,
        }

        readonly List<KeyValuePair<string, object>> _views = new List<KeyValuePair<string, object>>();
        public IList<KeyValuePair<string, object>> Views => _views;
        public string DisplayTitle { get; private set; }
        public DisplayTitleScpi TitleScpi { get; private set; }
        public int SelectedWindow { get; set; }
        // The host registers each view added with the measurement's info; the first is the one on show.
        internal global::BriroDor.InstInterfaces.IMeasurementInfo MeasurementInfo;
        public void Add(string viewName, object selector)
        {
            _views.Add(new KeyValuePair<string, object>(viewName, selector));
            if (MeasurementInfo == null) return;
            var view = new HostViewInfo { Name = viewName };
            MeasurementInfo.ViewInfos.Add(view);
            if (MeasurementInfo.ActiveViewInfo == null) MeasurementInfo.ActiveViewInfo = view;
        }
        public void InitializeDisplayTitle(string title, DisplayTitleScpi scpi = default) { DisplayTitle = title; TitleScpi = scpi; }
        public void AddScpi(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree) { }
    }
}
