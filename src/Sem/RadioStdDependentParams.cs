// Routines for SEM Measurement

using System.Collections;

namespace BriroDor.Measurements.Sem
{		
	/// <summary>
	/// Radio Standard dependent parameters
	/// </summary>
	public class RadioStdDependentParams
	{
		/// <summary>
		/// Seeds only six keys, and every other key stays absent until its setter runs or a caller
		/// writes into Table directly. For absent keys the array and enum getters return null,
		/// because the Hashtable indexer yields null and casting null to a reference type succeeds.
		/// </summary>
		public RadioStdDependentParams()
		{
			// A non-generic Hashtable keyed by string holds every value boxed as object, so each
			// getter must cast back to the exact stored type. A value of another type throws
			// InvalidCastException when it is read, not when it is written.
			Table = new Hashtable();
			// Add, unlike the indexer, throws ArgumentException on a duplicate key, so these seeds
			// must stay unique. The 1 is boxed as int, which the ViewNumSelection getter needs for
			// its unboxing cast.
			Table.Add("ViewNumSelection",1);
			Table.Add("ViewSelection",ViewSelectionEnum.AbsPwrFreq);

            // The two detector seeds are different members of the same DetectorMode type: Average
            // for the channel and RmsAverage for the offsets. The ChannelDetector and
            // OffsetDetector getters hand them back typed only as System.Enum.
            Table.Add("ChannelDetector", BriroDor.MAC.PhysicsEnums.DetectorMode.Average);
            // Seeded as a double literal so the FilterAlpha getter can unbox it. Storing an int or
            // float here instead would make that getter throw InvalidCastException, since unboxing
            // needs the exact type.
            Table.Add("FilterAlpha", -1.0);
            // Stored as the concrete RefType value, but readers get it back only as System.Enum
            // and must cast to RefType themselves.
            Table.Add("MeasType", BriroDor.MAC.Sem.RefType.ChanPwr);
            Table.Add("OffsetDetector", BriroDor.MAC.PhysicsEnums.DetectorMode.RmsAverage);
		}

		/// <summary>
		/// The setter is private, so an instance always keeps the Hashtable created in its
		/// constructor. The table itself is public and mutable: any caller can add, replace or
		/// remove entries, and the typed properties below read whatever is there.
		/// </summary>
		public Hashtable Table { get; private set; }

		/// <summary>
		/// Every property below is a thin view over one Table key. The getter casts Table[key], and
		/// the setter stores through the indexer, which adds the key if it is absent or replaces
		/// its value, so setting twice keeps only the last value.
		/// </summary>
		public System.Enum MeasType
		{
			get { return (System.Enum)this.Table["MeasType"];}
			set { this.Table["MeasType"] = value;}
		}

		// channels
		public double[] ChanIntegBW
		{
			// Arrays are reference types, so this getter returns the stored array itself, and
			// changing one element through it changes the value held in Table without calling the
			// setter. Nothing checks that the channel arrays have matching lengths.
			get { return (double[])this.Table["ChanIntegBW"];}
			set { this.Table["ChanIntegBW"] = value;}
		}
		public double[] ChanSpan
		{
			get { return (double[])this.Table["ChanSpan"];}
			set { this.Table["ChanSpan"] = value;}
		}
		public double[] ChanSweepTime
		{
			get { return (double[])this.Table["ChanSweepTime"];}
			set { this.Table["ChanSweepTime"] = value;}
		}
		public bool[] ChanSweepTimeAuto
		{
			get { return (bool[])this.Table["ChanSweepTimeAuto"];}
			set { this.Table["ChanSweepTimeAuto"] = value;}
		}
		public double[] ChanResolutionBW
		{
			// The key is ChanResBW, not the property name, so code that reads or writes Table
			// directly must use that key. The same holds for ChanResBWAuto below.
			get { return (double[])this.Table["ChanResBW"];}
			set { this.Table["ChanResBW"] = value;}
		}
		public bool[] ChanResolutionBWAuto
		{
			get { return (bool[])this.Table["ChanResBWAuto"];}
			set { this.Table["ChanResBWAuto"] = value;}
		}
		public double[] ChanVideoBW
		{
			get { return (double[])this.Table["ChanVideoBW"];}
			set { this.Table["ChanVideoBW"] = value;}
		}
		public bool[] ChanVideoBWAuto
		{
			get { return (bool[])this.Table["ChanVideoBWAuto"];}
			set { this.Table["ChanVideoBWAuto"] = value;}
		}
		public double[] ChanVbwRbwRatio
		{
			get { return (double[])this.Table["ChanVbwRbwRatio"];}
			set { this.Table["ChanVbwRbwRatio"] = value;}
		}
		public bool[] ChanVbwRbwRatioAuto
		{
			get { return (bool[])this.Table["ChanVbwRbwRatioAuto"];}
			set { this.Table["ChanVbwRbwRatioAuto"] = value;}
		}

