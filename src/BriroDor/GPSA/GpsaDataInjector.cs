using System;
using System.Collections;
using Agilent.Physics;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Hooks;

namespace BriroDor.GPSA
{
    /// <summary>
    /// GPSA Data Injector 
    /// </summary>
    public class GpsaDataInjector
    {
        #region GPSA Injection Points

        /// <summary>
        /// Injection point to get the sweep time for a specified measurement.
        /// Default implementation (GPSA) is to get the Sweep Time param.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceIndex"></param>
        /// <returns></returns>
        public virtual ITimeParameter GetSweepTime(IDataDictionary data, int traceIndex)
        {
            // NUM_SPECTRUM_TRACES must be present and boxed as an int, or this cast throws.
            int numTraces = (int)data["NUM_SPECTRUM_TRACES"];
            ITimeParameter time = null;
            // Every trace index below the count shares the single Sweep Time parameter; an index
            // at or past the count returns null, which only debug builds assert on.
            if (traceIndex < numTraces)
            {
                time = data.SafeGet<ITimeParameter>("Sweep Time");
            }
            AssertUtil.DebugAssert(@"GpsaDataInjector", time != null);
            return time;
        }

        /// <summary>
        /// Injection point to get the sweep points for a specified measurement.
        /// Default implementation (GPSA) is to get the Sweep Points param.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceIndexZero"></param>
        /// <returns></returns>
        public virtual IIntParameter GetSweepPoints(IDataDictionary data, int traceIndexZero)
        {
            int numTraces = (int)data["NUM_SPECTRUM_TRACES"];
            IIntParameter numPoints = null;
            // Same rule as sweep time: every valid index maps to the one Sweep Points parameter,
            // and an index out of range gives null.
            if (traceIndexZero < numTraces)
            {
                numPoints = data.SafeGet<IIntParameter>("Sweep Points");
            }
            AssertUtil.DebugAssert(@"GpsaDataInjector", numPoints != null);
            return numPoints;
        }

        /// <summary>
        /// Get the start trace index of a measurement. GPSA always starts with 0.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual int GetStartTraceIndex(IDataDictionary data)
        {
            return 0;
        }

        /// <summary>
        /// Get the end trace index of a measurement. The default is to end on the
        /// last trace index which the system is setup to gather.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual int GetEndTraceIndex(IDataDictionary data)
        {
            // This is an inclusive index, so 3 traces give 2; a count of zero gives -1, which
            // leaves an empty trace range.
            int endTrace = (int)data["NUM_SPECTRUM_TRACES"] - 1;
            return endTrace;
        }

        /// <summary>
        /// Injection point to do customized measurement data adjustment.
        /// Return true indicate that the system will scan dictionary for updates.
        /// </summary>
        /// <param name="data"></param>
        public virtual bool ViewTypeDepInfo_AdjustHook(IDataDictionary data)
        {
            return false;
        }

        /// <summary>
        /// Returns true only in spectrogram view; the return value asks the caller to rescan the
        /// dictionary.
        /// </summary>
        public virtual bool SpectrogramViewDepInfo_AdjustHook(IDataDictionary data)
        {
            IEnumParameter enumParam = data.SafeGet<IEnumParameter>("ViewType");
            GpsaViewType viewType = (GpsaViewType)enumParam.Value;
            return (viewType == GpsaViewType.Spectrogram);
        }

        /// <summary>
        /// Injection point to adjust/accommodate different span depended info
        /// Do nothing for MXA by default
        /// </summary>
        /// <param name="data"></param>
        public virtual void SpanDepInfo_AdjustHook(IDataDictionary data)
        {
        }

        public virtual bool DoSpectrogramMarkers(IDataDictionary data, string displayName)
        {
            bool doMarkers = false;
            // This dictionary parameter is only being setup to know which results are spectrogram.
            IBooleanParameter isSpectro = data.SafeGet<IBooleanParameter>("SpectrogramResultState");

            // An as-cast is used because this parameter may be absent; a missing parameter counts
            // as false, so markers stay allowed.
            IBooleanParameter noSpectroMarkersParam = data["NoSpectrogramMarkers"] as IBooleanParameter;
            bool noSpectroMarkers = noSpectroMarkersParam != null && noSpectroMarkersParam.Value;

            if (isSpectro.Value && !noSpectroMarkers)
            {
                doMarkers = true;
            }
            return doMarkers;
        }

        /// <summary>
        /// Injection point to get Min Span
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual double GetMinSpan(IDataDictionary data)
        {
            // The SpanMin entry must be boxed as a double, or the unboxing cast throws.
            Hashtable hashtable = data.SafeGet<Hashtable>("PlatformDatabase");
            double min = (double)hashtable["SpanMin"];
            return min;
        }

        /// <summary>
        /// Despite the name, the default only returns the current span and does no zero-span check.
        /// </summary>
        public virtual double CheckZeroSpanAllowed(IDataDictionary data)
        {
            return data.SafeGet<IFrequencyParameter>("Span").Value;
        }

        public virtual bool IsEnhancedDisplayAlwaysAvailable()
        {
            return false;
        }

        public virtual bool IsTrace1ClearwriteOnly(IDataDictionary data)
        {
            return false;
        }

        public virtual void FullSpanFreqPrep(IDataDictionary data)
        {
            // GPSA default behavior just resets data at particular points
            IFrequencyParameter cf = data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter start = data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter stop = data.SafeGet<IFrequencyParameter>("Stop Frequency");
            // Each parameter is reset to its own default; the assignment order matters if setting
            // one of them recalculates the others.
            start.Value = start.DefaultValue;
            stop.Value = stop.DefaultValue;
            cf.Value = cf.DefaultValue;
        }

        #endregion

    }
}
