using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// This class supports dependency on the <see cref="AnalogOutDemodTypeDepInfo"/> and <see cref="DetectorDepInfo"/> classes.
	/// </summary>
	public class FreqScanAnalogOutConflictDepInfoEngine : AnalogOutConflictDepInfo.ActionEngine
	{
		private IEnumParameter m_demodType;
		private IEnumParameterArray m_det;
		private IBooleanParameterArray m_traceUpdate;

		/// <summary>
		/// Constructor
		/// </summary>
		public FreqScanAnalogOutConflictDepInfoEngine(IDataDictionary data)
            : base(data)
		{
			m_demodType = data["DemodType"] as IEnumParameter;

			m_det = data[Names.BargraphDetector] as IEnumParameterArray;

			m_traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");
		}

		/// <summary>
		/// Adjust method
		/// </summary>
		public override void Adjust()
		{
            DemodType demodType = (DemodType)m_demodType.Value;
			if(demodType == DemodType.QuasiPeak)
			{
				//if either trace has quasi-peaks detected, abort
				MeasEnumSupportLevel supportLevel = MeasEnumSupportLevel.Drawing;
				// One updating trace whose detector conflicts is enough to raise the whole table
				// to PwrOnError; with no conflict, or no traces, the level stays Drawing.
				for(int traceIndex = 0; traceIndex < m_det.Size; traceIndex++)
				{
					if(DetectorConflict(traceIndex))
					{
						supportLevel = MeasEnumSupportLevel.PwrOnError;
						break;
					}
				}
				SetMeasSupportLevel(supportLevel);
			}
			else//auto/max peak, all params valid for all available traces
			{
				// Non-quasi-peak demod types put no restriction on detectors, so every mode is
				// fully supported.
				SetMeasSupportLevel(MeasEnumSupportLevel.PwrOn);
			}

			// The support table must be filled before the base Adjust reads it.
			base.Adjust();
		}

		/// <summary>
		/// returns true if the detector for the particular traceIndex
		/// is a possible source of conflict
		/// </summary>
		/// <param name="traceIndex"></param>
		/// <returns></returns>
		private bool DetectorConflict(int traceIndex)
		{
			bool result = false;
			// Traces not being updated never count as a conflict, whatever detector they hold.
			if(m_traceUpdate[traceIndex].Value)//don't check traces not being updated
			{
				Detector detector = (Detector)m_det[traceIndex].Value;

				result = PossibleDetectorConflict(detector);
			}
			return result;
		}

		/// <summary>
		/// Helper (common) method sets up the MeasSupportTable deviation for the requested support level
		/// </summary>
		/// <param name="supportLevel"></param>
		private void SetMeasSupportLevel(MeasEnumSupportLevel supportLevel)
		{
			//first 3 AnalogOutModes require trace math be OFF, so support all params (sweep time, show,
			//detector, and average) when these modes selected
			//not yet anyway...
			//but, not supporting exiting in 'conflict' modes here doesn't mean that
			//sweep time, show, detector, and average are never placed in conflict
			//when one of these modes selected.  See FreqScanTraceMathConflictDepInfo engine
			//where you'll see that when these modes are exited, let's say, because trace math is turned on
			//then sweep time, etc. will be placed into a conflict because they have to be in order to
			//support the mode that's exiting (actually just the first 3 modes)
			//on the other hand, quasi peak mode doesn't require trace math to be OFF
			//but, it does restrict the setting of trace detector to QP if the trace in question is being updated
			//hence, quasi peak will support (is compatible with) all params (sweep time, show,
			//detector, and avg) when trace math ON/OFF AND traces are NOT being updated.
			//so, this support level is same for all modes
			base.MeasSupportTable[AnalogOutMode.AmModulation].SupportLevel = supportLevel;
			// The same level goes to all three modes; the other analog out modes are left as the
			// base set them.
			base.MeasSupportTable[AnalogOutMode.FmModulation].SupportLevel = supportLevel;
			base.MeasSupportTable[AnalogOutMode.PulseVideo].SupportLevel = supportLevel;
		}//end SetMeasSupportLevel method

		/// <summary>
		/// Gets the value of the demod type parameter
		/// </summary>
		public IEnumParameter DemodTypeParam
		{
			get
			{
				return m_demodType;
			}
		}
		/// <summary>
		/// implements additional superiors needed for proper dependency resolution.  Don' need to list base class superiors
		///(<see cref="AnalogOutConflictDepInfo"/> does implement additional superiors, but they are NOT required
		// anymore, because what they had to from this class is now native - no need to have them
		// here in the additional superiors.  But, <see cref="DetectorDepInfo"/> does effect the result of this
		// class's update and should be included.
		/// </summary>
		public static readonly Type[] AdditionalSuperiors = new Type[]
            {
            typeof(AnalogOutDemodTypeDepInfo),
            typeof(DetectorDepInfo)
		};

    }//end FreqScanAnalogOutConflictDepInfoEngine class
}