		//RRC Filter
		public bool RrcFilter
		{
			// RrcFilter is not seeded, so reading it before it is set unboxes null and throws
			// NullReferenceException. The same happens if the key is removed from Table.
			get { return (bool) this.Table["RrcFilter"];}
			set { this.Table["RrcFilter"] = value;}
		}
		public double FilterAlpha
		{
			// Unlike RrcFilter, this key is seeded with -1.0 in the constructor, so the getter
			// succeeds on a fresh instance.
			get { return (double) this.Table["FilterAlpha"];}
			set { this.Table["FilterAlpha"] = value;}
		}

		// detectors
		public System.Enum ChannelDetector
		{
			// The cast accepts any boxed enum, since every enum derives from System.Enum. The
			// setter likewise accepts any enum type, so after construction nothing ties the stored
			// value to DetectorMode.
			get { return (System.Enum)this.Table["ChannelDetector"];}
			set { this.Table["ChannelDetector"] = value;}
		}
		public System.Enum OffsetDetector
		{
			get { return (System.Enum)this.Table["OffsetDetector"];}
			set { this.Table["OffsetDetector"] = value;}
		}

		// BTS
		// offset range1
		public bool[] OffsetStateBTS
		{
			// None of the BTS, MS or inner-offset keys is seeded, so each of these array getters
			// returns null until it is set. Callers must check for null before indexing.
			get { return (bool[])this.Table["OffsetStateBTS"];}
			set { this.Table["OffsetStateBTS"] = value;}
		}
		public double[] OffsetStartFrequencyBTS
		{
			get { return (double[])this.Table["OffsetStartFrequencyBTS"];}
			set { this.Table["OffsetStartFrequencyBTS"] = value;}
		}
		public double[] OffsetStopFrequencyBTS
		{
			get { return (double[])this.Table["OffsetStopFrequencyBTS"];}
			set { this.Table["OffsetStopFrequencyBTS"] = value;}
		}
		public double[] OffsetSweepTimeBTS
		{
			get { return (double[])this.Table["OffsetSweepTimeBTS"];}
			set { this.Table["OffsetSweepTimeBTS"] = value;}
		}
		public bool[] OffsetSweepTimeAutoBTS
		{
			get { return (bool[])this.Table["OffsetSweepTimeAutoBTS"];}
			set { this.Table["OffsetSweepTimeAutoBTS"] = value;}
		}
		public double[] OffsetResolutionBWBTS
		{
			get { return (double[])this.Table["OffsetResolutionBWBTS"];}
			set { this.Table["OffsetResolutionBWBTS"] = value;}
		}
		public bool[] OffsetResolutionBWAutoBTS
		{
			get { return (bool[])this.Table["OffsetResolutionBWAutoBTS"];}
			set { this.Table["OffsetResolutionBWAutoBTS"] = value;}
		}
		public double[] OffsetVideoBWBTS
		{
			get { return (double[])this.Table["OffsetVideoBWBTS"];}
			set { this.Table["OffsetVideoBWBTS"] = value;}
		}
		public bool[] OffsetVideoBWAutoBTS
		{
			get { return (bool[])this.Table["OffsetVideoBWAutoBTS"];}
			set { this.Table["OffsetVideoBWAutoBTS"] = value;}
		}
		public double[] OffsetVbwRbwRatioBTS
		{
			get { return (double[])this.Table["OffsetVbwRbwRatioBTS"];}
			set { this.Table["OffsetVbwRbwRatioBTS"] = value;}
		}
		public bool[] OffsetVbwRbwRatioAutoBTS
		{
			get { return (bool[])this.Table["OffsetVbwRbwRatioAutoBTS"];}
			set { this.Table["OffsetVbwRbwRatioAutoBTS"] = value;}
		}

