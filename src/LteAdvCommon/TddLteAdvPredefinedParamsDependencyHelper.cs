/*
 * Adds the TDD predefined-parameter dependency infos to a resolver. The common ones are always
 * added. The link-direction variant is chosen by the trigger-source flag. The allocation, CP
 * length and DwGPUp infos are added only when the dictionary's parent is named LTEADVTDD.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using LteMeasureCommon;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class TddLteAdvPredefinedParamsDependencyHelper
    {
        /// <summary>
        ///  Dep infos that defined common for TDD/TDD-FRMA4/eMTC.
        /// </summary>
        public static void AddPredefinedParamsDependencyInfo(DependencyResolver dr, IDataDictionary data, bool bHasTrigSrc)
        {
            dr.Add(new LteAnalysisTimeSlotDepInfo(data));
            dr.Add(new LtePrachFormatDepInfo(data));
            dr.Add(new LteMeasureIntervalDepInfo(data));
            dr.Add(new TddltePredefCpLengthDepInfo(data));
            if (bHasTrigSrc)
            {
                // A trigger source selects the IQ variant; otherwise the plain link-direction info
                // is used.
                dr.Add(new TddlteLinkDirectionDepInfo_IQ(data));
            }
            else
            {
                dr.Add(new TddlteLinkDirectionDepInfo(data));
            }
            // Reads data.Parent.Name, so the dictionary needs a parent.
            if (data.Parent.Name == LteMeasureCommon.LteAppName.LTEADVTDD)
            {
                dr.Add(new TddLteAdvUlDlAllocationDepInfo(data));
                dr.Add(new TddLteAdvPredefCpLengthDepInfo(data));
                dr.Add(new TddLteAdvDwGPUpConfigDepInfo(data));
            }
            // Added for every caller, whatever the parent name.
            dr.Add(new TddConfigRelativeToComponentCarrierDepInfo(data)); // LTE-Adv for 5 component carrier

        }
    }

}
