/*
 * Holds the key strings for the diagnostic acquisition settings, each being its field's name
 * prefixed with "DiagAcq_".
 */
using System;

namespace BriroDor.Measurements
{
    public class NameStringDiagAcq
    {
        /// <summary>
        /// All fields are static readonly, so an instance carries no state.
        /// </summary>
        public NameStringDiagAcq()
        {
        }

        public static readonly String PhysicsSourceLocationType = "DiagAcq_PhysicsSourceLocationType";
        public static readonly String PhysicsSourceLocation = "DiagAcq_PhysicsSourceLocation";
        public static readonly String FileSourceNumber = "DiagAcq_FileSourceNumber";
        public static readonly String FileSourceName = "DiagAcq_FileSourceName";
        public static readonly String FileSourceNumberName = "DiagAcq_FileSourceNumberName";
        public static readonly String BaseDirectory = "DiagAcq_BaseDirectory";
        public static readonly String FileSourceLocation = "DiagAcq_FileSourceLocation";
        public static readonly String LanSourceLocation = "DiagAcq_LanSourceLocation";
        public static readonly String PhysicsSourceSimulationType = "DiagAcq_PhysicsSourceSimulationType";
        public static readonly String PhysicsSourceSignalInput = "DiagAcq_PhysicsSourceSignalInput";
    }
}
