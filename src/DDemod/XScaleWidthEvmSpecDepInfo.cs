/*
 * Maintains the X-scale width for error-vector-spectrum traces and mirrors it into the per-window
 * XWidth array. If auto scaling is on, Adjust sets the width to max minus min of the X range from
 * XScaleUtil.GetMaxMinMidValues. It then writes the width into each window slot whose result is
 * ErrorVectorSpectrum. FirstChange does only the write.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
   public class XScaleWidthEvmSpecDepInfo : DataObjDepInfo
    {
       /// <summary>
       /// Names of the auto switch, demod center frequency, symbol rate, points per symbol and
       /// demod bandwidth, passed to the base constructor.
       /// </summary>
       private static string[] _superiors = new String[] {
                                                                "XScaleAutoEvmSpectrum",
                                                                "ResDemodCenterFreq",
                                                                "SymbolRate",
                                                                "PointsPerSymbol",
                                                                "ResDemodBandwidth"
                                                            };

        private IDoubleParameter _xScaleWidth;
       private IBooleanParameter _xAutoScaling;
       private string _traceCf = string.Empty;
       private string _traceBw = string.Empty;
       private IEnumParameterArray _winTraceData;
       private IDoubleParameterArray _xWidthValues;

       public XScaleWidthEvmSpecDepInfo(IDataDictionary data,
            string xScaleWidth,
            string xAutoScale,
            string traceCf,
            string traceBw)
           : base((IParameter)data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors, xScaleWidth)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
           _traceCf = traceCf;
           _traceBw = traceBw;

           _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
           _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                // Only ErrorVectorSpectrum slots among 0 to 5 are written; there is no format
                // check.
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }
        public override void Adjust()
        {
            // Auto off leaves the stored width as the user set it.
            if (_xAutoScaling.Value)
            {
                double xMax, xMin, xMid;
                XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out xMax, out xMin, out xMid);
                // Span of the derived range: a max of 2e6 and a min of 0 yield a width of 2e6.
                _xScaleWidth.Value = xMax - xMin;
            }
            // Comes after the recompute, so ErrorVectorSpectrum windows see the updated width.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }
    }
}
