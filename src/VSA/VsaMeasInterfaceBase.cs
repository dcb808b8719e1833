using System.Diagnostics;

namespace BriroDor.Measurements.VSA
{
	/// <summary>
	/// Provides infrastructure for all VSA measurement interface classes.
	/// </summary>
    public class VsaMeasInterfaceBase
    {
		private static TraceSwitch _trace = new TraceSwitch("VsaMeasInterfaceBase", "trace switch for all VSA meas interface classes");
		private string _scpiName = "";

		/// <summary>Reroute all calls to VsaMeasurementSuper.TracePrint. See VsaMeasurementSuper.</summary>
		protected static void TracePrint(object obj, TraceLevel level, int indent, string msg, params object[] args)
		{
			// Every overload ends here, so all interface classes share one trace switch.
			VsaMeasurementSuper.TracePrint(_trace, obj, level, indent, "", msg, args);
		}
		/// <summary>Reroute all calls to VsaMeasurementSuper.TracePrint. See VsaMeasurementSuper.</summary>
		protected static void TracePrint(object obj, TraceLevel level, int indent, string category, string msg, params object[] args)
		{
			VsaMeasurementSuper.TracePrint(_trace, obj, level, indent, category, msg, args);
		}
		/// <summary>Forwards to (object) variant with 'this' as the object.</summary>
		protected void TracePrint(TraceLevel level, string msg, params object[] args)
		{
			TracePrint(this, level, 0, msg, args);
		}
		/// <summary>Forwards to (object) variant with 'this' as the object.</summary>
		protected void TracePrint(TraceLevel level, string category, string msg, params object[] args)
		{
			// With no format arguments, the object name becomes the category and the category text
			// is moved into the message position.
			if (args.Length == 0)
			{
				// switch format so the message itself is the main category
				TracePrint(this, level, 0, _scpiName, category, new object[]{msg});
				return;
			}
			TracePrint(this, level, 0, category, msg, args);
		}

		/// <summary>Forwards to (object) variant with 'this' as the object.</summary>
		protected void TracePrint(TraceLevel level, int indent, string msg, params object[] args)
		{
			TracePrint(this, level, indent, msg, args);
		}
		/// <summary>Forwards to (object) variant with 'this' as the object.</summary>
		protected void TracePrint(TraceLevel level, int indent, string category, string msg, params object[] args)
		{
			if (args.Length == 0)
			{
				// switch format so the message itself is the main category
				TracePrint(this, level, indent, _scpiName, category, new object[]{msg});
				return;
			}
			TracePrint(this, level, indent, category, msg, args);
		}

		/// <summary>Sets the scpi name used for default meas tracing</summary>
		/// <param name="scpiName">Probably the class name of the derived class instance should be passed in.</param>
		protected VsaMeasInterfaceBase(string scpiName)
		{
			_scpiName = scpiName;
		}
    }
}
