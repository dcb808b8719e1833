using System;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;




using BriroDor.MAC;




using RhoCdmaResultsNoResult = System.Double;
using RhoCdmaResultsStatsResult = System.Double;
using RhoCdmaResultsHWModel = System.Object;//For MS, should be Object

using RhoCdmaAmIpcResults = System.Object;



namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator
    {

         private void GrabMaxInactivePowerFromCdpResultStats(CdpResultsAverage iAvgResults, CdpResultsAverage qAvgResults, bool powerRelative, bool powerLog, ref double sresAvgPkCDE, ref int sresAvgPkCDECodeIndex, ref int sresAvgPkCDECodeLevel, ref int sresAvgPkCDECodeAxis)
        {
            CdpResultsAverage.CDPResult maxInactivePowerLinearIAvg;
            CdpResultsAverage.CDPResult maxInactivePowerLinearQAvg;

            if (powerRelative)
            {
                maxInactivePowerLinearIAvg = iAvgResults.CdpAvgResults.maxInactiveRelPowerAvg;
                maxInactivePowerLinearQAvg = qAvgResults.CdpAvgResults.maxInactiveRelPowerAvg;
            }
            else
            {
                maxInactivePowerLinearIAvg = iAvgResults.CdpAvgResults.maxInactiveAbsPowerAvg;
                maxInactivePowerLinearQAvg = qAvgResults.CdpAvgResults.maxInactiveAbsPowerAvg;
            }

            // CdpResult is a separate type from CdpResultsAverage.CDPResult, so the fields are
            // copied one by one and the phase is added, which the per-axis results do not carry.
            CdpResult maxInactivePowerLinearAvg;

            if (maxInactivePowerLinearIAvg.power >= maxInactivePowerLinearQAvg.power)
            {
                maxInactivePowerLinearAvg.power = maxInactivePowerLinearIAvg.power;
                maxInactivePowerLinearAvg.level = maxInactivePowerLinearIAvg.level;
                maxInactivePowerLinearAvg.index = maxInactivePowerLinearIAvg.index;
                maxInactivePowerLinearAvg.phase = (int)eReChannelTable.PWR_PHASE_I;
            }
            else
            {
                maxInactivePowerLinearAvg.power = maxInactivePowerLinearQAvg.power;
                maxInactivePowerLinearAvg.level = maxInactivePowerLinearQAvg.level;
                maxInactivePowerLinearAvg.index = maxInactivePowerLinearQAvg.index;
                maxInactivePowerLinearAvg.phase = (int)eReChannelTable.PWR_PHASE_Q;
            }


            // Selection has already been done on the linear values, and only the chosen power is
            // converted below.
            double maxInactivePowerAvg = maxInactivePowerLinearAvg.power;

            if (powerLog == true)
            {
                if (powerRelative == true)
                {
                    // The second argument carries the relative/absolute choice into the dB
                    // translation. The third argument is 0 in every call in this file.
                    maxInactivePowerAvg = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(maxInactivePowerAvg,
                            true, 0);
                }
                else
                {
                    maxInactivePowerAvg = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(maxInactivePowerAvg,
                                        false, 0);
                }
            }
            else
            {
                // if not in log scale and not in relative scale, translate to mw scale.
                if (!powerRelative)
                {
                    // Linear absolute power is scaled into milliwatts by a single multiplication.
                    // For example, 0.5 becomes 0.5 times the coefficient. Linear relative power
                    // skips this step and is returned as the raw ratio.
                    maxInactivePowerAvg *= m_CoefficientVoltSqrToMilliW;
                }
            }

            // Set the return valures (by reference).
            sresAvgPkCDE = maxInactivePowerAvg;
            // Index, level and axis always describe the selected code, whatever scale the power
            // value was converted to.
            sresAvgPkCDECodeIndex = maxInactivePowerLinearAvg.index;
            sresAvgPkCDECodeLevel = maxInactivePowerLinearAvg.level;
            sresAvgPkCDECodeAxis = maxInactivePowerLinearAvg.phase;
        }

        private void GrabMaxMinActiveCdpFromCdpResultStats(
                        CdpResultsAverage iAvgResults, CdpResultsAverage qAvgResults,
                        bool powerRelative, bool powerLog,
                        ref double sresAvgMaxCdp,
                        ref int sresAvgMaxCdpCodeIndex,
                        ref int sresAvgMaxCdpCodeLevel,
                        ref int sresAvgMaxCdpCodeAxis,
                        ref double sresAvgMinCdp,
                        ref int sresAvgMinCdpCodeIndex,
                        ref int sresAvgMinCdpCodeLevel,
                        ref int sresAvgMinCdpCodeAxis)
        {
            CdpResultsAverage.CDPResult maxActivePowerLinearIAvg,
                                        maxActivePowerLinearQAvg;

            CdpResultsAverage.CDPResult minActivePowerLinearIAvg,
                                        minActivePowerLinearQAvg;

            CdpResult maxActivePowerLinearAvg,
                      minActivePowerLinearAvg;

            // select the linear power value avg based on relative power
            if (powerRelative)
            {
                maxActivePowerLinearIAvg = iAvgResults.CdpAvgResults.maxActiveRelPowerAvg;
                maxActivePowerLinearQAvg = qAvgResults.CdpAvgResults.maxActiveRelPowerAvg;

                minActivePowerLinearIAvg = iAvgResults.CdpAvgResults.minActiveRelPowerAvg;
                minActivePowerLinearQAvg = qAvgResults.CdpAvgResults.minActiveRelPowerAvg;
            }
            else
            {
                maxActivePowerLinearIAvg = iAvgResults.CdpAvgResults.maxActiveAbsPowerAvg;
                maxActivePowerLinearQAvg = qAvgResults.CdpAvgResults.maxActiveAbsPowerAvg;

                minActivePowerLinearIAvg = iAvgResults.CdpAvgResults.minActiveAbsPowerAvg;
                minActivePowerLinearQAvg = qAvgResults.CdpAvgResults.minActiveAbsPowerAvg;
            }

            // pick up the average of the maximum from the two pola
            if (maxActivePowerLinearIAvg.power >= maxActivePowerLinearQAvg.power)
            {
                maxActivePowerLinearAvg.power = maxActivePowerLinearIAvg.power;
                maxActivePowerLinearAvg.level = maxActivePowerLinearIAvg.level;
                maxActivePowerLinearAvg.index = maxActivePowerLinearIAvg.index;
                maxActivePowerLinearAvg.phase = (int)eReChannelTable.PWR_PHASE_I;

            }
            else
            {
                maxActivePowerLinearAvg.power = maxActivePowerLinearQAvg.power;
                maxActivePowerLinearAvg.level = maxActivePowerLinearQAvg.level;
                maxActivePowerLinearAvg.index = maxActivePowerLinearQAvg.index;
                maxActivePowerLinearAvg.phase = (int)eReChannelTable.PWR_PHASE_Q;
            }

            // pick up the average of the minimum from the two pola
            if (minActivePowerLinearIAvg.power <= minActivePowerLinearQAvg.power)
            {
                minActivePowerLinearAvg.power = minActivePowerLinearIAvg.power;
                minActivePowerLinearAvg.level = minActivePowerLinearIAvg.level;
                minActivePowerLinearAvg.index = minActivePowerLinearIAvg.index;
                minActivePowerLinearAvg.phase = (int)eReChannelTable.PWR_PHASE_I;

            }
            else
            {
                minActivePowerLinearAvg.power = minActivePowerLinearQAvg.power;
                minActivePowerLinearAvg.level = minActivePowerLinearQAvg.level;
                minActivePowerLinearAvg.index = minActivePowerLinearQAvg.index;
                minActivePowerLinearAvg.phase = (int)eReChannelTable.PWR_PHASE_Q;
            }

            double maxActivePowerAvg,
                   minActivePowerAvg;

            maxActivePowerAvg = maxActivePowerLinearAvg.power;
            minActivePowerAvg = minActivePowerLinearAvg.power;

            // for log scale, we still need to decide the scale type for displaying relative
            // or absolute.
            if (powerLog == true)
            {
                if (powerRelative == true)
                {
                    maxActivePowerAvg = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(maxActivePowerAvg,
                                                true, 0);
                    minActivePowerAvg = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(minActivePowerAvg,
                                                true, 0);
                }
                else
                {

                    maxActivePowerAvg = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(maxActivePowerAvg,
                                                false, 0);
                    minActivePowerAvg = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(minActivePowerAvg,
                                                false, 0);
                }
            }
            else
            {
                // if not in log scale and not in relative scale, translate to mw scale.
                if (!powerRelative)
                {
                    // Both values get the same milliwatt coefficient, so their ratio is unchanged
                    // by this scaling.
                    maxActivePowerAvg *= m_CoefficientVoltSqrToMilliW;
                    minActivePowerAvg *= m_CoefficientVoltSqrToMilliW;
                }
            }

            // Set the return valures (by reference).
            sresAvgMaxCdp = maxActivePowerAvg;
            sresAvgMaxCdpCodeIndex = maxActivePowerLinearAvg.index;
            sresAvgMaxCdpCodeLevel = maxActivePowerLinearAvg.level;
            sresAvgMaxCdpCodeAxis = maxActivePowerLinearAvg.phase;

            // The minimum's index, level and axis come from the minimum pick, not the maximum.
            // Callers must not assume both refer to the same code or axis.
            sresAvgMinCdp = minActivePowerAvg;
            sresAvgMinCdpCodeIndex = minActivePowerLinearAvg.index;
            sresAvgMinCdpCodeLevel = minActivePowerLinearAvg.level;
            sresAvgMinCdpCodeAxis = minActivePowerLinearAvg.phase;
        }

    }
}
