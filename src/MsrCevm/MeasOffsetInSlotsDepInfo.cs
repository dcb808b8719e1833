/*
 * Keeps the measurement offset inside the result length, with the offset split into a slot count
 * and a symbol remainder. Each class turns slots and symbols into one symbol total, clamps it and
 * writes back its own parameter. On a first change it also rewrites the other half so the pair
 * stays consistent. Symbols per slot come from CevmUtils.GetSymsInSlot, so the cyclic prefix mode
 * decides the split.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.Lte;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.MsrCevm
{
    public class MeasOffsetInSlotsDepInfo : DataObjDepInfo
    {
        public MeasOffsetInSlotsDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodLTEMeasOffsetSlot"), dic, new String[] { "ResLenInSlotsDepInfo" + suffixStr, "MeasIntInSlotsDepInfo" + suffixStr, "MeasIntInSymbolsDepInfo" + suffixStr, "MeasOffsetInSymbolsDepInfo" + suffixStr }, "MeasOffsetInSlotsDepInfo" + suffixStr)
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

        private void doAdjust(bool isFirstChange)
        {
            IIntParameter doOS = (IIntParameter)_externalObj;
            IIntParameter doOSym = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym");

            int resLen = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int OS = doOS.Value;


            int symInSlot = CevmUtils.GetSymsInSlot(_data);
            int offsetSym = symInSlot * OS + doOSym.Value;
            int resSym = resLen * symInSlot;

            // Example with 7 symbols per slot and a result length of 10 slots: resSym is 70, and
            // OS 10 with OSym 2 gives 72, which is pulled back to 63, the start of the last slot.
            if (offsetSym >= resSym)
            {
                offsetSym = resSym - symInSlot;
            }
            // Reached when the result length is zero or negative, because the step above then
            // gives a negative total.
            if (offsetSym < 0)
            {
                offsetSym = 0;
            }
            doOS.Value = (int)(offsetSym / symInSlot);

            // Only the first change rewrites the symbol part, so with 63 the slot part becomes 9
            // and the symbol part 0.
            if (isFirstChange)
            {
                doOSym.Value = offsetSym % symInSlot;
            }
        }
    }

    public class MeasOffsetInSymbolsDepInfo : DataObjDepInfo
    {
        public MeasOffsetInSymbolsDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodLTEMeasOffsetSym"), dic, new String[] { "ResLenInSlotsDepInfo" + suffixStr, "MeasIntInSlotsDepInfo" + suffixStr, "MeasIntInSymbolsDepInfo" + suffixStr, "MeasOffsetInSlotsDepInfo" + suffixStr }, "MeasOffsetInSymbolsDepInfo" + suffixStr)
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

        private void doAdjust(bool isFirstChange)
        {
            IIntParameter doOSym = (IIntParameter)_externalObj;
            IIntParameter doOS = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot");

            int resLen = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int OSym = doOSym.Value;


            int symInSlot = CevmUtils.GetSymsInSlot(_data);
            int offsetSym = symInSlot * doOS.Value + OSym;
            int resSym = resLen * symInSlot;

            if (offsetSym >= resSym)
            {
                offsetSym = resSym - symInSlot;
            }
            if (offsetSym < 0)
            {
                offsetSym = 0;
            }
            // Only the symbol remainder is written here unless this is the first change, the same
            // as the slot count in the class above.
            doOSym.Value = (int)(offsetSym % symInSlot);

            if (isFirstChange)
            {
                doOS.Value = offsetSym / symInSlot;
            }
        }
    }
}
