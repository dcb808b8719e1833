/*
 * Rebuilds the standard PvT limit mask in the caller's region list whenever a radio or burst
 * setting it depends on changes. The constructor takes the measurement mode from its subclass and
 * binds the settings from the data dictionary. Adjust then reads them all, derives a burst mode
 * and hands everything to GsmLimitMask.CopyStandardLimitMask. There is no custom-mask path and no
 * limit mask type check, so every listed change overwrites the regions with the standard mask.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.InstInterfaces;
using BriroDor.Plugin;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Serves as the base of the GMSK and EDGE variants, which differ only in the MeasMode they
    /// pass.
    /// </summary>
    public class GsmStandardRegionLimitPackageDepInfo : DependencyInfo
    {
        /// <summary>
        /// Handed unchanged to CopyStandardLimitMask as the region count limit.
        /// </summary>
        int m_maxNumOfRegions;
        /// <summary>
        /// Caller's list, kept by reference and given to CopyStandardLimitMask on every rebuild as
        /// the target.
        /// </summary>
        private readonly ArrayList m_RegionParameterList;
        private readonly MeasMode m_MeasMode;

        /// <summary>
        /// Bound as a plain IEnumParameter, so Adjust casts its Value to RadioDevice before the
        /// copy call.
        /// </summary>
        private readonly IEnumParameter m_RadioDevice;
        private readonly IEnumParameter m_RadioBand;
        private readonly IEnumParameter m_BurstType;
        private readonly IEnumParameter m_modScheme;
        private readonly IEnumParameter m_modSchemeHsr;
        private readonly IIntParameter m_PowerCtrlLvl;
        private readonly IEnumParameter m_hsrShapeFilter;
        /// <summary>
        /// Read at every rebuild and passed in NbQam16, NbQam32, HbQam16, HbQam32 order. None of
        /// their dependency names appears in the switch, so changing them alone does not rebuild
        /// the mask.
        /// </summary>
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForNbQam16;
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForNbQam32;
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForHbQam16;
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForHbQam32;

        /// <summary>
        /// The HSR pulse shape filter, whose value is read when the mask is built, is a superior
        /// by the name the GSM mode gives it, so a filter change alone rebuilds the mask.
        /// </summary>
        public GsmStandardRegionLimitPackageDepInfo(ArrayList regParams, IDataDictionary data, int maxNumOfRegions, MeasMode measMode)
            : base(typeof(RadioDeviceDepInfo),
                typeof(GsmRadioBandDepInfo),
                typeof(GsmPowerControlLevelDepInfo),
                typeof(GsmBurstTypeDepInfo),
                typeof(GsmModSchemeDepInfo),
                typeof(GsmModSchemeHsrDepInfo))
        {
            base.SuperiorList.Add(GsmDepInfoName.HsrPulseShapeFilterDepInfo);
            this.m_MeasMode = measMode;
            this.m_maxNumOfRegions = maxNumOfRegions;
            this.m_RegionParameterList = regParams;

            this.m_RadioDevice = (IEnumParameter)DicUtil.SafeBind(data, "Radio Device", typeof(IEnumParameter));
            this.m_RadioBand = (IEnumParameter)DicUtil.SafeBind(data, "RadioBand", typeof(IEnumParameter));
            this.m_BurstType = (IEnumParameter)DicUtil.SafeBind(data, "BurstType", typeof(IEnumParameter));
            this.m_modScheme = (IEnumParameter)DicUtil.SafeBind(data, "ModScheme", typeof(IEnumParameter));
            this.m_modSchemeHsr = (IEnumParameter)DicUtil.SafeBind(data, "ModSchemeHsr", typeof(IEnumParameter));
            this.m_PowerCtrlLvl = (IIntParameter)DicUtil.SafeBind(data, "PwrCtrlLvl", typeof(IIntParameter));
            this.m_hsrShapeFilter = (IEnumParameter)DicUtil.SafeBind(data, "HsrPulseShapeFilter", typeof(IEnumParameter));
            this.m_UsefulPartRelLowerLimitForNbQam16 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForNbQam16", typeof(IRelativeAmplitudeParameter));
            this.m_UsefulPartRelLowerLimitForNbQam32 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForNbQam32", typeof(IRelativeAmplitudeParameter));
            this.m_UsefulPartRelLowerLimitForHbQam16 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForHbQam16", typeof(IRelativeAmplitudeParameter));
            this.m_UsefulPartRelLowerLimitForHbQam32 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForHbQam32", typeof(IRelativeAmplitudeParameter));
        }

        /// <summary>
        /// With no instigator, or one not named in the switch, Adjust leaves the regions unchanged.
        /// </summary>
        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null)
                return;

            string name = this._dependencyResolver.Instigator.Name;
            switch (name)
            {
                case "RadioDeviceDepInfo":
                case "GsmRadioBandDepInfo":
                case "GsmBurstTypeDepInfo":
                case "GsmModSchemeDepInfo":
                case "GsmModSchemeHsrDepInfo":
                // Unlike the custom-capable class, the name GsmHsrPulseShapeFilterDepInfo is not
                // matched here; only this one is.
                case "HsrPulseShapeFilterDepInfo":
                case "GsmPowerControlLevelDepInfo":
                    // Burst type, modulation scheme and HSR modulation scheme are folded into one
                    // burst mode, and that mode is what CopyStandardLimitMask receives in place of
                    // the three raw settings.
                    GsmBurstMode burstMode = GsmLimitMask.GetBurstMode(
                        (GsmBurstType)this.m_BurstType.Value,
                        (GsmModSchemeType)this.m_modScheme.Value,
                        (GsmHsrModSchemeType)this.m_modSchemeHsr.Value);

                    GsmLimitMask.CopyStandardLimitMask(
                        m_RegionParameterList,
                        m_MeasMode,
                        (GsmRadioBand)m_RadioBand.Value,
                        burstMode,
                        (RadioDevice)this.m_RadioDevice.Value,
                        (GsmHsrPulseShapeFilter)this.m_hsrShapeFilter.Value,
                        this.m_PowerCtrlLvl.Value,
                        m_maxNumOfRegions,
                        m_UsefulPartRelLowerLimitForNbQam16.Value,
                        m_UsefulPartRelLowerLimitForNbQam32.Value,
                        m_UsefulPartRelLowerLimitForHbQam16.Value,
                        m_UsefulPartRelLowerLimitForHbQam32.Value);
                    break;
            }
        }
    }
}
