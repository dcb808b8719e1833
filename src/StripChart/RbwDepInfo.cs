/*
 * Sets the strip chart's resolution bandwidth from the EMC standard and the center frequency, or
 * keeps RBW and RBWX in step, whenever any listed superior changes, including a preset. Adjust
 * first selects the RBW entry quantizer and then branches on m_rbwMode. When the mode is true,
 * CISPR and MIL pick RBW from a frequency table and call the EMI RBW/RBWX helper. When it is
 * false, the monitor flag and whether a standard is active choose which sync runs. The display
 * format is adjusted last on every path.
 */
using System;

using Common;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.PlatformDatabase;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    /// <summary>
    /// RBWDependencyInfo for StripChart
    /// </summary>
    public class RbwDepInfo : RbwBaseDepInfo
    {
        /// <summary>Superiors</summary>
        static Type[] m_superiors = new Type[] 
                {   
                    typeof(SpanDepInfo), 
                    typeof(EMICenterFrequencyUIDepInfo),
                    typeof(CenterFreqDepInfo),
                    typeof(RbwModeDepInfo), 
                    typeof(RbwXDepInfo), 
                    typeof(RbwFilterBWDepInfo),
                    typeof(MeterDetectorDepInfo),
                    typeof(BargraphStateDepInfo),
                    typeof(EmcStandardDepInfo),
                    typeof(PresetEventDepInfo)
                };

        /// <summary>
        /// _KILO and _KILO_HZ are both 1e3, and _HZ is 1.0, so every table value below is in hertz.
        /// </summary>
        private const double _HZ = 1.0, _KILO = 1e3, _KILO_HZ = 1e3, _MEGA = 1e6, _GIGA = 1e9;
        /// <summary>
        /// Used only when m_rbwMode is false, where it decides which of the two sync directions
        /// runs.
        /// </summary>
        private IBooleanParameter m_emcStdMonitor;

        public RbwDepInfo(IDataDictionary info)
            : base(info, m_superiors)
        {
            m_emcStdMonitor     = _data.SafeGet<IBooleanParameter>(Names.EmcStandardMonitor);
        }

        /// <summary>
        /// Do dependency adjustment
        /// </summary>
        public override void Adjust()
        {
            SelectRbwEntryQuantizer();

             // Example: at a 50 MHz center, CISPR gives 120 kHz and MIL gives 100 kHz. A standard
             // that is neither CISPR nor MIL leaves m_rbw unchanged on this path.
             if ((bool)m_rbwMode.Value)
             {                 
                 if ((EmcStandard)m_emcStd.Value == EmcStandard.CISPR)
                 {
                     // Each band includes its lower edge, so exactly 150 kHz gives 9 kHz, and
                     // exactly 30 MHz gives 120 kHz.
                     if (m_centerFreq.Value < 150 * _KILO)
                     {
                         m_rbw.Value = 200.0 * _HZ;
                     }
                     else if (m_centerFreq.Value >= 150 * _KILO && m_centerFreq.Value < 30 * _MEGA)
                     {
                         m_rbw.Value = 9.0 * _KILO_HZ;
                     }
                     else if (m_centerFreq.Value >= 30 * _MEGA && m_centerFreq.Value < 1 * _GIGA)
                     {
                         m_rbw.Value = 120.0 * _KILO_HZ;
                     }
                     else if (m_centerFreq.Value >= 1 * _GIGA)
                     {
                         m_rbw.Value = 1.0 * _MEGA;
                     }

                     // Only the CISPR branch reselects the RBWX quantizer before the EMI helper
                     // runs; the MIL branch calls the helper directly.
                     SelectRbwxEntryQuantizer();

                     StateHelpersBase.SetRbwToRbwxForEmi(_data);
                 }
                 else if ((EmcStandard)m_emcStd.Value == EmcStandard.MIL)
                 {
                     if (m_centerFreq.Value < 1.0 * _KILO)
                     {
                         m_rbw.Value = 10.0 * _HZ;
                     }
                     else if (m_centerFreq.Value >= 1.0 * _KILO && m_centerFreq.Value < 10.0 * _KILO)
                     {
                         m_rbw.Value = 100.0 * _HZ;
                     }
                     else if (m_centerFreq.Value >= 10 * _KILO && m_centerFreq.Value < 150 * _KILO)
                     {
                         m_rbw.Value = 1.0 * _KILO_HZ;
                     }
                     else if (m_centerFreq.Value >= 150 * _KILO && m_centerFreq.Value < 30 * _MEGA)
                     {
                         m_rbw.Value = 10.0 * _KILO_HZ;
                     }
                     else if (m_centerFreq.Value >= 30 * _MEGA && m_centerFreq.Value < 1000 * _MEGA)
                     {
                         m_rbw.Value = 100.0 * _KILO_HZ;
                     }
                     else
                     {
                         // Any center at or above 1000 MHz gets 1 MHz. Values that fail every
                         // comparison above, such as NaN, also land here.
                         m_rbw.Value = 1000.0 * _KILO_HZ;
                     }

                     StateHelpersBase.SetRbwToRbwxForEmi(_data);
                 }
             }
             else
             {
                 // Four cases: monitor on with a standard uses SetRbwxToRbwForEmi, and monitor on
                 // with Off uses SyncRbwxToRbw. Monitor off with a standard uses
                 // SetRbwToRbwxForEmi, and monitor off with Off uses SyncRbwToRbwX.
                 if (m_emcStdMonitor.Value)
                 {
                     if ((EmcStandard)m_emcStd.Value != EmcStandard.Off)
                     {
                         StateHelpersBase.SetRbwxToRbwForEmi(_data);
                     }
                     else
                     {
                         SyncRbwxToRbw();
                     }
                 }
                 else
                 {
                     if ((EmcStandard)m_emcStd.Value != EmcStandard.Off)
                     {
                         StateHelpersBase.SetRbwToRbwxForEmi(_data);
                     }
                     else
                     {
                         SyncRbwToRbwX();
                     }
                 }
             }
             // Reached from both branches, including when neither table applied.
             AdjustDisplayFormat();
        }

    }
}
