/*
 * Builds the carrier power reference type and carrier index state for one measurement, choosing
 * the shape by the measurement's SCPI node name. "ACPower" gets two-element arrays whose allowed
 * reference types depend on the current measurement mode. "SEMask" gets single parameters whose
 * enum members are defined by hand. Any other node creates nothing, so every field stays null. For
 * a given instance, only the array pair or only the scalar pair is set.
 */
namespace BriroDor.Measurements
{
    using System;
    using System.ComponentModel;
    using BriroDor.PlatformDatabase;
    using BriroDor.Types;
    using BriroDor.Application;
    using BriroDor.Physics;
    using BriroDor.InstInterfaces;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    /// PowerRefTypeStateFactory specific StateFactoryBase.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // Represses the Visual Studio Designer
    public class PowerRefTypeStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Only the ACPower branch sets these two arrays.
        /// </summary>
        private IEnumParameterArray<PowerRefType> m_powerRefTypeArray;
        private IIntParameterArray m_carrierIndexArray;
        /// <summary>
        /// Only the SEMask branch sets these two scalars.
        /// </summary>
        private IEnumParameter<PowerRefType> m_powerRefType;
        private IIntParameter m_carrierIndex;

        /// <summary>
        /// UpperRangeOfCarrierIndex becomes the carrier index maximum, which is 100 unless the
        /// caller overrides it.
        /// </summary>
        public PowerRefTypeStateFactory(IDataDictionary state, string measNode, int UpperRangeOfCarrierIndex = 100)
            : base("PowerRefTypeStateFactory")
        {
            CreateParameters(state, measNode, UpperRangeOfCarrierIndex);
        }

