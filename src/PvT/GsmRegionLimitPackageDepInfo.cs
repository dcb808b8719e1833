/*
 * Keeps the PvT limit-mask regions in step with either a standard mask or a user-entered custom
 * mask, chosen by the limit mask type setting. The constructor passes fourteen dependency types to
 * the base constructor, adds the HSR pulse shape filter name to SuperiorList, and binds the radio,
 * burst, modulation and mask-list parameters from the data dictionary. When the resolver calls
 * Adjust, the instigator's name picks the path: custom-list edits rebuild only in Custom mode
 * through SetCustomMask, while radio and burst settings rebuild the standard mask only in Standard
 * mode. SetCustomMask checks the two point lists, refuses zero time points, runs them through
 * GsmLimitMask's min/max time point and format steps, then copies the result into the caller's
 * region list.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Plugin;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Unlike GsmStandardRegionLimitPackageDepInfo, this class also answers to the limit mask type
    /// and the six custom mask lists. It binds the radio device as a typed
    /// IEnumParameter&lt;RadioDevice&gt;, so its Value needs no cast.
    /// </summary>
    public class GsmRegionLimitPackageDepInfo : DependencyInfo
    {
        /// <summary>
        /// Region count limit handed unchanged to both copy calls; this class never checks or
        /// changes it.
        /// </summary>
        int m_maxNumOfRegions;
        /// <summary>
        /// Caller's region parameter list, kept by reference; each rebuild passes it to
        /// GsmLimitMask as the target the new mask is copied into.
        /// </summary>
        private readonly ArrayList m_RegionParameterList;
        /// <summary>
        /// Set once in the constructor and passed only to CopyStandardLimitMask; the custom path
        /// does not use it.
        /// </summary>
        private MeasMode m_MeasMode;

        private readonly IEnumParameter<RadioDevice> m_RadioDevice;
        private readonly IEnumParameter m_RadioBand;
        private readonly IEnumParameter m_BurstType;
        private readonly IIntParameter m_PowerCtrlLvl;
        private readonly IEnumParameter m_LimitMaskType;
        private readonly IEnumParameter m_modScheme;
        private readonly IEnumParameter m_modSchemeHsr;
        private readonly IEnumParameter m_hsrShapeFilter;
        /// <summary>
        /// Four useful-part relative lower limits, one for each NB/HB and Qam16/Qam32 pairing. Only
        /// the standard path reads them; the custom path gets its own relative amplitudes for each
        /// pairing from the conversion step.
        /// </summary>
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForNbQam16;
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForNbQam32;
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForHbQam16;
        private readonly IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForHbQam32;

        /// <summary>
        /// Custom-mask inputs: time points plus absolute and relative amplitudes for the lower and
        /// the upper mask, each with a point count that must equal its amplitude list lengths.
        /// These fields are not readonly, but only the constructor assigns them.
        /// </summary>
        private IListParameter m_LowerMaskTimePointsList;
        private IListParameter m_LowerMaskAbsAmpList;
        private IListParameter m_LowerMaskRelAmpList;
        private IIntParameter m_LowerMaskPoints;
        private IListParameter m_UpperMaskTimePointsList;
        private IListParameter m_UpperMaskAbsAmpList;
        private IListParameter m_UpperMaskRelAmpList;
        private IIntParameter m_UpperMaskPoints;

        /// <summary>
        /// The HSR pulse shape filter is given twice, by type as GsmHsrPulseShapeFilterDepInfo and
        /// by name through SuperiorList, and Adjust answers to both names. Every bound field is
        /// later dereferenced in Adjust or SetCustomMask without a null check.
        /// </summary>
        public GsmRegionLimitPackageDepInfo(ArrayList regParams, IDataDictionary data, int maxNumOfRegions, MeasMode measMode)
            : base(typeof(LowerMaskTimePointsListDepInfo),
                typeof(UpperMaskTimePointsListDepInfo), 
                typeof(LowerMaskAbsAmpListDepInfo), 
                typeof(LowerMaskRelAmpListDepInfo), 
                typeof(UpperMaskAbsAmpListDepInfo), 
                typeof(UpperMaskRelAmpListDepInfo),
                typeof(RadioDeviceDepInfo),
                typeof(GsmRadioBandDepInfo),
                typeof(GsmPowerControlLevelDepInfo),
                typeof(LimitMaskTypeDepInfo),
                typeof(GsmBurstTypeDepInfo),
                typeof(GsmModSchemeDepInfo),
                typeof(GsmModSchemeHsrDepInfo),
                typeof(GsmHsrPulseShapeFilterDepInfo))
        {
            base.SuperiorList.Add(GsmDepInfoName.HsrPulseShapeFilterDepInfo);
            m_MeasMode = measMode;
            this.m_maxNumOfRegions = maxNumOfRegions;
            this.m_RegionParameterList = regParams;

            this.m_RadioDevice = (IEnumParameter<RadioDevice>)DicUtil.SafeBind(data, "Radio Device", typeof(IEnumParameter<RadioDevice>));
            this.m_RadioBand = (IEnumParameter)DicUtil.SafeBind(data, "RadioBand", typeof(IEnumParameter));
            this.m_BurstType = (IEnumParameter)DicUtil.SafeBind(data, "BurstType", typeof(IEnumParameter));
            this.m_PowerCtrlLvl = (IIntParameter)DicUtil.SafeBind(data, "PwrCtrlLvl", typeof(IIntParameter));
            this.m_LimitMaskType = (IEnumParameter)DicUtil.SafeBind(data, "PvT_LimitMaskType", typeof(IEnumParameter));
            this.m_modScheme = (IEnumParameter)DicUtil.SafeBind(data, "ModScheme", typeof(IEnumParameter));
            this.m_modSchemeHsr = (IEnumParameter)DicUtil.SafeBind(data, "ModSchemeHsr", typeof(IEnumParameter));
            this.m_hsrShapeFilter = (IEnumParameter)DicUtil.SafeBind(data, "HsrPulseShapeFilter", typeof(IEnumParameter));
            this.m_UsefulPartRelLowerLimitForNbQam16 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForNbQam16", typeof(IRelativeAmplitudeParameter));
            this.m_UsefulPartRelLowerLimitForNbQam32 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForNbQam32", typeof(IRelativeAmplitudeParameter));
            this.m_UsefulPartRelLowerLimitForHbQam16 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForHbQam16", typeof(IRelativeAmplitudeParameter));
            this.m_UsefulPartRelLowerLimitForHbQam32 = (IRelativeAmplitudeParameter)DicUtil.SafeBind(data, "PvT_UsefulPartRelLimitMaskForHbQam32", typeof(IRelativeAmplitudeParameter));

            this.m_LowerMaskTimePointsList = (IListParameter)DicUtil.SafeBind(data, "PvT_LowerMaskTimePointsList", typeof(IListParameter));
            this.m_LowerMaskAbsAmpList = (IListParameter)DicUtil.SafeBind(data, "PvT_LowerMaskAbsAmpList", typeof(IListParameter));
            this.m_LowerMaskRelAmpList = (IListParameter)DicUtil.SafeBind(data, "PvT_LowerMaskRelAmpList", typeof(IListParameter));
            this.m_LowerMaskPoints = (IIntParameter)DicUtil.SafeBind(data, "PvT_LowerMaskPoints", typeof(IIntParameter));
            this.m_UpperMaskTimePointsList = (IListParameter)DicUtil.SafeBind(data, "PvT_UpperMaskTimePointsList", typeof(IListParameter));
            this.m_UpperMaskAbsAmpList = (IListParameter)DicUtil.SafeBind(data, "PvT_UpperMaskAbsAmpList", typeof(IListParameter));
            this.m_UpperMaskRelAmpList = (IListParameter)DicUtil.SafeBind(data, "PvT_UpperMaskRelAmpList", typeof(IListParameter));
            this.m_UpperMaskPoints = (IIntParameter)DicUtil.SafeBind(data, "PvT_UpperMaskPoints", typeof(IIntParameter));
        }

        /// <summary>
        /// Does nothing without an instigator, and any instigator whose name is not listed below
        /// falls through the switch with no change.
        /// </summary>
        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null)
                return;

            string name = this._dependencyResolver.Instigator.Name;
            switch (name)
            {
                // The six custom-list superiors only matter in Custom mode; in Standard mode a
                // list edit leaves the regions untouched.
                case "LowerMaskTimePointsListDepInfo":
                case "UpperMaskTimePointsListDepInfo":
                case "LowerMaskAbsAmpListDepInfo":
                case "LowerMaskRelAmpListDepInfo":
                case "UpperMaskAbsAmpListDepInfo":
                case "UpperMaskRelAmpListDepInfo":
                    if ((LimitMaskType)m_LimitMaskType.Value == LimitMaskType.Custom)
                        SetCustomMask();
                    break;
                // These changes rebuild the standard mask only when the type is Standard. In any
                // other mode only a change of the mask type itself reapplies the custom mask; for
                // example, changing the radio band while the type is Custom leaves the existing
                // custom regions as they are.
                case "RadioDeviceDepInfo":
                case "GsmRadioBandDepInfo":
                case "GsmBurstTypeDepInfo":
                case "GsmModSchemeDepInfo":
                case "GsmModSchemeHsrDepInfo":
                case "GsmHsrPulseShapeFilterDepInfo":
                case "HsrPulseShapeFilterDepInfo":
                case "GsmPowerControlLevelDepInfo":
                case "LimitMaskTypeDepInfo":
                    if ((LimitMaskType)m_LimitMaskType.Value == LimitMaskType.Standard)
                    {
                        // Burst type, modulation scheme and HSR modulation scheme are folded into
                        // one burst mode, and that derived mode, not the three raw settings, is
                        // what CopyStandardLimitMask receives.
                        GsmBurstMode burstMode = GsmLimitMask.GetBurstMode(
                        (GsmBurstType)this.m_BurstType.Value,
                        (GsmModSchemeType)this.m_modScheme.Value,
                        (GsmHsrModSchemeType)m_modSchemeHsr.Value);

                        // Passes the caller's region list with every setting just read; the four
                        // useful-part limits go in the order NbQam16, NbQam32, HbQam16, HbQam32.
                        GsmLimitMask.CopyStandardLimitMask(
                            m_RegionParameterList,
                            m_MeasMode,
                            (GsmRadioBand)m_RadioBand.Value,
                            burstMode,
                            this.m_RadioDevice.Value,
                            (GsmHsrPulseShapeFilter)this.m_hsrShapeFilter.Value,
                            this.m_PowerCtrlLvl.Value,
                            m_maxNumOfRegions,
                            m_UsefulPartRelLowerLimitForNbQam16.Value,
                            m_UsefulPartRelLowerLimitForNbQam32.Value,
                            m_UsefulPartRelLowerLimitForHbQam16.Value,
                            m_UsefulPartRelLowerLimitForHbQam32.Value);
                    }
                    else if (name == "LimitMaskTypeDepInfo")
                    {
                        // Reached when the mask type changes to any value other than Standard, so
                        // the custom lists already entered are applied at once, without waiting
                        // for a list edit.
                        SetCustomMask();
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the custom mask from the eight bound mask parameters. It gives up silently unless
        /// all six arrays are double[] and each points count equals the lengths of its absolute and
        /// relative lists. For example, an upper points count of 4 with 4 absolute and 3 relative
        /// values copies nothing and posts nothing. The time point list lengths are not part of
        /// this check.
        /// </summary>
        private void SetCustomMask()
        {
            // The as cast yields null when ToArray returns any other array type, and the null
            // checks below then skip the whole rebuild.
            double[] lowerTimePts = m_LowerMaskTimePointsList.Value.ToArray() as double[];
            double[] lowerAbs = m_LowerMaskAbsAmpList.Value.ToArray() as double[];
            double[] lowerRel = m_LowerMaskRelAmpList.Value.ToArray() as double[];
            int lowerPoints = m_LowerMaskPoints.Value;
            double[] upperTimePts = m_UpperMaskTimePointsList.Value.ToArray() as double[];
            double[] upperAbs = m_UpperMaskAbsAmpList.Value.ToArray() as double[];
            double[] upperRel = m_UpperMaskRelAmpList.Value.ToArray() as double[];
            int upperPoints = m_UpperMaskPoints.Value;
            if (upperTimePts != null && upperAbs != null && upperRel != null && (upperPoints == upperAbs.Length && upperPoints == upperRel.Length) && lowerTimePts != null && lowerAbs != null && lowerRel != null && (lowerPoints == lowerAbs.Length && lowerPoints == lowerRel.Length))
            {
                // Zero time points are refused. The upper mask is checked first and, if it fails,
                // the lower one is not examined, so at most one error is posted per call and the
                // regions keep their previous mask.
                bool containsZero = GsmLimitMask.ContainsValueOf0(upperTimePts);
                if (containsZero)
                {
                    InstrumentServiceProvider.GetService<IMessageService>().PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Time points cannot contain value of 0");
                }
                else
                {
                    containsZero = GsmLimitMask.ContainsValueOf0(lowerTimePts);
                    if (containsZero)
                    {
                        InstrumentServiceProvider.GetService<IMessageService>().PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Time points cannot contain value of 0");
                    }
                    else
                    {
                        // The out parameters below fill these start positions and temporary
                        // arrays; from here on only those outputs, not the checked inputs, feed
                        // the conversion.
                        int startPosUpperMask = 0;
                        int startPosLowerMask = 0;
                        double[] upperTimePtsTmp = null;
                        double[] upperAbsTmp = null;
                        double[] upperRelTmp = null;
                        double[] lowerTimePtsTmp = null;
                        double[] lowerAbsTmp = null;
                        double[] lowerRelTmp = null;
                        bool added = false;
                        // The flag argument is true with the upper arrays and false with the lower
                        // ones.
                        added = GsmLimitMask.AddMinMaxTimePointsIfNeeded(true, upperTimePts, upperAbs, upperRel, out startPosUpperMask, out upperTimePtsTmp, out upperAbsTmp, out upperRelTmp);
                        added = GsmLimitMask.AddMinMaxTimePointsIfNeeded(false, lowerTimePts, lowerAbs, lowerRel, out startPosLowerMask, out lowerTimePtsTmp, out lowerAbsTmp, out lowerRelTmp);
                        if (!added)
                        {
                            // The advisory does not stop the rebuild; conversion and copying still
                            // run afterwards.
                            InstrumentServiceProvider.GetService<IMessageService>().PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.LIMIT_MASK_DID_NOT_HAVE_MIN_POINTS_REQUIRED));
                        }

                        // Separate sets for NB and HB: the conversion returns time positions and
                        // Qam16/Qam32 relative amplitudes for each.
                        double[] sampleTimePositions;
                        double[] relAmpsForNB16;
                        double[] relAmpsForNB32;
                        double[] hbSampleTimePositions;
                        double[] relAmpsForHB16;
                        double[] relAmpsForHB32;

                        // The upper and the lower mask are each passed as start position, time
                        // points, relative, then absolute values, and the outputs come back 32
                        // before 16, unlike the declaration order above; keep both orders when
                        // editing. The returned count is used as the point count for both the NB
                        // and the HB sets in CopyCustomLimitMask.
                        int numPtsNewLimit = GsmLimitMask.ConvertLimitMaskToProperFormat(
                            startPosUpperMask,
                            upperTimePtsTmp,
                            upperRelTmp,
                            upperAbsTmp,
                            startPosLowerMask,
                            lowerTimePtsTmp,
                            lowerRelTmp,
                            lowerAbsTmp,
                            out sampleTimePositions,
                            out relAmpsForNB32,
                            out relAmpsForNB16,
                            out hbSampleTimePositions,
                            out relAmpsForHB32,
                            out relAmpsForHB16);

                        //Copy new limit masks from local arrays to region parameter list
                        GsmLimitMask.CopyCustomLimitMask(
                            m_RegionParameterList,
                            m_maxNumOfRegions,
                            numPtsNewLimit,
                            sampleTimePositions,
                            relAmpsForNB32, relAmpsForNB16,
                            numPtsNewLimit,
                            hbSampleTimePositions,
                            relAmpsForHB32, relAmpsForHB16);

                    }
                }
            }
        }
    }
}
