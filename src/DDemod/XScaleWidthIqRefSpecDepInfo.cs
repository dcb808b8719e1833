/*
 * Maintains the X-scale width for IQ reference-spectrum traces and mirrors it into the per-window
 * XWidth array. When auto scaling is on, Adjust sets the width to the span between the maximum and
 * minimum that XScaleUtil.GetMaxMinMidValues derives from the dictionary and the two trace
 * parameter names. Whether or not auto is on, it then copies the width into every window slot
 * whose result is IqRefSpectrum. FirstChange only performs that copy.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
   public class XScaleWidthIqRefSpecDepInfo : DataObjDepInfo
    {
       /// <summary>
       /// Auto switch, demod center frequency, symbol rate, points per symbol and demod bandwidth
       /// names, given to the base constructor.
       /// </summary>
       private static string[] _superiors = new String[] {
                                                                "XScaleAutoIqRefSpectrum",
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

       public XScaleWidthIqRefSpecDepInfo(IDataDictionary data,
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
                // Slots 0 to 5 showing IqRefSpectrum receive the width, and other windows keep
                // their own.
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.IqRefSpectrum)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }
        public override void Adjust()
        {
            // With auto off the width is not recomputed and is only copied to the windows.
            if (_xAutoScaling.Value)
            {
                double xMax, xMin, xMid;
                XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out xMax, out xMin, out xMid);
                // The width equals max minus min: 4e6 and -1e6 give 5e6.
                _xScaleWidth.Value = xMax - xMin;
            }
            // Placed after the recompute so that IqRefSpectrum windows get the new width in the
            // same call.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.IqRefSpectrum)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }
    }
}