		/// <summary>
		/// Stored as int[], not double[] like the neighbouring numeric arrays. A double[] stored
		/// under this key makes the getter throw InvalidCastException.
		/// </summary>
		public int[] OffsetMeasBWBTS
		{
			get { return (int[])this.Table["OffsetMeasBWBTS"];}
			set { this.Table["OffsetMeasBWBTS"] = value;}
		}
		/// <summary>
		/// The limit entries follow one pattern: absolute and relative start and stop each get
		/// their own double[] key, and Auto flags exist only for the stop values, each under a
		/// separate key.
		/// </summary>
		public double[] OffsetLimitAbsStartBTS
		{
			get { return (double[])this.Table["OffsetLimitAbsStartBTS"];}
			set { this.Table["OffsetLimitAbsStartBTS"] = value;}
		}
		public double[] OffsetLimitAbsStopBTS
		{
			get { return (double[])this.Table["OffsetLimitAbsStopBTS"];}
			set { this.Table["OffsetLimitAbsStopBTS"] = value;}
		}
		public bool[] OffsetLimitAbsStopAutoBTS
		{
			get { return (bool[])this.Table["OffsetLimitAbsStopAutoBTS"];}
			set { this.Table["OffsetLimitAbsStopAutoBTS"] = value;}
		}
		public double[] OffsetLimitRelStartBTS
		{
			get { return (double[])this.Table["OffsetLimitRelStartBTS"];}
			set { this.Table["OffsetLimitRelStartBTS"] = value;}
		}
		public double[] OffsetLimitRelStopBTS
		{
			get { return (double[])this.Table["OffsetLimitRelStopBTS"];}
			set { this.Table["OffsetLimitRelStopBTS"] = value;}
		}
		public bool[] OffsetLimitRelStopAutoBTS
		{
			get { return (bool[])this.Table["OffsetLimitRelStopAutoBTS"];}
			set { this.Table["OffsetLimitRelStopAutoBTS"] = value;}
		}
		//Offset Range2(Outer)
		public bool[] OffsetStateMS
		{
			get { return (bool[])this.Table["OffsetStateMS"];}
			set { this.Table["OffsetStateMS"] = value;}
		}
		public double[] OffsetStartFrequencyMS
		{
			get { return (double[])this.Table["OffsetStartFrequencyMS"];}
			set { this.Table["OffsetStartFrequencyMS"] = value;}
		}
		public double[] OffsetStopFrequencyMS
		{
			get { return (double[])this.Table["OffsetStopFrequencyMS"];}
			set { this.Table["OffsetStopFrequencyMS"] = value;}
		}
		public double[] OffsetSweepTimeMS
		{
			get { return (double[])this.Table["OffsetSweepTimeMS"];}
			set { this.Table["OffsetSweepTimeMS"] = value;}
		}
		public bool[] OffsetSweepTimeAutoMS
		{
			get { return (bool[])this.Table["OffsetSweepTimeAutoMS"];}
			set { this.Table["OffsetSweepTimeAutoMS"] = value;}
		}
		public double[] OffsetResolutionBWMS
		{
			get { return (double[])this.Table["OffsetResolutionBWMS"];}
			set { this.Table["OffsetResolutionBWMS"] = value;}
		}
		public bool[] OffsetResolutionBWAutoMS
		{
			get { return (bool[])this.Table["OffsetResolutionBWAutoMS"];}
			set { this.Table["OffsetResolutionBWAutoMS"] = value;}
		}
		public double[] OffsetVideoBWMS
		{
			get { return (double[])this.Table["OffsetVideoBWMS"];}
			set { this.Table["OffsetVideoBWMS"] = value;}
		}
		public bool[] OffsetVideoBWAutoMS
		{
			get { return (bool[])this.Table["OffsetVideoBWAutoMS"];}
			set { this.Table["OffsetVideoBWAutoMS"] = value;}
		}
		public double[] OffsetVbwRbwRatioMS
		{
			get { return (double[])this.Table["OffsetVbwRbwRatioMS"];}
			set { this.Table["OffsetVbwRbwRatioMS"] = value;}
		}
		public bool[] OffsetVbwRbwRatioAutoMS
		{
			get { return (bool[])this.Table["OffsetVbwRbwRatioAutoMS"];}
			set { this.Table["OffsetVbwRbwRatioAutoMS"] = value;}
		}

