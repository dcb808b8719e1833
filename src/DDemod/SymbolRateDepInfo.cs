/*
 * Registers SymbolRate with the dependency base class through the dictionary constructor. Its
 * FirstChange override is empty, so a direct SymbolRate change does nothing in this class.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;


    public class SymbolRateDepInfo : DataDepInfo
    {
        public SymbolRateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("SymbolRate"), dict)
        {
            _symbolRate = dict["SymbolRate"] as IFrequencyParameter;
            _infoBw = dict["InfoBandwidth"] as IFrequencyParameter;
        }
     
        /// <summary>
        /// BurstSearchLengthDepInfo and DemodBandwidthDepInfo react to SymbolRate through their own
        /// superior lists instead.
        /// </summary>
        public override void FirstChange()
        {

        }

        private IFrequencyParameter _infoBw;
        private IFrequencyParameter _symbolRate;
    }
}
