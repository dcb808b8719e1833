/*
 * Builds the bandwidth settings of a demodulation measurement: RF and AF resolution bandwidths,
 * each with an auto flag, a channel bandwidth and a requested information bandwidth. All work
 * happens in the constructor. It reads value tables from the platform database and the active IF
 * database in the data dictionary. It then gives each parameter its range, default, entry
 * quantizing and knob and step behaviour, and binds most of them to SCPI paths built from
 * MeasNode. The "FMSTereo" node gets its own defaults, and the channel limits also depend on the
 * AFP license.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    internal class BandwidthStateFactory : StateFactoryBase
    {
        private IFrequencyParameter RFResBW;
        private IFrequencyParameter ChannelBW;
        private IFrequencyParameter AFResBW;
        private IBooleanParameter RFResBWAuto;
        private IBooleanParameter AFResBWAuto;
        private IFrequencyParameter RequestInfoBw;

        public BandwidthStateFactory(IDataDictionary data, string MeasNode)
            : base(MeasNode + "BandwidthStateFactory")
        {
            Hashtable htPlatformDB = data.SafeGet<Hashtable>("PlatformDatabase");
            // The tables are cast straight to double[], so a stored value of another type throws
            // InvalidCastException here.
            double[] rbwSetTenPercent = (double[])htPlatformDB["RbwSetTenPercent"];
            double[] rbwFlatTopTable = (double[])htPlatformDB["RbwFlattopTable"];
            double[] rbwChannelTable = (double[])htPlatformDB["RbwChannelTable"];

            var db = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double maxInfoBW = InfoBwUtils.GetMaxInfoBW(db);
            // Clamps the widest information bandwidth of the active IF to 1.6e8. For example,
            // 2.5e8 becomes 1.6e8 while 4e7 stays 4e7. The result caps the channel and requested
            // bandwidths and is the top entry of the channel knob list.
            double MAXChanBwRange = (maxInfoBW > 1.6e8) ? 1.6e8 : maxInfoBW;

            RFResBW = new FrequencyParameter();
            RFResBW.Key = "Resolution Band Width";
            RFResBW.DisplayName = "RF Res BW";
            RFResBW.FormatString = "{0:A2}Hz";
            RFResBW.MinValue = 1.0;
            RFResBW.MaxValue = 8e6;
            RFResBW.DefaultValue = 68 * 10;
            // Typed entries snap to the ten-percent table, and the knob walks the same table,
            // while the step keys use the L13 logarithmic sequence instead.
            RFResBW.EntryQuantizer = new ExplicitSequenceProvider(new ExplicitSequence(rbwSetTenPercent));
            RFResBW.StepProvider =
    new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L13);
            RFResBW.RpgProvider = new ExplicitSequenceProvider(new ExplicitSequence(rbwSetTenPercent));
            RFResBW.RpgTicksPerRevolution = 24;
            // The path embeds MeasNode, so each measurement gets its own command, for example
            // "[:SENSe]:FMSTereo:BANDwidth[:RESolution]".
            SetScpiCommand(RFResBW, "[:SENSe]:" + MeasNode + ":BANDwidth[:RESolution]");

            RFResBWAuto = new BooleanParameter();
            RFResBWAuto.Key = "Resolution Bandwidth Auto";
            RFResBWAuto.Value = RFResBWAuto.DefaultValue = true;
            SetScpiCommand(RFResBWAuto, "[:SENSe]:" + MeasNode + ":BANDwidth[:RESolution]:AUTO");

            ChannelBW = new FrequencyParameter();
            ChannelBW.Key = "ChannelBW";
            ChannelBW.DisplayName = "Channel BW";
            ChannelBW.FormatString = "{0:A2}Hz";
            ChannelBW.MinValue = 390;
            // The wider MAXChanBwRange limit applies only to nodes other than FMSTereo with AFP
            // licensed; all other cases stop at 8e6.
            if (MeasNode.Equals("FMSTereo") == false && LicenseUtils.IsOptionAFPLicensed)
            {
                ChannelBW.MaxValue = MAXChanBwRange;
            }
            else
            {
                ChannelBW.MaxValue = 8e6;
            }
            
            if (MeasNode.Equals("FMSTereo") == false) 
            {
                ChannelBW.DefaultValue = 25000;
            }
            else
            {
                ChannelBW.DefaultValue = 400000;
            }
            // The knob list is every flat-top entry, plus each channel-table entry below the cap
            // that is not already in the flat-top table, plus the cap itself, sorted ascending.
            List<double> rbwChanlist = new List<double>();
            foreach (var i in rbwFlatTopTable)
            {
                rbwChanlist.Add(i);
            }

            foreach (var i in rbwChannelTable)
            {
                if (i < MAXChanBwRange)
                {
                    // BinarySearch returns a negative index when the value is absent, which is why
                    // it is tested against -1. It needs rbwFlatTopTable in ascending order to
                    // answer correctly.
                    if (Array.BinarySearch(rbwFlatTopTable, i) <= -1)
                    {
                        rbwChanlist.Add(i);
                    }
                }
            }
            // The cap is appended even if no table reaches it, so the knob can always dial the
            // maximum; sorting afterwards puts it in order among the entries.
            rbwChanlist.Add(MAXChanBwRange);
            rbwChanlist.Sort();
            ExplicitSequence explicitSequence = new ExplicitSequence(rbwChanlist.ToArray());
            // The knob uses this list provider directly, and the step keys use it wrapped. Both
            // paths therefore land on the same list of values.
            ExplicitSequenceProvider RpgProvider = new ExplicitSequenceProvider(explicitSequence);
            ChannelBW.RpgProvider = RpgProvider;
            ChannelBW.RpgTicksPerRevolution = 24;

            // use a custom step provider to get the multiple by 2 channelRbw
            ChannelBW.StepProvider = new MultipleBy2StepProvider(RpgProvider);
            SetScpiCommand(ChannelBW, "[:SENSe]:" + MeasNode + ":BANDwidth:CHANnel");

            AFResBW = new FrequencyParameter();
            AFResBW.Key = "AFResBW";
            AFResBW.DisplayName = "AF Res BW";
            AFResBW.FormatString = "{0:A2}Hz";
            AFResBW.MinValue = 1.0;
            AFResBW.MaxValue = 8e6;
            if (MeasNode.Equals("FMSTereo") == false)
            { 
                // The default is 180 Hz for other nodes and 620 Hz for FMSTereo.
                AFResBW.DefaultValue = 18 * 10;
            }
            else
            {
                AFResBW.DefaultValue = 62 * 10;
            }
            AFResBW.EntryQuantizer = new ExplicitSequenceProvider(new ExplicitSequence(rbwSetTenPercent));
            AFResBW.RpgProvider = new ExplicitSequenceProvider(new ExplicitSequence(rbwSetTenPercent));
            AFResBW.RpgTicksPerRevolution = 24;
            AFResBW.StepProvider =
                new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L13);
            // The AF bandwidth lives under the AFSPectrum branch of the measurement's SCPI tree,
            // unlike the RF resolution bandwidth.
            SetScpiCommand(AFResBW, "[:SENSe]:" + MeasNode + ":AFSPectrum:BANDwidth");

            AFResBWAuto = new BooleanParameter();
            AFResBWAuto.Key = "AFResBWAuto";
            AFResBWAuto.Value = AFResBWAuto.DefaultValue = true;
            SetScpiCommand(AFResBWAuto, "[:SENSe]:" + MeasNode + ":AFSPectrum:BANDwidth:AUTO");

            // Copies ChannelBW's license-dependent maximum and node-dependent default, with a
            // minimum of 10 instead of 390.
            RequestInfoBw = new FrequencyParameter();
            RequestInfoBw.Key = "RequestInfoBandwidth";
            RequestInfoBw.MinValue = 10.0;
            if (MeasNode.Equals("FMSTereo") == false && LicenseUtils.IsOptionAFPLicensed)
            {
                RequestInfoBw.MaxValue = MAXChanBwRange;
            }
            else
            {
                RequestInfoBw.MaxValue = 8e6;
            }
            
            if (MeasNode.Equals("FMSTereo") == false)
            {
                RequestInfoBw.DefaultValue = 25000;
            }
            else
            {
                RequestInfoBw.DefaultValue = 400000;
            }
        }
    }
}
