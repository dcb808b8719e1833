namespace BriroDor.Measurements.Pulse
{
    using System.IO;
    /// <summary>
    /// A unit of data in an SDF file
    /// </summary>
    internal class SdfUnit : SdfRecord
    {
        /// <summary>
        /// The fixed length of the label string
        /// </summary>
        private const int LabelLength = 10;

        /// <summary>
        /// Gets or sets the unit label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the multiplying factor required to convert to system units
        /// </summary>
        public float Factor { get; set; }

        /// <summary>
        /// Gets or sets the Mass powered to the nth. Default = 0
        /// </summary>
        public sbyte Mass { get; set; }

        /// <summary>
        /// Gets or sets the Length powered to the nth. Default = 0
        /// </summary>
        public sbyte Length { get; set; }

        /// <summary>
        /// Gets or sets the Time powered to the nth. Default = 0
        /// </summary>
        public sbyte Time { get; set; }

        /// <summary>
        /// Gets or sets the Current powered to the nth. Default = 0
        /// </summary>
        public sbyte Current { get; set; }

        /// <summary>
        /// Gets or sets the Temperature powered to the nth. Default = 0
        /// </summary>
        public sbyte Temperature { get; set; }

        /// <summary>
        /// Gets or sets the Luminal intensity powered to the nth. Default = 0
        /// </summary>
        public sbyte LuminalIntensity { get; set; }

        /// <summary>
        /// Gets or sets the Mole powered to the nth. Default = 0
        /// </summary>
        public sbyte Mole { get; set; }

        /// <summary>
        /// Gets or sets the Plane angle powered to the nth. Default = 0
        /// </summary>
        public sbyte PlaneAngle { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // The field order and widths must match WriteValues exactly. A unit takes 22 bytes: a
            // 10-byte label, a 4-byte factor and eight 1-byte exponents.
            this.Label = ReadString(reader, LabelLength);
            this.Factor = ReadSingle(reader);
            // Each exponent is a signed power of one base dimension, so negative powers such as
            // per-second can be stored. The range is -128 to 127.
            this.Mass = ReadSByte(reader);
            this.Length = ReadSByte(reader);
            this.Time = ReadSByte(reader);
            this.Current = ReadSByte(reader);
            this.Temperature = ReadSByte(reader);
            this.LuminalIntensity = ReadSByte(reader);
            this.Mole = ReadSByte(reader);
            this.PlaneAngle = ReadSByte(reader);
        }

        /// <summary>
        /// Reads the unit from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        /// <returns>The read unit</returns>
        public static SdfUnit ReadUnit(BinaryReader reader)
        {
            // Units are embedded inside channel, scan-struct and scan-variable records, so this
            // reads the fields directly without a separate record header.
            SdfUnit unit = new SdfUnit();
            unit.ReadValues(reader);
            return unit;
        }

        /// <summary>
        /// Write the unit to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            // The label is written at a fixed 10 characters so that every following field stays at
            // the offset the reader expects.
            WriteValue(writer, this.Label, LabelLength);
            WriteValue(writer, this.Factor);
            WriteValue(writer, this.Mass);
            WriteValue(writer, this.Length);
            WriteValue(writer, this.Time);
            WriteValue(writer, this.Current);
            WriteValue(writer, this.Temperature);
            WriteValue(writer, this.LuminalIntensity);
            WriteValue(writer, this.Mole);
            WriteValue(writer, this.PlaneAngle);
        }

        /// <summary>
        /// A helper property to access the time unit values.
        /// </summary>
        public static SdfUnit TimeUnit
        {
            // Each call returns a new instance, so callers may change the result without affecting
            // later calls.
            get { return new SdfUnit() { Label = "s", Factor = 1, Time = 2 }; }
        }
        
        /// <summary>
        /// A helper property to access the invalid unit values.
        /// </summary>
        public static SdfUnit InvalidUnit
        {
            // This has an empty label but a factor of 1, so values multiplied by it stay
            // unchanged.
            get { return new SdfUnit() { Label = string.Empty, Factor = 1 }; }
        }

        /// <summary>
        /// A helper property to access the segment unit values.
        /// </summary>
        public static SdfUnit SegmentUnit
        {
            get { return new SdfUnit() { Label = "Segment", Factor = 1 }; }
        }

        /// <summary>
        /// A helper property to access the count unit values.
        /// </summary>
        public static SdfUnit CountUnit
        {
            get { return new SdfUnit() { Label = "count", Factor = 1 }; }
        }
    }
}
