/*
 * Computes "TxFrequency" from "ChannelNum" and "Geography": the channel is rounded half up to an
 * integer, and channels are spaced 2e6 apart from a base of 2.402e9 for Others, or 2.454e9 for any
 * other geography. All values are fetched afresh on each Adjust.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.IbemMeasurement {
    public class TxFrequencyDepInfo : DataObjDepInfo {
        private static Type[] sups = new Type[] { typeof(BTChannelNumberDepInfo), typeof(BTGeographyDepInfo) };

        public TxFrequencyDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base( dd["TxFrequency"] as IFrequencyParameter, dd, sups) {
        }

        public override void Adjust() {
            base.Adjust();
            IFrequencyParameter txFreq = _data.SafeGet<IFrequencyParameter>("TxFrequency");
            IDoubleParameter channelNumber = _data.SafeGet<IDoubleParameter>("ChannelNum");
            IEnumParameter geography = _data["Geography"] as IEnumParameter;
            // Floor plus the 0.5 test rounds halves upward, negatives included: 3.5 gives 4 and
            // -2.5 gives -2. For example, channel 39 under Others gives 2.48e9.
            int intChannelNumber = (int)Math.Floor(channelNumber.Value);
            if (channelNumber.Value - intChannelNumber >= .5)
                intChannelNumber++;

            if ((BtModeStateFactory.Geography)geography.Value == BtModeStateFactory.Geography.Others)
                txFreq.Value = intChannelNumber * 2e6 + 2.402e9;
            else  // Japan,France, Spain,Gorman...
                txFreq.Value = intChannelNumber * 2e6 + 2.454e9;

        }
    }
}
