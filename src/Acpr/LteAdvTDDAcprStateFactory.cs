/*
 * Extends the LTE-Advanced ACPR factory for TDD by creating the inherited assumed-adjacent-channel
 * enum parameter, keyed "AssumedAdjChannels", with LTE as its default and saved state, over its
 * own four-member enum.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Application;
using BriroDor.Vsa.UI;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;
using Common;


namespace BriroDor.Measurements.Acpr
{
    public class LteAdvTDDAcprStateFactory : LteAdvAcprStateFactory
    {
        public LteAdvTDDAcprStateFactory()
            : base("LteAdvTDDAcprStateFactory")
        {
            _assumedAdjCh = new EnumParameter<AssumedAdjChannels>(true, null);
            _assumedAdjCh.Key = "AssumedAdjChannels";
            _assumedAdjCh.DefaultValue = AssumedAdjChannels.LTE;
            _assumedAdjCh.SaveRecallType = SaveRecallType.SaveState;
        }

        /// <summary>
        /// This enum is separate from the FDD one, so here the same key carries LTE plus three TD
        /// choices instead of LTE and WCDMA.
        /// </summary>
        public enum AssumedAdjChannels
        {
            [ScpiName("LTE")]
            LTE,

            [ScpiName("TD1M28")]
            TD1M28,

            [ScpiName("TD3M84")]
            TD3M84,

            [ScpiName("TD7M68")]
            TD7M68
        }
    }
}
