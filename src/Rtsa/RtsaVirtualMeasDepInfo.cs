/*
 * Keeps the RTSA virtual measurement, spectrum or PVT, in step with the view type and view menu.
 * On FirstChange, and in Adjust when there is no instigator, VirtualMeasChange restores the view
 * type from the matching shadow that RtsaViewTypeDepInfo maintains. It then resets the view and
 * menu defaults and derives the menu, histogram and force-time-domain flags from the view type.
 * When another change instigates Adjust, the virtual measurement is instead derived from the view
 * type or from the menu. Every path ends with RtsaCommon.CheckPvtView.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Rtsa
{
    internal class RtsaVirtualMeasDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_virtualMeas;
        private IEnumParameter m_viewType;
        private IEnumParameter m_spectrumViewType;
        private IEnumParameter m_pvtViewType;
        private IEnumParameter m_viewMenu;
        private IBooleanParameter m_histogramOn;
        private IBooleanParameter m_forceTimeDomain;

        /// <summary>
        /// Names passed to the base constructor: the view type and view menu dependencies whose
        /// values Adjust reads.
        /// </summary>
        private static string[] m_superiors = new string[] {"ViewTypeDepInfo", "RtsaViewMenuDepInfo"};

        public RtsaVirtualMeasDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IEnumParameter>("RtsaVirtualMeas"), 
                data, 
                m_superiors, 
                "RtsaVirtualMeasDepInfo")
        {
            m_virtualMeas = _externalObj as IEnumParameter;
            m_viewType = data.SafeGet<IEnumParameter>("ViewType");
            m_spectrumViewType = data.SafeGet<IEnumParameter>("SpectrumViewType");
            m_pvtViewType = data.SafeGet<IEnumParameter>("PvtViewType");
            m_viewMenu = data.SafeGet<IEnumParameter>("RtsaViewMenu");
            m_histogramOn = data.SafeGet<IBooleanParameter>("HistogramOn");
            m_forceTimeDomain = data.SafeGet<IBooleanParameter>("ForceTimeDomain");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            VirtualMeasChange();
            RtsaCommon.CheckPvtView(_data);
        }

        private void VirtualMeasChange()
        {
            // Example: switching to ResultSpectrum after it was last left on Spectrogram copies
            // Spectrogram back from SpectrumViewType, so the previous spectrum view returns;
            // switching to Pvt restores the last PVT view the same way from PvtViewType.
            if (m_virtualMeas.Value.Equals(RtsaVirtualMeas.ResultSpectrum))
            {
                m_viewType.Value = m_spectrumViewType.Value;
                m_viewType.DefaultValue = GpsaViewType.ResultSpectrum;
                m_viewMenu.DefaultValue = RtsaViewMenu.HistAndSpectrum;
            }
            else
            {
                m_viewType.Value = m_pvtViewType.Value;
                // The menu default follows the view default, as in the spectrum branch.
                m_viewType.DefaultValue = GpsaViewType.PhasorManualMeas;
                m_viewMenu.DefaultValue = RtsaViewMenu.PvtOn;
            }

            // The restored view type picks the menu, histogram and time-domain settings. All six
            // phasor and powergram views force time domain on, and every other view turns it off.
            switch ((GpsaViewType) m_viewType.Value)
            {
                case GpsaViewType.PhasorManualMeas:
                    m_viewMenu.Value = RtsaViewMenu.PvtOn;
                    m_histogramOn.Value = false;
                    m_forceTimeDomain.Value = true;
                    break;
                case GpsaViewType.PhasorRTSMeas:
                    m_viewMenu.Value = RtsaViewMenu.PvtRTSOn;
                    m_histogramOn.Value = false;
                    m_forceTimeDomain.Value = true;
                    break;
                case GpsaViewType.PhasorRTSSpecMeas:
                    m_viewMenu.Value = RtsaViewMenu.PvtRTSSpecOn;
                    m_histogramOn.Value = false;
                    m_forceTimeDomain.Value = true;
                    break;
                case GpsaViewType.Powergram:
                    m_viewMenu.Value = RtsaViewMenu.PowergramViewOn;
                    m_histogramOn.Value = false;
                    m_forceTimeDomain.Value = true;
                    break;
                case GpsaViewType.PhasorRtsSpecPowerMeas:
                    m_viewMenu.Value = RtsaViewMenu.PvtRTSSpecPowOn;
                    m_histogramOn.Value = false;
                    m_forceTimeDomain.Value = true;
                    break;
                case GpsaViewType.PhasorRtsSpecPowerRtMeas:
                    m_viewMenu.Value = RtsaViewMenu.MultigramViewOn;
                    m_histogramOn.Value = false;
                    m_forceTimeDomain.Value = true;
                    break;

                // FMT tests use the same conditions as GPSA for this, and avoid Force TD.
                case GpsaViewType.SweptMeas:
                    m_viewMenu.Value = RtsaViewMenu.SpecVsView;
                    m_histogramOn.Value = false;
					m_forceTimeDomain.Value = false;
                    break;
                case GpsaViewType.SpectrumMeas:
                    m_viewMenu.Value = RtsaViewMenu.SpectrumViewType;
                    m_histogramOn.Value = false;
					m_forceTimeDomain.Value = false;
                    break;
				// End of FMT tests.

                case GpsaViewType.Spectrogram:
                    m_viewMenu.Value = RtsaViewMenu.SpectrogramViewOn;
                    m_histogramOn.Value = false;
					m_forceTimeDomain.Value = false;
                    break;
                case GpsaViewType.HistSpecSpectrogram:
                    m_viewMenu.Value = RtsaViewMenu.HistSpecSpectrogramOn;
                    m_histogramOn.Value = true;
					m_forceTimeDomain.Value = false;
                    break;
                case GpsaViewType.ZoneSpanMeas:
                    m_viewMenu.Value = RtsaViewMenu.ZoneSpanViewOn;
                    m_histogramOn.Value = false;
					m_forceTimeDomain.Value = false;
                    break;
                // Covers ResultSpectrum and any view type without a case, selecting
                // HistAndSpectrum with the histogram on.
                default:
                    m_viewMenu.Value = RtsaViewMenu.HistAndSpectrum;
                    m_histogramOn.Value = true;
					m_forceTimeDomain.Value = false;
                    break;
            }
        }

        /// <summary>
        /// Three paths: a ViewType instigator derives the virtual measurement from the view type,
        /// any other instigator derives it from the menu, and no instigator reruns
        /// VirtualMeasChange.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (_dependencyResolver.Instigator.Name == "ViewType")
                {
                    var viewtype = (GpsaViewType)m_viewType.Value;

                    // These six view types are the ones that force time domain in
                    // VirtualMeasChange; keep the lists matched, or a PVT view would be set to
                    // ResultSpectrum.
                    if (viewtype == GpsaViewType.PhasorManualMeas ||
                        viewtype == GpsaViewType.PhasorRTSMeas ||
                        viewtype == GpsaViewType.PhasorRTSSpecMeas ||
                        viewtype == GpsaViewType.PhasorRtsSpecPowerMeas ||
                        viewtype == GpsaViewType.Powergram ||
                        viewtype == GpsaViewType.PhasorRtsSpecPowerRtMeas)
                    {
                        m_virtualMeas.Value = RtsaVirtualMeas.Pvt;
                    }
                    else
                    {
                        m_virtualMeas.Value = RtsaVirtualMeas.ResultSpectrum;
                    }
                }
                else
                {
                    // Example: a non-ViewType instigator with the menu on PowergramViewOn sets
                    // Pvt; with SpecVsView or HistAndSpectrum it sets ResultSpectrum.
                    var menu = (RtsaViewMenu)m_viewMenu.Value;

                    // These six menu values pair one for one with the six view types above, as the
                    // switch in VirtualMeasChange maps them.
                    if (menu == RtsaViewMenu.PvtOn ||
                        menu == RtsaViewMenu.PvtRTSOn ||
                        menu == RtsaViewMenu.PvtRTSSpecOn ||
                        menu == RtsaViewMenu.PowergramViewOn ||
                        menu == RtsaViewMenu.PvtRTSSpecPowOn ||
                        menu == RtsaViewMenu.MultigramViewOn)
                    {
                        m_virtualMeas.Value = RtsaVirtualMeas.Pvt;
                    }
                    else
                    {
                        m_virtualMeas.Value = RtsaVirtualMeas.ResultSpectrum;
                    }
                }
            }
            else
            {
                VirtualMeasChange();
            }

            // Runs on every path, after the virtual measurement has been settled.
            RtsaCommon.CheckPvtView(_data);
        }
    }
}
