using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.Lte;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Mirror of the slot handler, driven by the symbol part of the measurement interval.
    /// </summary>
    public class MeasIntInSymbolsDepInfo : DataObjDepInfo
    {
        public MeasIntInSymbolsDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodLTEMeasIntSym"), dic, new String[] { "ResLenInSlotsDepInfo" + suffixStr, "MeasIntInSlotsDepInfo" + suffixStr, "MeasOffsetInSlotsDepInfo" + suffixStr, "MeasOffsetInSymbolsDepInfo" + suffixStr }, "MeasIntInSymbolsDepInfo" + suffixStr)
        {
        }

        public override void FirstChange()
        {
            doAdjust(true);
        }

        public override void Adjust()
        {
            doAdjust(false);
        }
        // Change one dependent parameter in whole interval format, then change the sub interval format
        // such as change measIntInSlot, then change measIntInSybol, then continue with the whole interval format change
        // To avoid break the whole interval format, the next whole interval format change goes to this routine
        //      doAdjust(true): this is first change, then calculate the first sub interval based on the whole interval
        //      doAdjust(false): this is not the firs change, then just combine the sub interval format to the whole, then calculate the whole interval
        private void doAdjust(bool isFirstChange)
        {
            IIntParameter doIS = (IIntParameter)_externalObj;
            
            IIntParameter doID = _data.SafeGet<IIntParameter>("DemodLTEMeasIntSlot");
            int resLen = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int oS = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot").Value;
            int oSym = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym").Value;  
            
            int IS = doIS.Value;
            int symInSlot = CevmUtils.GetSymsInSlot(_data);


            int offsetSym = symInSlot * oS + oSym;
            int measSym = symInSlot * doID.Value + IS;
            int resSym = resLen * symInSlot;

            // Same clamp as the slot handler, so whichever part changes, the combined interval
            // fits the result length.
            if ((offsetSym + measSym) >= resSym)
            {
                measSym = resSym - offsetSym;
            }

            if (measSym < 1)
            {
                if (resSym > 0)
                {
                    measSym = 1;
                }
                else
                {
                    measSym = 0;
                }
            }
            // Symbol part keeps only the remainder; e.g. 53 symbols at 7 per slot stores 4.
            doIS.Value = (int)(measSym % symInSlot);

            // The slot part is rewritten only on the first change, so chained updates do not
            // overwrite each other.
            if (isFirstChange)
            {
                doID.Value = measSym / symInSlot;
            }
        }
    }
}
