/*
 * Maintains one range's start frequency against that range's stop, center and span, all fetched by
 * index from the shared dictionary. Only Adjust is overridden, and it applies three rules in
 * order. First, a start equal to stop is left as it is. Second, a start that comes too close to
 * stop is pulled down to stop minus a minimum margin. Third, unless the resolver is in CenterSpan
 * or StartFreq mode, start is recomputed from center and span.
 */
using System;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
	/// <summary>
	/// Resolves dependencies for the start frequencies of the ranges of the 
	/// spurious emissions measurement
	/// </summary>
	public class SpurRangeStartFrequencyDepInfo : DataObjDepInfo {
		protected readonly int m_index;

		public SpurRangeStartFrequencyDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary)
            : this(index, dictionary, BuildSuperiorsList(index)) {
        }

        public SpurRangeStartFrequencyDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary, string[] superiorsList)
            : base(GetRangeStartFrequency(index, dictionary), dictionary, superiorsList, BuildName(index)) {
			m_index = index;
		}

		static private IFrequencyParameter GetRangeStartFrequency(int index, BriroDor.InstInterfaces.IDataDictionary dictionary) {
			var rangeStartFrequencyArray = dictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
			return rangeStartFrequencyArray[index];
		}

		private static string[] BuildSuperiorsList(int index) {
			return new string[] { "RangeStopFrequencyDepInfo_" + index };
		}
        public static string BuildName(int index) {
            return "RangeStartFrequencyDepInfo_" + index;
        }


		public override void Adjust() {
			// Shortened names for clarity
			var thisStartFreq = (IFrequencyParameter)ExternalObject;
			var stopFreq = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray)[m_index];
			var centerFreq = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeCenterFrequencyArray)[m_index];
			var span = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeSpanArray)[m_index];

			// A start equal to stop skips both the margin check and the center-span recomputation.
			if (thisStartFreq.Value == stopFreq.Value) {
				return;
			}
			// To prevent StartFreq > StopFreq
			double minSpan = SpuriousEmissionRangeParamStateFactory.c_MinSpan;
			// The margin is c_MinSpan or the current span, whichever is smaller; for example, with
			// stop 100 and a span of 2 that is below c_MinSpan, a start of 99 is set to 98.
			if (span.Value < minSpan) { minSpan = span.Value; }
			if (thisStartFreq.Value > (stopFreq.Value - minSpan)) {
				thisStartFreq.Value = stopFreq.Value - minSpan;
				return;
			}

			// In the other resolve modes, start follows center and span: center 50 and span 20
			// give start 40.
			if (!_dependencyResolver.ResolveType.Equals(DependencyResolveType.CenterSpan)
				 && !_dependencyResolver.ResolveType.Equals(DependencyResolveType.StartFreq)) {
				thisStartFreq.Value = centerFreq.Value - (span.Value / 2);
			}
		}

	}
}
