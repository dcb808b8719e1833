/*
 * Recomputes the demodulation bandwidth and its center from SymbolRate and PointsPerSymbol
 * whenever either superior changes, with separate results for IQ and non-IQ modulation.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;
    
    public class DemodBandwidthDepInfo : DataDepInfo
    {
        static private string[] _sups = new string[] { "SymbolRate", "PointsPerSymbol" };
        private IFrequencyParameter _symbolRate;
        private IIntParameter _pointsPerSymbol;
        private IFrequencyParameter _resDemodBandwidth;
        private IFrequencyParameter _resDemodCenterFreq;
        private IDataDictionary _dict;

        public DemodBandwidthDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("ResDemodBandwidth"), _sups, "ResDemodBandwidth")
        {
            _dict = dict;
            _symbolRate = dict["SymbolRate"] as IFrequencyParameter;
            _pointsPerSymbol = dict["PointsPerSymbol"] as IIntParameter;
            _resDemodBandwidth = dict["ResDemodBandwidth"] as IFrequencyParameter;
            _resDemodCenterFreq = dict["ResDemodCenterFreq"] as IFrequencyParameter;
        }

        public override void Adjust()
        {
            // Example: SymbolRate 1e6 and PointsPerSymbol 4 give 4e6 / 1.28 = 3.125e6 for IQ
            // formats and half that, 1.5625e6, otherwise. The same formula appears in
            // ModulationFormatDepInfo.FirstChange.
            _resDemodBandwidth.Value =
                DDemodMeasUtils.IsIqModulation(_dict) ? _symbolRate.Value * _pointsPerSymbol.Value / 1.28 : _symbolRate.Value * _pointsPerSymbol.Value / 1.28 / 2;
            // Set after the bandwidth because the non-IQ center reads it: 1.5625e6 / 2 = 781250.
            // IQ formats center at 0.
            _resDemodCenterFreq.Value =
                DDemodMeasUtils.IsIqModulation(_dict) ? 0 : _resDemodBandwidth.Value / 2;
        }
    }
}