		public int[] OffsetMeasBWMS
		{
			get { return (int[])this.Table["OffsetMeasBWMS"];}
			set { this.Table["OffsetMeasBWMS"] = value;}
		}
		/// <summary>
		/// Its key has no BTS or MS suffix, unlike its neighbours. It is a separate entry from
		/// InnerOffsetFreqDefineArray, so setting one leaves the other unchanged.
		/// </summary>
		public System.Enum[] OffsetFreqDefineArray
		{
			get { return (System.Enum[])this.Table["OffsetFreqDefineArray"];}
			set { this.Table["OffsetFreqDefineArray"] = value;}
		}
		public double[] OffsetLimitAbsStartMS
		{
			get { return (double[])this.Table["OffsetLimitAbsStartMS"];}
			set { this.Table["OffsetLimitAbsStartMS"] = value;}
		}
		public double[] OffsetLimitAbsStopMS
		{
			get { return (double[])this.Table["OffsetLimitAbsStopMS"];}
			set { this.Table["OffsetLimitAbsStopMS"] = value;}
		}
		public bool[] OffsetLimitAbsStopAutoMS
		{
			get { return (bool[])this.Table["OffsetLimitAbsStopAutoMS"];}
			set { this.Table["OffsetLimitAbsStopAutoMS"] = value;}
		}
		public double[] OffsetLimitRelStartMS
		{
			get { return (double[])this.Table["OffsetLimitRelStartMS"];}
			set { this.Table["OffsetLimitRelStartMS"] = value;}
		}
		public double[] OffsetLimitRelStopMS
		{
			get { return (double[])this.Table["OffsetLimitRelStopMS"];}
			set { this.Table["OffsetLimitRelStopMS"] = value;}
		}
		public bool[] OffsetLimitRelStopAutoMS
		{
			get { return (bool[])this.Table["OffsetLimitRelStopAutoMS"];}
			set { this.Table["OffsetLimitRelStopAutoMS"] = value;}
		}
		/// <summary>
		/// The fail masks are typed System.Enum[], so the stored array must be created as
		/// System.Enum[]. An array of a concrete enum type such as DetectorMode[] is not castable
		/// to System.Enum[], because enums are value types, and reading it would throw
		/// InvalidCastException.
		/// </summary>
		public System.Enum[] OffsetLimitFailMaskBTS
		{
			get { return (System.Enum[])this.Table["OffsetLimitFailMaskBTS"];}
			set { this.Table["OffsetLimitFailMaskBTS"] = value;}
		}
		public System.Enum[] OffsetLimitFailMaskMS
		{
			get { return (System.Enum[])this.Table["OffsetLimitFailMaskMS"];}
			set { this.Table["OffsetLimitFailMaskMS"] = value;}
		}
		/// <summary>
		/// A single enum rather than an array. It is unseeded, so its getter returns null on a
		/// fresh instance.
		/// </summary>
		public System.Enum LimitState
		{
			get { return (System.Enum)this.Table["LimitState"];}
			set { this.Table["LimitState"] = value;}
		}
		public System.Enum[] OffsetSideBTS
		{
			get { return (System.Enum[])this.Table["OffsetSideBTS"];}
			set { this.Table["OffsetSideBTS"] = value;}
		}
		public System.Enum[] OffsetSideMS
		{
			get { return (System.Enum[])this.Table["OffsetSideMS"];}
			set { this.Table["OffsetSideMS"] = value;}
		}

