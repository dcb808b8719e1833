/*
 * Reads one component carrier's frequency offset and measure flag from per-carrier arrays in the
 * data dictionary. Both properties index the arrays with the current index on every read, so
 * SetCcIndex retargets the same object to another carrier. The index must stay within the arrays'
 * bounds.
 */
namespace BriroDor.Measurements.Common
{
    public abstract class MccMeasCcSettings
    {
        protected BriroDor.InstInterfaces.IDataDictionary  _dic;
        protected int _index;

        public MccMeasCcSettings(BriroDor.InstInterfaces.IDataDictionary dic, int index)
        {
            _dic = dic;
            _index = index;
        }

        public abstract double CarrierBw { get; }

        public double FreqOffset
        {
            get
            {
                return _dic.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray")[_index].Value;
            }
        }

        public void SetCcIndex(int ccNum)
        {
            _index = ccNum;
        }

        public bool MeasureCarrier
        {
            get
            {
                return _dic.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("MeasureCarrier")[_index].Value;
            }
        }
    }
}
