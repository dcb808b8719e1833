/*
 * Keeps the three meter detectors and the three trace detectors in allowed combinations, and
 * mirrors the meter detectors onto a parallel MAM detector array. The meter and trace entry points
 * read a detector array and an on/off array from the data dictionary and pass them to
 * CoupleDetector. CoupleDetector rebuilds each slot's member table from the other two active slots
 * and writes it back. Trace coupling is replaced by disabling all three trace detectors while a
 * multi-range stop-on-sweep scan, FM or remeasure is running. CoupleMeasureDetector copies the
 * meter members' enable state into the MAM members, so it reflects whatever meter coupling last
 * wrote.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.FrequencyScan;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements
{
	/// <summary>
	/// This File Contains Static Methods that Couple Detector Members available for emi.
	/// First Coupling is that the Detector for Meters and measure trace need to have common 
	/// detectors. 
	/// Additionally Certain combination of detector are 
	/// 1. Two EMI detectors + 1 Non-EMI detectors-> Allowed
	/// 2. Three EMI Detectors -> Not Allowed
	/// 3. All Non-Emi Detectors -> Allowed
	/// 
	/// </summary>
	public static class DetectorCoupling
	{
		public static readonly Enum[] DefaultMeterDetector = { Detector.Peak, Detector.QuasiPeak, Detector.EmiAverage };
		public static readonly Enum[] DefaultTraceDetector = { Detector.Peak, Detector.Peak, Detector.Peak };

		public static void CoupleMeterDetector(IDataDictionary data)
		{
			// CoupleDetector indexes slots 0 to 2, so both the detector array and the state array
			// need at least three elements.
			IEnumParameterArray<Detector> detector =
				data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);
			IBooleanParameterArray detectorState =
				data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
			CoupleDetector(detector, detectorState);
		}

		public static void CoupleTraceDetector(IDataDictionary data)
		{
			IEnumParameterArray<Detector> detector =
				data.SafeGet<IEnumParameterArray<Detector>>("Detector");
			IBooleanParameterArray detectorState =
				data.SafeGet<IBooleanParameterArray>("Trace Update");

			//Trace detector is also coupled with the non-fft points
			IBooleanParameter isTraceNotMeasured = data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);

			IBooleanParameter isFMStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
			IBooleanParameter isRemeasStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);

			IIntParameter rangeNumber = data.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
			IEnumParameter scanSeq = data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);

			ISAResourceManagerFactory rmf = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			ISAResourceManager rm = rmf.GetResourceManager("EMIReceiver");
			String mulScanError = rm.GetMessage("EMIReceiver.MultipleRangeScanning");
			String measRunningError = rm.GetMessage("EMIReceiver.MeasurementRunning");

			// Example: the scan is not stopped, the range number is 2 and the sequence is
			// StopsOnSweep, so all three trace detectors are disabled with the multi-range
			// message. This test comes first, so its message wins over the measurement-running
			// one.
			if (!isTraceNotMeasured.Value && rangeNumber.Value > 1
				&& (ScanSequence)scanSeq.Value == ScanSequence.StopsOnSweep)
			{
				//Coupling Trace For Non-fft Points
				ModifyEnableState(detector, false, mulScanError);
				// Returning here leaves the member tables as they were last coupled; they are not
				// rebuilt while the trace detectors are disabled.
				return;
			}
			else
				if (!isFMStopped.Value || !isRemeasStopped.Value)
				{
					//Coupling Trace For Non-Fft Points
					ModifyEnableState(detector, false, measRunningError);
					return;
				}
				else
				{
					// CoupleDetector changes only member tables and values, never the parameters'
					// Enabled flag, so a trace detector disabled above is not re-enabled by this
					// call.
					CoupleDetector(detector, detectorState);
				}
		}

		/// <summary>
		/// UTIL MEthod
		/// </summary>
		static void CoupleDetector(IEnumParameterArray<Detector> detector,
			IBooleanParameterArray detectorState)
		{
			//Array that stores index of detectors that need to be acted on for all combinations
			int[][] detTypeCoupling = {
				new int [2] {1,2},//Act on 1 & 2 for index 0
				new int [2] {0,2},//Act on 0 & 2 for index 1
				new int [2] {0,1},//Act on 0 & 1 for index 2
			};

			//couple detector
			for (int i = 0; i < 3; i++)
			{
				// These flags describe only the other two slots, and only those switched on, so
				// slot i is restricted by its neighbours and never by its own choice.
				bool isQPActive = false;
				bool isEmiAvgActive = false;
				bool isRmsAvgActive = false;
				bool isAverage = false;

				foreach (int activeDetIndex in detTypeCoupling[i])
				{
					// A slot that is switched off adds nothing, so turning a meter off frees the
					// choices for the other two.
					if (detectorState[activeDetIndex].Value)
					{
						//Coupling Detectors
						if (detector[activeDetIndex].Value == Detector.QuasiPeak)
						{
							isQPActive = true;
						}
						else
						{
							if (detector[activeDetIndex].Value == Detector.EmiAverage)
							{
								isEmiAvgActive = true;
							}
							else
							{

								if (detector[activeDetIndex].Value == Detector.RmsAverage)
								{
									isRmsAvgActive = true;
								}
								else
								{
									if (detector[activeDetIndex].Value == Detector.Average)
										isAverage = true;
								}
							}
						}
					}
				}

				//Detectors 
				int numberOfEmiDetectors = Convert.ToInt32(isQPActive);
				// This counts distinct EMI detector types among the other slots, and Average is
				// not counted. Two slots both on QuasiPeak give 1, not 2.
				numberOfEmiDetectors += Convert.ToInt32(isEmiAvgActive);
				numberOfEmiDetectors += Convert.ToInt32(isRmsAvgActive);

				// A fresh table with every member enabled is built for each slot, so restrictions
				// from an earlier coupling are cleared before the new ones are applied.
				EnumMemberInfoHashtable detectorMembers = GetDetectorMembers();

				ISAResourceManagerFactory rmf = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
				ISAResourceManager rm = rmf.GetResourceManager("EMIReceiver");

				// These resource messages become the DisabledErrorMessage of whichever members are
				// disabled below.
				string ThreeEmiMsg = rm.GetMessage("EMIReceiver.ThreeEMIDetectorsNotAllowed");
				string eaAndAverageDisableMsg = rm.GetMessage("EMIReceiver.EMIDetectorsAverageNotAllowed");

				//Disable EA & RMSA when Average Detector is enabled
				if (isAverage)
				{
					// Example: slot 1 is on Average, so slots 0 and 2 lose EmiAverage and
					// RmsAverage. The else branch is the mirror case, where an active EMI or RMS
					// average removes Average from the slot.
					DisableDetector(detector[i], detectorMembers, Detector.EmiAverage, eaAndAverageDisableMsg);
					DisableDetector(detector[i], detectorMembers, Detector.RmsAverage, eaAndAverageDisableMsg);
				}
				else
					if (isEmiAvgActive | isRmsAvgActive)
					{
						DisableDetector(detector[i], detectorMembers, Detector.Average, eaAndAverageDisableMsg);
					}

				//Disable
				if (numberOfEmiDetectors >= 2)
				{
					if (!isQPActive)
					{
						DisableDetector(detector[i], detectorMembers, Detector.QuasiPeak, ThreeEmiMsg);
					}
					else
						if (!isEmiAvgActive)
						{
							//disable EA
							DisableDetector(detector[i], detectorMembers, Detector.EmiAverage, ThreeEmiMsg);
						}
						else
							if (!isRmsAvgActive)
							{
								//Disable Rmsa
								DisableDetector(detector[i], detectorMembers, Detector.RmsAverage, ThreeEmiMsg);
							}
				}

				// Assigning the rebuilt table replaces the slot's whole member set, including
				// members that stayed enabled.
				detector[i].Members = detectorMembers;
			}
		}

		/// <summary>
		/// Common Members And Info For Detector Params
		/// </summary>
		public static EnumMemberInfoHashtable GetDetectorMembers()
		{
			// A new table is created on every call, so callers can change its members without
			// affecting any other parameter.
			EnumMemberInfoHashtable detectorMembers = new EnumMemberInfoHashtable();

			detectorMembers.Add(new EnumMemberInfo(Detector.Peak, "Peak", "POSitive", 2, true, true));
			detectorMembers.Add(new EnumMemberInfo(Detector.QuasiPeak, "Quasi Peak", "QPEak", 5, true, true));
			detectorMembers.Add(new EnumMemberInfo(Detector.EmiAverage, "Emi Average", "EAVerage", 6, true, true));
			detectorMembers.Add(new EnumMemberInfo(Detector.RmsAverage, "Rms Average", "RAVerage", 7, true, true));
			detectorMembers.Add(new EnumMemberInfo(Detector.NegativePeak, "Neg Peak", "NEGative", 3, true, true));
			detectorMembers.Add(new EnumMemberInfo(Detector.Average, "Average", "AVERage", 1, true, true));
			return detectorMembers;
		}

		/// <summary>
		/// This method Disables the Appropriate Detector Enum for the given parameter. For
		/// emi step, it is assumed that both trace and meters have common enum members
		/// </summary>
		private static void DisableDetector(IEnumParameter<Detector> param,
			EnumMemberInfoHashtable enumMember, Detector detType, string disabledMsg)
		{
			//Ensure that default value is set to a valid value
			if ((param.DefaultValue == Detector.QuasiPeak && detType == Detector.QuasiPeak)
				|| (param.DefaultValue == Detector.EmiAverage && detType == Detector.EmiAverage))
			{
				// Only the QuasiPeak and EmiAverage defaults are moved to Peak. The value check
				// below covers all four types that can be disabled.
				param.DefaultValue = Detector.Peak;
			}

			//Ensure that Detector Param has legal value
			if ((param.Value == Detector.QuasiPeak && detType == Detector.QuasiPeak)
				|| (param.Value == Detector.EmiAverage && detType == Detector.EmiAverage)
				|| (param.Value == Detector.RmsAverage && detType == Detector.RmsAverage)
				|| (param.Value == Detector.Average && detType == Detector.Average))
			{
				// Example: the slot holds RmsAverage while the others use QuasiPeak and
				// EmiAverage, so its value becomes Peak. Peak is never passed as detType, so it
				// stays a valid fallback.
				param.Value = Detector.Peak;
			}

			//Disable detector from enumMember list
			EnumMemberInfo enumInfo = enumMember[detType];

			// This changes the caller's table, which takes effect only when CoupleDetector assigns
			// it to the parameter. The lookup relies on GetDetectorMembers containing every
			// detType that is passed in.
			enumInfo.DefaultEnableState = false;
			enumInfo.DisabledErrorMessage = disabledMsg;
		}

		//This Method Sets The Enable State on All Detector Enum 
		public static void ModifyEnableState(IEnumParameterArray<Detector> detector,
			bool enabled, string disabledMsg = "")
		{
			for (int i = 0; i < 3; i++)
			{
				detector[i].Enabled = enabled;

				if (enabled) //Enable Members
				{
					// Enabling resets every member listed by GetDetectorMembers, both Enabled and
					// DefaultEnableState. Disabling leaves the members untouched and only sets the
					// parameter-level message.
					foreach (EnumMemberInfo info in GetDetectorMembers().GetEnumMemberInfo())
					{
						detector[i].Members[info.EnumValue].Enabled = enabled;
						detector[i].Members[info.EnumValue].DefaultEnableState = enabled;
					}
				}
				else
				{
					detector[i].DisabledErrorMessage = disabledMsg;
				}
			}
		}

		public static void EnableDetectorMamMembers(IEnumParameterArray<DetectorMAM> detector)
		{
			bool enabled = true;

			for (int i = 0; i < 3; i++)
			{
				detector[i].Enabled = enabled;

				foreach (DetectorMAM enummem in Enum.GetValues(typeof(DetectorMAM)))
				{
					// The null check skips DetectorMAM values that have no entry in a slot's
					// member table.
					if (detector[i].Members[enummem] != null)
						detector[i].Members[enummem].Enabled = enabled;
				}
			}
		}

		/// <summary>
		/// When certain detectors are selected, EmcEmiUISTandardState has to be 
		/// Changed to MilCert
		/// </summary>
		public static void CoupleEmcStandard(IDataDictionary data,
			IEnumParameterArray<Detector> detector, int indexThatChanged)
		{
			IEnumParameter emcstd = data.SafeGet<IEnumParameter>(Names.EmcStandard);

			Detector[] emiDet = { Detector.QuasiPeak, Detector.EmiAverage, Detector.RmsAverage };

			bool isEmiDetector = false;
			foreach (Detector det in emiDet)
			{
				// Example: the changed slot is set to RmsAverage under another standard, so the
				// standard becomes CisprMilCert. Peak, NegativePeak and Average leave the standard
				// as it is.
				if (detector[indexThatChanged].Value == det)
				{
					isEmiDetector = true;
				}
			}

			if (isEmiDetector && (EmcStandard)emcstd.Value != EmcStandard.CisprMilCert)
			{
				//Change EMC Standard to CisprMilCert
				emcstd.Value = EmcStandard.CisprMilCert;
			}
		}

		public static void ChangeMetersToMeasureDetectors(IDataDictionary data, int index)
		{
			IBooleanParameterArray emiSignalState =
				data.SafeGet<IBooleanParameterArray>(Names.BargraphState);   //EmiSignalStateUI
			IEnumParameterArray<Detector> emiSignalDetector =
				data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);  //EmiSignalDetectorUI
			IEnumParameterArray<DetectorMAM> emiSigDetector =
				data.SafeGet<IEnumParameterArray<DetectorMAM>>("MAMDetector");	//EmiSigDetector

			// DetectorMAM.None stands for a meter that is switched off. Any other value turns the
			// meter on and maps it to its Detector equivalent.
			if (emiSigDetector[index].Value == DetectorMAM.None)
			{
				emiSignalState[index].Value = false;
			}
			else
			{
				emiSignalState[index].Value = true;
				emiSignalDetector[index].Value = GetDetectorEquivalent(emiSigDetector[index].Value);
			}
		}

		public static void ChangeMeasureToMetersDetectors(IDataDictionary data, int index)
		{
			IBooleanParameterArray emiSignalState =
				data.SafeGet<IBooleanParameterArray>(Names.BargraphState);   //EmiSignalStateUI
			IEnumParameterArray<Detector> emiSignalDetector =
				data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);  //EmiSignalDetectorUI
			IEnumParameterArray<DetectorMAM> emiSigDetector =
				data.SafeGet<IEnumParameterArray<DetectorMAM>>("MAMDetector");	//EmiSigDetector

			// This is the reverse direction: an off meter becomes None, and an on meter maps its
			// Detector to the MAM equivalent.
			if (!emiSignalState[index].Value)
			{
				emiSigDetector[index].Value = DetectorMAM.None;
			}
			else
			{
				emiSigDetector[index].Value = GetDetectorMamEquivalent(emiSignalDetector[index].Value);
			}
		}

		/// <summary>
		/// MDS - Coupling Detectors for measure trace
		/// </summary>
		/// <param name="data"></param>
		public static void CoupleMeasureDetector(IDataDictionary data, int index)
		{
			//MAM detector coupling; each detector is coupled separately
			IEnumParameterArray<Detector> detector = data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);
			IEnumParameterArray<DetectorMAM> detectorMam = data.SafeGet<IEnumParameterArray<DetectorMAM>>("MAMDetector");

			// The default is set to Peak before the copy, so it never points at a member the copy
			// disables. CoupleDetector never disables Peak.
			PrepareForFactoryDefaultValueDisable(detectorMam[index]);
			CopyDetectorMembersEnableState(detector[index].Members, detectorMam[index].Members);
			// The factory default returns only if its member is still enabled after the copy;
			// otherwise the default stays Peak.
			RestoreFactoryDefaultValue(detectorMam, index);
		}

		public static void CoupleMeasureDetector(IDataDictionary data)
		{
			// This runs the per-slot overload once for each meter, for BARGRAPH_NUM slots.
			for (int i = 0; i < FreqScanMeasurement.BARGRAPH_NUM; i++)
			{
				CoupleMeasureDetector(data, i);
			}
		}

		private static void RestoreFactoryDefaultValue(IEnumParameterArray<DetectorMAM> mamDetArray, int index)
		{
			if (mamDetArray[index].GetEnumMemberInfo(
					EmiSignalListStateFactory.DEFAULT_MAM_DETECTOR[index]).Enabled)
			{
				//Restore The factory Default
				mamDetArray[index].DefaultValue = EmiSignalListStateFactory.DEFAULT_MAM_DETECTOR[index];
			}
		}

		private static void PrepareForFactoryDefaultValueDisable(IEnumParameter<DetectorMAM> mamDet)
		{
			mamDet.DefaultValue = DetectorMAM.Peak;
		}

		private static void CopyDetectorMembersEnableState(
			EnumMemberInfoHashtable detHash, EnumMemberInfoHashtable detMamHash)
		{
			var allMember = detHash.GetEnumMemberInfo();
			foreach (EnumMemberInfo det in allMember)
			{
				// Only members present in the meter table are copied. An enabled member does not
				// clear a disabled message left by an earlier copy.
				DetectorMAM newDetMax = GetDetectorMamEquivalent((Detector)det.EnumValue);

				if (!det.Enabled)
				{
					detMamHash[newDetMax].Enabled = false;
					// The meter member's message is carried over, so the MAM parameter reports the
					// same reason, such as the three-EMI rule.
					detMamHash[newDetMax].DisabledErrorMessage = det.DisabledErrorMessage;
				}
				else
				{
					detMamHash[newDetMax].Enabled = true;
				}
			}
		}

		private static DetectorMAM GetDetectorMamEquivalent(Detector detector)
		{
			switch (detector)
			{
				case Detector.Average: return DetectorMAM.Average;
				case Detector.NegativePeak: return DetectorMAM.NegativePeak;
				case Detector.QuasiPeak: return DetectorMAM.QuasiPeak;
				case Detector.EmiAverage: return DetectorMAM.EmiAverage;
				case Detector.RmsAverage: return DetectorMAM.RmsAverage;
				// Peak and any value not listed map to Peak, so the six detectors in
				// GetDetectorMembers map back and forth without change.
				default: return DetectorMAM.Peak;
			}
		}

		public static Detector GetDetectorEquivalent(DetectorMAM detectorMam)
		{
			switch (detectorMam)
			{
				case DetectorMAM.Average: return Detector.Average;
				case DetectorMAM.NegativePeak: return Detector.NegativePeak;
				case DetectorMAM.QuasiPeak: return Detector.QuasiPeak;
				case DetectorMAM.EmiAverage: return Detector.EmiAverage;
				case DetectorMAM.RmsAverage: return Detector.RmsAverage;
				// DetectorMAM.None also falls through to Peak, which is why
				// ChangeMetersToMeasureDetectors checks for None before calling this.
				default: return Detector.Peak;
			}
		}
	}
}
