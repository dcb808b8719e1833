using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Depends on CenterFreqDepInfo
    /// Handle the depedency of start freq.
    /// </summary>
    public class StartFreqDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for StartFreq dependency info
        /// </summary>
        /// <param name="data">Datadictionary.</param>
        public StartFreqDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(CE.Input.StartFrequency), data)
        {
            // Start frequency is always derived as centre minus half the span.
            _StartFreq = _externalObj as IFrequencyParameter;
            _CenterFreq = data.SafeGet<IFrequencyParameter>(CE.Input.CenterFrequencyTag);
            _Span = data.SafeGet<IFrequencyParameter>(CE.Sweep.Span);
        }

        /// <summary>
        /// Adjust the parameter of StartFreq.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // For example, a 1 GHz centre and 100 MHz span give 950 MHz; any value written
            // directly is overwritten here.
            _StartFreq.Value = _CenterFreq.Value - _Span.Value / 2;
        }

        /// <summary>
        /// The center freq parameter
        /// </summary>
        private IFrequencyParameter _CenterFreq;

        /// <summary>
        /// The span parameter
        /// </summary>
        private IFrequencyParameter _Span;

        /// <summary>
        /// The start freq parameter
        /// </summary>
        private IFrequencyParameter _StartFreq;

        /// <summary>
        /// Depending on the CenterFreqDepInfo, SpanDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(CenterFreqDepInfo), typeof(SpanDepInfo) };
    }
}