		//Inner Offset Range1
		public bool[] InnerOffsetStateBTS
		{
			// The inner-offset keys repeat the outer-offset set with an Inner prefix. They are
			// distinct Hashtable entries, so values set on one set never appear on the other.
			get { return (bool[])this.Table["InnerOffsetStateBTS"];}
			set { this.Table["InnerOffsetStateBTS"] = value;}
		}
		public double[] InnerOffsetStartFrequencyBTS
		{
			get { return (double[])this.Table["InnerOffsetStartFrequencyBTS"];}
			set { this.Table["InnerOffsetStartFrequencyBTS"] = value;}
		}
		public double[] InnerOffsetStopFrequencyBTS
		{
			get { return (double[])this.Table["InnerOffsetStopFrequencyBTS"];}
			set { this.Table["InnerOffsetStopFrequencyBTS"] = value;}
		}
		public double[] InnerOffsetSweepTimeBTS
		{
			get { return (double[])this.Table["InnerOffsetSweepTimeBTS"];}
			set { this.Table["InnerOffsetSweepTimeBTS"] = value;}
		}
		public bool[] InnerOffsetSweepTimeAutoBTS
		{
			get { return (bool[])this.Table["InnerOffsetSweepTimeAutoBTS"];}
			set { this.Table["InnerOffsetSweepTimeAutoBTS"] = value;}
		}
		public double[] InnerOffsetResolutionBWBTS
		{
			get { return (double[])this.Table["InnerOffsetResolutionBWBTS"];}
			set { this.Table["InnerOffsetResolutionBWBTS"] = value;}
		}
		public bool[] InnerOffsetResolutionBWAutoBTS
		{
			get { return (bool[])this.Table["InnerOffsetResolutionBWAutoBTS"];}
			set { this.Table["InnerOffsetResolutionBWAutoBTS"] = value;}
		}
		public double[] InnerOffsetVideoBWBTS
		{
			get { return (double[])this.Table["InnerOffsetVideoBWBTS"];}
			set { this.Table["InnerOffsetVideoBWBTS"] = value;}
		}
		public bool[] InnerOffsetVideoBWAutoBTS
		{
			get { return (bool[])this.Table["InnerOffsetVideoBWAutoBTS"];}
			set { this.Table["InnerOffsetVideoBWAutoBTS"] = value;}
		}
		public double[] InnerOffsetVbwRbwRatioBTS
		{
			get { return (double[])this.Table["InnerOffsetVbwRbwRatioBTS"];}
			set { this.Table["InnerOffsetVbwRbwRatioBTS"] = value;}
		}
		public bool[] InnerOffsetVbwRbwRatioAutoBTS
		{
			get { return (bool[])this.Table["InnerOffsetVbwRbwRatioAutoBTS"];}
			set { this.Table["InnerOffsetVbwRbwRatioAutoBTS"] = value;}
		}

