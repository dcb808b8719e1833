/*
 * Maintains one range's stop frequency against that range's start, center and span, following the
 * start-frequency rules with the direction reversed. Adjust does nothing when start equals stop.
 * Otherwise it raises a stop that sits too close to start up to start plus a minimum margin. If no
 * raise was needed and the resolver is in neither CenterSpan nor StartFreq mode, it sets stop to
 * center plus half the span. The superiors list names the start dependency for the same index.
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
	/// Resolves dependencies for the stop frequencies of the ranges of the 
	/// spurious emissions measurement
	/// </summary>
	public class SpurRangeStopFrequencyDepInfo : DataObjDepInfo {
		protected readonly int m_index;

        public SpurRangeStopFrequencyDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary)
            : this(index, dictionary, BuildSuperiorsList(index)) {
        }

        public SpurRangeStopFrequencyDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary, string[] superiorsList)
            : base(GetStopFrequency(index, dictionary), dictionary, superiorsList, BuildName(index)) {
			m_index = index;
		}

		static private IFrequencyParameter GetStopFrequency(int index, BriroDor.InstInterfaces.IDataDictionary dictionary) {
			var stopFrequencyArray = dictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
			return stopFrequencyArray[index];
		}

		private static string[] BuildSuperiorsList(int index) {
			return new string[] { "RangeStartFrequencyDepInfo_" + index };
		}
        public static string BuildName(int index) {
            return "RangeStopFrequencyDepInfo_" + index;
        }

		public override void Adjust() {
			// Shortened names for clarity
			var startFreq = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray)[m_index];
			var thisStopFreq = (IFrequencyParameter)ExternalObject;
			var centerFreq = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeCenterFrequencyArray)[m_index];
			var span = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeSpanArray)[m_index];

			// When start and stop are equal, neither the margin rule nor the center-span rule
			// runs.
			if (startFreq.Value != thisStopFreq.Value) {
				// To prevent StopFreq < StartFreq
				double minSpan = SpuriousEmissionRangeParamStateFactory.c_MinSpan;
				// The margin is the smaller of c_MinSpan and the span; for example, start 10 with
				// a span of 2 that is below c_MinSpan turns a stop of 11 into 12.
				if (span.Value < minSpan) { minSpan = span.Value; }
				if (thisStopFreq.Value < (startFreq.Value + minSpan)) {
					thisStopFreq.Value = startFreq.Value + minSpan;
					return;
				}

				// When span and center are changed by the user the user's state takes priority over autocoupling
				if (!_dependencyResolver.ResolveType.Equals(DependencyResolveType.CenterSpan)
					&& !_dependencyResolver.ResolveType.Equals(DependencyResolveType.StartFreq)) {
					// Center 50 with span 20 gives a stop of 60.
					thisStopFreq.Value = centerFreq.Value + span.Value / 2;
				}
			}
		}

	}
}
