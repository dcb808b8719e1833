using System;

namespace BriroDor.Measurements
{
	/// <summary>Delegate type for a muxable resource enable handler.</summary>
	/// <param name="sender">The object that sent the event.</param>
	/// <param name="args">Enable changed event args.</param>
	public delegate void EnableChangedEventHandler(object sender, EnableChangedEventArgs args);
}