		/// <summary>
		/// Like OffsetMeasBWBTS this is int[], so the same exact-type rule applies when storing it.
		/// </summary>
		public int[] InnerOffsetMeasBWBTS
		{
			get { return (int[])this.Table["InnerOffsetMeasBWBTS"];}
			set { this.Table["InnerOffsetMeasBWBTS"] = value;}
		}
		public double[] InnerOffsetLimitAbsStartBTS
		{
			get { return (double[])this.Table["InnerOffsetLimitAbsStartBTS"];}
			set { this.Table["InnerOffsetLimitAbsStartBTS"] = value;}
		}
		public double[] InnerOffsetLimitAbsStopBTS
		{
			get { return (double[])this.Table["InnerOffsetLimitAbsStopBTS"];}
			set { this.Table["InnerOffsetLimitAbsStopBTS"] = value;}
		}
		public bool[] InnerOffsetLimitAbsStopAutoBTS
		{
			get { return (bool[])this.Table["InnerOffsetLimitAbsStopAutoBTS"];}
			set { this.Table["InnerOffsetLimitAbsStopAutoBTS"] = value;}
		}
		public double[] InnerOffsetLimitRelStartBTS
		{
			get { return (double[])this.Table["InnerOffsetLimitRelStartBTS"];}
			set { this.Table["InnerOffsetLimitRelStartBTS"] = value;}
		}
		public double[] InnerOffsetLimitRelStopBTS
		{
			get { return (double[])this.Table["InnerOffsetLimitRelStopBTS"];}
			set { this.Table["InnerOffsetLimitRelStopBTS"] = value;}
		}
		public bool[] InnerOffsetLimitRelStopAutoBTS
		{
			get { return (bool[])this.Table["InnerOffsetLimitRelStopAutoBTS"];}
			set { this.Table["InnerOffsetLimitRelStopAutoBTS"] = value;}
		}
		//Inner Offset Range2(Outer)
		public bool[] InnerOffsetStateMS
		{
			get { return (bool[])this.Table["InnerOffsetStateMS"];}
			set { this.Table["InnerOffsetStateMS"] = value;}
		}
		public double[] InnerOffsetStartFrequencyMS
		{
			get { return (double[])this.Table["InnerOffsetStartFrequencyMS"];}
			set { this.Table["InnerOffsetStartFrequencyMS"] = value;}
		}
		public double[] InnerOffsetStopFrequencyMS
		{
			get { return (double[])this.Table["InnerOffsetStopFrequencyMS"];}
			set { this.Table["InnerOffsetStopFrequencyMS"] = value;}
		}
		public double[] InnerOffsetSweepTimeMS
		{
			get { return (double[])this.Table["InnerOffsetSweepTimeMS"];}
			set { this.Table["InnerOffsetSweepTimeMS"] = value;}
		}
		public bool[] InnerOffsetSweepTimeAutoMS
		{
			get { return (bool[])this.Table["InnerOffsetSweepTimeAutoMS"];}
			set { this.Table["InnerOffsetSweepTimeAutoMS"] = value;}
		}
		public double[] InnerOffsetResolutionBWMS
		{
			get { return (double[])this.Table["InnerOffsetResolutionBWMS"];}
			set { this.Table["InnerOffsetResolutionBWMS"] = value;}
		}
		public bool[] InnerOffsetResolutionBWAutoMS
		{
			get { return (bool[])this.Table["InnerOffsetResolutionBWAutoMS"];}
			set { this.Table["InnerOffsetResolutionBWAutoMS"] = value;}
		}
		public double[] InnerOffsetVideoBWMS
		{
			get { return (double[])this.Table["InnerOffsetVideoBWMS"];}
			set { this.Table["InnerOffsetVideoBWMS"] = value;}
		}
		public bool[] InnerOffsetVideoBWAutoMS
		{
			get { return (bool[])this.Table["InnerOffsetVideoBWAutoMS"];}
			set { this.Table["InnerOffsetVideoBWAutoMS"] = value;}
		}
		public double[] InnerOffsetVbwRbwRatioMS
		{
			get { return (double[])this.Table["InnerOffsetVbwRbwRatioMS"];}
			set { this.Table["InnerOffsetVbwRbwRatioMS"] = value;}
		}
		public bool[] InnerOffsetVbwRbwRatioAutoMS
		{
			get { return (bool[])this.Table["InnerOffsetVbwRbwRatioAutoMS"];}
			set { this.Table["InnerOffsetVbwRbwRatioAutoMS"] = value;}
		}

