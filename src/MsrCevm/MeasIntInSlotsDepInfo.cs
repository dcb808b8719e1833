using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.Lte;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Keeps the measurement interval slot count so that offset plus interval, counted in symbols,
    /// stays inside the result length.
    /// </summary>
    public class MeasIntInSlotsDepInfo : DataObjDepInfo
    {
        public MeasIntInSlotsDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodLTEMeasIntSlot"), dic, new String[] { "ResLenInSlotsDepInfo" + suffixStr, "MeasIntInSymbolsDepInfo" + suffixStr, "MeasOffsetInSlotsDepInfo" + suffixStr, "MeasOffsetInSymbolsDepInfo" + suffixStr }, "MeasIntInSlotsDepInfo" + suffixStr)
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
            IIntParameter doID = (IIntParameter)_externalObj;

            IIntParameter doIS = _data.SafeGet<IIntParameter>("DemodLTEMeasIntSym");
            int resLen = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int oS = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot").Value;
            int oSym = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym").Value;

            int IDVal = doID.Value;
            int symInSlot = CevmUtils.GetSymsInSlot(_data);


            // Everything is converted to symbols first; with normal CP (7 per slot), 2 slots plus
            // 3 symbols give 17.
            int offsetSym = symInSlot * oS + oSym;
            int measSym = symInSlot * IDVal + doIS.Value;
            int resSym = resLen * symInSlot;

            // Shrink the interval so it ends at the result length; e.g. resSym 70, offset 17,
            // request 60 gives 53.
            if ((offsetSym + measSym) >= resSym)
            {
                measSym = resSym - offsetSym;
            }

            // At least one symbol is kept while the result length is nonzero; an offset past the
            // end can push measSym negative.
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
            // With 53 symbols and 7 per slot this stores 7 slots; the remainder 4 goes to the
            // symbol part only on a first change.
            doID.Value = (int)(measSym / symInSlot);
            if (isFirstChange)
            {
                doIS.Value = measSym % symInSlot;
            }  
        }

    }

    /// <summary>
    /// Symbols per slot depend on the cyclic prefix: 6 for extended, 7 otherwise.
    /// </summary>
    internal class CevmUtils
    {
        static internal int GetSymsInSlot(IDataDictionary dic)
        {
            int symInSlot = 7;

            LteCpLengthMode cpLength = (LteCpLengthMode)(dic.SafeGet<IEnumParameter>("DemodLTECpLengthMode").Value);
            if (cpLength == LteCpLengthMode.Extended)
            {
                symInSlot = 6;
            }

            return symInSlot;
        }
    }
}
