/*
 * Manages the meters resolution bandwidth (RBW) and its 3 dB counterpart (RBWx), picking a pair of
 * tables by EMC standard and, for CISPR, by the active detectors. Each Adjust first installs
 * quantizers and step providers built from those tables. When the RBW mode flag is set and the
 * standard is not Normal, RBW is chosen from the center frequency and mirrored into RBWx.
 * Otherwise RBWx is snapped to its table and RBW is taken from the same index. Both tables are
 * always read with one shared index, so their positions must correspond. A direct RBW change
 * clears the mode flag and pushes RBW into RBWx.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.Collections;
using BriroDor.Types;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// The class adjusts RBW
    /// </summary>
    public class MetersRBWDepInfo : RbwBaseDepInfo
    {
        private IBooleanParameterArray m_meterState;
        private IEnumParameterArray m_meterDet;
        /// <summary>
        /// Center frequency from the UI; in Adjust its value picks the fixed RBW band when the mode
        /// flag is set.
        /// </summary>
        private IFrequencyParameter m_CF;

        public MetersRBWDepInfo(IDataDictionary data)
            : base(data, m_superiors)
        {
            // ApplyRBWTables reads m_emcStd on every pass, so it has to be assigned here before
            // any adjust runs.
            m_emcStd = data.SafeGet<IEnumParameter>(Names.EmcStandard);
            m_meterState = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            m_meterDet = data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            m_CF = data.SafeGet<IFrequencyParameter>("Center Frequency UI");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Clearing the mode flag on a direct RBW change makes a later Adjust take the RBWx
            // branch. Because RBWx was just synced from RBW, that branch then returns the same
            // RBW.
            m_rbwMode.Value = false;
            // The quantizers are installed before the snap, so AdjustValue uses the table for the
            // current standard.
            MonSpecSelectRbwEntryQuantizer();
            m_rbw.Value = m_rbw.EntryQuantizer.AdjustValue(m_rbw.Value);
            // Copies the snapped RBW into RBWx by table index.
            MonSpecSyncRbwToRbwX();
        }

        /// <summary>
        /// The override has an empty body, so this event causes no action here.
        /// </summary>
        public override void EmiConnectDataTouchedEvent()
        {
        }

        public override void Adjust()
        {
            MonSpecSelectRbwEntryQuantizer();
            // For example, CISPR with a center frequency of 50 MHz falls in the 30 MHz to 1 GHz
            // band and gives 120 kHz.
            if (m_rbwMode.Value == true && !m_emcStd.Value.Equals(EmcStandard.Normal))
            {
                if (m_emcStd.Value.Equals(EmcStandard.CISPR))
                {
                    if (m_CF.Value < 150e3)
                    {
                        m_rbw.Value = 200;
                    }
                    else if (m_CF.Value >= 150e3 && m_CF.Value < 30e6)
                    {
                        m_rbw.Value = 9e3;
                    }
                    else if (m_CF.Value >= 30e6 && m_CF.Value < 1e9)
                    {
                        m_rbw.Value = 120e3;
                    }
                    else //Above 1 GHz
                    {
                        m_rbw.Value = 1e6;
                    }
                }
                else
                {
                    // Standards other than Normal and CISPR use these bands. Here the upper ends
                    // at 30 MHz and 1 GHz are inclusive: 30 MHz gives 10 kHz here but 120 kHz
                    // under CISPR.
                    if (m_CF.Value < 1e3)
                    {
                        m_rbw.Value = 10;
                    }
                    else if (m_CF.Value >= 1e3 && m_CF.Value < 10e3)
                    {
                        m_rbw.Value = 100;
                    }
                    else if (m_CF.Value >= 10e3 && m_CF.Value < 150e3)
                    {
                        m_rbw.Value = 1e3;
                    }
                    else if (m_CF.Value >= 150e3 && m_CF.Value <= 30e6)
                    {
                        m_rbw.Value = 10e3;
                    }
                    else if (m_CF.Value > 30e6 && m_CF.Value <= 1e9)
                    {
                        m_rbw.Value = 100e3;
                    }
                    else //Above 1 GHz
                    {
                        m_rbw.Value = 1e6;
                    }
                }
                // The fixed value is then snapped to the standard's table and mirrored into RBWx.
                MonSpecSyncRbwToRbwX();
            }
            else
            {
                // method to adjust RBWx value
                m_rbwx.Value = m_rbwx.EntryQuantizer.AdjustValue(m_rbwx.Value);
                // RBW is rebuilt from the index of the snapped RBWx, keeping the pair consistent.
                SyncRbwXToRbw();
            }
            // Runs after either branch, so the display format reflects the final RBW.
            AdjustDisplayFormat();
        }

        private void MonSpecSyncRbwToRbwX()
        {
            double[] rbwTable, rbw3dBTable;
            ApplyRBWTables(out rbwTable, out rbw3dBTable);
            // The index is looked up in the main table, then that table's entry replaces RBW so
            // that the value is exactly on the table.
            int index_Meters = RbwStepProvider.GetIndexOfRbwTable(rbwTable, m_rbw.Value);
            m_rbw.Value = rbwTable[index_Meters];
            m_rbwx.Value = SetRbwToRbwX(rbw3dBTable, index_Meters);
        }

        private double SetRbwToRbwX(double[] rbw3dBTable, int index)
        {
            // Clamps the index into the table's range before reading. An index past the end reads
            // the last entry, and a negative one reads the first; for example, with 5 entries
            // index 7 reads entry 4.
            if (index >= (rbw3dBTable.Length - 1))
            {
                index = rbw3dBTable.Length - 1;
            }
            else if (index < 0)
            {
                index = 0;
            }
            return rbw3dBTable[index];

        }

        private void SyncRbwXToRbw()
        {
            double[] rbwTable, rbw3dBTable;
            ApplyRBWTables(out rbwTable, out rbw3dBTable);
            // Mirror of MonSpecSyncRbwToRbwX: the lookup runs in the 3 dB table and the index is
            // carried over to the main RBW table.
            int index_Meters = RbwStepProvider.GetIndexOfRbwTable(rbw3dBTable, m_rbwx.Value);
            m_rbwx.Value = rbw3dBTable[index_Meters];
            m_rbw.Value = SetRbwXToRbw(rbwTable, index_Meters);
        }

        private double SetRbwXToRbw(double[] rbwTable, int index)
        {
            // Same clamp as SetRbwToRbwX, applied to the main RBW table.
            if (index >= (rbwTable.Length - 1))
            {
                index = rbwTable.Length - 1;
            }
            else if (index < 0)
            {
                index = 0;
            }
            return rbwTable[index];
        }

        /// <summary>
        /// Rebuilds the providers from the current tables on every call, so a change of standard or
        /// detector takes effect on the next pass.
        /// </summary>
        private void MonSpecSelectRbwEntryQuantizer()
        {
            Hashtable dataBase = _data.SafeGet<Hashtable>("PlatformDatabase");
            double[] rbwTable, rbw3dBTable;
            ApplyRBWTables(out rbwTable, out rbw3dBTable);

            ExplicitSequence rbw3dBArray = new ExplicitSequence(rbw3dBTable);
            // RBWx entries are quantized to the 3 dB table, while RBW gets step, knob and entry
            // behaviour from the main table.
            m_rbwx.EntryQuantizer = new ExplicitSequenceProvider(rbw3dBArray);
            m_rbw.StepProvider = new TableStepRpgProvider(_data, rbwTable);
            m_rbw.RpgProvider = new TableStepRpgProvider(_data, rbwTable);
            ExplicitSequence rbwArray = new ExplicitSequence(rbwTable);
            m_rbw.EntryQuantizer = new ExplicitSequenceProvider(rbwArray);
        }

        private void ApplyRBWTables(out double[] rbwTable, out double[] rbw3dBTable)
        {
            // Normal and the fallback branch each use one fixed pair of tables. The main RBW table
            // for CISPR is the same whichever detector is active.
            if (m_emcStd.Value.Equals(EmcStandard.Normal))
            {
                rbwTable = MonSpecTables.MetersRBWTable;
                rbw3dBTable = MonSpecTables.MetersRBW3dBTable;
            }
            else if (m_emcStd.Value.Equals(EmcStandard.CISPR))
            {
                rbwTable = MonSpecTables.MetersRBWCisprTable;
                // Peak only (peak active and no EMI detector active) selects the peak 3 dB table.
                // RMS average without moving average selects the RMS-average table. Any other mix
                // uses the default CISPR 3 dB table.
                if (EmiStateHelper.IsCertainDetectorActive(_data, Detector.Peak) && !EmiStateHelper.IsAnyEmiDetectorActive(_data))
                {
                    rbw3dBTable = MonSpecTables.MetersRBWCisprPeak3dBTable;
                }
                else if (EmiStateHelper.IsCertainDetectorActive(_data, Detector.RMSAverage) && !EmiStateHelper.IsCertainDetectorActive(_data, Detector.MovingAverage))
                {
                    rbw3dBTable = MonSpecTables.MetersRBWCisprRmsAvg3dBTable;
                }
                else
                {
                    rbw3dBTable = MonSpecTables.MetersRBWCispr3dBTable;
                }
            }
            else
            {
                rbwTable = MonSpecTables.MetersRBWMilTable;
                rbw3dBTable = MonSpecTables.MetersRBWMil3dBTable;
            }
        }

        /// <summary>
        /// Superiors: EMC standard, meter state and detector, RBWx, RBW mode and center frequency
        /// UI.
        /// </summary>
        static private Type[] m_superiors = new Type[] { typeof(EMCStdDepInfo), typeof(MeterStateDepInfo), typeof(MeterDetectorDepInfo), typeof(MetersRBWXDepInfo), typeof(RbwModeDepInfo), typeof(EMICenterFrequencyUIDepInfo) };
    }
}
