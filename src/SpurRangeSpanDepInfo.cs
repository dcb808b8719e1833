/*
 * Keeps one range's span, taken by index from the span array, consistent with that range's center,
 * start and stop frequencies. When the span changes, FirstChange places start and stop half a span
 * on either side of the current center. It shifts the center if start falls below the start
 * parameter's MinValue or stop rises above the stop parameter's MaxValue. Adjust goes the other
 * way and sets the span to stop minus start.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
	/// <summary>
	/// Resolves dependencies for the span of the ranges of the 
	/// spurious emissions measurement.
	/// </summary>
	public class SpurRangeSpanDepInfo : DataObjDepInfo {
		protected readonly int m_index;

        public SpurRangeSpanDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary)
            : this(index, dictionary, BuildSuperiorsList(index)) {
        }

        public SpurRangeSpanDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary, string[] superiorsList)
            : base(GetRangeSpan(index, dictionary), dictionary, superiorsList, BuildName(index)) {
			m_index = index;
		}

		static private IFrequencyParameter GetRangeSpan(int index, BriroDor.InstInterfaces.IDataDictionary dictionary) {
			var rangeSpanArray = dictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeSpanArray);
			return rangeSpanArray[index];
		}

		private static string[] BuildSuperiorsList(int index) {
			return new string[] { "RangeStartFrequencyDepInfo_" + index, "RangeStopFrequencyDepInfo_" + index };
		}

        public static string BuildName(int index) {
            return "RangeSpanDepInfo_" + index;
        }

		public override void FirstChange() {
			// The base handling runs first, before the range edges are rewritten from the new
			// span.
			base.FirstChange();
			double halfSpan = Span.Value * 0.5;
			double start = CenterFrequency.Value - halfSpan;
			StartFrequency.Value = start;
			// Tests the computed start but rebuilds the center from the value the start parameter
			// holds after the write; for example, center 100 and span 40 with a start that ends up
			// at 90 move the center to 110.
			if (start < StartFrequency.MinValue) {
				CenterFrequency.Value = StartFrequency.Value + halfSpan;
			}
			// Uses the center as possibly shifted above, so stop follows that correction; in the
			// example, stop becomes 130.
			double stop = CenterFrequency.Value + halfSpan;
			StopFrequency.Value = stop;
			// On overflow the center is rebuilt from the stored stop, and start is rewritten from
			// it, so both edges shift by the same amount and keep the half span.
			if (stop > StopFrequency.MaxValue) {
				CenterFrequency.Value = StopFrequency.Value - halfSpan;
				StartFrequency.Value = CenterFrequency.Value -  halfSpan;
			}
		}

		public override void Adjust() {
			//If we have the leftmost/rightmost limit of the Allowable Range, set span to 0
			if (CenterFrequency.Value == StartFrequency.MinValue || CenterFrequency.Value == StopFrequency.MaxValue) {
				Span.Value = 0;
			}
			else {
				// Example: start 1 GHz and stop 3 GHz, with the center at neither limit, give a
				// span of 2 GHz.
				Span.Value = StopFrequency.Value - StartFrequency.Value;
			}
		}

		private IFrequencyParameter CenterFrequency {
			get {
				var centerFrequency = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeCenterFrequencyArray)[m_index];
				return centerFrequency;
			}
		}
		private IFrequencyParameter StartFrequency {
			get {
				var startFrequency = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray)[m_index];
				return startFrequency;
			}
		}
		private IFrequencyParameter StopFrequency {
			get {
				var stopFrequency = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray)[m_index];
				return stopFrequency;
			}
		}
		private IFrequencyParameter Span { get { return (IFrequencyParameter)ExternalObject; } }
	}
}
