/*
 * Checks that recalling a signal-creation FDD LTE downlink model writes the expected values into
 * the LTE modulation analysis keys of a platform data dictionary. Each test builds the dictionary,
 * registers the EVM setup state factory with a StateFactoryManager over that same dictionary,
 * fills a BasicDL6 model and passes it to FddLteScpSerializerBase.RecallData. It then reads the
 * keys back with SafeGetValue or SafeGet. The manager is disposed only after the last assertion.
 */
using BriroDor.Application;
using BriroDor.Measurements.Lte;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using System.Linq;
using Xunit;
using Fdd = BriroDor.Measurements.Lte.FddScp;

namespace BriroDor.Measurements.Tests;

public class LteScpRecallTests
{
    // A signal-creation downlink setup recalled into the LTE modulation analysis settings: the
    // cell, frame and antenna settings and the PDSCH allocation land on the keys the measurement
    // reads.
    [Fact]
    public void FddDownlinkSetupIsRecalledIntoTheSettings()
    {
        // The measurement's settings live in its application's dictionary, which holds the instrument's platform database.
        var dd = (DataDictionary)new ApplicationBase().DataDictionary;
        var manager = new StateFactoryManager(dd, new ScpiExtender());
        // The factory is added before RecallData runs, so the recall writes into a dictionary that
        // already has the EVM setup state in place.
        manager.Add(new LteCevmSetupStateFactory(dd, "EVM", true, new LteCevmSetupStateFactorySettings { IncludeBandWidth = true }), true);

        // The single PDSCH names RB group "1", which is the only Rbgs entry (RBs 5-9 in slot 3).
        // DL-SCH points at physical channel 1, the PDSCH. Antenna and QAM16 are set but no
        // assertion checks them.
        var model = new Fdd.BasicDL6.ELte6BasicDLRepository
        {
            Antenna = Fdd.AntennaNumber.Antenna2, CellID = 77, CyclicPrefix = Fdd.CyclicPrefix.Extended, NumOfAntenna = Fdd.NumberOfAntenna.AT2,
            PschPower = -3, TransBW = Fdd.TransmissionBandwidth.F10MHz_50RB,
            PhyCh = new[] { new Fdd.BasicDL6.PhyChParam { Name = "PDSCH", State = true, Power = -1, RbGroups = "1" } },
            Rbgs = new[] { new Fdd.BasicDL6.RbParam { RbGroup = "5-9", RbSlotNumber = "3", Modulation = Fdd.ModulationType.QAM16 } },
            TrCh = new[] { new Fdd.BasicDL6.TrChParam { Name = "DL-SCH", State = true, Power = 0, PhyChannels = "1" } },
        };
        Fdd.FddLteScpSerializerBase.RecallData(dd, model, true, true, 6);

        // Traced values: CellID 77 gives 77, CyclicPrefix.Extended gives LteCpLengthMode.Extended,
        // NumberOfAntenna.AT2 gives LteNumTxAntenna.Two, and PschPower -3 gives a PSCH scale
        // factor of -3.0.
        Assert.Equal(77, dd.SafeGetValue<int>("DemodLTECellId"));
        Assert.Equal(LteCpLengthMode.Extended, dd.SafeGetValue<LteCpLengthMode>("DemodLTECpLengthMode"));
        Assert.Equal(LteNumTxAntenna.Two, dd.SafeGetValue<LteNumTxAntenna>("DemodLTENumTxAntenna"));
        Assert.Equal(-3.0, dd.SafeGetValue<double>("DemodLTEPSCHScaleFactor"));
        // The one enabled PDSCH gives a count of 1.
        Assert.Equal(1, dd.SafeGetValue<int>("DemodLTE_DL_Count"));
        Assert.Equal(5.0, System.Convert.ToDouble(dd.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_RbStart_Array")[0].Value[0]));
        Assert.Equal(9.0, System.Convert.ToDouble(dd.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_RbEnd_Array")[0].Value[0]));
        manager.Dispose();
    }

    // A PDSCH whose RB groups sit in slots 3, 5 and 6 (a gap after the first): each group is recalled.
    [Fact]
    public void FddPdschGroupsAfterASlotGapAreRecalled()
    {
        var dd = (DataDictionary)new ApplicationBase().DataDictionary;
        var manager = new StateFactoryManager(dd, new ScpiExtender());
        manager.Add(new LteCevmSetupStateFactory(dd, "EVM", true, new LteCevmSetupStateFactorySettings { IncludeBandWidth = true }), true);
        // Only the bandwidth and the channels are set; every other model field keeps its default.
        // RbGroups "1-3" selects all three Rbgs entries, which read as a 1-based range, so each
        // group is recalled.
        var model = new Fdd.BasicDL6.ELte6BasicDLRepository
        {
            TransBW = Fdd.TransmissionBandwidth.F10MHz_50RB,
            PhyCh = new[] { new Fdd.BasicDL6.PhyChParam { Name = "PDSCH", State = true, RbGroups = "1-3" } },
            Rbgs = new[] { new Fdd.BasicDL6.RbParam { RbGroup = "1-4", RbSlotNumber = "3" }, new Fdd.BasicDL6.RbParam { RbGroup = "5-9", RbSlotNumber = "5" },
                           new Fdd.BasicDL6.RbParam { RbGroup = "10-14", RbSlotNumber = "6" } },
            TrCh = new[] { new Fdd.BasicDL6.TrChParam { Name = "DL-SCH", State = true, PhyChannels = "1" } },
        };
        Fdd.FddLteScpSerializerBase.RecallData(dd, model, true, true, 6);

        var rbStart = dd.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_RbStart_Array")[0].Value;
        // The three starts come from the group strings "1-4", "5-9" and "10-14", in the order of
        // the entries.
        Assert.Equal(new[] { 1.0, 5.0, 10.0 }, new[] { 0, 1, 2 }.Select(i => (double)System.Convert.ToDouble(rbStart[i])).ToArray());
        // Element 2 is the third group, and it keeps its own slot 6, so the slot gap between 3 and
        // 5 does not shift the later groups.
        Assert.Equal(6.0, System.Convert.ToDouble(dd.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_SlotStart_Array")[0].Value[2]));
        manager.Dispose();
    }
}
