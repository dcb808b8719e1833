/*
 * Extends the LTE-Advanced ACPR factory for FDD by creating the inherited assumed-adjacent-channel
 * enum parameter, keyed "AssumedAdjChannels", with LTE as its default and its value kept in saved
 * state.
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
    public class LteAdvFDDAcprStateFactory : LteAdvAcprStateFactory
    {
        public LteAdvFDDAcprStateFactory()
            : base("LteAdvFDDAcprStateFactory")
        {
            _assumedAdjCh = new EnumParameter<AssumedAdjChannels>(true, null);
            _assumedAdjCh.Key = "AssumedAdjChannels";
            _assumedAdjCh.DefaultValue = AssumedAdjChannels.LTE;
            _assumedAdjCh.SaveRecallType = SaveRecallType.SaveState;
        }

        /// <summary>
        /// The FDD choices are LTE and WCDMA; the TDD factory declares its own enum under the same
        /// parameter key.
        /// </summary>
        public enum AssumedAdjChannels
        {
            [ScpiName("LTE")]
            LTE,

            [ScpiName("WCDMA")]
            WCDMA
        }
    }
}
