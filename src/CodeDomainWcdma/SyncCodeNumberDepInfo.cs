/*
 * Caps the code number at the highest code allowed at the code level for the current symbol rate,
 * and it is listed as a dependent of the sync symbol rate.
 */
using Keysight.SA.Data;
using Common.DR;
using System;
using BriroDor.MAC;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class SyncCodeNumberDepInfo : DataObjDepInfo
    {
        IIntParameter _symbolRate;
        IIntParameter _codeNumber;

        public SyncCodeNumberDepInfo(IIntParameter symbolRate, IIntParameter codeNumber) 
            : base(codeNumber, typeof(SyncSymbolRateDepInfo))
        {
            _symbolRate = symbolRate;
            _codeNumber = codeNumber;
        }

        public override void Adjust()
        {
            int height = WcdmaDemodCommon.GetCodeLevel(_symbolRate.Value);
            int oldCodeNumber = _codeNumber.Value;

            // Example: a code level of 7 allows codes 0 to 127, so a code number of 200 becomes
            // 127 and the maximum is set to 127.
            int maxCodeNumner = (int)Math.Pow(2, height);
            if (oldCodeNumber > maxCodeNumner - 1)
            {
                _codeNumber.Value = maxCodeNumner - 1;
            }

            _codeNumber.MaxValue = maxCodeNumner - 1;
        }
    }
}
