/*
 * Four dependency handlers keep the measurement interval and the measurement offset within the
 * result length. Each value is stored as a slot count plus a remainder in symbols. Each handler
 * converts its pair to total symbols using CevmUtils.GetSymsInSlot, clamps the total against
 * resLen × symbols-per-slot, and splits it back with / and %. On FirstChange the handler for the
 * edited parameter writes both halves; on Adjust it rewrites only its own half. The interval clamp
 * depends on the current offset, but the offset clamp does not look at the interval.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    public class MeasIntInSlotsDepInfo : DataObjDepInfo
    {
        public MeasIntInSlotsDepInfo(BriroDor.InstInterfaces.IDataDictionary dic,string suffixStr)
            :base( dic.SafeGet<IParameter>("DemodLTEMeasIntSlot")
            , dic, new string[] { "ResLenInSlotsDepInfo"+suffixStr,"MeasIntInSymbolsDepInfo"+suffixStr,
                                "MeasOffsetInSlotsDepInfo"+suffixStr,"MeasOffsetInSymbolsDepInfo"+suffixStr },
            "MeasIntInSlotsDepInfo"+suffixStr)
         {
         }

        public override void FirstChange()
        {
            //modify #slots changes #symbols
            doAdjust(true);
        }

        public override void Adjust()
        {
            doAdjust(false);
        }

        private void doAdjust(bool isFirstChange)
        {
            // The external object holds the slot part of the interval; DemodLTEMeasIntSym holds
            // the leftover symbols.
            IIntParameter measIntInSlots = _externalObj as IIntParameter;
            IIntParameter measIntInSamples = _data.SafeGet<IIntParameter>("DemodLTEMeasIntSym");
            int resLenInSlots = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int measOffsetSlot = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot").Value;   
            int measOffsetSymbol = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym").Value;

            int measIntSlot = measIntInSlots.Value;

            int symsInSlot = CevmUtils.GetSymsInSlot(_data);
            int measOffsetInSymbol = symsInSlot * measOffsetSlot + measOffsetSymbol;      
            // Example with 7 symbols per slot: an interval of 2 slots + 3 symbols is 17 symbols,
            // an offset of 1 slot + 0 symbols is 7, and resLen 4 gives a maximum of 28.
            int measInt = symsInSlot * measIntSlot + measIntInSamples.Value;
            int maxMeasInt = resLenInSlots * symsInSlot;            

            // The interval is shortened so that it ends at the maximum. With the example, 7 + 17 =
            // 24 is below 28 and is kept; with resLen 3 the maximum is 21, so the interval becomes
            // 14.
            if (measOffsetInSymbol + measInt >= maxMeasInt)
            {
                measInt = maxMeasInt - measOffsetInSymbol;
            }
            
            // An offset at or past the end leaves the interval at or below zero; it is then forced
            // to one symbol, or to 0 when the result length is zero.
            if (measInt < 1)
            {
                measInt = maxMeasInt > 0 ? 1 : 0;               
            }

            // 14 symbols become 2 slots here; the remainder of 0 goes into the symbol parameter
            // only on a first change.
            measIntInSlots.Value = measInt/symsInSlot;

            if (isFirstChange)
            {
                measIntInSamples.Value = measInt % symsInSlot;  
            }
        }
    }


    public class MeasIntInSymbolsDepInfo : DataObjDepInfo
    {
        public MeasIntInSymbolsDepInfo(BriroDor.InstInterfaces.IDataDictionary dic,string suffixStr)
            :base( dic.SafeGet<IParameter>("DemodLTEMeasIntSym")
            , dic, new string[] { "ResLenInSlotsDepInfo"+suffixStr,"MeasIntInSlotsDepInfo"+suffixStr,
                                "MeasOffsetInSlotsDepInfo"+suffixStr,"MeasOffsetInSymbolsDepInfo"+suffixStr },
            "MeasIntInSymbolsDepInfo"+suffixStr)
         {

         }


        public override void FirstChange()
        {
            //modify #symbols changes #slots
            doAdjust(true);
        }

        public override void Adjust()
        {
            doAdjust(false);
        }

        private void doAdjust(bool isFirstChange)
        {
            // Mirror of MeasIntInSlotsDepInfo: the external object is the symbol remainder, and
            // DemodLTEMeasIntSlot is the slot count.
            IIntParameter measIntInSamples = _externalObj as IIntParameter;
            IIntParameter measIntInSlots = _data.SafeGet<IIntParameter>("DemodLTEMeasIntSlot");
            int resLenInSlots = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int measOffsetSlot = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot").Value;   
            int measOffsetSymbol = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym").Value;

            int measIntSym =  measIntInSamples.Value;            

            int symsInSlot = CevmUtils.GetSymsInSlot(_data);
            int measOffsetInSymbol = symsInSlot * measOffsetSlot + measOffsetSymbol;      
            int measInt = symsInSlot * measIntInSlots.Value + measIntSym;
            int maxMeasInt = resLenInSlots * symsInSlot;            

            if (measOffsetInSymbol + measInt >= maxMeasInt)
            {
                measInt = maxMeasInt - measOffsetInSymbol;
            }
            
            if (measInt < 1)
            {
                measInt = maxMeasInt > 0 ? 1 : 0;
                
            }
            // The symbol remainder is always written; e.g. 17 symbols at 7 per slot gives 3 here
            // and 2 slots, but the slot count is written only on a first change.
            measIntInSamples.Value = measInt % symsInSlot;

            if (isFirstChange)
            {
                measIntInSlots.Value = measInt / symsInSlot;  
            }
        }
    }


    public class MeasOffsetInSlotsDepInfo : DataObjDepInfo
    {
        public MeasOffsetInSlotsDepInfo(BriroDor.InstInterfaces.IDataDictionary dic,string suffixStr)
            :base( dic.SafeGet<IParameter>("DemodLTEMeasOffsetSlot")
            , dic, new string[] { "ResLenInSlotsDepInfo" + suffixStr,"MeasIntInSlotsDepInfo" + suffixStr,
                                "MeasIntInSymbolsDepInfo" + suffixStr,"MeasOffsetInSymbolsDepInfo"+suffixStr },
            "MeasOffsetInSlotsDepInfo" + suffixStr)
         {
         }

        public override void FirstChange()
        {
            // modify Slot changes Symbol
            doAdjust(true);
        }

        public override void Adjust()
        {
            doAdjust(false);
        }

        private void doAdjust(bool isFirstChange)
        {
            // The external object is the slot part of the offset; the offset is clamped on its
            // own, without reference to the interval.
            IIntParameter measOffsetSlot = _externalObj as IIntParameter;
            IIntParameter measOffsetSymbol = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym");
            int resLenInSlots = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int offsetSlot = measOffsetSlot.Value;
                                        

            int symsInSlot = CevmUtils.GetSymsInSlot(_data);
            int measOffsetInSymbol = symsInSlot * offsetSlot + measOffsetSymbol.Value;
            int maxMeasInt = resLenInSlots * symsInSlot;

            // An offset at or past the end moves back to the start of the last slot: resLen 4 at 7
            // symbols per slot gives a maximum of 28, so the offset becomes 21 (slot 3, symbol 0).
            if (measOffsetInSymbol >= maxMeasInt)
            {
                measOffsetInSymbol = maxMeasInt - symsInSlot;
            }

            // Negative totals clamp to 0, including a zero result length, where the step above
            // yields 0 − symsInSlot.
            if(measOffsetInSymbol<0)
            {
                measOffsetInSymbol = 0;   
            }

            measOffsetSlot.Value = measOffsetInSymbol / symsInSlot;

            if (isFirstChange)
            {
                measOffsetSymbol.Value = measOffsetInSymbol % symsInSlot;
            }
        }
    }


    public class MeasOffsetInSymbolsDepInfo : DataObjDepInfo
    {
        public MeasOffsetInSymbolsDepInfo(BriroDor.InstInterfaces.IDataDictionary dic,string suffixStr)
            :base( dic.SafeGet<IParameter>("DemodLTEMeasOffsetSym")
            , dic, new string[] { "ResLenInSlotsDepInfo" + suffixStr,"MeasIntInSlotsDepInfo" + suffixStr,
                                "MeasIntInSymbolsDepInfo" + suffixStr,"MeasOffsetInSlotsDepInfo"+suffixStr },
            "MeasOffsetInSymbolsDepInfo" + suffixStr)
         {
         }

        public override void FirstChange()
        {
            //modify Symbol changes Slot
            doAdjust(true);
        }

        public override void Adjust()
        {
            doAdjust(false);
        }

        private void doAdjust(bool isFirstChange)
        {
            // Mirror of MeasOffsetInSlotsDepInfo: the external object is the symbol part of the
            // offset, and DemodLTEMeasOffsetSlot is the slot count.
            IIntParameter measOffsetSymbol = _externalObj as IIntParameter;
            IIntParameter measOffsetSlot = _data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot");
            int resLenInSlots = _data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int offsetSymbol = measOffsetSymbol.Value;
                                        

            int symsInSlot = CevmUtils.GetSymsInSlot(_data);
            int measOffsetInSymbol = symsInSlot * measOffsetSlot.Value + offsetSymbol;
            int maxMeasInt = resLenInSlots * symsInSlot;

            if (measOffsetInSymbol >= maxMeasInt)
            {
                measOffsetInSymbol = maxMeasInt - symsInSlot;
            }

            if (measOffsetInSymbol < 0)
            {
                measOffsetInSymbol = 0;   
            }

            // Only the symbol remainder is written on Adjust; the slot count is written only on a
            // first change.
            measOffsetSymbol.Value = measOffsetInSymbol % symsInSlot;

            if (isFirstChange)
            {
                measOffsetSlot.Value = measOffsetInSymbol / symsInSlot;
            }
        }
    }
}
