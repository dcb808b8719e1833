/*
 * Tracks whichever IF fixed-frequency parameter NoiseFigureFunctions.GetCurrentIFFixedFreq
 * selects. It starts with the one current at construction and selects again each time the DUT enum
 * changes value.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.NoiseFigure
{
    public class IFFixedDepInfo : NFDataObjDepInfo
    {
        #region --- ctor ---
        public IFFixedDepInfo(IDataDictionary info)
            : base(NoiseFigureFunctions.GetCurrentIFFixedFreq(info), info, null, false, true)
        {
            ConnectEvents();
        }

        private void ConnectEvents()
        {
            IEnumParameter dut = _data.SafeGet<IEnumParameter>("DUT");
            // The handler is attached once in the constructor, so every later DUT change re-runs
            // the lookup.
            dut.ValueChanged += MixerTypeChanged;
        }

        private void MixerTypeChanged(object sender, EventArgs e)
        {
            IParameter param = NoiseFigureFunctions.GetCurrentIFFixedFreq(_data);
            // A null lookup leaves ExternalObject on the previously selected parameter.
            if (param != null)
                ExternalObject = param;
        }

        #endregion
    }
}
