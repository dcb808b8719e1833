/*
 * Sets up averaging state for the waveform measurement on top of AverageStateFactory. Both
 * constructors end in the three-argument one, which lets the base constructor finish and then
 * calls Initialize. Initialize makes RMS the average-type default and adds an average-type-auto
 * flag. It also labels and defaults the hardware time-averaging parameter, enables it from the IF
 * path helper, chooses its disabled message, and binds the auto flag's SCPI command.
 */
namespace BriroDor.Measurements.Waveform {
	using System;
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using Keysight.Ccl.Api.UI;
	using System.ComponentModel;

	[DesignerCategory("")]
	public class StateFactoryAverage : AverageStateFactory {
		IDataDictionary m_data = null;
		IBooleanParameter m_averageTypeAuto = null;

		/// <summary>
		/// Passes false for isHwAvgAvail.
		/// </summary>
		public StateFactoryAverage( IDataDictionary data, string measNode ) : this( data, measNode, false )  {
		}
		public StateFactoryAverage( IDataDictionary data, string measNode, bool isHwAvgAvail ) : base( data, measNode, isHwAvgAvail, null )  {
			m_data = data;
			this.Initialize();
		}
		private void Initialize() {
			// Setup Defaults
			this._averageType.DefaultValue = AverageStateFactory.AverageType.Rms;
			this._averageType.Value = this._averageType.DefaultValue;
			this._averageType.SaveRecallType = (Keysight.SA.Data.SaveRecallType)22;
			
			m_averageTypeAuto = new BooleanParameter();
			m_averageTypeAuto.Key = "Average Type Auto";
			// The chained assignment sets DefaultValue to true first, then copies it into Value.
			m_averageTypeAuto.Value = m_averageTypeAuto.DefaultValue = true;

		   	this._averageNumber.DisplayName = "Avg/Hold Number";

			this._hwAveraging.DefaultValue = 1;
			this._hwAveraging.Value = 1;
			this._hwAveraging.DisplayName = "Time Avg Number";
			this._hwAveraging.StepProvider = StepFactory.PPD( SequenceTypeEnum.ThreePPD );
            this._hwAveraging.RpgProvider = StepFactory.Fixed(1);

			this._hwAveraging.Enabled = IFPathStateHelpers.IsHWVectorAverageAvailable;
			var disabledErrorMsg = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
			// When hardware vector averaging is available, the IF-path message is replaced by the
			// generic not-available-in-current-config message; both the value and auto parameters
			// then share whichever message was chosen.
			if ( IFPathStateHelpers.IsHWVectorAverageAvailable ) {
				disabledErrorMsg = ApplicationResourceHelper.GetMessage( BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ErrMsgNotAvailableInCurrentConfig );
			}
			this._hwAveraging.DisabledErrorMessage = disabledErrorMsg;
			this._hwAveragingAuto.DisabledErrorMessage = disabledErrorMsg;

			// Called last because it binds m_averageTypeAuto, which must already exist.
			this.SetupScpiCommand();

		}

		protected void SetupScpiCommand() {
			String measNode  = "[:SENSe]:WAVeform";

			// [:SENSe]:WAVeform:AVERage:TYPE:AUTO ON, OFF, 1, or 0
			// [:SENSe]:WAVeform:AVERage:TYPE:AUTO?
			base.SetScpiCommand( m_averageTypeAuto, measNode + ":AVERage:TYPE:AUTO" );
		}



	}
}
