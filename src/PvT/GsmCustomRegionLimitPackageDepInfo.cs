/*
 * Rebuilds the per-region GSM limit tables from six user-edited custom mask lists: upper and lower
 * time points, each with absolute and relative amplitudes. Adjust acts only when one of those six
 * list items caused the change, and then runs SetCustomMask. SetCustomMask reads the lists and the
 * two point counts and rejects any mask with a zero time point. It then lets GsmLimitMask add
 * start and end time points, put both masks into one ordered format and copy the result into the
 * shared region parameter list. Nothing is written unless every list reads as a double array and
 * each mask's point count matches its amplitude lists.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.Utils;
using global::Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using ResourceCatalogCommon = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;

namespace BriroDor.Measurements.PvT
{
    public class GsmCustomRegionLimitPackageDepInfo : DependencyInfo
    {

        /// <summary>
        /// The six list dependency types passed to the base are the same superiors whose names
        /// Adjust checks; regParams is the region list that CopyCustomLimitMask writes into, and
        /// maxNumOfRegions is passed to that call unchanged.
        /// </summary>
        public GsmCustomRegionLimitPackageDepInfo(ArrayList regParams, IDataDictionary data, int maxNumOfRegions)
            : base(new Type[] { typeof(LowerMaskTimePointsListDepInfo),typeof(UpperMaskTimePointsListDepInfo),
                typeof(LowerMaskAbsAmpListDepInfo),typeof(LowerMaskRelAmpListDepInfo),
                typeof(UpperMaskAbsAmpListDepInfo),typeof(UpperMaskRelAmpListDepInfo)})
        {
            m_maxNumOfRegions = maxNumOfRegions;
            m_RegionParameterList = regParams;
            // Each SafeBind result is cast with as, so a parameter of another type leaves its
            // field null.
            m_LowerMaskTimePointsList = data.SafeBind("PvT_LowerMaskTimePointsList", typeof(IListParameter)) as IListParameter;
            m_LowerMaskAbsAmpList = data.SafeBind("PvT_LowerMaskAbsAmpList", typeof(IListParameter)) as IListParameter;
            m_LowerMaskRelAmpList = data.SafeBind("PvT_LowerMaskRelAmpList", typeof(IListParameter)) as IListParameter;
            m_LowerMaskPoints = data.SafeBind("PvT_LowerMaskPoints", typeof(IIntParameter)) as IIntParameter;
            m_UpperMaskTimePointsList = data.SafeBind("PvT_UpperMaskTimePointsList", typeof(IListParameter)) as IListParameter;
            m_UpperMaskAbsAmpList = data.SafeBind("PvT_UpperMaskAbsAmpList", typeof(IListParameter)) as IListParameter;
            m_UpperMaskRelAmpList = data.SafeBind("PvT_UpperMaskRelAmpList", typeof(IListParameter)) as IListParameter;
            m_UpperMaskPoints = data.SafeBind("PvT_UpperMaskPoints", typeof(IIntParameter)) as IIntParameter;
        }

        public override void Adjust()
        {
            // With no instigator there is no way to tell which item changed, so nothing is
            // rebuilt.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instigator = _dependencyResolver.Instigator.Name;
            
            // Matched by simple class name; a change from any other item leaves the regions as
            // they are.
            if (instigator == "LowerMaskTimePointsListDepInfo"||
                instigator == "UpperMaskTimePointsListDepInfo"||
                instigator == "LowerMaskAbsAmpListDepInfo"||
                instigator == "UpperMaskAbsAmpListDepInfo"||
                instigator == "LowerMaskRelAmpListDepInfo"||
                instigator == "UpperMaskRelAmpListDepInfo")
            {
                SetCustomMask();
            }

        }
        private void SetCustomMask()
        {
            // The as casts give null when a list does not hold doubles, and the guard below then
            // skips the whole rebuild.
            double[] lowerTimePoints = m_LowerMaskTimePointsList.Value.ToArray() as double[];
            double[] lowerAbsAmps = m_LowerMaskAbsAmpList.Value.ToArray() as double[];
            double[] lowerRelAmps = m_LowerMaskRelAmpList.Value.ToArray() as double[];
            int lowerPoints = m_LowerMaskPoints.Value;

            double[] upperTimePoints = m_UpperMaskTimePointsList.Value.ToArray() as double[];
            double[] upperAbsAmps = m_UpperMaskAbsAmpList.Value.ToArray() as double[];
            double[] upperRelAmps = m_UpperMaskRelAmpList.Value.ToArray() as double[];
            int upperPoints = m_UpperMaskPoints.Value;

            // Each mask's point count is compared only with its two amplitude list lengths.
            // Example: upperPoints 4 with abs and rel lists of 4 passes, while 3 against lists of
            // 4 skips the rebuild.
            if (upperTimePoints != null && upperAbsAmps != null && upperRelAmps != null && upperPoints == upperAbsAmps.Length && upperPoints ==  upperRelAmps.Length
                && lowerTimePoints != null && lowerAbsAmps != null && lowerRelAmps != null && lowerPoints == lowerAbsAmps.Length && lowerPoints == lowerRelAmps.Length)
            {
                int newUpperPoints; double[] relAmplitudesUpper, absAmplitudesUpper, timePointsUpper;
                int newLowerPoints; double[] relAmplitudesLower, absAmplitudesLower, timePointsLower;
                bool isUpdateLimit = false;
                //Check upper time values doesn't contain value of 0
                bool contains0 = GsmLimitMask.ContainsValueOf0(upperTimePoints);
                // A zero time point in either mask posts a settings conflict error and returns
                // before any region is touched; the upper mask is checked first.
                if (contains0)
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, String.Empty);
                    return;
                }
                contains0 = GsmLimitMask.ContainsValueOf0(lowerTimePoints);
                if (contains0)
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, String.Empty);
                    return;
                }
                // Both Min & Mix time values are not avilable, add it and display a message to user
                isUpdateLimit = false;
                // Called for the upper mask (true) and then for the lower (false); the second
                // assignment replaces the first, so the advisory below depends on the lower call's
                // result only.
                isUpdateLimit = GsmLimitMask.AddMinMaxTimePointsIfNeeded(true, upperTimePoints, upperAbsAmps, upperRelAmps,
                                                            out newUpperPoints, out timePointsUpper,out absAmplitudesUpper,out relAmplitudesUpper);
                isUpdateLimit = GsmLimitMask.AddMinMaxTimePointsIfNeeded(false, lowerTimePoints, lowerAbsAmps, lowerRelAmps,
                                                            out newLowerPoints, out timePointsLower, out absAmplitudesLower, out relAmplitudesLower);
                if (!isUpdateLimit)
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalogCommon.LimitMaskMinMaxTimeUpdateMessage));
                }
                
                // order the time point 
                int maxCheckTimePoints = GsmLimitMask.ConvertLimitMaskToProperFormat(newUpperPoints, timePointsUpper, relAmplitudesUpper, absAmplitudesUpper,
                                                                    newLowerPoints, timePointsLower, relAmplitudesLower, absAmplitudesLower,
                                                                    out timePointsUpper, out absAmplitudesUpper, out relAmplitudesUpper,
                                                                    out timePointsLower, out absAmplitudesLower, out relAmplitudesLower);
                // ConvertLimitMaskToProperFormat above was handed the arrays from
                // AddMinMaxTimePointsIfNeeded and replaced all six through its out parameters; its
                // single returned count is passed here as both the upper and the lower point
                // count.
                GsmLimitMask.CopyCustomLimitMask(m_RegionParameterList, m_maxNumOfRegions, maxCheckTimePoints,
                                       timePointsUpper, absAmplitudesUpper, relAmplitudesUpper, maxCheckTimePoints,
                                       timePointsLower, absAmplitudesLower, relAmplitudesLower);
            }

        }
        #region private member variables
        
        private int m_maxNumOfRegions;
        /// <summary>
        /// Region parameters supplied by the caller; this class writes into them through
        /// CopyCustomLimitMask instead of keeping values of its own.
        /// </summary>
        private readonly ArrayList m_RegionParameterList;
        
        /// <summary>
        /// Bound once in the constructor by data dictionary name; null if the bound parameter is
        /// not an IListParameter.
        /// </summary>
        private IListParameter m_LowerMaskTimePointsList;
        private IListParameter m_LowerMaskAbsAmpList;
        private IListParameter m_LowerMaskRelAmpList;
        /// <summary>
        /// Point count that must equal both lower amplitude list lengths before any rebuild.
        /// </summary>
        private IIntParameter m_LowerMaskPoints;

        private IListParameter m_UpperMaskTimePointsList;
        private IListParameter m_UpperMaskAbsAmpList;
        private IListParameter m_UpperMaskRelAmpList;
        private IIntParameter m_UpperMaskPoints;

        #endregion 

    }
}
