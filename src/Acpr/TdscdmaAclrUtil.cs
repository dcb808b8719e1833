/*
 * Turns per-channel ACP results into values relative to a reference carrier, and totals the power
 * of carriers whose power is present. Callers set ReferenceCarrierPower, ReferenceCarrierPsd and
 * ChannelResultsTable, call Execute, then read TotalCarrierPower and TotalCarrierPsd. The channel
 * objects in the table are updated in place.
 */
using System;
using System.Collections;
using BriroDor.Types;
using BriroDor.MAC;

namespace BriroDor.Measurements.Acpr
{
    public class TdscdmaAclrUtil
    {
        public double TotalCarrierPower { get; set; }
        public double TotalCarrierPsd { get; set; }
        public int ReferenceCarrierIndex { get; set; }
        public double ReferenceCarrierPower { get; set; }
        public double ReferenceCarrierPsd { get; set; }
        public ArrayList ChannelResultsTable { get; set; }

        public void Execute()
        {
            double totalPowerLinearScale = 0;
            double totalCarrierIntegBw = 0;

            // With no table, Execute returns before touching the totals, which keep their previous
            // values.
            if (ChannelResultsTable == null)
                return;

            //calculate channel relative power and relative PSD, and sum the power of the carriers present.
            for (int i = 0; i < ChannelResultsTable.Count; i++)
            {
                AcpChannelResults ch = (AcpChannelResults)ChannelResultsTable[i];
              
                if (ch.Enabled)
                {
                    ch.RelativePower = ch.AbsolutePower - ReferenceCarrierPower;

                    ch.RelativePsd = ch.AbsolutePsd - ReferenceCarrierPsd;

                    if (ch.IsCarrier && ch.IsCarrierPowerPresent)
                    {
                        // Power is summed in linear scale. For example, two carriers at 0 each
                        // give 1 + 1 = 2, which becomes 10*log10(2) ≈ 3.01 below.
                        totalPowerLinearScale += Math.Pow(10, ch.AbsolutePower / 10);
                        totalCarrierIntegBw += ch.IntegBw;
                    }
                }
                else
                {
                    // Disabled channels get -999 in all four fields, the same marker used for
                    // non-finite results.
                    ch.RelativePower = -999;
                    ch.AbsolutePower = -999;
                    ch.AbsolutePsd = -999;
                    ch.RelativePsd = -999;
                }
            }

            TotalCarrierPower = 10 * Math.Log10(totalPowerLinearScale);
            // PSD subtracts 10*log10 of the summed bandwidth. With 2.56e6 in total, that is 3.01 -
            // 64.08 ≈ -61.07. With no carrier present, the power sum is 0 and its log is negative
            // infinity, which the checks below turn into -999.
            TotalCarrierPsd = TotalCarrierPower + 10 * Math.Log10(1 / totalCarrierIntegBw);

            if (double.IsNaN(TotalCarrierPower) || double.IsInfinity(TotalCarrierPower))
                TotalCarrierPower = -999;
            if (double.IsNaN(TotalCarrierPsd) || double.IsInfinity(TotalCarrierPsd))
                TotalCarrierPsd = -999;

            foreach (AcpChannelResults ch in ChannelResultsTable)
            {
                if (double.IsNaN(ch.AbsolutePower) || double.IsInfinity(ch.AbsolutePower))
                    ch.AbsolutePower = -999;
                if (double.IsNaN(ch.RelativePower) || double.IsInfinity(ch.RelativePower))
                    ch.RelativePower = -999;
                if (double.IsNaN(ch.AbsolutePsd) || double.IsInfinity(ch.AbsolutePsd))
                    ch.AbsolutePsd = -999;
                if (double.IsNaN(ch.RelativePsd) || double.IsInfinity(ch.RelativePsd))
                    ch.RelativePsd = -999;
            }
        }
    }
}
