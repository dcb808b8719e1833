/*
 * Turns the RTSA view-menu selection into the view type and the five result flags that belong with
 * it, then copies the view type into one of two shadow parameters. Adjust returns early while the
 * FMT view flag is on, leaving everything as it is. Otherwise it maps the menu value, and
 * UpdateShadows stores the view type in SpectrumViewType or PvtViewType according to the virtual
 * measurement. RtsaVirtualMeasDepInfo reads those shadows back when the virtual measurement
 * changes.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Rtsa
{
    internal class RtsaViewTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewType;        // External parameter
        private IEnumParameter m_viewMenu;
        private IBooleanParameter m_histogramOn;
        private IEnumParameter m_virtualMeas;
        private IEnumParameter m_spectrumViewType;
        private IEnumParameter m_pvtViewType;
        private IBooleanParameter m_fmtViewOn;
        private IBooleanParameter _pvtPowergram;
        private IBooleanParameter _rtPowergramOn;
        private IBooleanParameter _rtSpectrogramOn;
        private IBooleanParameter _pvtResult;

        /// <summary>
        /// Adjust reads the FMT flag that FMTViewDepInfo sets, which is why that dependency is
        /// among these names.
        /// </summary>
        private static string[] m_superiors = new string[] {"ViewTypeDepInfo", "RtsaViewMenuDepInfo", "FMTViewDepInfo"};

        public RtsaViewTypeDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<Keysight.SA.Data.IParameter>("ViewType"), 
                data, 
                m_superiors, 
                "RtsaViewTypeDepInfo")
        {
            m_viewType = _externalObj as IEnumParameter;
            m_viewMenu = data.SafeGet<IEnumParameter>("RtsaViewMenu");
            m_histogramOn = data.SafeGet<IBooleanParameter>("HistogramOn");
            m_virtualMeas = data.SafeGet<IEnumParameter>("RtsaVirtualMeas");
            m_spectrumViewType = data.SafeGet<IEnumParameter>("SpectrumViewType");
            m_pvtViewType = data.SafeGet<IEnumParameter>("PvtViewType");
            m_fmtViewOn = data.SafeGet<IBooleanParameter>("FmtViewState");
            _pvtPowergram = data.SafeGet<IBooleanParameter>("PvtPowergram");
            _pvtResult = data.SafeGet<IBooleanParameter>("PvtResultState");
            _rtPowergramOn = data.SafeGet<IBooleanParameter>("RtPowergramResultState");
            _rtSpectrogramOn = data.SafeGet<IBooleanParameter>("RtSpectrogramResultState");
            // Called last, once every parameter field has been fetched.
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // The first change only refreshes the shadow copy; the menu-to-view mapping runs in
            // Adjust.
            UpdateShadows();
        }

        /// <summary>
        /// Example: with the virtual measurement at ResultSpectrum and view type Spectrogram,
        /// SpectrumViewType becomes Spectrogram and PvtViewType is untouched; with any other
        /// virtual measurement only PvtViewType is written, so each call writes exactly one shadow.
        /// </summary>
        private void UpdateShadows()
        {
            if (m_virtualMeas.Value.Equals(RtsaVirtualMeas.ResultSpectrum))
            {
                m_spectrumViewType.Value = m_viewType.Value;
                return;
            }
            m_pvtViewType.Value = m_viewType.Value;
        }

        public override void Adjust()
        {
			// While FMT holds the view, neither the view type, the result flags nor the shadows
			// are changed.
			if (m_fmtViewOn.Value)
			{
                return;
			}

			// Every case writes all six parameters, so no flag keeps a value from the previous
			// view. Only HistSpecSpectrogram and the default turn the histogram on. PvtOn,
			// PowergramViewOn, PvtRTSSpecPowOn and MultigramViewOn turn the PVT result on.
			switch ((RtsaViewMenu)m_viewMenu.Value)
            {
				case RtsaViewMenu.SpecVsView:
					m_viewType.Value = GpsaViewType.SweptMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
				case RtsaViewMenu.SpectrumViewType:
					m_viewType.Value = GpsaViewType.SpectrumMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
				case RtsaViewMenu.SpectrogramViewOn:
					m_viewType.Value = GpsaViewType.Spectrogram;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
				case RtsaViewMenu.HistSpecSpectrogramOn:
					m_viewType.Value = GpsaViewType.HistSpecSpectrogram;
					m_histogramOn.Value = true;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
				case RtsaViewMenu.ZoneSpanViewOn:
					m_viewType.Value = GpsaViewType.ZoneSpanMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
				case RtsaViewMenu.PvtOn:
					m_viewType.Value = GpsaViewType.PhasorManualMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = true;
					break;
				case RtsaViewMenu.PvtRTSOn:
					m_viewType.Value = GpsaViewType.PhasorRTSMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
				case RtsaViewMenu.PvtRTSSpecOn:
					m_viewType.Value = GpsaViewType.PhasorRTSSpecMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
				case RtsaViewMenu.PowergramViewOn:
					m_viewType.Value = GpsaViewType.Powergram;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = true;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = true;
					break;
				case RtsaViewMenu.PvtRTSSpecPowOn:
					m_viewType.Value = GpsaViewType.PhasorRtsSpecPowerMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = true;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = true;
					break;
				// Only the multigram view turns on the real-time powergram and spectrogram
				// results, alongside the PVT powergram and PVT result.
				case RtsaViewMenu.MultigramViewOn:
					m_viewType.Value = GpsaViewType.PhasorRtsSpecPowerRtMeas;
					m_histogramOn.Value = false;
					_pvtPowergram.Value = true;
					_rtPowergramOn.Value = true;
					_rtSpectrogramOn.Value = true;
					_pvtResult.Value = true;
					break;
				// Reached by HistAndSpectrum and by menu values without a case here, such as
				// PeakTable and MarkerTable, all of which show the result spectrum with the
				// histogram on.
				default:
					m_viewType.Value = GpsaViewType.ResultSpectrum;
					m_histogramOn.Value = true;
					_pvtPowergram.Value = false;
					_rtPowergramOn.Value = false;
					_rtSpectrogramOn.Value = false;
					_pvtResult.Value = false;
					break;
			}
            // Runs after the mapping so the shadow receives the new view type.
            UpdateShadows();
        }
    }
}
