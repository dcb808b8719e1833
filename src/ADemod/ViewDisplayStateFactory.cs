/*
 * Builds the display-side settings of an analog demodulation measurement: the selected view, the
 * metric display switches, the distortion and carrier power units, and the ratio references the
 * metrics are shown against. All the work is in the constructor, which creates each parameter,
 * sets its key, range, format and default, and binds most of them to a SCPI path formed from the
 * measurement node. The node name decides which parameters exist. AM, FM and PM each get their own
 * ratio reference value, and FMSTereo gets no reference value, reference state or carrier power
 * unit. The view list is chosen from data.Name instead, and the AFP license decides whether the
 * reference and carrier power settings get SCPI commands.
 */
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.GpsaEngine;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    class ViewDisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Typed by node: ADemodViews for most nodes, ADemodViews_Stereo when data.Name is
        /// "FMSTereo".
        /// </summary>
        private IEnumParameter m_view;
        private IIntParameter m_currentWindow;
        private IEnumParameter m_detectorMetricState;
        private IBooleanParameter m_modRateMetricState;
        private IBooleanParameter m_distortionMetricState;
        private IEnumParameter m_distortion;
        private IDoubleParameter m_ratioReference;
        private IBooleanParameter m_setRatioReference;

        /// <summary>
        /// At most one of these three is created, chosen by MeasNode, and each one uses the same
        /// key "RmsRatioReferenceValue".
        /// </summary>
        private IDoubleParameter m_ratioReferenceValueAM;
        private IDoubleParameter m_ratioReferenceValuePM;
        private IFrequencyParameter m_ratioReferenceValueFM;
        private IBooleanParameter m_ratioReferenceState;

        private IEnumParameter m_carrierPowerUnit;

        /// <summary>
        /// The stereo references are created for every node, not only FMSTereo.
        /// </summary>
        private IDoubleParameter m_MPXRatioRef;
        private IDoubleParameter m_monoRatioRef;
        private IDoubleParameter m_stereoRatioRef;
        private IDoubleParameter m_LRatioRef;
        private IDoubleParameter m_RRatioRef;
        private IDoubleParameter m_pilotRatioRef;
        private IDoubleParameter m_RDSRatioRef;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewDisplayStateFactory"/> class.
        /// </summary>
        public ViewDisplayStateFactory(BriroDor.InstInterfaces.IDataDictionary data, string MeasNode)
            : base(MeasNode + "ViewDisplayStateFactory")
        {
            // This branch reads data.Name, while the later branches read MeasNode.
            if (data.Name != "FMSTereo")
            {
                // Built with forRpg false and an empty member list that the branches below fill,
                // so only the listed views can be selected.
                m_view = new EnumParameter<ADemodViews>(false/*not forRpg*/, null);
                m_view.Key = "View";
                m_view.Value = m_view.DefaultValue = ADemodViews.Quad;

                // The AttackTime view is offered only for FM with the AFP license, giving five
                // members; every other case gets four.
                if (data.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
                {
                    // Each member pairs the enum value with a name, a SCPI token and an index,
                    // numbered 0 to 4 in list order.
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.Quad, "Quad", "QUAD", 0));
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.RfSpectrum, "RFSpectrum", "RFSPectrum", 1));
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.Demod, "Demod", "DEMod", 2));
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.AfSpectrum, "AfSpectrum", "AFSPectrum", 3));
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.AttackTime, "AttackTime", "ARTime", 4));
                }
                else
                {
                    // Just add the first 4 Views
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.Quad, "Quad", "QUAD", 0));
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.RfSpectrum, "RFSpectrum", "RFSPectrum", 1));
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.Demod, "Demod", "DEMod", 2));
                    m_view.Members.Add(new EnumMemberInfo(ADemodViews.AfSpectrum, "AfSpectrum", "AFSPectrum", 3));
                }
            }
            else
            {
                // The stereo view is built with forRpg true and no members are added here; it
                // defaults to MPX.
                m_view = new EnumParameter<ADemodViews_Stereo>(true/*forRpg*/, null);
                m_view.Key = "View";
                m_view.Value = m_view.DefaultValue = ADemodViews_Stereo.MPX;
            }

            // For MeasNode "AM" this yields "DISPlay:AM:VIEW[:SELect]".
            SetScpiCommand(m_view, "DISPlay:" + MeasNode + ":VIEW[:SELect]");

            // Current window defaults to 1, has no SCPI command, and is saved and recalled as part
            // of the setup.
            m_currentWindow = new IntParameter();
            m_currentWindow.Key = "CurrentWindow";
            m_currentWindow.DefaultValue = 1;
            m_currentWindow.Value = 1;
            m_currentWindow.SaveRecallType = SaveRecallTypeEnum.Setup;

            m_detectorMetricState = new EnumParameter<DetectorMetricState>(true /*forRpg*/, null);
            m_detectorMetricState.Key = "DetectorMetricState";
            m_detectorMetricState.DefaultValue = m_detectorMetricState.Value = DetectorMetricState.All;
            SetScpiCommand(m_detectorMetricState, "DISPlay:" + MeasNode + ":VIEW:METRics:MMAGnitude");

            m_distortionMetricState = new BooleanParameter();
            m_distortionMetricState.Key = "DistortionMetricState";
            m_distortionMetricState.DefaultValue = m_distortionMetricState.Value = true;
            SetScpiCommand(m_distortionMetricState, "DISPlay:" + MeasNode + ":VIEW:METRics:DISTortion[:STATe]");

            m_modRateMetricState = new BooleanParameter();
            m_modRateMetricState.Key = "ModRateMetricState";
            m_modRateMetricState.DefaultValue = m_modRateMetricState.Value = true;
            SetScpiCommand(m_modRateMetricState, "DISPlay:" + MeasNode + ":VIEW:METRics:MRATe[:STATe]");

            m_distortion = new EnumParameter<DistortionDisplay>(true /*forRpg*/, null);
            m_distortion.Key = "Distortion";
            m_distortion.DefaultValue = DistortionDisplay.Percent;
            m_distortion.Value = DistortionDisplay.Percent;
            // The two extra flags mark the data as view-only and use the system lock; the
            // license-gated reference and carrier power parameters below pass the same flags.
            SetScpiCommand(m_distortion, "DISPlay:" + MeasNode + ":VIEW:DISTortion:UNIT", true /*dataIsViewOnly*/, true /*useSystemLock*/);

            // ratio metric reference
            m_ratioReference = new DoubleParameter();
            // Defaults to NaN, with NanAllowed set before the NaN default is assigned; neither
            // this nor SetRatioReference is bound to a SCPI command.
            m_ratioReference.Key = "RatioReference";
            m_ratioReference.NanAllowed = true;
            m_ratioReference.DefaultValue = double.NaN;
            m_ratioReference.Value = m_ratioReference.DefaultValue;
            m_setRatioReference = new BooleanParameter();
            m_setRatioReference.Key = "SetRatioReference";
            m_setRatioReference.DefaultValue = false;
            m_setRatioReference.Value = m_setRatioReference.DefaultValue;
            // The flag defaults to false and is saved and recalled as part of the setup.
            m_setRatioReference.SaveRecallType = SaveRecallTypeEnum.Setup;

            // reference values and flags
            if (MeasNode == "AM")
            {
                m_ratioReferenceValueAM = new DoubleParameter();
                m_ratioReferenceValueAM.Key = "RmsRatioReferenceValue";
                m_ratioReferenceValueAM.DisplayName = "Ratio Reference";
                m_ratioReferenceValueAM.FormatString = "{0:A4}";
                m_ratioReferenceValueAM.Accuracy = AccuracyFactory.Fixed(4);
                m_ratioReferenceValueAM.FormattedValueSuffix = "%";
                // AM range is 0.01 to 10000 with a "%" suffix, default 10, and NaN is rejected.
                m_ratioReferenceValueAM.MinValue = 0.01;
                m_ratioReferenceValueAM.MaxValue = 10000;
                m_ratioReferenceValueAM.NanAllowed = false;
                m_ratioReferenceValueAM.DefaultValue = 10;
                m_ratioReferenceValueAM.Value = m_ratioReferenceValueAM.DefaultValue;
                // Without the AFP license the AM reference still exists with its default but has
                // no SCPI command; the FM and PM blocks follow the same rule.
                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(m_ratioReferenceValueAM, "DISPlay:" + MeasNode + ":VIEW:METRics:MMAGnitude:REFerence", true /*dataIsViewOnly*/, true /*useSystemLock*/);
            }

            if (MeasNode == "FM")
            {
                // FM uses a frequency parameter instead of a plain double, ranging from 0.1 Hz to
                // 1 GHz with a default of 1000 Hz.
                m_ratioReferenceValueFM = new FrequencyParameter();
                m_ratioReferenceValueFM.Key = "RmsRatioReferenceValue";
                m_ratioReferenceValueFM.DisplayName = "Ratio Reference";
                m_ratioReferenceValueFM.FormatString = "{0:A4}Hz";
                m_ratioReferenceValueFM.Accuracy = AccuracyFactory.Fixed(4);
                m_ratioReferenceValueFM.MinValue = 0.1;
                m_ratioReferenceValueFM.MaxValue = 1E9;
                m_ratioReferenceValueFM.NanAllowed = false;
                m_ratioReferenceValueFM.DefaultValue = 1000;
                m_ratioReferenceValueFM.Value = m_ratioReferenceValueFM.DefaultValue;
                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(m_ratioReferenceValueFM, "DISPlay:" + MeasNode + ":VIEW:METRics:MMAGnitude:REFerence", true /*dataIsViewOnly*/, true /*useSystemLock*/);
            }

            if (MeasNode == "PM")
            {
                // PM range is 0.001 to 10000 with a "rad" suffix.
                m_ratioReferenceValuePM = new DoubleParameter();
                m_ratioReferenceValuePM.Key = "RmsRatioReferenceValue";
                m_ratioReferenceValuePM.DisplayName = "Ratio Reference";
                m_ratioReferenceValuePM.FormatString = "{0:A4}";
                m_ratioReferenceValuePM.Accuracy = AccuracyFactory.Fixed(4);
                m_ratioReferenceValuePM.FormattedValueSuffix = "rad";
                m_ratioReferenceValuePM.MinValue = 0.001;
                m_ratioReferenceValuePM.MaxValue = 10000;
                m_ratioReferenceValuePM.NanAllowed = false; //default to 1
                m_ratioReferenceValuePM.DefaultValue = 1;
                m_ratioReferenceValuePM.Value = m_ratioReferenceValuePM.DefaultValue;

                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(m_ratioReferenceValuePM, "DISPlay:" + MeasNode + ":VIEW:METRics:MMAGnitude:REFerence", true /*dataIsViewOnly*/, true /*useSystemLock*/);
            }

            // Created for every node except FMSTereo, so nodes outside AM, FM and PM also get a
            // reference state while having no reference value.
            if (MeasNode != "FMSTereo")
            {
                m_ratioReferenceState = new BooleanParameter();
                m_ratioReferenceState.Key = "RmsRatioReferenceState";
                // Auto reference starts on.
                m_ratioReferenceState.DefaultValue = true;
                m_ratioReferenceState.Value = m_ratioReferenceState.DefaultValue;
                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(m_ratioReferenceState, "DISPlay:" + MeasNode + ":VIEW:METRics:MMAGnitude:REFerence:AUTO", true /*dataIsViewOnly*/, true /*useSystemLock*/);
            }

            // Created for every node except FMSTereo, and bound to SCPI only when the AFP license
            // is present.
            if (MeasNode != "FMSTereo")
            {
                m_carrierPowerUnit = new EnumParameter<CarrierPowerDisplay>(true /*forRpg*/, null);
                m_carrierPowerUnit.Key = "CarrierPowerUnit";
                // Carrier power is shown in dBm by default.
                m_carrierPowerUnit.DefaultValue = m_carrierPowerUnit.Value = CarrierPowerDisplay.dBm;
                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(m_carrierPowerUnit, "DISPlay:" + MeasNode + ":VIEW:CARRier:POWer:UNIT", true /*dataIsViewOnly*/, true /*useSystemLock*/);
            }

            // stereo ratio reference
            m_MPXRatioRef = new DoubleParameter();
            // All seven stereo references follow one pattern: a key from NameStrings, NaN allowed
            // and used as the default, and no SCPI command.
            m_MPXRatioRef.Key = NameStrings.MPXRatioRef;
            m_MPXRatioRef.NanAllowed = true;
            m_MPXRatioRef.DefaultValue = double.NaN;
            m_MPXRatioRef.Value = m_MPXRatioRef.DefaultValue;

            m_monoRatioRef = new DoubleParameter();
            m_monoRatioRef.Key = NameStrings.MonoRatioRef;
            m_monoRatioRef.NanAllowed = true;
            m_monoRatioRef.DefaultValue = double.NaN;
            m_monoRatioRef.Value = m_monoRatioRef.DefaultValue;

            m_stereoRatioRef = new DoubleParameter();
            m_stereoRatioRef.Key = NameStrings.StereoRatioRef;
            m_stereoRatioRef.NanAllowed = true;
            m_stereoRatioRef.DefaultValue = double.NaN;
            m_stereoRatioRef.Value = m_stereoRatioRef.DefaultValue;

            m_LRatioRef = new DoubleParameter();
            m_LRatioRef.Key = NameStrings.LRatioRef;
            m_LRatioRef.NanAllowed = true;
            m_LRatioRef.DefaultValue = double.NaN;
            m_LRatioRef.Value = m_LRatioRef.DefaultValue;

            m_RRatioRef = new DoubleParameter();
            m_RRatioRef.Key = NameStrings.RRatioRef;
            m_RRatioRef.NanAllowed = true;
            m_RRatioRef.DefaultValue = double.NaN;
            m_RRatioRef.Value = m_RRatioRef.DefaultValue;

            m_pilotRatioRef = new DoubleParameter();
            m_pilotRatioRef.Key = NameStrings.PilotRatioRef;
            m_pilotRatioRef.NanAllowed = true;
            m_pilotRatioRef.DefaultValue = double.NaN;
            m_pilotRatioRef.Value = m_pilotRatioRef.DefaultValue;

            m_RDSRatioRef = new DoubleParameter();
            m_RDSRatioRef.Key = NameStrings.RDSRatioRef;
            m_RDSRatioRef.NanAllowed = true;
            m_RDSRatioRef.DefaultValue = double.NaN;
            // RDS is the last of the seven, and the constructor ends once it is set.
            m_RDSRatioRef.Value = m_RDSRatioRef.DefaultValue;
        }

    }
}
