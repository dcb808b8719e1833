/*
 * Copies one X-axis auto-scale switch into the per-window auto-scale array, for windows that show
 * channel frequency response as wrapped phase. It turns the switch off when a phase width or
 * reference change sets off resolution. FirstChange pushes the switch value to the matching
 * windows, and Adjust only clears the switch. The two superior names go to the base constructor,
 * and Adjust compares the instigator against those same two names.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DDemod {
   public class XScaleAutoPhaseVsFreqDepInfo : global::Common.DR.DataObjDepInfo {
      private static string[] _superiors = new string[] { "XScaleWidthPhaseVsFreq",
                                                   "XScaleRefPhaseVsFreq" };

      private string _xScaleRef = string.Empty;
      private string _xScaleWidth = string.Empty;
      private string _traceCf = string.Empty;
      private string _traceBw = string.Empty;

      IBooleanParameter _xAutoScale = null;

      IEnumParameterArray _winTraceData = null;
      IEnumParameterArray _winTraceFormat = null;
      IBooleanParameterArray _xScaleAutoValues = null;

      public XScaleAutoPhaseVsFreqDepInfo(IDataDictionary data, string xAutoScale,
         string xScaleRef, string xScaleWidth, string traceCf, string traceBw)
         : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors, xAutoScale) {
         _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
         _xScaleRef = xScaleRef;
         _xScaleWidth = xScaleWidth;
         _traceCf = traceCf;
         _traceBw = traceBw;

         _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
         _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
         _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
      }

      public override void FirstChange() {
         base.FirstChange();
         // Indexes 0 through 5 are read, so each array must hold six entries. A window changes
         // only when its selection is channel frequency response and its format is wrapped phase.
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.ChFreqResponse
               && (TraceFormatType)_winTraceFormat[a].Value == TraceFormatType.WrapPhase)
               _xScaleAutoValues[a].Value = _xAutoScale.Value;
         }
      }

      public override void Adjust() {
         base.Adjust();

         if (_dependencyResolver.Instigator == null)
            return;

         string instigator = _dependencyResolver.Instigator.Name;
         // A manual edit of the phase width or reference turns the switch off. An instigator with
         // any other name leaves it alone.
         if (instigator == "XScaleWidthPhaseVsFreq" || instigator == "XScaleRefPhaseVsFreq")
            _xAutoScale.Value = false;
      }
   }
}
