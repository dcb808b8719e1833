/*
 * Builds the instrument-state parameters for DVB channel selection: a channel number, its step
 * size, a channel-table selector and one plan-table selector per TV standard, all saved with the
 * instrument state. The constructor creates every parameter and only then calls SetupScpiCommand,
 * which binds SCPI paths to all of them except the channel number. ConnectSpidermanStandard gives
 * the channel number its own SCPI node, whose set and query run through SetChanNum and
 * QueryChanNum. Those two methods and the nested step provider reach parameters through the shared
 * data dictionary by key rather than through the fields. QueryChanNum reads the active plan table
 * through DVBUtilities and returns -999 whenever the tuned center frequency does not match a
 * channel in it.
 */
#pragma warning disable 1591
using System;
using System.Collections;


using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;

using BriroDor.MacUtilities;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Agilent.TMFrameworkInternal.DataAnalysis;

using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;


using BriroDor.Instrument.Shared;

using BriroDor.InstInterfaces;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements;

// helper functions that are used by multiple factories

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")] // don't show in Designer because no MeasUIData
    public class DVBCommonStateFactory : StateFactoryBase
    {
        // state variable
        private IDataDictionary m_data; // dataDictionary for whole system, m_data is used to access dataDictionary.

        // Constructor
        public DVBCommonStateFactory(IDataDictionary data)
            : base("DVBCommonStateFactory")
        {
            // Kept for the SCPI handlers and the knob step provider, which look parameters up by
            // key each time they run.
            m_data = data;

            // Used only by QueryChanNum to fetch the active plan table.
            m_DVBUtilities = new DVBUtilities();

            // Step size for the channel number, limited to 1 through 68 and defaulting to 1; its
            // own arrow and knob movement is one unit at a time.
            m_ChanNumStep = new IntParameter();
            m_ChanNumStep.Key = "DVB Channel Number Step";
            m_ChanNumStep.FormatString = "{0:A4}";
            m_ChanNumStep.DisplayName = "Channel Number Step";
            m_ChanNumStep.FormattedValue = "1";
            m_ChanNumStep.MaxValue = 68;
            m_ChanNumStep.MinValue = 1;
            m_ChanNumStep.StepProvider = new LinearSequenceProvider(1);
            m_ChanNumStep.RpgProvider = new ConstantStepProvider(1);
            m_ChanNumStep.DefaultValue = 1;
            m_ChanNumStep.Value = m_ChanNumStep.DefaultValue;
            m_ChanNumStep.SaveRecallType = SerializationUsage.InstrumentState;

            // Channel number held as a double, limited to 21 through 37 and defaulting to 21.
            m_ChanNum = new DoubleParameter();
            m_ChanNum.Key = "DVB Channel Number";
            m_ChanNum.FormatString = "{0:D}";
            m_ChanNum.DisplayName = "Channel Number";
            m_ChanNum.FormattedValue = "21";
            m_ChanNum.MaxValue = 37;
            m_ChanNum.MinValue = 21;

            // Built from the step parameter's value at this moment, which is its default of 1.
            m_ChanNum.StepProvider = new LinearSequenceProvider(m_ChanNumStep.Value);
            // Knob steps go through ChanNumStepProvider, which reads the step parameter on every
            // call, so a changed step size takes effect for the knob.
            m_ChanNum.RpgProvider = new ChanNumStepProvider(data);

            m_ChanNum.DefaultValue = 21;
            m_ChanNum.Value = m_ChanNum.DefaultValue;
            m_ChanNum.SaveRecallType = SerializationUsage.InstrumentState;


            m_ChanTable = new EnumParameter<enumChannelTable>(true, null);
            m_ChanTable.Key = "DVB Channel Table";
            m_ChanTable.DefaultValue = enumChannelTable.NTSC_M;
            m_ChanTable.Value = m_ChanTable.DefaultValue;
            m_ChanTable.SaveRecallType = SerializationUsage.InstrumentState;

            m_NTSCMTable = new EnumParameter<enumNTSCMTable>(true, null);
            m_NTSCMTable.Key = "DVB NTSC-M Table";
            m_NTSCMTable.DefaultValue = enumNTSCMTable.STD;
            m_NTSCMTable.Value = m_NTSCMTable.DefaultValue;
            m_NTSCMTable.SaveRecallType = SerializationUsage.InstrumentState;

            // Create the scpi parameters for enum types with custom GUI Members
            m_NTSCJTable = new EnumParameter<enumNTSCJTable>(false, null);
            // Members are added explicitly with a display-name delegate, a SCPI token and an
            // index; AIR gets index 0, Cable 1 and DigitalCable 2, an order that differs from the
            // enum's declaration order CBL, AIR, DCBL.
            m_NTSCJTable.Members.Add(new EnumMemberInfo(enumNTSCJTable.AIR, "AIR",
                delegate(Enum value) { return EnumDisplayNames.TVStandardJNTSC_Air; }, "AIR", 0));
            m_NTSCJTable.Members.Add(new EnumMemberInfo(enumNTSCJTable.CBL, "Cable",
                delegate(Enum value) { return EnumDisplayNames.TVStandardJNTSC_Cable; }, "CBL", 1));
            m_NTSCJTable.Members.Add(new EnumMemberInfo(enumNTSCJTable.DCBL, "DigitalCable",
                delegate(Enum value) { return EnumDisplayNames.TVStandardJNTSC_DigCable; }, "DCBL", 2));
            m_NTSCJTable.Key = "DVB NTSC-J Table";
            m_NTSCJTable.DefaultValue = enumNTSCJTable.AIR;
            m_NTSCJTable.Value = m_NTSCJTable.DefaultValue;
            m_NTSCJTable.SaveRecallType = SerializationUsage.InstrumentState;

            m_NTSCBTable = new EnumParameter<enumNTSCBTable>(true, null);
            m_NTSCBTable.Key = "DVB NTSC-B Table";
            m_NTSCBTable.DefaultValue = enumNTSCBTable.UHF;
            m_NTSCBTable.Value = m_NTSCBTable.DefaultValue;
            m_NTSCBTable.SaveRecallType = SerializationUsage.InstrumentState;

            m_PALMTable = new EnumParameter<enumPALMTable>(true, null);
            m_PALMTable.Key = "DVB Pal-M Table";
            m_PALMTable.DefaultValue = enumPALMTable.STD;
            m_PALMTable.Value = m_PALMTable.DefaultValue;
            m_PALMTable.SaveRecallType = SerializationUsage.InstrumentState;

            m_PALITable = new EnumParameter<enumPALITable>(true, null);
            m_PALITable.Key = "DVB Pal-I Table";
            m_PALITable.DefaultValue = enumPALITable.HRC;
            m_PALITable.Value = m_PALITable.DefaultValue;
            m_PALITable.SaveRecallType = SerializationUsage.InstrumentState;

            m_PALBGTable = new EnumParameter<enumPALBGTable>(true, null);
            m_PALBGTable.Key = "DVB Pal-B/G Table";
            m_PALBGTable.DefaultValue = enumPALBGTable.HRC;
            m_PALBGTable.Value = m_PALBGTable.DefaultValue;
            m_PALBGTable.SaveRecallType = SerializationUsage.InstrumentState;

            // Create the scpi parameters for enum types with custom GUI Members
            m_PALDKTable = new EnumParameter<enumPALDKTable>(false, null);
            // Only two members, DS and Z, each passed a null display-name delegate.
            m_PALDKTable.Members.Add(new EnumMemberInfo(enumPALDKTable.DS, "DS", null, "DS", 0));
            m_PALDKTable.Members.Add(new EnumMemberInfo(enumPALDKTable.Z, "Z", null, "Z", 1));

            m_PALDKTable.Key = "DVB Pal-D/K Table";
            m_PALDKTable.DefaultValue = enumPALDKTable.DS;
            m_PALDKTable.Value = m_PALDKTable.DefaultValue;
            m_PALDKTable.SaveRecallType = SerializationUsage.InstrumentState;

            SetupScpiCommand();
        }

        private DVBUtilities m_DVBUtilities;

        IDoubleParameter m_ChanNum;
        IIntParameter m_ChanNumStep;
        IEnumParameter m_ChanTable;
        IEnumParameter m_NTSCMTable;
        IEnumParameter m_NTSCJTable;
        IEnumParameter m_NTSCBTable;
        IEnumParameter m_PALMTable;
        IEnumParameter m_PALITable;
        IEnumParameter m_PALBGTable;
        IEnumParameter m_PALDKTable;

        /// <summary>
        /// Selects which standard's sub-table applies; each member carries its SCPI token, GUI name
        /// and a display-name key.
        /// </summary>
        public enum enumChannelTable
        {
            [ScpiName("MNTSc"), GuiName("NTSC-M"), EnumGuiName("TVStandardMNTSC")]
            NTSC_M,
            [ScpiName("JNTSc"), GuiName("NTSC-J"), EnumGuiName("TVStandardJNTSC")]
            NTSC_J,
            [ScpiName("BNTSc"), GuiName("NTSC-B"), EnumGuiName("TVStandardBNTSC")]
            NTSC_B,
            [ScpiName("MPAL"), GuiName("PAL-M"), EnumGuiName("TVStandardMPAL")]
            PAL_M,
            [ScpiName("IPAL"), GuiName("PAL-I"), EnumGuiName("TVStandardIPAL")]
            PAL_I,
            [ScpiName("BPAL"), GuiName("PAL-B/G"), EnumGuiName("TVStandardBGPAL")]
            PAL_BG,
            [ScpiName("DPAL"), GuiName("PAL-D/K"), EnumGuiName("TVStandardDKPAL")]
            PAL_DK,
        }

        public enum enumNTSCMTable
        {
            [ScpiName("STD")]
            STD,
            [ScpiName("AIR")]
            AIR,
            [ScpiName("HRC")]
            HRC,
            [ScpiName("IRC")]
            IRC,
        }

        public enum enumNTSCJTable
        {
            [ScpiName("CBL"), GuiName("Cable"), EnumGuiName("TVStandardJNTSC_Cable")]
            CBL,
            [ScpiName("AIR"), GuiName("AIR"), EnumGuiName("TVStandardJNTSC_Cable")]
            AIR,
            [ScpiName("DCBL"), GuiName("DigitalCable"), EnumGuiName("TVStandardJNTSC_Cable")]
            DCBL,
        }

        public enum enumNTSCBTable
        {
            [ScpiName("VHF")]
            VHF,
            [ScpiName("UHF")]
            UHF,
        }

        public enum enumPALMTable
        {
            [ScpiName("STD")]
            STD,
            [ScpiName("AIR")]
            AIR,
            [ScpiName("HRC")]
            HRC,
            [ScpiName("IRC")]
            IRC,
        }

        public enum enumPALITable
        {
            [ScpiName("HRC")]
            HRC,
            [ScpiName("VHF")]
            VHF,
            [ScpiName("UHF")]
            UHF,
        }

        public enum enumPALBGTable
        {
            [ScpiName("HRC"), GuiName("HRC"), EnumGuiName("TVStandardPAL_HRC")]
            HRC,
            [ScpiName("VHF"), GuiName("VHF"), EnumGuiName("TVStandardPAL_VHF")]
            VHF,
            [ScpiName("UHF"), GuiName("UHF"), EnumGuiName("TVStandardPAL_UHF")]
            UHF,
            [ScpiName("S"), GuiName("S"), EnumGuiName("TVStandardBGPAL_S")]
            S,
            [ScpiName("SCBL"), GuiName("S-Cable"), EnumGuiName("TVStandardBGPAL_SCable")]
            SCBL,
            [ScpiName("CENelec"), GuiName("CENELEC"), EnumGuiName("TVStandardBGPAL_CENELEC")]
            CENELEC,
        }

        public enum enumPALDKTable
        {
            [ScpiName("DS")]
            DS,
            [ScpiName("Z")]
            Z,
        }


        /// <summary>
        /// Each SetScpiCommand call receives the parameter field itself, so calling this before the
        /// constructor has assigned the fields would pass nulls.
        /// </summary>
        protected void SetupScpiCommand() // need to be called after the enum parameter has been created
        {
            // Bracketed nodes are optional in SCPI; for example, the channel table is reachable
            // both as SENS:FREQ:CHAN:TABL:SEL and as FREQ:CHAN:TABL.
            string hier = @"[:SENSe]:FREQuency";

            SetScpiCommand(m_ChanNumStep, hier + ":CHANnel:STEP");

            SetScpiCommand(m_ChanTable, hier + ":CHANnel:TABLe[:SELect]");
            SetScpiCommand(m_NTSCMTable, hier + ":CHANnel:TABLe:MNTSc[:SELect]");
            SetScpiCommand(m_NTSCJTable, hier + ":CHANnel:TABLe:JNTSc[:SELect]");
            SetScpiCommand(m_NTSCBTable, hier + ":CHANnel:TABLe:BNTSc[:SELect]");
            SetScpiCommand(m_PALMTable, hier + ":CHANnel:TABLe:MPAL[:SELect]");
            SetScpiCommand(m_PALITable, hier + ":CHANnel:TABLe:IPAL[:SELect]");
            SetScpiCommand(m_PALBGTable, hier + ":CHANnel:TABLe:BPAL[:SELect]");
            SetScpiCommand(m_PALDKTable, hier + ":CHANnel:TABLe:DPAL[:SELect]");
        }

        /// <summary>
        /// The same integer data element and SCPI parameter object are handed to both the command
        /// and the query, so both exchange the channel number through that one element.
        /// </summary>
        public void ConnectSpidermanStandard(ScpiTree tree)
        {
            ScpiQuery query;
            ScpiCommand command;

            IntDataElement element = new IntDataElement(0);
            DecimalNumericParameter<int> parameter = new DecimalNumericParameter<int>(element);

            // The set path calls SetChanNum with the integer taken from the element.
            UIAction action = new CommandUIAction(new void_Delegate_int(SetChanNum), null, element);
            command = new ScpiCommand(new ScpiParameter[] { parameter }, action);

            action = new QueryUIAction(new int_Delegate_int(QueryChanNum), element);
            query = new ScpiQuery(null, action, new ScpiParameter[] { parameter });

            // Command and query sit on one node, so "NUMBer 25" sets the channel and "NUMBer?"
            // runs QueryChanNum.
            tree.AddNodeToRoot(@"[:SENSe]:FREQuency:CHANnel:NUMBer", command, query);

        }

        /// <summary>
        /// Looks the parameter up by key on each call and widens the integer to double; this method
        /// does not check the value against the table range.
        /// </summary>
        public void SetChanNum(int input)
        {
            IDoubleParameter channelnumB = m_data.SafeGet<IDoubleParameter>("DVB Channel Number");
            channelnumB.Value = (double)input;
        }

        public int QueryChanNum()
        {
            // Sentinel returned whenever no channel can be reported: a channel outside the table,
            // a missing center frequency or a center frequency that does not match.
            int result = -999;

            IFrequencyParameter CenterFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            IDoubleParameter ChanNumPara = m_data.SafeGet<IDoubleParameter>("DVB Channel Number");
            // GetPlanTable fills dic with entries for the active table and sets EnumStr to the
            // prefix used in all of its keys.
            Hashtable dic = new Hashtable();
            string EnumStr = "";

            m_DVBUtilities.GetPlanTable(m_data, ref dic, ref EnumStr);

            // A fractional channel is rounded up, so 21.2 is looked up as channel 22.
            int userimput = (int)Math.Ceiling(ChanNumPara.Value);
            // Keys are composed as EnumStr, a dot and a field name, and each entry is unboxed to
            // int, so the table must hold boxed ints under these keys.
            int startChan = (int)dic[EnumStr + "." + DVBUtilities.Name_StartChan];
            // endChan is the last channel in the table: with start 21 and 17 channels, it is 37.
            int endChan = (int)dic[EnumStr + "." + DVBUtilities.Name_StartChan] + (int)dic[EnumStr + "." + DVBUtilities.Name_ChanNum] - 1;

            // Both ends are inclusive: with start 21 and end 37, channels 21 and 37 are looked up
            // and 20 or 38 return -999.
            if (userimput >= startChan && userimput <= endChan)
            {
                // Each channel has its own nested table under EnumStr.channel; its center
                // frequency sits under that key plus one more suffix.
                Hashtable onechanhashtabe = (Hashtable)dic[EnumStr + "." + userimput.ToString()];
                // With no center frequency parameter in the dictionary, the result stays -999.
                if (CenterFreq != null)
                {
                    // The match uses exact double equality, so a center frequency even slightly
                    // off the table value, say 1 Hz, yields -999 rather than the channel number.
                    if (CenterFreq.Value == (double)onechanhashtabe[EnumStr + "." + userimput.ToString() + "." + DVBUtilities.Name_ChanCF])
                    {
                        result = userimput;
                    }
                    else
                    {
                        result = -999;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Delegate types matching QueryChanNum and SetChanNum, used to wrap them as SCPI actions.
        /// </summary>
        private delegate int int_Delegate_int();
        private delegate void void_Delegate_int(int input);

        // Stepping behavior for "DVB Channel Number"
        [System.ComponentModel.DesignerCategory("")] // don't show in Designer because no MeasUIData
        public class ChanNumStepProvider : INumericStepProvider
        {
            private IDataDictionary m_data;  // dataDictionary for whole system, m_data is used to access dataDictionary.

            public ChanNumStepProvider(IDataDictionary data)
            {
                m_data = data;
            }

            #region INumericStepProvider Members

            /// <summary>
            /// Only the sign of stepCount matters: any negative count moves down by one step and
            /// zero or any positive count moves up by one step. With current value 25 and step 6,
            /// stepCount 1 gives 31 and stepCount -3 gives 19. The result is not clamped in this
            /// method.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                // The step parameter is read by key on every call rather than cached, so a changed
                // step size applies to the next knob movement.
                IIntParameter stepsize = m_data.SafeGet<IIntParameter>("DVB Channel Number Step");

                if (stepCount < 0)
                {
                    return curVal - stepsize.Value;
                }
                else
                {
                    return curVal + stepsize.Value;
                }
            }

            #endregion
        }

    }
}