		public int[] InnerOffsetMeasBWMS
		{
			get { return (int[])this.Table["InnerOffsetMeasBWMS"];}
			set { this.Table["InnerOffsetMeasBWMS"] = value;}
		}
		public System.Enum[] InnerOffsetFreqDefineArray
		{
			get { return (System.Enum[])this.Table["InnerOffsetFreqDefineArray"];}
			set { this.Table["InnerOffsetFreqDefineArray"] = value;}
		}
		public double[] InnerOffsetLimitAbsStartMS
		{
			get { return (double[])this.Table["InnerOffsetLimitAbsStartMS"];}
			set { this.Table["InnerOffsetLimitAbsStartMS"] = value;}
		}
		public double[] InnerOffsetLimitAbsStopMS
		{
			get { return (double[])this.Table["InnerOffsetLimitAbsStopMS"];}
			set { this.Table["InnerOffsetLimitAbsStopMS"] = value;}
		}
		public bool[] InnerOffsetLimitAbsStopAutoMS
		{
			get { return (bool[])this.Table["InnerOffsetLimitAbsStopAutoMS"];}
			set { this.Table["InnerOffsetLimitAbsStopAutoMS"] = value;}
		}
		public double[] InnerOffsetLimitRelStartMS
		{
			get { return (double[])this.Table["InnerOffsetLimitRelStartMS"];}
			set { this.Table["InnerOffsetLimitRelStartMS"] = value;}
		}
		public double[] InnerOffsetLimitRelStopMS
		{
			get { return (double[])this.Table["InnerOffsetLimitRelStopMS"];}
			set { this.Table["InnerOffsetLimitRelStopMS"] = value;}
		}
		public bool[] InnerOffsetLimitRelStopAutoMS
		{
			get { return (bool[])this.Table["InnerOffsetLimitRelStopAutoMS"];}
			set { this.Table["InnerOffsetLimitRelStopAutoMS"] = value;}
		}
		/// <summary>
		/// Both inner fail masks, like the outer ones, must be stored as System.Enum[] arrays for
		/// their getters to succeed.
		/// </summary>
		public System.Enum[] InnerOffsetLimitFailMaskBTS
		{
			get { return (System.Enum[])this.Table["InnerOffsetLimitFailMaskBTS"];}
			set { this.Table["InnerOffsetLimitFailMaskBTS"] = value;}
		}
		public System.Enum[] InnerOffsetLimitFailMaskMS
		{
			get { return (System.Enum[])this.Table["InnerOffsetLimitFailMaskMS"];}
			set { this.Table["InnerOffsetLimitFailMaskMS"] = value;}
		}
		/// <summary>
		/// Seeded with ViewSelectionEnum.AbsPwrFreq, so this getter returns non-null on a fresh
		/// instance. After that, an enum of any type may be stored here.
		/// </summary>
		public System.Enum ViewSelection
		{
			get { return (System.Enum)this.Table["ViewSelection"];}
			set { this.Table["ViewSelection"] = value;}
		}
		public int ViewNumSelection
		{
			// Seeded with the boxed int 1. Unboxing to int fails if a caller stores another
			// numeric type, such as long or short, under this key.
			get { return (int)this.Table["ViewNumSelection"];}
			set { this.Table["ViewNumSelection"] = value;}
		}
	}
}
