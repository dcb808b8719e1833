namespace BriroDor.Measurements.Pulse
{
    using System.IO;

    /// <summary>
    /// Represents a channel header in an SDF file
    /// </summary>
    internal class SdfChannelHeader : SdfRecord
    {
        /// <summary>
        /// The fixed length of the label string
        /// </summary>
        private const int LabelLength = 30;

        /// <summary>
        /// The fixed length of the module identifier string
        /// </summary>
        private const int ModuleIdLength = 12;

        /// <summary>
        /// The fixed length of the module serial number string
        /// </summary>
        private const int SerialNumberLength = 12;

        /// <summary>
        /// The fixed length of the internal unit label string
        /// </summary>
        private const int InternalUnitLabelLength = 10;

        /// <summary>
        /// The fixed length of the  mainframe identifier string
        /// </summary>
        private const int MainframeIdLength = 60;

        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.ChannelHeader; } }

        /// <summary>
        /// Gets or sets the record size
        /// </summary>
        public override int RecordSize
        {
            // The size is fixed at 292 bytes and the setter ignores assignments, so a size read
            // from the file cannot change it.
            get { return 292; }
            set { }
        }

        /// <summary>
        /// Gets or sets the index of this record
        /// </summary>
        public int UniqueRecordPointer { get; set; }

        /// <summary>
        /// Gets or sets the channel label assigned by the final host application
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        ///  Gets or sets the module identifier of the host module
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        ///  Gets or sets the serial number of the module
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        ///  Gets or sets the window function applied to a data record
        /// </summary>
        public SdfWindow Window { get; set; }

        /// <summary>
        ///  Gets or sets the weighting mode for spectrum averaging
        /// </summary>
        public short Weight { get; set; }

        /// <summary>
        ///  Gets or sets the old trigger start time, relative to beginning of capture
        /// </summary>
        public float DelayOld { get; set; }

        /// <summary> 
        ///  Gets or sets the  range
        /// </summary>
        public float Range { get; set; }

        /// <summary>
        ///  Gets or sets the time or frequency order   
        /// </summary> 
        /// <remarks>0->1(Ascending), 1->-1(Descending)</remarks>
        public short Direction { get; set; }

        /// <summary>
        ///  Gets or sets the actual number of points acquired in a data record  
        /// </summary>
        public short PointNumer { get; set; }

        /// <summary>
        ///  Gets or sets the coupling   
        /// </summary>
        /// <remarks>0 -> 1(AC), 1 -> 2(DC)</remarks>
        public short Coupling { get; set; }

        /// <summary>
        ///  Gets or sets indicates a range overload condition
        /// </summary>
        public short Overloaded { get; set; }

        /// <summary>
        ///  Gets or sets the internal unit label
        /// </summary>
        public string InternalUnitLabel { get; set; }

        /// <summary>
        /// Gets or sets the engineering unit, including conversion factor
        /// </summary>
        public SdfUnit EngineeringUnit { get; set; }

        /// <summary>
        ///  Gets or sets the internal engineering unit
        /// </summary>
        public float InternalEngineeringUnit { get; set; }

        /// <summary>
        ///  Gets or sets the input impedance was set from 50 
        /// </summary>
        public float InputImpedance { get; set; }

        /// <summary>
        ///  Gets or sets the extended channel attribute bits
        /// </summary>
        /// <remarks> value = 0x0020 - Was designed for 10 MHz reference and 68 channels and later ignored
        ///                  value = 0x0080 - look at external ref if true or use internal ref if false (not recorded currently)</remarks>
        public short ChannelAttribute { get; set; }

        /// <summary>
        ///  Gets or sets a flag indicating that this channel is alias protected
        /// </summary>
        public bool IsAliasProtected { get; set; }

        /// <summary>
        ///  Gets or sets a flag indicating whether the channel was from a digital hardware channel
        /// </summary>
        public bool IsDigital { get; set; }

        /// <summary>
        ///  Gets or sets a channel scale factor due to data reducation 
        /// </summary>
        public double ChannelScale { get; set; }

        /// <summary>
        ///  Gets or sets the channel offset due to data reduction 
        /// </summary>
        public double ChannelOffset { get; set; }

        /// <summary>
        ///  Gets or sets the time start of the channel
        /// </summary>
        public double GateBegin { get; set; }

        /// <summary>
        ///  Gets or sets the time end of the channel 
        /// </summary>
        public double GateEnd { get; set; }

        /// <summary>
        ///  Gets or sets the triggering time delay
        /// </summary>
        public double UserDelay { get; set; }

        /// <summary>
        ///  Gets or sets the total trigger system delay introduced by host and module
        /// </summary>
        public double Delay { get; set; }

        /// <summary>
        ///  Gets or sets the center frequency or 0.0 
        /// </summary>
        public double CarrierFrequency { get; set; }

        /// <summary>
        ///  Gets or sets the module input 1 or 2 for 89410A   
        /// </summary>
        public short ChannelNumber { get; set; }

        /// <summary>
        ///  Gets or sets the mapping to module 1 to 4  
        /// </summary>
        /// <remarks>
        /// 1-4 -> 1 the channel number  
        /// 5-8 -> 2 the channel number  
        /// 9-12 -> 3 the channel number  
        /// 13-16 -> 4 the channel number  
        /// 17-20 -> 5 the channel number  
        /// 21-24 -> 6 the channel number  
        /// 25-28 -> 7 the channel number  
        /// 29-32 -> 8 the channel number  
        /// 33-36 -> 9 the channel number  
        /// 37-40 -> 10 the channel number  
        /// 41-44 -> 11 the channel number  
        /// 45-48 -> 12 the channel number  
        /// 49-52 -> 13 the channel number  
        /// 53-56 -> 14 the channel number  
        /// 57-60 -> 15 the channel number  
        /// 61-68 -> 16 the channel number 
        /// </remarks>
        public short ChannelModule { get; set; }

        /// <summary>
        ///  Gets or sets the mapping of the channels to different mainframes 
        /// </summary>
        /// <remarks>
        /// 1–16: main1 channel 1 to 16
        /// 17–32: main2 channel 1 to 16
        /// 33–48: main3 channel 1 to 16
        /// 49–64: main4 channel 1 to 16
        /// 65–68: main5 channel 1 to 4
        /// 69–72: main6 channel 1 to 4
        /// 73–76: main7 channel 1 to 4
        /// 77–80: main8 channel 1 to 4
        /// </remarks>
        public int ChannelMainframe { get; set; }

        /// <summary>
        ///  Gets or sets the mainframe identifier of the host mainframe 
        /// </summary>
        public string MainframeId { get; set; }

        /// <summary>
        ///  Gets or sets the range offset 
        /// </summary>
        public double RangeOffset { get; set; }

        /// <summary>
        ///  Gets or sets the user phase 
        /// </summary>
        public double UserPhase { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // The field order and fixed string lengths here define the layout of the record.
            // Changing either shifts every later field, and WriteValues must change with it.
            this.UniqueRecordPointer = ReadInt32(reader);
            this.Label = ReadString(reader, LabelLength);
            this.ModuleId = ReadString(reader, ModuleIdLength);
            this.SerialNumber = ReadString(reader, SerialNumberLength);
            // The window is read inline as 24 bytes (two shorts and five floats), with no record
            // header of its own.
            this.Window = SdfWindow.ReadWindow(reader);

            // Weight follows directly after the window bytes, so the window layout must stay fixed
            // for this to line up.
            this.Weight = ReadInt16(reader);
            this.DelayOld = ReadSingle(reader);
            this.Range = ReadSingle(reader);
            this.Direction = ReadInt16(reader);
            this.PointNumer = ReadInt16(reader);
            this.Coupling = ReadInt16(reader);
            this.Overloaded = ReadInt16(reader);
            // The internal unit label is a fixed 10-byte string, separate from the 10-byte label
            // inside EngineeringUnit that is read next.
            this.InternalUnitLabel = ReadString(reader, InternalUnitLabelLength);
            // The engineering unit is read inline as 22 bytes through SdfUnit.
            this.EngineeringUnit = SdfUnit.ReadUnit(reader);
            this.InternalEngineeringUnit = ReadSingle(reader);
            this.InputImpedance = ReadSingle(reader);
            this.ChannelAttribute = ReadInt16(reader);
            // Each flag is read as a boolean value between the attribute short and the 8-byte
            // doubles.
            this.IsAliasProtected = ReadBoolean(reader);
            this.IsDigital = ReadBoolean(reader);
            this.ChannelScale = ReadDouble(reader);
            this.ChannelOffset = ReadDouble(reader);
            this.GateBegin = ReadDouble(reader);
            this.GateEnd = ReadDouble(reader);
            this.UserDelay = ReadDouble(reader);
            this.Delay = ReadDouble(reader);
            this.CarrierFrequency = ReadDouble(reader);
            this.ChannelNumber = ReadInt16(reader);
            this.ChannelModule = ReadInt16(reader);
            // ChannelMainframe is 4 bytes, unlike the 2-byte ChannelNumber and ChannelModule
            // before it.
            this.ChannelMainframe = ReadInt32(reader);
            // The 60-byte mainframe identifier sits between the 4-byte mainframe int and the two
            // trailing doubles.
            this.MainframeId = ReadString(reader, MainframeIdLength);
            this.RangeOffset = ReadDouble(reader);
            this.UserPhase = ReadDouble(reader);
        }

        /// <summary>
        /// Write the record to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            // The base header comes first, then the fields in the same order that ReadValues uses.
            base.WriteValues(writer);
            WriteValue(writer, this.UniqueRecordPointer);
            WriteValue(writer, this.Label, LabelLength);
            WriteValue(writer, this.ModuleId, ModuleIdLength);
            WriteValue(writer, this.SerialNumber, SerialNumberLength);
            // Window and EngineeringUnit must be non-null here, because their Write methods are
            // called on them directly.
            this.Window.Write(writer);

            WriteValue(writer, this.Weight); 
            WriteValue(writer, this.DelayOld); 
            WriteValue(writer, this.Range); 
            WriteValue(writer, this.Direction); 
            WriteValue(writer, this.PointNumer); 
            WriteValue(writer, this.Coupling); 
            WriteValue(writer, this.Overloaded); 
            WriteValue(writer, this.InternalUnitLabel, InternalUnitLabelLength); 
            // This writes the unit's 22 bytes inline, matching SdfUnit.ReadUnit on the read side.
            this.EngineeringUnit.Write(writer); 
            WriteValue(writer, this.InternalEngineeringUnit); 
            WriteValue(writer, this.InputImpedance); 
            WriteValue(writer, this.ChannelAttribute); 
            WriteValue(writer, this.IsAliasProtected); 
            WriteValue(writer, this.IsDigital); 
            WriteValue(writer, this.ChannelScale); 
            WriteValue(writer, this.ChannelOffset); 
            WriteValue(writer, this.GateBegin); 
            WriteValue(writer, this.GateEnd); 
            WriteValue(writer, this.UserDelay); 
            WriteValue(writer, this.Delay); 
            WriteValue(writer, this.CarrierFrequency); 
            WriteValue(writer, this.ChannelNumber); 
            WriteValue(writer, this.ChannelModule); 
            WriteValue(writer, this.ChannelMainframe); 
            WriteValue(writer, this.MainframeId, MainframeIdLength); 
            WriteValue(writer, this.RangeOffset); 
            WriteValue(writer, this.UserPhase);
        }
    }
}
