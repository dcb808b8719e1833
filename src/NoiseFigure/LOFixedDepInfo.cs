/*
 * Tracks whichever LO fixed-frequency parameter NoiseFigureFunctions.GetCurrentLOFixedFreq
 * selects, choosing again on each DUT value change. It passes true, true to the base where the IF
 * variant passes false, true.
 */
using Common.DR;
using Keysight.SA.Data;
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    public class LOFixedDepInfo : NFDataObjDepInfo
    {
        #region --- ctor ---
        public LOFixedDepInfo(IDataDictionary info)
            : base(NoiseFigureFunctions.GetCurrentLOFixedFreq(info), info, null, true, true)
        {
            ConnectEvents();
        }

        private void ConnectEvents()
        {
            IEnumParameter dut = _data.SafeGet<IEnumParameter>("DUT");
            dut.ValueChanged += MixerTypeChanged;
        }

        private void MixerTypeChanged(object sender, EventArgs e)
        {
            // Unlike the IF variant there is no null check, so the lookup result is assigned as
            // is.
            ExternalObject = (IParameter)NoiseFigureFunctions.GetCurrentLOFixedFreq(_data);
        }

        #endregion
        
    }
}
