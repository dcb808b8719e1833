/*
 * Copies one X reference-position choice for channel-frequency-response traces into the per-window
 * XRefPos array on the first change. It passes null to the base as its second argument rather than
 * a superiors list. It overrides no Adjust, so FirstChange is its only work here.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
   public class XScaleRefPosAmptdVsFreqDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;

       private IEnumParameterArray _winTraceData;
       private IEnumParameterArray _winTraceFormat;
       private IEnumParameterArray _xRefPosValues;

       /// <summary>
       /// The same dictionary entry is looked up both for the base constructor and for the _xRefPos
       /// field.
       /// </summary>
       public XScaleRefPosAmptdVsFreqDepInfo(IDataDictionary data, string xRefPos)
           : base((IParameter)data.SafeGet<IEnumParameter>(xRefPos), null, xRefPos)
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);

           _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
           _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
           _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                // Both conditions must hold: the slot must show ChFreqResponse and be in LogMag
                // format. Other slots keep their own reference position.
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.LogMag)
                {
                    _xRefPosValues[i].Value = _xRefPos.Value;
                }
            }
        }
    }
}
