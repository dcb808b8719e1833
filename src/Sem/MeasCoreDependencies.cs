/*
 * Keeps related frequency settings consistent by hooking dependency objects derived from
 * DataObjDepInfo into a dependency resolver, which calls FirstChange or Adjust on them when a
 * watched parameter changes. Each object reads its partner parameters from the shared data
 * dictionary (_data) by string key and then clamps or recomputes them. The rules cover center
 * frequency limits through FreqAdjUtilities, integration bandwidth capped by channel span, span
 * and center derived from start and stop, offset start and stop kept a minimum gap apart, and
 * per-offset list parameters synced with their double arrays. Where a "CoptMsToBts" flag is set,
 * several objects also copy device 0 values onto device 1 or BTS-named parameters.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Vsa;
using Agilent.TMFramework;
using Common.DR;

using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Physics;
using Keysight.SAPhysics;
using Keysight.SAPhysics.Interfaces30;

using Keysight.Ccl.Api;
using ResolveType = BriroDor.Types.DependencyResolveType;

namespace BriroDor.Measurements.Sem
    {
    //==============================================================================
    #region UpperSideMaxSpanDepInfo - Needed because MaxSpanUpperSide in Meas Core has no dependencies
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
	public class UpperSideMaxSpanDepInfo : DataObjDepInfo
		{
		//--SemMeasurementFramework Specific--
		public UpperSideMaxSpanDepInfo(IFrequencyParameter maxSpan)
			: base(maxSpan, new string[]{"TotalSpanDepInfo"}) {}
		}
    #endregion

    //==============================================================================
    #region SemCenterFrequencyUIDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
	public class SemCenterFrequencyUIDepInfo : CenterFrequencyUIDepInfo
		{
		//==============================================================================
		public SemCenterFrequencyUIDepInfo(
			IDataDictionary dict,
			bool adjustMinMax)
			: base(dict, adjustMinMax)
			{
			// Overwrites the name the base constructor set with the base type's name, so this
			// subclass is known by the same name CenterFrequencyUIDepInfo itself would carry.
			_name = typeof(CenterFrequencyUIDepInfo).Name;
			}

        /// <summary>
        /// On the first change, the base handling runs first and the center frequency is then
        /// clamped and pushed back to the external parameter.
        /// </summary>
        public override void FirstChange()
            {
            // Runs before the clamp, so the adjustment works on whatever value the base handling
            // leaves in the dictionary.
            base.FirstChange();
            DoAdjustCenterFreq();
            }

        /// <summary>
        /// Adjust always runs the base adjustment, but clamps the center frequency only when the
        /// current resolve type carries the ParameterRange flag.
        /// </summary>
        public override void Adjust()
            {
            base.Adjust();
            // Bit test: other resolve kinds, such as a plain value adjustment, leave the center
            // frequency alone here.
            if ((ResolveType & ResolveType.ParameterRange) == ResolveType.ParameterRange)
                {
                DoAdjustCenterFreq();
                }
            }

        /// <summary>
        /// Clamps the dictionary's "Center Frequency" against "MaxSpanUpperSide" and the platform
        /// table, then writes the result plus the frequency offset into the external object only if
        /// the clamp moved the value.
        /// </summary>
        private void DoAdjustCenterFreq()
            // MeasCore project calls FreqAdjUtilities.AdjustCenterFreq(...) in DepInfos that
            // directly handle Span and CenterFrequency. Because Span and CenterFrequency may not be
            // altered within SEM app, the appropriate place to make the adjustment call is the capability
            // specific dependency considered to be the instigator of changes to CenterFrequency.
            // Here, our _externalObj is the return value of the _instrument.Capabilities.CenterFreq property.
            {
            // SafeGet pulls shared parameters from the data dictionary by key; the same three keys
            // are read on every call rather than cached, so the latest objects are always used.
            IFrequencyParameter  maxSpanUpperSide   = _data.SafeGet<IFrequencyParameter >("MaxSpanUpperSide");
            Hashtable            plf                = _data.SafeGet<Hashtable>           ("PlatformDatabase");

            IFrequencyParameter cf = _data.SafeGet<IFrequencyParameter>("Center Frequency");

            // Kept so the clamp's effect can be detected by comparison afterwards.
            double oldCfValue = cf.Value;
            // May change cf in place; the comparison below relies on that.
            FreqAdjUtilities.AdjustCenterFreq(cf, maxSpanUpperSide, plf);

            // if Center Frequency has changed, set the return value
            if (cf.Value != oldCfValue)
                {
                // The external object is the parameter this dependency was built on; it receives
                // the offset-shifted center rather than the raw one.
                IFrequencyParameter value = (object)_externalObj as IFrequencyParameter;
                IFrequencyParameter foff = _data.SafeGet<IFrequencyParameter>("Frequency Offset");

                // For example, a center clamped to 1.0 GHz with a 10 MHz frequency offset writes
                // 1.01 GHz to the external parameter.
                value.Value = cf.Value + foff.Value;
                }
            }
		}
	#endregion

    //==============================================================================
    #region CenterFreqDepInfo
    /// <summary>
    /// Dependency for Center Frequency parameter.
    /// Defines preset and min changed and max changed adjustment behavior.
    /// </summary>
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
	public class CenterFreqDepInfo : DataObjDepInfo
        { //-------------------------------------------------------------------------
		//--SemMeasurementFramework Specific--
		#region ctor and Variables
		protected IFrequencyParameter m_centerFrequency;

		/// <summary>
		/// Stores the center frequency parameter both in the base (as the external object) and in a
		/// local field for direct typed access.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "DataDictionary")]
		public CenterFreqDepInfo(IDataDictionary dic, IFrequencyParameter centerFrequency, System.Type[] superiors)
			: base (centerFrequency, dic, superiors)
			{
			m_centerFrequency = centerFrequency;  // convenience variable
			}

        #endregion

        //-------------------------------------------------------------------------
        public override void FirstChange() // aka Preset, set response to it.
            {
            // Preset and Adjust both apply the same clamp, so the center frequency obeys the
            // upper-side span limit and platform table whichever way the resolver reaches this
            // object.
            IFrequencyParameter maxSpanUpperSide   = _data.SafeGet<IFrequencyParameter >("MaxSpanUpperSide");
            Hashtable            plf                = _data.SafeGet<Hashtable>           ("PlatformDatabase");

            FreqAdjUtilities.AdjustCenterFreq(m_centerFrequency, maxSpanUpperSide, plf);
            }

        //-------------------------------------------------------------------------
        public override void Adjust()
            {
            // Same inputs as FirstChange; the keys are looked up again on each call rather than
            // held in fields.
            IFrequencyParameter maxSpanUpperSide   = _data.SafeGet<IFrequencyParameter >("MaxSpanUpperSide");
            Hashtable           plf                = _data.SafeGet<Hashtable>          ("PlatformDatabase");
            FreqAdjUtilities.AdjustCenterFreq(m_centerFrequency, maxSpanUpperSide, plf);
            }
        }
	#endregion

    //==============================================================================
    #region ChanIntegBWDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
	public class ChanIntegBWDepInfo : DataObjDepInfo
		{
		//==============================================================================
		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_ChanIntegBW")]
        private Keysight.SA.Data.IFrequencyParameter m_ChanIntegBW;
        /// <summary>
        /// Channel span is the upper bound that the integration bandwidth is clamped against.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_ChanSpan;
        /// <summary>
        /// Selects which of the two clamp rules in adjustIntegBW applies.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter   m_rrcFilterState;
        /// <summary>
        /// Roll-off factor that widens the occupied bandwidth when the filter state is on.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter    m_filterAlpha;
        
        /// <summary>
        /// Set only when the constructor's copyMsToBts argument is true; otherwise it stays null
        /// and the copy step in FirstChange is skipped.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_copyMsToBts")]
        private readonly Keysight.SA.Data.IBooleanParameter _copyMsToBts;

        /// <summary>
        /// The integration bandwidth is the external object; the other three parameters are held
        /// only so adjustIntegBW can read them.
        /// </summary>
        public ChanIntegBWDepInfo(IDataDictionary dic, Keysight.SA.Data.IFrequencyParameter ChanIntegBW, Keysight.SA.Data.IFrequencyParameter ChanSpan, Keysight.SA.Data.IBooleanParameter rrcFilterState, Keysight.SA.Data.IDoubleParameter filterAlpha, string[] superiorNames, string DepInfoName, bool copyMsToBts = false)
			: base(ChanIntegBW, dic, superiorNames, DepInfoName)
			{
			m_ChanIntegBW           = ChanIntegBW;
			m_ChanSpan              = ChanSpan;
			m_rrcFilterState        = rrcFilterState;
			m_filterAlpha           = filterAlpha;
            if (copyMsToBts)
                {
                // The flag parameter is fetched once here, but its value is read each time
                // FirstChange runs.
                _copyMsToBts        = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
                }
			}
            //-------------------------------------------------------------------------
            public override void FirstChange()
            {
                // Clamps first, so any copied value is already within the channel span.
                adjustIntegBW();

                // Copies only when the copy option exists and is currently on.
                if (_copyMsToBts != null && _copyMsToBts.Value)
                {
                    // Element 0 of the "ChanIntegBW" parameter array receives this object's
                    // clamped integration bandwidth.
                    IFrequencyParameter chanIntegBwBTS = _data.SafeGet<IFrequencyParameterArray>("ChanIntegBW")[0];
                    chanIntegBwBTS.Value = m_ChanIntegBW.Value;
                }
            }

            //-------------------------------------------------------------------------
            public override void Adjust()
                {
                // Adjust applies the clamp but never performs the copy.
                adjustIntegBW();
                }

            //-------------------------------------------------------------------------
            private void adjustIntegBW()
                {
                // Keeps the bandwidth, widened by the roll-off when the filter state is on, within
                // the channel span; only values that are too large are changed, never values that
                // are too small.
                if (m_rrcFilterState.Value)
                    {
                    // For example, alpha 0.22, integration 4.5 MHz and span 5 MHz give 4.5 × 1.22
                    // = 5.49 MHz, which exceeds the span.
                    if (m_ChanIntegBW.Value * (1d+m_filterAlpha.Value) > m_ChanSpan.Value)
                        {
                        // Continuing the example, the bandwidth becomes 5 / 1.22 ≈ 4.098 MHz, so
                        // bandwidth × (1 + alpha) equals the span exactly.
                        m_ChanIntegBW.Value = m_ChanSpan.Value / (1d+m_filterAlpha.Value);
                        }
                    }
                else
                    {
                    // Without the filter the rule is plain: a 6 MHz bandwidth with a 5 MHz span is
                    // cut to 5 MHz.
                    if (m_ChanIntegBW.Value > m_ChanSpan.Value )
                        {                  
                        m_ChanIntegBW.Value = m_ChanSpan.Value;
                        }
                    }
                } // private void adjustIntegBW()
            }
	#endregion

    //==============================================================================
    #region AcquisitionSpanDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
    public class AcquisitionSpanDepInfo : DataObjDepInfo
		{
		#region Parameters
		//==============================================================================
		private Keysight.SA.Data.IFrequencyParameter m_span;
		/// <summary>
		/// Receives the span widened by the measurement bandwidth, computed in Adjust.
		/// </summary>
		private Keysight.SA.Data.IFrequencyParameter m_spanWithMeasBw;
		private Keysight.SA.Data.IFrequencyParameter m_resolutionBw;
		/// <summary>
		/// Number of resolution bandwidths that make up the measurement bandwidth; values of 1 or
		/// less leave the widened span equal to the plain span.
		/// </summary>
		private Keysight.SA.Data.IIntParameter	     m_measBw;
		private Keysight.SA.Data.IFrequencyParameter m_centerFreq;
		/// <summary>
		/// Start and stop stay null when the short constructor is used, which makes Adjust do
		/// nothing.
		/// </summary>
		private Keysight.SA.Data.IFrequencyParameter m_startFreq;
		private Keysight.SA.Data.IFrequencyParameter m_stopFreq;

		/// <summary>
		/// Short form that only ties span to center; every optional parameter is left null.
		/// </summary>
		public AcquisitionSpanDepInfo(Keysight.SA.Data.IFrequencyParameter span, Keysight.SA.Data.IFrequencyParameter centerFreq, string[] superiorNames, string name)
            : base(span, superiorNames, name)
			{
			m_span			= span;
			m_centerFreq	= centerFreq;
			}

		/// <summary>
		/// Chains to the short constructor, which sets span and center again; the full form adds
		/// the parameters Adjust needs.
		/// </summary>
		public AcquisitionSpanDepInfo(Keysight.SA.Data.IFrequencyParameter span, Keysight.SA.Data.IFrequencyParameter spanWithMeasBw, Keysight.SA.Data.IFrequencyParameter resolutionBw, 
										Keysight.SA.Data.IIntParameter measBw, Keysight.SA.Data.IFrequencyParameter centerFreq, Keysight.SA.Data.IFrequencyParameter startFreq, 
										Keysight.SA.Data.IFrequencyParameter stopFreq, string[] superiorNames, string name)
            : this(span, centerFreq, superiorNames, name)
			{
			m_span			= span;
			m_spanWithMeasBw= spanWithMeasBw;
		    m_resolutionBw	= resolutionBw;
			m_measBw		= measBw;
			m_centerFreq	= centerFreq;
			m_startFreq		= startFreq;
			m_stopFreq		= stopFreq;
			}
        #endregion
        
        //-------------------------------------------------------------------------
        public override void FirstChange()
            {
            // Places the center at half the span, so the band begins at zero: a 10 MHz span gives
            // a 5 MHz center.
            m_centerFreq.Value = m_span.Value/2;
            }

        //-------------------------------------------------------------------------
        public override void Adjust()
            {
            // Both start and stop must be supplied; span and center are derived from them.
            if (m_startFreq != null && m_stopFreq != null)
                {
                // Recomputes only when start or stop differs from its previous value, so a change
                // made directly to span or center stays in place.
                if (m_startFreq.Value != m_startFreq.PreviousValue || m_stopFreq.Value != m_stopFreq.PreviousValue)
                    {
                    // For example, start 1 MHz and stop 3 MHz give a 2 MHz span and a center of 2
                    // MHz.
                    m_span.Value      = m_stopFreq.Value - m_startFreq.Value;
                    // Uses the span just written on the line above, so that line must come first.
                    m_centerFreq.Value  = m_startFreq.Value + m_span.Value/2;
                    }

                // The widened span also needs both the measurement-bandwidth count and the
                // resolution bandwidth.
                if (m_measBw != null && m_resolutionBw != null)
                    {
                    // A change to any of the four inputs triggers a new widened span, not only a
                    // change to start or stop.
                    if (m_startFreq.Value != m_startFreq.PreviousValue || m_stopFreq.Value != m_stopFreq.PreviousValue ||
                        m_measBw.Value != m_measBw.PreviousValue || m_resolutionBw.Value != m_resolutionBw.PreviousValue)
                        {
                        double measBWStart = 0;
                        double measBWStop = 0;
                        // Each edge moves out by (measBw − 1) × rbw / 2, so the total widening is
                        // (measBw − 1) × rbw.
                        if (m_measBw.Value > 1)
                            {
                            // For example, start 1 MHz, measBw 5 and rbw 30 kHz give 1 MHz − 75
                            // kHz + 15 kHz = 940 kHz.
                            measBWStart = m_startFreq.Value - m_measBw.Value * m_resolutionBw.Value / 2 + m_resolutionBw.Value / 2;
                            // With stop 3 MHz the same values give 3 MHz + 75 kHz − 15 kHz = 3.06
                            // MHz, so the widened span is 2.12 MHz.
                            measBWStop = m_stopFreq.Value + m_measBw.Value * m_resolutionBw.Value / 2 - m_resolutionBw.Value / 2;
                            m_spanWithMeasBw.Value = measBWStop - measBWStart;
                            }
                        else
                            {
                            // A single resolution bandwidth, or less, adds no width.
                            m_spanWithMeasBw.Value = m_span.Value;
                            }
                        }
                    }
                }
            }
        }
	#endregion

    //==============================================================================
    #region InstigatorWithCopyDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
    public class InstigatorWithCopyDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Fetched only when the constructor's copyMsToBts is true; null otherwise, which turns the
        /// copy off.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_copyMsToBts")]
        private readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// Receives the source parameter's value when the copy option is on.
        /// </summary>
        private readonly IParameter _dstParameter;

        /// <summary>
        /// Built with no superiors, so its place in the resolver is set by the name only.
        /// </summary>
        public InstigatorWithCopyDepInfo(IDataDictionary dic, IParameter parameter, IParameter dstParameter, string depInfoName, bool copyMsToBts)
            : base(parameter, dic, null, depInfoName)
        {
            _dstParameter  = dstParameter;
            if (copyMsToBts)
            {
                _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
            }
        }
        //-------------------------------------------------------------------------
        public override void FirstChange()
        {
            // Base handling runs first, and the value copied afterwards is whatever the external
            // object then holds.
            base.FirstChange();
            // Copies through the IDataObject Value property, so source and destination only need
            // to share that interface.
            if (_copyMsToBts != null && _copyMsToBts.Value)
            {
                ((IDataObject)_dstParameter).Value = ((IDataObject)_externalObj).Value;
            }
        }
    }

    #endregion

    //==============================================================================
    #region Changes to BW, LO, and Freq Offset require recalculation of the offset spans and stop freqs
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
	public class VariousSpanChangeDepInfo : DataObjDepInfo
	{
		//==============================================================================
        private readonly IIntParameter _radioDeviceIndex;

        /// <summary>
        /// The dictionary's "Span" parameter is the external object, and the result of
        /// CalcVariousSpans is written into it.
        /// </summary>
        public VariousSpanChangeDepInfo(IDataDictionary dict, string[] superiorNames, string name)
			: base(dict.SafeGet<IParameter>("Span"), dict, superiorNames, name)
		{
			// Read on every Adjust to choose the device: 0 selects the first branch below, any
			// other value the second.
			_radioDeviceIndex = _data.SafeGet<IIntParameter>("RadioDeviceIndex");
		}

		/// <summary>
		/// When the resolve type has the Adjusted flag and the instigator is one of six named
		/// offset or span dependencies for the current device, this returns without recalculating;
		/// otherwise it gathers the other device's offset settings and hands them to
		/// CalcVariousSpans.
		/// </summary>
		public override void Adjust()
		{
			// Go to this function if one of the dependencies invokes Adjust method for this dependency information

			if ((ResolveType & ResolveType.Adjusted) != 0)
			{
				// If the source is ch1 span or ch2 offset span, no need to adjust because of dependency between span and offset span
				if (_dependencyResolver.Instigator != null)
				{
					// Matching is by exact string, so renaming any of the listed dependencies
					// silently turns this skip off.
					string instigatorName = _dependencyResolver.Instigator.Name;

					// Device 0 matches only the _MS names and any other device only the _BTS
					// names; an _MS instigator while device 1 is active still falls through to the
					// recalculation.
					if ((_radioDeviceIndex.Value == 0 && (instigatorName == "OffsetStopFrequencyDepInfo_MS" ||
														  instigatorName == "OffsetStateDepInfo_MS" ||
														  instigatorName == "OffsetSideDepInfo_MS" ||
														  instigatorName == "OffsetResBwListParamArrayDepInfo_MS" ||
														  instigatorName == "OffsetMeasBwDepInfo_MS" ||
														  instigatorName == "AcquisitionSpanDepInfo_MsRefCh"
														 ))
						||
						(_radioDeviceIndex.Value != 0 && (instigatorName == "OffsetStopFrequencyDepInfo_BTS" ||
														  instigatorName == "OffsetStateDepInfo_BTS" ||
														  instigatorName == "OffsetSideDepInfo_BTS" ||
														  instigatorName == "OffsetResBwListParamArrayDepInfo_BTS" ||
														  instigatorName == "OffsetMeasBwDepInfo_BTS" ||
														  instigatorName == "AcquisitionSpanDepInfo_BtsRefCh"
														 )))
					{
						return;
					}
				}
			}

			// Set refChan
			IDoubleParameterArray offsetStopFrequencyOpposite;
			// All seven are set in both branches below, so each is assigned before
			// CalcVariousSpans reads it.
			IBooleanParameterArray offsetStateOpposite;
			IEnumParameterArray offsetSideOpposite;
			IIntParameterArray offsetMeasBWOpposite;
			IDoubleParameterArray offsetResolutionBWOpposite;
			IEnumParameter offsetFreqDefineOpposite;
			IDoubleParameter chanSpanOpposite;

			// Device 0 reads the BTS-named arrays and element 0 of the shared define and channel
			// span arrays; any other device reads the MS-named arrays and element 1.
			if (_radioDeviceIndex.Value == 0) // device = MS
			{
				offsetStopFrequencyOpposite = _data.SafeGet<IDoubleParameterArray>("OffsetStopFrequencyBTS");
				offsetStateOpposite = _data.SafeGet<IBooleanParameterArray>("OffsetStateBTS");
				offsetSideOpposite = _data.SafeGet<IEnumParameterArray>("OffsetSideBTS");
				offsetMeasBWOpposite = _data.SafeGet<IIntParameterArray>("OffsetMeasBWBTS");
				offsetResolutionBWOpposite = _data.SafeGet<IDoubleParameterArray>("OffsetResolutionBWBTS");
				// "OffsetFreqDefineArray" and "ChanSpan" are single shared arrays indexed by
				// device rather than separate named arrays.
				offsetFreqDefineOpposite = _data.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[0];
				chanSpanOpposite = _data.SafeGet<IDoubleParameterArray>("ChanSpan")[0];
			}
			else // radioDeviceIndex.Value == 1, device = BTS
			{
				offsetStopFrequencyOpposite = _data.SafeGet<IDoubleParameterArray>("OffsetStopFrequencyMS");
				offsetStateOpposite = _data.SafeGet<IBooleanParameterArray>("OffsetStateMS");
				offsetSideOpposite = _data.SafeGet<IEnumParameterArray>("OffsetSideMS");
				offsetMeasBWOpposite = _data.SafeGet<IIntParameterArray>("OffsetMeasBWMS");
				offsetResolutionBWOpposite = _data.SafeGet<IDoubleParameterArray>("OffsetResolutionBWMS");
				offsetFreqDefineOpposite = _data.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[1];
				chanSpanOpposite = _data.SafeGet<IDoubleParameterArray>("ChanSpan")[1];
			}

			// The span, the lower-side maximum stop and the upper-side maximum span are passed
			// with the selected arrays; the final argument is always true from this class.
			SemUtilities.CalcVariousSpans((object)_externalObj as IDoubleParameter, _data.SafeGet<IDoubleParameter>("MaxActiveStopFreqInLowerSide"),
										   _data.SafeGet<IDoubleParameter>("MaxSpanUpperSide"), offsetStopFrequencyOpposite,
									       offsetStateOpposite, offsetSideOpposite, offsetMeasBWOpposite, offsetResolutionBWOpposite,
										   offsetFreqDefineOpposite, chanSpanOpposite, true);
		}
	}
	#endregion

    //==============================================================================
    #region OffsetStartFrequencyDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
    public class OffsetStartFrequencyDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Minimum gap that must separate offset start from offset stop.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_startAndStopOffsetFreq")]
        private readonly IDoubleParameter _startAndStopOffsetFreq;

        /// <summary>
        /// Start is the external object; stop is the partner that gets moved.
        /// </summary>
        private readonly IFrequencyParameter _offsetStartFreq;
        private readonly IFrequencyParameter _offsetStopFreq;

        /// <summary>
        /// Built with no superiors; the start frequency is the parameter this dependency is
        /// attached to.
        /// </summary>
        public OffsetStartFrequencyDepInfo(IDataDictionary dictionary, IFrequencyParameter startFrequency, IFrequencyParameter stopFrequency, string depInfoName)
            : base(startFrequency, dictionary, null, depInfoName)
        {
            _startAndStopOffsetFreq = _data.SafeGet<IDoubleParameter>("StartAndStopOffsetFreq");
            _offsetStartFreq = startFrequency;
            _offsetStopFreq = stopFrequency;
        }
        //-------------------------------------------------------------------------
        public override void FirstChange()
        {
            // After a start change, stop is pushed up if needed; start itself is never changed
            // here.
            base.FirstChange();
            // For example, start 100 kHz with a 10 kHz gap needs stop ≥ 110 kHz; a 105 kHz stop
            // fails this test.
            if (_offsetStopFreq.Value < _offsetStartFreq.Value + _startAndStopOffsetFreq.Value)
            {
                // The example's stop becomes exactly 110 kHz, which meets the gap with no margin.
                _offsetStopFreq.Value = _offsetStartFreq.Value + _startAndStopOffsetFreq.Value;
            }
        }
    }
    #endregion

    //==============================================================================
    #region OffsetStopFrequencyDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
    public class OffsetStopFrequencyDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Minimum gap read from "StartAndStopOffsetFreq", shared with the start-side dependency.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_startAndStopOffsetFreq")]
        private readonly IDoubleParameter _startAndStopOffsetFreq;

        private readonly IFrequencyParameter _offsetStartFreq;
        private readonly IFrequencyParameter _offsetStopFreq;
        /// <summary>
        /// Mirror of the start-side class: stop is the external object and start is the partner
        /// that gets moved.
        /// </summary>
        public OffsetStopFrequencyDepInfo(IDataDictionary dictionary, IFrequencyParameter startFrequency, IFrequencyParameter stopFrequency, string depInfoName)
            : base(stopFrequency, dictionary, null, depInfoName)
        {
            _startAndStopOffsetFreq = _data.SafeGet<IDoubleParameter>("StartAndStopOffsetFreq");
            _offsetStartFreq = startFrequency;
            _offsetStopFreq = stopFrequency;
        }
        /// <summary>
        /// After a stop change, start is pulled down if needed; stop itself is never changed here.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // For example, stop 100 kHz with a 10 kHz gap needs start ≤ 90 kHz; a 95 kHz start
            // fails this test.
            if (_offsetStartFreq.Value > _offsetStopFreq.Value - _startAndStopOffsetFreq.Value)
            {
                // The example's start becomes 90 kHz, so the pair again sits exactly one gap
                // apart.
                _offsetStartFreq.Value = _offsetStopFreq.Value - _startAndStopOffsetFreq.Value;
            }

        }
    }
    #endregion

    //==============================================================================
    #region OffsetStartFreqListParamDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
    public class OffsetStartFreqListParamDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Used both to pick this instance's element of the list array and to decide whether the
        /// copy option applies (only value 1 does).
        /// </summary>
        private readonly int m_radioDeviceIndex;
        /// <summary>
        /// Configured offset count; it caps how many entries are checked and triggers a write-back
        /// when the list length differs.
        /// </summary>
        private readonly int m_numberOfOffsets;
        /// <summary>
        /// The whole list array is kept, not just this device's element, because the copy path
        /// reads element 0.
        /// </summary>
        private readonly IListParameterArray m_offsetStartFreqListParameter;
        private readonly IDoubleParameterArray m_offsetStartFrequencyArray;
        private readonly IDoubleParameterArray m_offsetStopFrequencyArray;
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_startAndStopOffsetFreq")]
        private readonly IDoubleParameter m_startAndStopOffsetFreq;

        /// <summary>
        /// False adds an "Inner" prefix to every array key built by the name properties below.
        /// </summary>
        private readonly bool _isOuter;

        /// <summary>
        /// Set only for device index 1; null for other indexes, so the copy step never runs for
        /// them.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_copyMsToBts")]
        private readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// The external object is element radioDeviceIndex of the named list array, so the resolver
        /// fires this object when that list changes.
        /// </summary>
        public OffsetStartFreqListParamDepInfo(IDataDictionary dictionary, string offsetStartFreqListParamName, string[] superiorNames, string name, int radioDeviceIndex, int numberOfOffsets, bool isOuter)
            : base(dictionary.SafeGet<IListParameterArray>(offsetStartFreqListParamName)[radioDeviceIndex], dictionary, superiorNames, name)
        {
            _isOuter = isOuter;
            m_radioDeviceIndex = radioDeviceIndex;
            m_numberOfOffsets = numberOfOffsets;
            // The same array object the base constructor indexed, kept whole for later per-index
            // access.
            m_offsetStartFreqListParameter = _data.SafeGet<IListParameterArray>(offsetStartFreqListParamName);
            // determine if we are operating on the MS or BTS settings
            // overloading the use of index 0 =MS & 1=BTS to indicate measurement device.
            if (m_radioDeviceIndex == 1)
            {
                m_offsetStartFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStartFrequencyMS);
                m_offsetStopFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStopFrequencyMS);
                // The copy flag is only looked up for index 1.
                _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
            }
            else
            {
                m_offsetStartFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStartFrequencyBts);
                m_offsetStopFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStopFrequencyBts);
            }
            // Shared minimum start-to-stop gap passed to the offset check.
            m_startAndStopOffsetFreq = _data.SafeGet<IDoubleParameter>("StartAndStopOffsetFreq");
        }

        //-------------------------------------------------------------------------
        private string OffsetStopFrequencyBts
        {
            // For example, with _isOuter false this yields "InnerOffsetStopFrequencyBTS"; with
            // true it yields "OffsetStopFrequencyBTS".
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStopFrequencyBTS";
            }
        }

        //-------------------------------------------------------------------------
        private string OffsetStartFrequencyBts
        {
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStartFrequencyBTS";
            }
        }

        //-------------------------------------------------------------------------
        private string OffsetStopFrequencyMS
        {
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStopFrequencyMS";
            }
        }

        //-------------------------------------------------------------------------
        private string OffsetStartFrequencyMS
        {
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStartFrequencyMS";
            }
        }

        //-------------------------------------------------------------------------
        public override void FirstChange()
        {
            // Works in the order load list into array, enforce the gap, limit and quantize, write
            // back if needed, then the optional copy; each step reads what the previous one wrote.
            int listParamCount = m_offsetStartFreqListParameter[m_radioDeviceIndex].Value.Length;

            // we need to limit number of Offsets to the configured number of offsets
            int numOffsets = listParamCount;
            // For example, an 8-entry list with 6 configured offsets checks only 6 entries.
            if (numOffsets > m_numberOfOffsets)
                numOffsets = m_numberOfOffsets;

            // Refreshes the double array from the list so the checks below see the newly entered
            // values.
            SemUtilities.GetOffsetList<double>(m_offsetStartFrequencyArray, m_offsetStartFreqListParameter[m_radioDeviceIndex]);

            // Its result is kept to decide later whether the partner stop array is copied in the
            // copy path.
            bool startFreqAdjusted = SemUtilities.CheckStartFreq(m_offsetStartFrequencyArray, m_offsetStopFrequencyArray, m_startAndStopOffsetFreq, numOffsets);

            // Must run after the gap check so the limit and quantize step sees the adjusted
            // starts.
            bool listParamNoChange = SemUtilities.CheckDoubleValueLimitAndQuantize(m_offsetStartFreqListParameter[m_radioDeviceIndex], m_offsetStartFrequencyArray);

            // Writes back when the check returns false or the length is off; a 4-entry list with 6
            // configured offsets is rewritten even if no value moved.
            if (!listParamNoChange || listParamCount != m_numberOfOffsets)
            {
                // some offset start freq values have been changed
                // apply the changes to listparameter (duplicates are allowed)
                SemUtilities.SetOffsetList<double>(m_offsetStartFreqListParameter[m_radioDeviceIndex], m_offsetStartFrequencyArray, false);
            }

            // Runs only for index 1, and only when the copy flag parameter exists and is currently
            // true.
            if ((m_radioDeviceIndex == 1) && (_copyMsToBts != null) && _copyMsToBts.Value)
            {
                // For BTS, copy it from MS if there is CopyMsToBts option
                SemUtilities.CopyOffsetList<double>(m_offsetStartFreqListParameter[0], m_offsetStartFreqListParameter[m_radioDeviceIndex]);
                // After copying list 0 into list 1, this array is refreshed from list 0 so it
                // matches the copied list.
                IDoubleParameterArray oppositeFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStartFrequencyBts);
                // The array is filled from element 0 of the list, the same source the copy above
                // used.
                SemUtilities.GetOffsetList<double>(oppositeFrequencyArray, m_offsetStartFreqListParameter[0]);

                // fix Offset Stop Frequency BTS
                if (!startFreqAdjusted)
                {
                    // Taken only when CheckStartFreq returned false; the stop array is then copied
                    // into the array named by OffsetStopFrequencyBts.
                    IDoubleParameterArray oppositeStopFreqArray = _data.SafeGet<IDoubleParameterArray>(OffsetStopFrequencyBts);
                    SemUtilities.CopyOffsetArray(oppositeStopFreqArray, m_offsetStopFrequencyArray);
                }
            }
        }

        //-------------------------------------------------------------------------
        public override void Adjust()
        {
            // some offset start freq values have been changed
            // apply the changes (duplicates are allowed)
            SemUtilities.SetOffsetList<double>(m_offsetStartFreqListParameter[m_radioDeviceIndex], m_offsetStartFrequencyArray, false);
        }
    }
    #endregion

    //==============================================================================
    #region OffsetStopFreqListParamDepInfo
    [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "return")]
    public class OffsetStopFreqListParamDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Mirror of the start-list class, with start and stop swapped; only device index 1 uses
        /// the copy option.
        /// </summary>
        private readonly int m_radioDeviceIndex;
        private readonly int m_numberOfOffsets;
        /// <summary>
        /// The whole list array is kept because the copy path reads element 0 as its source.
        /// </summary>
        private readonly IListParameterArray m_offsetStopFreqListParameter;
        private readonly IDoubleParameterArray m_offsetStartFrequencyArray;
        private readonly IDoubleParameterArray m_offsetStopFrequencyArray;
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_startAndStopOffsetFreq")]
        private readonly IDoubleParameter m_startAndStopOffsetFreq;

        /// <summary>
        /// False adds the "Inner" prefix to every array key built by the name properties.
        /// </summary>
        private readonly bool _isOuter;

        /// <summary>
        /// Null unless device index is 1.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_copyMsToBts")]
        private readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// The external object is element radioDeviceIndex of the named stop list array.
        /// </summary>
        public OffsetStopFreqListParamDepInfo(IDataDictionary dictionary, string offsetStopFreqListParamName, string[] superiorNames, string name, int radioDeviceIndex, int numberOfOffsets, bool isOuter)
            : base(dictionary.SafeGet<IListParameterArray>(offsetStopFreqListParamName)[radioDeviceIndex], dictionary, superiorNames, name)
        {
            _isOuter = isOuter;
            m_radioDeviceIndex = radioDeviceIndex;
            m_numberOfOffsets = numberOfOffsets;
            m_offsetStopFreqListParameter = _data.SafeGet<IListParameterArray>(offsetStopFreqListParamName);
            // determine if we are operating on the MS or BTS settings
            // overloading the use of index 0 =MS & 1=BTS to indicate measurement device.
            if (m_radioDeviceIndex == 1)
            {
                m_offsetStartFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStartFrequencyMS);
                m_offsetStopFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStopFrequencyMS);
                _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
            }
            else
            {
                m_offsetStartFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStartFrequencyBts);
                m_offsetStopFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStopFrequencyBts);
            }
            // Shared minimum gap, read from the same key as in the start-list class.
            m_startAndStopOffsetFreq = _data.SafeGet<IDoubleParameter>("StartAndStopOffsetFreq");
        }

        private string OffsetStopFrequencyBts
        {
            // With _isOuter false this yields "InnerOffsetStopFrequencyBTS".
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStopFrequencyBTS";
            }
        }

        private string OffsetStartFrequencyBts
        {
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStartFrequencyBTS";
            }
        }

        private string OffsetStopFrequencyMS
        {
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStopFrequencyMS";
            }
        }

        private string OffsetStartFrequencyMS
        {
            get
            {
                string outerInner = _isOuter ? "" : "Inner";
                return outerInner + "OffsetStartFrequencyMS";
            }
        }

        //-------------------------------------------------------------------------
        public override void FirstChange()
        {
            // Same order as the start-list class: load, enforce the gap, limit and quantize, write
            // back, then copy; only the stop array and list are written here.
            int listParamCount = m_offsetStopFreqListParameter[m_radioDeviceIndex].Value.Length;

            // we need to limit number of Offsets to the configured number of offsets
            int numOffsets = listParamCount;
            // The check covers at most the configured offsets, even when the list holds more.
            if (numOffsets > m_numberOfOffsets)
                numOffsets = m_numberOfOffsets;

            // Loads the newly entered stops into the array before any check reads them.
            SemUtilities.GetOffsetList<double>(m_offsetStopFrequencyArray, m_offsetStopFreqListParameter[m_radioDeviceIndex]);

            // The returned flag decides later whether the start array is copied in the copy path.
            bool stopFreqAdjusted = SemUtilities.CheckStopFreq(m_offsetStartFrequencyArray, m_offsetStopFrequencyArray, m_startAndStopOffsetFreq, numOffsets);

            // Runs after the gap check so quantizing acts on the adjusted stops.
            bool listParamNoChange = SemUtilities.CheckDoubleValueLimitAndQuantize(m_offsetStopFreqListParameter[m_radioDeviceIndex], m_offsetStopFrequencyArray);

            // A length that differs from the configured count forces a rewrite even when the check
            // returned true.
            if (!listParamNoChange || listParamCount != m_numberOfOffsets)
            {
                // some offset stop freq values have been changed
                // apply the changes (duplicates are allowed)
                SemUtilities.SetOffsetList<double>(m_offsetStopFreqListParameter[m_radioDeviceIndex], m_offsetStopFrequencyArray, false);
            }

            // The copy applies only to index 1 with the flag parameter present and set.
            if ((m_radioDeviceIndex == 1) && (_copyMsToBts != null) && _copyMsToBts.Value)
            {
                // For BTS, copy it from MS if there is CopyMsToBts option
                SemUtilities.CopyOffsetList<double>(m_offsetStopFreqListParameter[0], m_offsetStopFreqListParameter[m_radioDeviceIndex]);
                // Refreshed from list 0 after the list copy, so the array agrees with the copied
                // list.
                IDoubleParameterArray oppositeFrequencyArray = _data.SafeGet<IDoubleParameterArray>(OffsetStopFrequencyBts);
                SemUtilities.GetOffsetList<double>(oppositeFrequencyArray, m_offsetStopFreqListParameter[0]);

                // fix Offset Start Frequency BTS
                if (!stopFreqAdjusted)
                {
                    // Taken only when CheckStopFreq returned false; the start array is then copied
                    // into the array named by OffsetStartFrequencyBts.
                    IDoubleParameterArray oppositeStartFreqArray = _data.SafeGet<IDoubleParameterArray>(OffsetStartFrequencyBts);
                    SemUtilities.CopyOffsetArray(oppositeStartFreqArray, m_offsetStartFrequencyArray);
                }
            }
        }

        //-------------------------------------------------------------------------
        public override void Adjust()
        {
            // some offset stop freq values have been changed
            // apply the changes (duplicates are allowed)
            SemUtilities.SetOffsetList<double>(m_offsetStopFreqListParameter[m_radioDeviceIndex], m_offsetStopFrequencyArray, false);
        }
    }
    #endregion
}
