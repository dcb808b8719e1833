/*
 * Keeps one range's center frequency, chosen by index, tied to that range's start and stop
 * frequencies in the shared data dictionary. The constructor takes the center-frequency array
 * element at the index as the external object and names the start and stop dependencies of the
 * same index as superiors. FirstChange passes center, span, start and stop to
 * SpurDepInfoUtilities.SetStartFreqAndStopFreq, and Adjust sets the center to the midpoint of
 * start and stop.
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
	/// Resolves dependencies for the center frequencies of the ranges of the 
	/// spurious emissions measurement
	/// </summary>
	public class SpurRangeCenterFrequencyDepInfo : DataObjDepInfo {
		/// <summary>
		/// Position of this range in every per-range array; each property getter uses it to pick
		/// its element.
		/// </summary>
		protected readonly int m_index;

        public SpurRangeCenterFrequencyDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary)
            : this(index, dictionary, BuildSuperiorsList(index)) {
        }

        public SpurRangeCenterFrequencyDepInfo(int index, BriroDor.InstInterfaces.IDataDictionary dictionary, string[] superiorsList)
            : base(GetRangeStartFrequency(index, dictionary), dictionary, superiorsList, BuildName(index)) {
			m_index = index;
		}

		/// <summary>
		/// Reads the element at index from the range center-frequency array; it becomes the
		/// external object that CenterFrequency casts back.
		/// </summary>
		static private IFrequencyParameter GetRangeStartFrequency(int index, BriroDor.InstInterfaces.IDataDictionary dictionary) {
			var rangeStartFrequencyArray = dictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeCenterFrequencyArray);
			return rangeStartFrequencyArray[index];
		}

		private static string[] BuildSuperiorsList(int index) {
			return new string[] { "RangeStartFrequencyDepInfo_" + index, "RangeStopFrequencyDepInfo_" + index };
		}
        public static string BuildName(int index) {
            return "RangeCenterFrequencyDepInfo_" + index;
        }

		public override void FirstChange() {

			SpurDepInfoUtilities.SetStartFreqAndStopFreq(CenterFrequency, Span, StartFrequency, StopFrequency);
		}

		public override void Adjust() {
			// Midpoint of the range: start 1 GHz and stop 3 GHz give a center of 2 GHz.
			CenterFrequency.Value = (StartFrequency.Value + StopFrequency.Value) / 2;
		}

		private IFrequencyParameter CenterFrequency { get { return (IFrequencyParameter)ExternalObject; } }
		/// <summary>
		/// Start, stop and span are looked up in _data by m_index on every access instead of being
		/// held in fields.
		/// </summary>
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
		private IFrequencyParameter Span {
			get {
				var span = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeSpanArray)[m_index];
				return span;
			}
		}

	}
}
