// Stand-in for the host platform's command (SCPI) and UI layer: InstrumentException (Keysight.Ccl.Api).
using System;

namespace Keysight.Ccl.Api
{
    // An error that a command reports with its SCPI status number.
    public class InstrumentException : Exception
    {
        public InstrumentException(ScpiStatusNumber statusNumber) : base(statusNumber.ToString()) { StatusNumber = statusNumber; }
        public InstrumentException(ScpiStatusNumber statusNumber, Exception innerException) : base(innerException?.Message ?? statusNumber.ToString(), innerException) { StatusNumber = statusNumber; }
        public InstrumentException(ScpiStatusNumber statusNumber, object message, params object[] args)
            : base(args == null || args.Length == 0 ? Convert.ToString(message) : string.Format(Convert.ToString(message), args)) { StatusNumber = statusNumber; }
        public InstrumentException(BriroDor.Application.SAScpiStatusNumber statusNumber) : base(statusNumber.ToString()) { SAStatusNumber = statusNumber; }
        public InstrumentException(BriroDor.Application.SAScpiStatusNumber statusNumber, Exception innerException) : base(innerException?.Message ?? statusNumber.ToString(), innerException) { SAStatusNumber = statusNumber; }
        public ScpiStatusNumber StatusNumber { get; set; }
        public BriroDor.Application.SAScpiStatusNumber? SAStatusNumber { get; set; }
    }
}
