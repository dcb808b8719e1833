/*
 * Keeps the X-axis scale settings of four trace kinds (Mag Error, Phase Error, RF Spectrum and
 * IqMeasSpectrum) in step with the matching per-window arrays. Each class wraps one scalar
 * parameter taken from the data dictionary and hands it to the DataObjDepInfo base, sometimes with
 * a list of superior dep-infos given as types or names. FirstChange copies the scalar into slots
 * 0–5 of a per-window array, but only where that window's WindowResultSelection entry equals the
 * class's trace type. When auto-scaling is on, Adjust in the reference-value and width classes
 * first recomputes the scalar from XScaleUtil.GetMaxMinMidValues and then copies it. The
 * auto-scale classes clear their flag when a reference-value or width change started the resolve.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
	/// <summary>
	/// X-Scale dependencies for Mag Error
	/// </summary>
	public class XScaleUnitMagErrDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The watched time-unit parameter. The same lookup is passed to the base constructor, so
		/// this field and the base refer to one dictionary entry.
		/// </summary>
		private IEnumParameter              _xTimeUnit;
		private IDoubleParameter _xScaleRef;
		private IDoubleParameter _xScaleWidth;
		private IFrequencyParameter    _symRate;
		/// <summary>
		/// Per-window result selection. Each entry is cast to TraceDataType to decide whether that
		/// window is showing a Mag Error trace.
		/// </summary>
		private IEnumParameterArray _winTraceData;
		/// <summary>
		/// Per-window time unit, written only at the indexes whose window shows IqMagError.
		/// </summary>
		private IEnumParameterArray _xTimeUnitValues;

		public XScaleUnitMagErrDepInfo(IDataDictionary data, string xTimeUnit, string xRef, string xWidth)
			: base (data.SafeGet<IEnumParameter>(xTimeUnit))
		{
			_xTimeUnit     = data.SafeGet<IEnumParameter>(xTimeUnit);
			_xScaleRef     = data.SafeGet<IDoubleParameter>(xRef);
			_xScaleWidth   = data.SafeGet<IDoubleParameter>(xWidth);
			_symRate       = data.SafeGet<IFrequencyParameter>("SymbolRate");
			_winTraceData  = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xTimeUnitValues = data.SafeGet<IEnumParameterArray>("XTraceTimeUnit");
		}

		/// <summary>
		/// The base runs first. XScaleUtil then recalculates the reference and width for the new
		/// unit from the symbol rate, and only after that is the unit pushed to the matching
		/// windows.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			XScaleUtil.UpdateXScaleRefAndWidth(_symRate, _xScaleRef, _xScaleWidth, _xTimeUnit);
			// Six windows are handled, indexes 0 through 5 of both arrays. Windows showing any
			// other result type keep their own time unit.
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMagError)
				{
					_xTimeUnitValues[i].Value = _xTimeUnit.Value;
				}
			}
		}
	}

	/// <summary>
	/// X-Scale dependencies for Phase Error
	/// </summary>
	public class XScaleRefValuePhaseErrDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Superior dep-info types given to the base together with the dictionary. This class
		/// passes ref position, auto-scale, measurement interval and symbol rate dep-infos.
		/// </summary>
		private static Type[] _superiors = new Type[]
			{
				typeof(XScaleRefPosPhaseErrDepInfo),
				typeof(XScaleAutoPhaseErrDepInfo),
				typeof(MeasIntervalDepInfo),
				typeof(SymbolRateDepInfo)
			};

		private IDoubleParameter      _xScaleRefValue;
		private IEnumParameter _xScaleRefPos;
		private IBooleanParameter              _xAutoScaling;
		private IEnumParameter              _xScaleTimeUnit;
		private IEnumParameterArray _winTraceData;
		/// <summary>
		/// Per-window X reference values. Only entries for windows showing IqPhaseError are
		/// written.
		/// </summary>
		private IDoubleParameterArray _xRefValues;

		public XScaleRefValuePhaseErrDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos, string xAutoScale, string xScaleTimeUnit)
			: base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
		{
			_xScaleRefValue  = data.SafeGet<IDoubleParameter>(xRefValue);
			_xScaleRefPos    = data.SafeGet<IEnumParameter>(xScaleRefPos);
			_xAutoScaling    = data.SafeGet<IBooleanParameter>(xAutoScale);
			_xScaleTimeUnit  = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xRefValues      = data.SafeGet<IDoubleParameterArray>("XRefValue");
		}

		/// <summary>
		/// Copies the current reference value to every window showing Phase Error. It does not
		/// recompute it; recomputing is Adjust's job.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
				{
					_xRefValues[i].Value = _xScaleRefValue.Value;
				}
			}
		}

		/// <summary>
		/// With auto-scaling off, the stored reference value is left alone and only copied to the
		/// windows. With it on, the value is first replaced by the edge or middle of the range that
		/// XScaleUtil reports.
		/// </summary>
		public override void Adjust()
		{
			if (_xAutoScaling.Value)
			{
				double xMin;
				double xMax;
				double xMid;
				// Any unit value other than TraceTimeUnit.Symbol maps to XScaleTimeUnit.Second, so
				// an unexpected unit still gets a range in seconds.
				XScaleTimeUnit unit = (_xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol)) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Second;
				// Fills max, min and mid for the chosen unit from the shared data dictionary.
				XScaleUtil.GetMaxMinMidValues(_data, unit, out xMax, out xMin, out xMid);
				double value = 0;
				// Chooses which point of the range becomes the reference. For min 0, mid 50 and
				// max 100, Center gives 50, Right gives 100, and Left gives 0.
				switch ((XRefPosition)_xScaleRefPos.Value)
				{
					case XRefPosition.Center:
						value = xMid;
						break;
					case XRefPosition.Right:
						value = xMax;
						break;
					case XRefPosition.Left:
					// Left and any position value not listed here both fall through to the
					// minimum.
					default:
						value = xMin;
						break;
				}
				_xScaleRefValue.Value = value;
			}
			// Runs whether or not auto-scaling is on, so a manual reference value also reaches
			// every Phase Error window.
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
				{
					_xRefValues[i].Value = _xScaleRefValue.Value;
				}
			}
		}
	}

	/// <summary>
	/// X-Scale dependencies for Phase Error
	/// </summary>
	public class XScaleWidthPhaseErrDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// This list leaves out the ref-position dep-info, because the width does not depend on
		/// where the reference sits.
		/// </summary>
		private static Type[] _superiors = new Type[]
			{
				typeof(XScaleAutoPhaseErrDepInfo),
				typeof(MeasIntervalDepInfo),
				typeof(SymbolRateDepInfo)
			};
			
		private IDoubleParameter _xScaleWidth;
		private IBooleanParameter              _xAutoScaling;
		private IEnumParameter              _xScaleTimeUnit;
		private IEnumParameterArray _winTraceData;
		private IDoubleParameterArray _xWidthValues;

		public XScaleWidthPhaseErrDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, string xScaleTimeUnit)
			: base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
		{
			_xScaleWidth     = data.SafeGet<IDoubleParameter>(xScaleWidth);
			_xAutoScaling    = data.SafeGet<IBooleanParameter>(xAutoScale);
			_xScaleTimeUnit  = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xWidthValues    = data.SafeGet<IDoubleParameterArray>("XWidth");
		}

		/// <summary>
		/// Pushes the current width unchanged to each window whose selection is IqPhaseError.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
				{
					_xWidthValues[i].Value = _xScaleWidth.Value;
				}
			}
		}

		/// <summary>
		/// Uses the same unit mapping and range call as the Phase Error reference-value class. The
		/// width, however, is the span of the range rather than one point of it.
		/// </summary>
		public override void Adjust()
		{
			if (_xAutoScaling.Value)
			{
				double xMax;
				double xMin;
				double xMid;
				XScaleTimeUnit unit = (_xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol)) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Second;
				XScaleUtil.GetMaxMinMidValues(_data, unit, out xMax, out xMin, out xMid);
				// The span is max minus min. For min -10 and max 90 the width becomes 100.
				_xScaleWidth.Value = xMax - xMin;
			}
			// Copies the width to the matching windows even when auto-scaling is off.
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
				{
					_xWidthValues[i].Value = _xScaleWidth.Value;
				}
			}
		}
	}

	/// <summary>
	/// RefLevelPosition depinfo for Phase Error
	/// </summary>
	public class XScaleRefPosPhaseErrDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The single reference-position parameter, which is the one handed to the base.
		/// </summary>
		private IEnumParameter _xRefPos;
		private IEnumParameterArray _winTraceData;
		private IEnumParameterArray _xRefPosValues;

		public XScaleRefPosPhaseErrDepInfo(IDataDictionary data, string xRefPos)
			: base(data.SafeGet<IEnumParameter>(xRefPos))
		{
			_xRefPos         = data.SafeGet<IEnumParameter>(xRefPos);
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xRefPosValues   = data.SafeGet<IEnumParameterArray>("XRefPos");
		}

		/// <summary>
		/// This class has no Adjust override; its work is only to spread the new position to the
		/// Phase Error windows.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
				{
					_xRefPosValues[i].Value = _xRefPos.Value;
				}
			}
		}

	}

	/// <summary>
	/// XAuto dependency for Phase Error
	/// </summary>
	public class XScaleAutoPhaseErrDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The width and reference-value dep-infos are listed as superiors of the auto flag, while
		/// those two list this class among their own superiors.
		/// </summary>
		private static Type[] _superiors = new Type[]
			{
				typeof(XScaleWidthPhaseErrDepInfo),
				typeof(XScaleRefValuePhaseErrDepInfo)
			};

		private IBooleanParameter _xAutoScale;
		private IEnumParameterArray _winTraceData;
		/// <summary>
		/// Per-window auto-scale flags, written only for Phase Error windows.
		/// </summary>
		private IBooleanParameterArray _xScaleAutoValues;

		public XScaleAutoPhaseErrDepInfo(IDataDictionary data, string xAutoScale, string xScaleRef, string xScaleWidth)
			: base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
		{
				_xAutoScale      = data.SafeGet<IBooleanParameter>(xAutoScale);
				_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
				_xScaleAutoValues= data.SafeGet<IBooleanParameterArray>("XScaleAuto");
		}

		/// <summary>
		/// Copies the auto flag to each window that shows IqPhaseError.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
				{
					_xScaleAutoValues[i].Value = _xAutoScale.Value;
				}
			}

		}

		/// <summary>
		/// Base.Adjust runs before the instigator check. When there is no instigator, the method
		/// returns and the auto flag is left as it was.
		/// </summary>
		public override void Adjust()
		{
			// Phase Error - XStart/XMax has no instigator
			// Phase Error - XStart/XMax shouldn't set xAutoScale to false (even if all traces X-Auto parameter is true) if it (and for all traces) is already true.
			base.Adjust();
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}

			// The instigator is matched by simple class name.
			string instigator = _dependencyResolver.Instigator.Name;
			// A resolve started by a reference-value or width change turns auto-scaling off. Any
			// other instigator leaves the flag unchanged.
			if (instigator == typeof(XScaleRefValuePhaseErrDepInfo).Name || instigator == typeof(XScaleWidthPhaseErrDepInfo).Name)
			{
				_xAutoScale.Value = false;
			}
		}
	}

	/// <summary>
	/// X Unit dependencies for Phase Error
	/// </summary>
	public class XScaleUnitPhaseErrDepInfo : DataObjDepInfo
	{
		private IEnumParameter               _xTimeUnit;
		private IDoubleParameter _xScaleRef;
		private IDoubleParameter _xScaleWidth;
		private IFrequencyParameter    _symRate;
		private IEnumParameterArray _winTraceData;
		private IEnumParameterArray _xTimeUnitValues;

		public XScaleUnitPhaseErrDepInfo(IDataDictionary data, string xTimeUnit, string xRef, string xWidth)
			: base (data.SafeGet<IEnumParameter>(xTimeUnit))
		{
			_xTimeUnit     = data.SafeGet<IEnumParameter>(xTimeUnit);
			_xScaleRef     = data.SafeGet<IDoubleParameter>(xRef);
			_xScaleWidth   = data.SafeGet<IDoubleParameter>(xWidth);
			_symRate       = data.SafeGet<IFrequencyParameter>("SymbolRate");
			_winTraceData  = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xTimeUnitValues = data.SafeGet<IEnumParameterArray>("XTraceTimeUnit");
		}

		/// <summary>
		/// Same order as the Mag Error unit class: base, then recalculation of reference and width
		/// for the new unit, then copying the unit. The only difference is that the copy is limited
		/// to IqPhaseError windows.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			XScaleUtil.UpdateXScaleRefAndWidth(_symRate, _xScaleRef, _xScaleWidth, _xTimeUnit);
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
				{
					_xTimeUnitValues[i].Value = _xTimeUnit.Value;
				}
			}
		}
	}

	/// <summary>
	/// X-Scale dependencies for Spectrum
	/// </summary>
	public class XScaleRefValueRfSpecDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The superiors here are frequency-side dep-infos, the center frequency and information
		/// bandwidth, instead of measurement interval and symbol rate.
		/// </summary>
		private static Type[] _superiors = new Type[]
			{
				typeof(XScaleRefPosRfSpecDepInfo),
				typeof(XScaleAutoRfSpecDepInfo),
				typeof(CenterFreqIqMeasDepInfo),
				typeof(InfoBandwidthDepInfo)
			};

		IDoubleParameter _xScaleRefValue;
		private IEnumParameter _xScaleRefPos;
		private IBooleanParameter _xAutoScaling;
		/// <summary>
		/// Holds the name of the center-frequency parameter rather than the parameter itself. The
		/// name is handed to XScaleUtil, which looks it up.
		/// </summary>
		private string _traceCf = string.Empty;
		private string _traceBw = string.Empty;
		private IEnumParameterArray _winTraceData;
		private IDoubleParameterArray _xRefValues;

		public XScaleRefValueRfSpecDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos, string xAutoScale, string traceCf, string traceBw)
			: base (data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
		{
			_xScaleRefValue  = data.SafeGet<IDoubleParameter>(xRefValue);
			_xScaleRefPos    = data.SafeGet<IEnumParameter>(xScaleRefPos);
			_xAutoScaling    = data.SafeGet<IBooleanParameter>(xAutoScale);
			_traceCf         = traceCf;
			_traceBw         = traceBw;
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xRefValues      = data.SafeGet<IDoubleParameterArray>("XRefValue");
		}

		/// <summary>
		/// Copies the reference value only into windows whose selection is Spectrum.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
				{
					_xRefValues[i].Value = _xScaleRefValue.Value;
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as the Phase Error version. The range, however, comes from the
		/// frequency overload, keyed by the center-frequency and bandwidth names, and no time unit
		/// is involved.
		/// </summary>
		public override void Adjust()
		{
			if (_xAutoScaling.Value)
			{
				XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out double xMax, out double xMin, out double xMid);
				double value = 0;
				// The same mapping applies: Center gives mid, Right gives max, and Left or any
				// unknown position gives min.
				switch ((XRefPosition)_xScaleRefPos.Value)
				{
					case XRefPosition.Center:
						value = xMid;
						break;
					case XRefPosition.Right:
						value = xMax;
						break;
					case XRefPosition.Left:
					default:
						value = xMin;
						break;
				}
				_xScaleRefValue.Value = value;
			}
			// Always runs, so a manually set reference value also reaches the Spectrum windows.
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
				{
					_xRefValues[i].Value = _xScaleRefValue.Value;
				}
			}
		}
	}

	/// <summary>
	/// X-Scale dependencies for Spectrum
	/// </summary>
	public class XScaleWidthRfSpecDepInfo : DataObjDepInfo
	{
		private static Type[] _superiors = new Type[]
			{
				typeof(XScaleAutoRfSpecDepInfo),
				typeof(CenterFreqIqMeasDepInfo),
				typeof(InfoBandwidthDepInfo)
			};

		private IDoubleParameter _xScaleWidth;
		private IBooleanParameter _xAutoScaling;
		private string _traceCf = string.Empty;
		private string _traceBw = string.Empty;
		private IEnumParameterArray _winTraceData;
		private IDoubleParameterArray _xWidthValues;

		/// <summary>
		/// The trace center-frequency and bandwidth names are kept so that Adjust can ask
		/// XScaleUtil for the frequency span.
		/// </summary>
		public XScaleWidthRfSpecDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, string traceCf, string traceBw)
			: base (data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
		{
			_xScaleWidth     = data.SafeGet<IDoubleParameter>(xScaleWidth);
			_xAutoScaling    = data.SafeGet<IBooleanParameter>(xAutoScale);
			_traceCf         = traceCf;
			_traceBw         = traceBw;
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xWidthValues    = data.SafeGet<IDoubleParameterArray>("XWidth");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
				{
					_xWidthValues[i].Value = _xScaleWidth.Value;
				}
			}
		}

		/// <summary>
		/// When auto-scaling is on, the width becomes the span of the frequency range. For example,
		/// min 1.0e9 and max 1.2e9 give a width of 2.0e8. The width is then copied to the Spectrum
		/// windows.
		/// </summary>
		public override void Adjust()
		{
			if (_xAutoScaling.Value)
			{
				XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out double xMax, out double xMin, out double xMid);
				_xScaleWidth.Value = xMax - xMin;
			}
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
				{
					_xWidthValues[i].Value = _xScaleWidth.Value;
				}
			}
		}
	}

	/// <summary>
	/// RefLevelPosition depinfo for Spectrum
	/// </summary>
	public class XScaleRefPosRfSpecDepInfo : DataObjDepInfo
	{
		private IEnumParameter _xRefPos;
		private IEnumParameterArray _winTraceData;
		private IEnumParameterArray _xRefPosValues;

		public XScaleRefPosRfSpecDepInfo(IDataDictionary data, string xRefPos)
			: base (data.SafeGet<IEnumParameter>(xRefPos))
		{
			_xRefPos         = data.SafeGet<IEnumParameter>(xRefPos);
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xRefPosValues   = data.SafeGet<IEnumParameterArray>("XRefPos");
		}

		/// <summary>
		/// Spreads the reference position to windows whose selection is Spectrum.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
				{
					_xRefPosValues[i].Value = _xRefPos.Value;
				}
			}
		}
	}

	/// <summary>
	/// XAuto dependency for Spectrum
	/// </summary>
	public class XScaleAutoRfSpecDepInfo : DataObjDepInfo
	{
		private static Type[] _superiors = new Type[]
			{
				typeof(XScaleWidthRfSpecDepInfo),
				typeof(XScaleRefValueRfSpecDepInfo)
			};

		private IBooleanParameter _xAutoScale;
		private IEnumParameterArray _winTraceData;
		private IBooleanParameterArray _xScaleAutoValues;

		private string _xScaleRef = string.Empty;
		private string _xScaleWidth = string.Empty;
		private string _traceCf = string.Empty;
		private string _traceBw = string.Empty;

		public XScaleAutoRfSpecDepInfo(IDataDictionary data, string xAutoScale, string xScaleRef, string xScaleWidth, string traceCf, string traceBw)
			: base (data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
		{
			_xAutoScale      = data.SafeGet<IBooleanParameter>(xAutoScale);
			_xScaleRef       = xScaleRef;
			_xScaleWidth     = xScaleWidth;
			_traceCf         = traceCf;
			_traceBw         = traceBw;
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xScaleAutoValues= data.SafeGet<IBooleanParameterArray>("XScaleAuto");
		}

		/// <summary>
		/// Copies the auto flag into the per-window flags of Spectrum windows only.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
				{
					_xScaleAutoValues[i].Value = _xAutoScale.Value;
				}
			}
		}

		/// <summary>
		/// Base.Adjust runs first. Without an instigator the flag is left unchanged.
		/// </summary>
		public override void Adjust()
		{
			// Spectrum - XStart/XMax has no instigator
			// Spectrum - XStart/XMax shouldn't set xAutoScale to false (even if all traces X-Auto parameter is true) if it (and for all traces) is already true.
			base.Adjust();
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}

			string instigator = _dependencyResolver.Instigator.Name;
			// nameof gives the same simple class name that the Phase Error version gets from
			// typeof(...).Name. An edit to the Spectrum reference value or width therefore turns
			// auto-scaling off.
			if (instigator == nameof(XScaleRefValueRfSpecDepInfo) || instigator == nameof(XScaleWidthRfSpecDepInfo))
			{
				_xAutoScale.Value = false;
			}
		}
	}

	/// <summary>
	/// X-Scale dependencies for IqMeasSpectrum
	/// </summary>
	public class XScaleRefValueIqMeasSpecDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Unlike the other classes, superiors here are parameter names rather than dep-info types.
		/// The parameter's own name is passed to the base as a further argument.
		/// </summary>
		private static string[] _superiors = new string[]
		{
			"XScaleRefPosIqMeasSpectrum",
			"XScaleAutoIqMeasSpectrum",
			"ResDemodCenterFreq",
			"SymbolRate",
			"PointsPerSymbol",
			"ResDemodBandwidth"
		};

		IDoubleParameter _xScaleRefValue;
		private IEnumParameter _xScaleRefPos;
		private IBooleanParameter _xAutoScaling;
		private string _traceCf = string.Empty;
		private string _traceBw = string.Empty;
		private IEnumParameterArray _winTraceData;
		private IDoubleParameterArray _xRefValues;

		/// <summary>
		/// The trace center-frequency and bandwidth names are kept for the frequency-range lookup
		/// done in Adjust.
		/// </summary>
		public XScaleRefValueIqMeasSpecDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos, string xAutoScale, string traceCf, string traceBw)
			: base (data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors, xRefValue)
		{
			_xScaleRefValue		= data.SafeGet<IDoubleParameter>(xRefValue);
			_xScaleRefPos		= data.SafeGet<IEnumParameter>(xScaleRefPos);
			_xAutoScaling		= data.SafeGet<IBooleanParameter>(xAutoScale);
			_traceCf			= traceCf;
			_traceBw			= traceBw;
			_winTraceData		= data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xRefValues			= data.SafeGet<IDoubleParameterArray>("XRefValue");
		}

		/// <summary>
		/// Copies the reference value only into windows whose selection is IqMeasSpectrum.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
				{
					_xRefValues[i].Value = _xScaleRefValue.Value;
				}
			}
		}

		/// <summary>
		/// Uses the same frequency-range call as the RF Spectrum class. Left and any unlisted
		/// position resolve to the range minimum.
		/// </summary>
		public override void Adjust()
		{
			if (_xAutoScaling.Value)
			{
				XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out double xMax, out double xMin, out double xMid);
				double value = 0;
				switch ((XRefPosition)_xScaleRefPos.Value)
				{
					case XRefPosition.Center:
						value = xMid;
						break;
					case XRefPosition.Right:
						value = xMax;
						break;
					case XRefPosition.Left:
					default:
						value = xMin;
						break;
				}
				_xScaleRefValue.Value = value;
			}
			// Runs even when auto-scaling is off, so the IqMeasSpectrum windows always receive the
			// current reference value.
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
				{
					_xRefValues[i].Value = _xScaleRefValue.Value;
				}
			}
		}
	}

	/// <summary>
	/// X-Scale dependencies for IqMeasSpectrum
	/// </summary>
	public class XScaleWidthIqMeasSpecDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The same names as the reference-value list minus the ref-position entry, since the width
		/// does not depend on the reference position.
		/// </summary>
		private static string[] _superiors = new string[]
		{
			"XScaleAutoIqMeasSpectrum",
			"ResDemodCenterFreq",
			"SymbolRate",
			"PointsPerSymbol",
			"ResDemodBandwidth"
		};

		private IDoubleParameter		_xScaleWidth;
		private IBooleanParameter		_xAutoScaling;
		private string					_traceCf = string.Empty;
		private string					_traceBw = string.Empty;
		private IEnumParameterArray _winTraceData;
		private IDoubleParameterArray _xWidthValues;

		public XScaleWidthIqMeasSpecDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, string traceCf, string traceBw)
			: base (data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors, xScaleWidth)
		{
			_xScaleWidth     = data.SafeGet<IDoubleParameter>(xScaleWidth);
			_xAutoScaling    = data.SafeGet<IBooleanParameter>(xAutoScale);
			_traceCf         = traceCf;
			_traceBw         = traceBw;
			_winTraceData    = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xWidthValues    = data.SafeGet<IDoubleParameterArray>("XWidth");
		}

		/// <summary>
		/// Pushes the current width to each IqMeasSpectrum window without recomputing it.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
				{
					_xWidthValues[i].Value = _xScaleWidth.Value;
				}
			}
		}

		/// <summary>
		/// When auto-scaling is on, the width becomes max minus min of the frequency range. It is
		/// then copied to the IqMeasSpectrum windows.
		/// </summary>
		public override void Adjust()
		{
			if (_xAutoScaling.Value)
			{
				XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out double xMax, out double xMin, out double xMid);
				_xScaleWidth.Value = xMax - xMin;
			}
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
				{
					_xWidthValues[i].Value = _xScaleWidth.Value;
				}
			}
		}
	}

	/// <summary>
	/// X-Scale dependencies for IqMeasSpectrum
	/// </summary>
	public class XScaleRefPosIqMeasSpecDepInfo : DataObjDepInfo
	{
		private IEnumParameter _xRefPos;
		private IEnumParameterArray _winTraceData;
		private IEnumParameterArray _xRefPosValues;

		public XScaleRefPosIqMeasSpecDepInfo(IDataDictionary data, string xRefPos)
			: base (data.SafeGet<IEnumParameter>(xRefPos), (string[])null, xRefPos)
		{
			_xRefPos		= data.SafeGet<IEnumParameter>(xRefPos);
			_winTraceData	= data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_xRefPosValues	= data.SafeGet<IEnumParameterArray>("XRefPos");
		}

		/// <summary>
		/// Spreads the reference position to windows whose selection is IqMeasSpectrum.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
				{
					_xRefPosValues[i].Value = _xRefPos.Value;
				}
			}
		}
	}

}
