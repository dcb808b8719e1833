using System.IO;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Represents a window in a channel header in an SDF file
    /// </summary>
    internal class SdfWindow : SdfRecord
    {
        /// <summary>
        /// Gets or sets the window type
        /// </summary>
        public short Type { get; set; }

        /// <summary>
        /// Gets or sets the data correction mode
        /// </summary>
        public short CorrectionMode { get; set; }

        /// <summary>
        /// Gets or sets the bandwidth when used in correction
        /// </summary>
        public float Bandwidth { get; set; }

        /// <summary>
        /// Gets or sets the time constant when used as correction
        /// </summary>
        public float TimeConstant { get; set; }

        /// <summary>
        /// Gets or sets the truncation amount when used as correction
        /// </summary>
        public float Truncation { get; set; }

        /// <summary>
        /// Gets or sets the wideband correction factor used
        /// </summary>
        public float WideBandCorrectionFactor { get; set; }

        /// <summary>
        /// Gets or sets the narrowband correction factor used
        /// </summary>
        public float NarrowBandCorrectionFactor { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // A window occupies 24 bytes: two shorts followed by five floats.
            this.Type = ReadInt16(reader);
            this.CorrectionMode = ReadInt16(reader);
            this.Bandwidth = ReadSingle(reader);
            this.TimeConstant = ReadSingle(reader);
            this.Truncation = ReadSingle(reader);
            this.WideBandCorrectionFactor = ReadSingle(reader);
            this.NarrowBandCorrectionFactor = ReadSingle(reader);
        }

        /// <summary>
        /// Reads the window from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        /// <returns>The read window</returns>
        public static SdfWindow ReadWindow(BinaryReader reader)
        {
            // Windows are embedded in channel headers, so the values are read directly without a
            // record header.
            SdfWindow window = new SdfWindow();
            window.ReadValues(reader);
            return window;
        }

        /// <summary>
        /// Write the window to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            // No base header is written here, unlike the top-level records. The window is written
            // inline inside the channel header.
            WriteValue(writer, this.Type); 
            WriteValue(writer, this.CorrectionMode);
            WriteValue(writer, this.Bandwidth); 
            WriteValue(writer, this.TimeConstant);
            WriteValue(writer, this.Truncation); 
            WriteValue(writer, this.WideBandCorrectionFactor); 
            WriteValue(writer, this.NarrowBandCorrectionFactor);
        }
    }
}
