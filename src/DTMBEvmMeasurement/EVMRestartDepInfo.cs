using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
	/// <summary>
	/// Restart the measurement
	/// </summary>
	public class EVMRestartDepInfo : DependencyInfo
	{
		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// <remarks>
		/// <para>Make all data member assigments there since they will be needed for every method.</para>
		/// </remarks>
		/// </summary>
		/// <param name="aMeasurement">The measurement</param>
		public EVMRestartDepInfo(MeasurementBase aMeasurement)
			: base(m_superiors)
		{
			// The measurement passed in is the one that every later restart aborts and restarts.
			m_theMeasurement = aMeasurement;
			// The handlers are hooked to the parent application's preset events so that restarts
			// can be suppressed while a preset changes many settings at once.
			m_theMeasurement.ParentApplication.Presetting += (app_Presetting);
			m_theMeasurement.ParentApplication.Presetted += (app_Presetted);
		}

		/// <summary>
		/// <para>Equivalent to Restart.</para>
		/// </summary>
		public override void Adjust()
		{
			// During a preset every superior may fire in turn. Skipping here avoids a restart for
			// each change; the flag is cleared once the preset has finished.
			if (m_IsPresettingFlag)
			{
				return;
			}

				// Any change to one of the superiors listed below aborts the current run and
				// starts a new one.
				m_theMeasurement.AbortAndRestart();
		}
        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }
        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

		/// <summary>
		/// An array of object types that will be needed to fully configure this object.
		/// </summary>
		private static readonly Type[] m_superiors =
		{
			typeof (HeaderTypeDepInfo),
			typeof (RadioBWDepInfo),
			typeof (ModeDepInfo),
			typeof (DemodTypeDepInfo),
			typeof (PilotInsertionFlagDepInfo),
			typeof (AverageStateDepInfo),
			typeof (AverageNumberDepInfo),
			typeof (AverageModeDepInfo),
			typeof (NumDemodSymbolsDepInfo),
			typeof (EVMRefDepInfo),
			typeof (MirrorSpecFlagDepInfo),
			typeof (EqualizationFlagDepInfo),
			typeof (PNPhaseChangeFlagDepInfo),
			typeof (SymbolRateDepInfo),
			typeof (AccuracyDepInfo),
			typeof (OutofBandFilteringDepInfo),
			typeof (MERLimitDepInfo),
			typeof (SIRefDepInfo),
            typeof (PhNoiseOptDepInfo)
		};

        /// <summary>
        /// Set only between the Presetting and Presetted events.
        /// </summary>
        private bool m_IsPresettingFlag;
        private readonly MeasurementBase m_theMeasurement;
	}
}
