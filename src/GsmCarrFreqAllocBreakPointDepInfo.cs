/*
 * Keeps the carrier frequency allocation break point no greater than the carrier count minus one.
 * The check runs when the break point itself first changes and again during Adjust, which follows
 * from the declared carrier-count dependency.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements
{
    public class GsmCarrFreqAllocBreakPointDepInfo : global::Common.DR.DataObjDepInfo
    {
         
        IIntParameter m_numOfCarriers;
        IIntParameter m_carrFreqAllocBreakPoint;
         
        public GsmCarrFreqAllocBreakPointDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint"),new System.Type[]{
		typeof(GsmNumOfCarriersDepInfo) , 
	})
        {
            m_numOfCarriers = dict.SafeGet<IIntParameter>("NumOfCarriers");
            m_carrFreqAllocBreakPoint = dict.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
        }
        
		public override void FirstChange()
        {
            // Only the carrier count is checked for null here; the break point reference is used
            // as cached in the constructor.
            if (null !=m_numOfCarriers)
            {
                ClipCarrFreqAllocBreakPintIfNeeded();
            }
        }
        
        public override void Adjust()
        {
            // Adjust clips only when the instigator is a DataObjDepInfo; any other instigator
            // leaves the break point unchanged.
            if (_dependencyResolver.Instigator as global::Common.DR.DataObjDepInfo != null)
            {        
                ClipCarrFreqAllocBreakPintIfNeeded();
            }
        }
        
        private void ClipCarrFreqAllocBreakPintIfNeeded()
        {
            //Value can't be > NumberOfCarriers-1
            if (m_carrFreqAllocBreakPoint.Value > m_numOfCarriers.Value-1)
            {
                // Example: with 4 carriers, a break point of 5 becomes 3; with 1 carrier, any
                // positive break point becomes 0.
                m_carrFreqAllocBreakPoint.Value = m_numOfCarriers.Value - 1;
            }
        }
    }
}
