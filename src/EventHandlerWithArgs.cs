using System;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Delegate type for a generic event handler with arguments.
	/// </summary>
	/// <param name="sender">The object sending the event.</param>
	/// <param name="e">The arguments for the event.</param>
	public delegate void EventHandlerWithArgs(object sender, System.EventArgs e);
}
