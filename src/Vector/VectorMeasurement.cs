using System;
using BriroDor.Measurements.VSA;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Xsa.Measurement.Core;
using Agilent.Physics;
using Keysight.SA.Data;
using BriroDor.Serialize;

namespace BriroDor.Measurements.Vector
{
	/// <summary>
	/// Implements the Vector Analysis measurement.
	/// </summary>
	public class VectorMeasurement : VsaMeasurementBase
	{
		#region Constructors
		/// <summary>
		/// Constructs a Vector Measurement.
		/// </summary>
		/// <param name="phys">
		///		Physics factory to be used by measurement used to generate
		///		<see cref="PhysicsRequest"/> objects for communication
		///		with Acquisition (Instrument IO) thread.
		/// </param>
		/// <param name="parentApp">
		///		Reference to the instrument's core software.
		///		This is where you request user interface services, etc.
		/// </param>
		/// <param name="msgService">
		///		Instrument-level message service that receives messages from measurements
		/// </param>
		public VectorMeasurement(PhysicsRequestFactory phys, 
			IApplication parentApp, 
			IMessageService msgService, 
			VsaBaseMeasConfig measConfig) 
			: base( phys,
			parentApp,
			msgService,
			"Vector Analysis", // compatible applications
			MeasName,
			"VECTor", // default UI file identifier
			measConfig)
		{
			// Same help context as the WIMAX measurement.
			HelpContext = 23212;
		}
		#endregion Constructors

		#region SA Measurement method overrides
		/// <summary>
		/// We want to retain the input attenuation so that the user doesn't get a surprise
		/// when he preset.
		/// </summary>
		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);

			// so that preset doesn't reset the attenuation the way it normally does
			// we'll preset it (snapshot will be restored by packaging code later).
			IParameter parm = 
				this.DataDictionary[NameStringMeas.InputSpan] as IParameter;
			if (parm != null)
			{
				// Casting e to SaveRecallTypeArgs assumes the base always raises presetting with
				// that type; any other args type throws here.
				if (((e as SaveRecallTypeArgs).Type & (SaveRecallType.Preset | SaveRecallType.PartialPreset)) != 0)
				{
					// Presetting here lets the snapshot taken later be the value that packaging
					// restores afterward.
					parm.Preset();
				}
			}
		}
		/// <summary>Create the custom state factory that will catch the applicable softkeys used by this
		/// measurement, and add it manager.</summary>
		protected override void CreateStateFactory(StateFactoryManager factoryManager)
		{
			base.CreateStateFactory(factoryManager);
			// True is passed through to the manager unchanged; its meaning is set by
			// StateFactoryManager.
			factoryManager.Add(new VectorStateFactory(this), true);
		}
		#endregion SA Measurement method overrides

		#region VSA measurement method overrides

		/// <summary>add uW path to base class functionality</summary>
		public override bool UWPathControlEnabled
		{
			// Turns on microwave path control for this measurement.
			get { return true;}
		}

		/// <summary>Vector has it's own optimization scheme</summary>
		public override PhNoiseOptHwParmType PhNoiseOptDefault
		{get { return BriroDor.Measurements.VSA.PhNoiseOptHwParmType.WideOffset; }}
		#endregion VSA measurement method overrides

		/// <summary>The name of the measurement's class.</summary>
		public static readonly string MeasName = "Vector";
	}
}
