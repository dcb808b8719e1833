using System.Collections.Generic;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Builds the emission-mask suppress-region list and publishes it, with an on/off state, as
    /// instrument settings after the base assignment runs.
    /// </summary>
    public class MsrSemSuppressRegionAssignOperation : AssignOperationBase
    {
        public MsrSemSuppressRegionAssignOperation()
        {
        }

        bool SuppressOperatingBandState { get; set; }
               

        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            // Runs after the base assignment so the regions are computed from the settings that
            // assignment has just applied.
            AssignSuppressRegions(setupAssistant);          
        }

        private void AssignSuppressRegions(SetupAssistant setupAssistant)
        {
            List<double[]> suppressAreasList = new List<double[]>();

            //With no carrier info we have two choices, not suppress at all or add all known specs to the suppress list.
            IEnumParameter operatingBandParam = setupAssistant.DataDictionary.SafeGet<IEnumParameter>("OperatingBand");
            // Auto operating band means no band limits are known, so no band regions are added;
            // only the interference region can still apply.
            if (Msr.OperatingBand.Auto == (Msr.OperatingBand)operatingBandParam.Value)
            {
                SuppressOperatingBandState = false;
            }
            else
            {
                SuppressOperatingBandState = true;
            }

            //per 3GPP sem traces must be suppressed in range between leftmost and rightmost
            //transmit signals in physical band

            //The current operating band suppression approach involves using two regions:
            //1 - from -infinity extending to just before the operating band start
            //2 - from just after the operating band stop extending to +infinity

            if (SuppressOperatingBandState)
            {   
                //region #1
                IFrequencyParameter startFreqParam = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("OBStartFreq");
                // Region 1 ends 10 MHz below the band start; with OBStartFreq 1.805 GHz it spans
                // -infinity to 1.795 GHz.
                double[] region1 = new double[] { (double)double.NegativeInfinity, startFreqParam.Value - 10000000 };
                suppressAreasList.Add(region1);

                //region #2
                IFrequencyParameter stopFreqParam = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("OBStopFreq");
                // Region 2 starts 10 MHz above the band stop; with OBStopFreq 1.880 GHz it spans
                // 1.890 GHz to +infinity.
                double[] region2 = new double[] { stopFreqParam.Value + 10000000, (double)double.PositiveInfinity };
                suppressAreasList.Add(region2);
            }

            //Set interference suppression area
            if (Msr.MsrEntireCarrierInfo.InterferencePresent)
            {
                // Each region is a two-element array, start then stop, in the same form as the
                // band regions.
                double[] interference = new double[] { Msr.MsrEntireCarrierInfo.InterferenceStartFrequency, 
                                                       Msr.MsrEntireCarrierInfo.InterferenceStopFrequency };
                suppressAreasList.Add(interference);
            }

            // State is On whenever at least one region exists, so an Auto band with no
            // interference turns the display Off.
            setupAssistant.MacVariables["SuppressRegionsState"].Value = suppressAreasList.Count > 0 ? true : false; // Displayed suppress regions is On /Off instrument setting
            setupAssistant.MacVariables["SuppressRegions"].Value = suppressAreasList;  // Suppression Area List instrument setting

        }
    }
}
