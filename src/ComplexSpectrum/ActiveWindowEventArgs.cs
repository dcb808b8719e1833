/*
 * Carries an active-window value as an event payload, set once by the constructor and read by
 * handlers through a public field.
 */
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.ComplexSpectrum {
	//=====================================================================================
	[DesignerCategory("")]
	public class ActiveWindowEventArgs : EventArgs {
		//=====================================================================================
		public ActiveWindowEnum ActiveWindow;

		//=====================================================================================
		public ActiveWindowEventArgs(ActiveWindowEnum activeWindow) {
			// The field is public and writable, so a handler can change the value that later
			// handlers see.
			this.ActiveWindow = activeWindow;
		}
	}
}