        /// <summary>
        /// The node names are compared with exact, case-sensitive string equality, so "acpower"
        /// matches neither branch.
        /// </summary>
        private void CreateParameters(IDataDictionary state, string measNode, int UpperRangeOfCarrierIndex)
        {
            // Carrier Reference Type
            if (measNode == "ACPower")
            {
                // The state must contain an IEnumParameter named "MeasurementMode" whose value
                // casts to MeasMode. Only this branch reads it.
                MeasMode mode = (MeasMode)(state.SafeGet<IEnumParameter>("MeasurementMode").Value);

                // Only members added to this table can be selected. The five added here are
                // offered in every mode.
                EnumMemberInfoHashtable powerRefTypeMemberInfo = new EnumMemberInfoHashtable();
                powerRefTypeMemberInfo.AddMember(PowerRefType.LandRCarriers);
                powerRefTypeMemberInfo.AddMember(PowerRefType.MaxPwrCarrier);
                powerRefTypeMemberInfo.AddMember(PowerRefType.CarrierIndex);
                powerRefTypeMemberInfo.AddMember(PowerRefType.Manual);
                powerRefTypeMemberInfo.AddMember(PowerRefType.MaxPwrCarrierInSubBlock);

                // ChanBW only apply to LTE Multicarrier and NR5G measurement modes
                if (mode == MeasMode.FDDLTEADV || mode == MeasMode.TDDLTEADV || mode == MeasMode.NR5G)
                {
                    // Aggregated channel bandwidth is added only for FDDLTEADV, TDDLTEADV and
                    // NR5G.
                    powerRefTypeMemberInfo.AddMember(PowerRefType.AggregatedChanBandwidth);
                }

                // for Total Multicarriers
                if (mode == MeasMode.MSR)
                {
                    // The mode checks are exclusive, so at most one extra member is added. NR5G
                    // and MSR each end up with six choices, and every other mode has five.
                    powerRefTypeMemberInfo.AddMember(PowerRefType.TotalMulticarriers);
                }

                this.m_powerRefTypeArray = new EnumParameterArray<PowerRefType>(powerRefTypeMemberInfo, true);
                // Size is set before the loops below, which use it to decide how many elements to
                // initialise.
                this.m_powerRefTypeArray.Size = 2;
                this.m_powerRefTypeArray.Key = "PowerReferenceType";
                this.m_powerRefTypeArray.SaveRecallType = SaveRecallType.FrameworkOnly;

                // Each element needs its own default and current value. Both start at
                // MaxPwrCarrier, a member every mode offers.
                for (int i = 0; i < this.m_powerRefTypeArray.Size; i++)
                {
                    this.m_powerRefTypeArray[i].DefaultValue = PowerRefType.MaxPwrCarrier;
                    this.m_powerRefTypeArray[i].Value = PowerRefType.MaxPwrCarrier;
                }

                // The ACPower command carries the CARRier<2> suffix because it addresses the
                // two-element array.
                this.SetScpiCommand(this.m_powerRefTypeArray, @"[:SENSe]:" + measNode + @":CARRier<2>:PREFerence:TYPE", false);

                // Carrier Index array
                this.m_carrierIndexArray = new IntParameterArray();
                this.m_carrierIndexArray.Size = 2;
                this.m_carrierIndexArray.Key = "CarrierIndex";
                this.m_carrierIndexArray.SaveRecallType = SaveRecallType.FrameworkOnly;

                // Each index element ranges from 1 to UpperRangeOfCarrierIndex and moves by
                // exactly 1 per knob or step press. With the default limit, values run from 1 to
                // 100.
                for (int i = 0; i < this.m_carrierIndexArray.Size; i++)
                {
                    this.m_carrierIndexArray[i].DisplayName = "Carrier Index";
                    this.m_carrierIndexArray[i].DefaultValue = 1;
                    this.m_carrierIndexArray[i].Value = 1;
                    this.m_carrierIndexArray[i].MinValue = 1;
                    this.m_carrierIndexArray[i].MaxValue = UpperRangeOfCarrierIndex;
                    this.m_carrierIndexArray[i].RpgProvider = StepFactory.Fixed(1);
                    this.m_carrierIndexArray[i].StepProvider = StepFactory.Fixed(1);
                }

                this.SetScpiCommand(this.m_carrierIndexArray, @"[:SENSe]:" + measNode + @":CARRier<2>:INDex", false);
            }
            else if (measNode == "SEMask")
            {
                // Carrier Reference Type
                this.m_powerRefType = new EnumParameter<PowerRefType>(false);
                // SEMask offers six members: the four basic types, max power carrier in sub-block,
                // and RF bandwidth. It does not offer aggregated channel bandwidth, reference
                // carrier or total multicarriers. The fourth argument of each member is the SCPI
                // mnemonic, matching the enum's ScpiName.
                this.m_powerRefType.Members.Add(new EnumMemberInfo(PowerRefType.LandRCarriers, "LandRCarriers", null, "LRCarriers", 0, true, true));
                this.m_powerRefType.Members.Add(new EnumMemberInfo(PowerRefType.MaxPwrCarrier, "MaxPwrCarrier", null, "MPCarrier", 1, true, true));
                this.m_powerRefType.Members.Add(new EnumMemberInfo(PowerRefType.CarrierIndex, "CarrierIndex", null, "CINDex", 2, true, true));
                // Manual is the only member here given a display-name provider, which it takes
                // from the resource catalog.
                this.m_powerRefType.Members.Add(new EnumMemberInfo(PowerRefType.Manual, "Manual",
                                                                        value => BriroDor.Application.ResourceCatalog.EnumDisplayNames.CommonManual, "MANual", 3, true, true));
                this.m_powerRefType.Members.Add(new EnumMemberInfo(PowerRefType.MaxPwrCarrierInSubBlock, "MaxPwrCarrierInSB", null, "MPCSubblock", 4, true, true));
                this.m_powerRefType.Members.Add(new EnumMemberInfo(PowerRefType.RFBandwidth, "RFBandwidth", null, "RFBandwidth", 6, true, true));


                this.m_powerRefType.Key = "PowerReferenceType";
                this.m_powerRefType.SaveRecallType = SaveRecallType.FrameworkOnly;

                // The default matches the ACPower branch, so both measurements start with the
                // maximum power carrier as the reference.
                this.m_powerRefType.DefaultValue = PowerRefType.MaxPwrCarrier;
                this.m_powerRefType.Value = PowerRefType.MaxPwrCarrier;

                // Without a suffix, this single-parameter command is
                // "[:SENSe]:SEMask:CARRier:PREFerence:TYPE".
                this.SetScpiCommand(this.m_powerRefType, @"[:SENSe]:" + measNode + ":CARRier:PREFerence:TYPE");

                // Carrier Index
                this.m_carrierIndex = new IntParameter();
                this.m_carrierIndex.Key = "CarrierIndex";
                this.m_carrierIndex.SaveRecallType = SaveRecallType.FrameworkOnly;

                this.m_carrierIndex.DisplayName = "Carrier Index";
                this.m_carrierIndex.DefaultValue = 1;
                this.m_carrierIndex.Value = 1;
                this.m_carrierIndex.MinValue = 1;
                // The limit is the same caller-supplied value that the ACPower array uses.
                this.m_carrierIndex.MaxValue = UpperRangeOfCarrierIndex;
                this.m_carrierIndex.RpgProvider = StepFactory.Fixed(1);
                this.m_carrierIndex.StepProvider = StepFactory.Fixed(1);

                this.SetScpiCommand(this.m_carrierIndex, @"[:SENSe]:" + measNode + ":CARRier:INDex");
            }
        }

        #region Parameters

        /// <summary>
        /// Members take implicit values from 0 (LandRCarriers) to 11 (MaximumCarrier), and
        /// TotalMulticarriers is 8. The last three members have no ScpiName and are not added to
        /// either member table here.
        /// </summary>
        public enum PowerRefType
        {
            [ScpiName("LRCarriers")]
            LandRCarriers,
            [ScpiName("MPCarrier")]
            MaxPwrCarrier,
            [ScpiName("CINDex")]
            CarrierIndex,
            [ScpiName("MANual")]
            Manual,
            [ScpiName("MPCSubblock")]
            MaxPwrCarrierInSubBlock,
            [ScpiName("ACBandwidth")]
            AggregatedChanBandwidth,
            [ScpiName("RFBandwidth")]
            RFBandwidth,
            [ScpiName("RCARrier")]
            ReferenceCarrier,
            [ScpiName("TMCarriers")]
            TotalMulticarriers,
            // Reference types the ACP and flexible-capture ACP code compare against.
            Maximum,
            OuterBandTotal,
            MaximumCarrier,
        };

        #endregion
    }
}
