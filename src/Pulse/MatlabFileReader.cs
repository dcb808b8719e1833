/*
 * Reads matrices from a MATLAB level 5 MAT-file. After the 128-byte header it walks the tagged
 * data elements and parses each matrix element (numeric, character, cell or structure) into a
 * private MatlabMatrix tree. It then turns that tree into dictionaries, arrays and scalars keyed
 * by matrix name. Open must be called before ReadData or ReadSize, and every helper advances one
 * shared BinaryReader, so each helper must consume exactly its own element, padding included. When
 * DataReadAction or ComplexDataReadAction is set, values go to the callback as they are read
 * instead of being stored.
 */
namespace BriroDor.Measurements.Pulse
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.IO;

    /// <summary>
    /// Holds one reader per opened file; Close, or Dispose through it, releases the stream, and
    /// Open must come before any read.
    /// </summary>
    public class MatlabFileReader : IDisposable
    {
        private BinaryReader _reader;
        /// <summary>
        /// ReadData sets this to false and ReadSize sets it to true before each scan. When it is
        /// true, numeric matrices are skipped, but cell and structure matrices are still walked so
        /// their nested elements get parsed.
        /// </summary>
        private bool _skipReadingData;
        /// <summary>
        /// Hold the two parts produced by the last ReadComplexArrayData call, which returns
        /// nothing; both are null when ComplexDataReadAction is set.
        /// </summary>
        private Array _complexRealData;
        private Array _complexImaginaryData;

        /// <summary>
        /// Name of the numeric matrix whose data is being read. It is set before its data so the
        /// callbacks can tell arrays apart, and reset to null when a scan ends.
        /// </summary>
        public string CurrentArrayName { get; set; }
        /// <summary>
        /// Element count of the last real, non-complex data element, set before its values are
        /// read; reset to 0 after a scan.
        /// </summary>
        public int CurrentArrayLength { get; set; }
        /// <summary>
        /// When set, each real value is passed here boxed instead of being stored, so the matrix
        /// keeps no data and ReadData yields null for it.
        /// </summary>
        public Action<object> DataReadAction { get; set; }
        /// <summary>
        /// When set, each complex value is passed here as a real and imaginary pair instead of
        /// being stored.
        /// </summary>
        public Action<object, object> ComplexDataReadAction { get; set; }
        
        public void Dispose()
        {
            Close();
        }

        public void Open(string filename)
        {
            // The file is opened read-only; the BinaryReader owns the stream, and Close releases
            // both.
            _reader = new BinaryReader(new FileStream(filename, FileMode.Open, FileAccess.Read));
        }

        /// <summary>
        /// Returns each name mapped to its content: a scalar, an array, an object array for a cell
        /// or a field dictionary for a structure, as built by GenerateContent. With no names given,
        /// every named matrix is returned.
        /// </summary>
        public Dictionary<string, object> ReadData(params string[] names)
        {
            _skipReadingData = false;
            return GenerateTable(this.ReadMatrices(names));
        }

        /// <summary>
        /// Returns each matrix's Size, which is the byte count of its matrix element after the tag,
        /// not its element count; numeric data is seeked over rather than read.
        /// </summary>
        public Dictionary<string, uint> ReadSize(params string[] names)
        {
            _skipReadingData = true;
            return this.ReadMatrices(names).ToDictionary(matrix => matrix.Name, matrix => matrix.Size);
        }

        /// <summary>
        /// Scans the elements after the header in file order and returns the requested matrices,
        /// stopping once every requested name has been seen. Returns null for a file shorter than
        /// the header.
        /// </summary>
        private IList<MatlabMatrix> ReadMatrices(string[] names)
        {
            if (_reader.BaseStream.Length < 128)
            {
                return null;
            }

            _reader.BaseStream.Seek(128, SeekOrigin.Begin);
            // flags[i] records whether names[i] has been found. Array.IndexOf returns the first
            // match, so a name listed twice leaves its second flag false and the scan runs to the
            // end of the file.
            bool[] flags = new bool[names.Length];
            List<MatlabMatrix> matrices = new List<MatlabMatrix>();
            while (_reader.BaseStream.Position != _reader.BaseStream.Length)
            {
                MatlabTag tag = ReadTag();
                // Only matrix elements are parsed; any other element type is skipped whole by its
                // tag size.
                if (tag.DataType == MatlabData.Matrix)
                {
                    MatlabMatrix matrix = ReadMatrix(tag.Size);
                    // An empty name list collects every named matrix in the file.
                    if (names.Length > 0)
                    {
                        int index = Array.IndexOf(names, matrix.Name);
                        if (index >= 0)
                        {
                            flags[index] = true;
                            matrices.Add(matrix);
                            if (flags.All(flag => flag))
                            {
                                break;
                            }
                        }
                    }
                    else if (matrix.Name != null)
                    {
                        // Matrices of unhandled array types never get a name, so they are left out
                        // here.
                        matrices.Add(matrix);
                    }
                }
                else
                {
                    this._reader.BaseStream.Seek(tag.Size, SeekOrigin.Current);
                }
            }
            // The callback context is cleared once the scan ends, whether or not it stopped early.
            this.CurrentArrayName = null;
            this.CurrentArrayLength = 0;
            return matrices;
        }

        /// <summary>
        /// Parses one matrix element whose tag was already read; size is that element's byte count
        /// after the tag and is used for skipping.
        /// </summary>
        private MatlabMatrix ReadMatrix(uint size)
        {
            bool isComplex;
            MatlabArray arrayType = ReadArrayFlags(out isComplex);
            MatlabMatrix matrix = new MatlabMatrix
            {
                Size = size,
                ArrayType = arrayType,
                IsComplex = isComplex
            };

            switch (arrayType)
            {
                case MatlabArray.Structure:
                case MatlabArray.Cell:
                    this.ReadNestedMatrixSubelements(matrix);
                    break;
                case MatlabArray.Double:
                case MatlabArray.Single:
                case MatlabArray.Int8:
                case MatlabArray.UInt8:
                case MatlabArray.Int16:
                case MatlabArray.UInt16:
                case MatlabArray.Int32:
                case MatlabArray.UInt32:
                case MatlabArray.Int64:
                case MatlabArray.UInt64:
                case MatlabArray.Character:
                    this.ReadNumericMatrixSubelements(matrix, isComplex);
                    break;
                default:
                    // An unhandled array type is skipped whole. The array flags subelement just
                    // read took 16 bytes (an 8-byte tag and two Int32 values), so size - 16 bytes
                    // remain.
                    this._reader.BaseStream.Seek(size - 16, SeekOrigin.Current);
                    break;
            }

            return matrix;
        }

        /// <summary>
        /// Cells and structures hold their values as nested matrix elements, each with its own tag,
        /// read recursively in file order. Structure cells are stored element by element with
        /// fields inner, so a 1x2 structure with fields a and b gives a, b, a, b.
        /// </summary>
        private void ReadNestedMatrixSubelements(MatlabMatrix matrix)
        {
            matrix.Dimensions = this.ReadDimensionsArray();
            matrix.Name = this.ReadArrayName();

            if (matrix.ArrayType == MatlabArray.Structure)
            {
                int fieldNameLength = this.ReadFieldNameLength();
                matrix.FieldNames = this.ReadFieldNames(fieldNameLength);
            }

            int count = matrix.GetNumberOfCells();
            // Each nested element needs at least a 4-byte tag, so a count larger than the
            // remaining bytes divided by 4 cannot be met and is rejected before the loop.
            if (count > (this._reader.BaseStream.Length - this._reader.BaseStream.Position) / 4)
            {
                throw new InvalidDataException("The number of cells exceeds the remaining file data.");
            }
            for (int i = 0; i < count; i++)
            {
                MatlabTag tag = this.ReadTag();
                // Each cell's own tag size is passed down so an unhandled cell type can be
                // skipped.
                matrix.Cells.Add(this.ReadMatrix(tag.Size));
            }
        }

        /// <summary>
        /// Throws when byteCount is negative or larger than the bytes left after the current
        /// position; called before each read that is sized by a tag.
        /// </summary>
        private void EnsureAvailable(long byteCount)
        {
            if (byteCount < 0 || byteCount > this._reader.BaseStream.Length - this._reader.BaseStream.Position)
            {
                throw new InvalidDataException("The element size exceeds the remaining file data.");
            }
        }

        /// <summary>
        /// Numeric and character matrices are read as dimensions, then name, then one data element,
        /// or a real and an imaginary element when complex.
        /// </summary>
        private void ReadNumericMatrixSubelements(MatlabMatrix matrix, bool isComplex)
        {
            // The 16-byte array flags subelement was already read, so Position - 16 is where the
            // matrix data starts, and adding Size gives its end; that end is used to skip the data
            // when only sizes are wanted.
            long arrayEndPosition = this._reader.BaseStream.Position - 16 + matrix.Size;
            matrix.Dimensions = this.ReadDimensionsArray();
            // The name is published before the data so DataReadAction and ComplexDataReadAction
            // see which array their values belong to.
            this.CurrentArrayName = matrix.Name = this.ReadArrayName();
            if (this._skipReadingData)
            {
                this._reader.BaseStream.Seek(arrayEndPosition, SeekOrigin.Begin);
                return;
            }
            if (isComplex)
            {
                this.ReadComplexArrayData();
                matrix.RealData = this._complexRealData;
                matrix.ImaginaryData = this._complexImaginaryData;
            }
            else
            {
                matrix.RealData = this.ReadArrayData();
            }
        }

        /// <summary>
        /// Reads the array flags subelement. The low byte of the first Int32 is the array class,
        /// bit 0x0800 marks complex data, and the second Int32 is read and discarded. Flags 0x0806,
        /// for example, give class value 6 with isComplex true. An unexpected tag is skipped and
        /// class value 0 is returned.
        /// </summary>
        private MatlabArray ReadArrayFlags(out bool isComplex)
        {
            MatlabTag tag = this.ReadTag();
            if (tag.DataType == MatlabData.UInt32 && tag.Size == 8)
            {
                int flags = this._reader.ReadInt32();
                MatlabArray type = (MatlabArray)(byte)(flags & 0xFF);
                isComplex = (flags & 0x0800) > 0;
                this._reader.ReadInt32();
                return type;
            }
            else
            {
                isComplex = false;
                this._reader.BaseStream.Seek(tag.Size, SeekOrigin.Current);
                return 0;
            }
        }

        /// <summary>
        /// Reads tag.Size / 4 Int32 dimensions and consumes their padding; for a 2x3 matrix the tag
        /// size is 8 and the result is {2, 3}.
        /// </summary>
        private int[] ReadDimensionsArray()
        {
            long tagStart = this._reader.BaseStream.Position;
            MatlabTag tag = this.ReadTag();
            long tagLength = this._reader.BaseStream.Position - tagStart;
            this.EnsureAvailable(tag.Size);
            int count = (int)(tag.Size / 4);
            int[] dimensions = new int[count];
            for (int i = 0; i < count; i++)
            {
                dimensions[i] = this._reader.ReadInt32();
                if (dimensions[i] < 0)
                {
                    throw new InvalidDataException("A matrix dimension is negative.");
                }
            }

            // The dimensions are padded to the element boundary, so three dimensions take 16 bytes.
            this._reader.BaseStream.Seek(GetPaddedLength(tag.Size, tagLength) - tag.Size, SeekOrigin.Current);
            return dimensions;
        }

        /// <summary>
        /// An empty name (size 0) consumes just its tag and returns an empty string, not null.
        /// </summary>
        private string ReadArrayName()
        {
            long tagStart = this._reader.BaseStream.Position;
            MatlabTag tag = this.ReadTag();
            if (tag.Size > 0)
            {
                this.EnsureAvailable(tag.Size);
                // Names are padded to an 8-byte boundary, so a 5-character name occupies 8 bytes,
                // while a packed name of up to 4 characters occupies 4.
                // Only the first tag.Size characters are kept.
                int length = GetPaddedLength(tag.Size, this._reader.BaseStream.Position - tagStart);
                return new string(this._reader.ReadChars(length), 0, (int)tag.Size);
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the tag, then one Int32 giving the fixed width of every field name.
        /// </summary>
        private int ReadFieldNameLength()
        {
            MatlabTag tag = this.ReadTag();
            return this._reader.ReadInt32();
        }

        /// <summary>
        /// Field names are stored back to back, each fieldNameLength chars wide and padded with
        /// null characters, which TrimEnd removes; a 64-byte element with width 32 gives two names.
        /// </summary>
        private string[] ReadFieldNames(int fieldNameLength)
        {
            MatlabTag tag = this.ReadTag();
            if (fieldNameLength <= 0)
            {
                throw new InvalidDataException("The field name length is not positive.");
            }
            this.EnsureAvailable(tag.Size);
            int count = (int)(tag.Size / (ulong)fieldNameLength);
            string[] fieldNames = new string[count];
            for (int i = 0; i < count; i++)
            {
                fieldNames[i] = new string(this._reader.ReadChars(fieldNameLength)).TrimEnd(new char[1]);
            }

            return fieldNames;
        }

        /// <summary>
        /// Maps a data element type to a .NET element type, its byte width and a converter over
        /// exactly that many bytes; BitConverter follows the machine's byte order. Types not
        /// listed, UInt8 among them, fall to single bytes.
        /// </summary>
        private void GetDataTypeAttributes(MatlabData dataType, out Type elementType, out int elementSize, out Func<byte[], object> convertFunc)
        {
            switch (dataType)
            {
                case MatlabData.Int8:
                    elementType = typeof(SByte);
                    elementSize = 1;
                    // In the default unchecked context the cast wraps, so byte 200 becomes -56.
                    convertFunc = bytes => (SByte)bytes[0];
                    break;

                case MatlabData.Int16:
                    elementType = typeof(Int16);
                    elementSize = 2;
                    convertFunc = bytes => BitConverter.ToInt16(bytes, 0);
                    break;

                case MatlabData.UInt16:
                    elementType = typeof(UInt16);
                    elementSize = 2;
                    convertFunc = bytes => BitConverter.ToUInt16(bytes, 0);
                    break;

                case MatlabData.Int32:
                    elementType = typeof(Int32);
                    elementSize = 4;
                    convertFunc = bytes => BitConverter.ToInt32(bytes, 0);
                    break;

                case MatlabData.UInt32:
                    elementType = typeof(UInt32);
                    elementSize = 4;
                    convertFunc = bytes => BitConverter.ToUInt32(bytes, 0);
                    break;

                case MatlabData.Single:
                    elementType = typeof(Single);
                    elementSize = 4;
                    convertFunc = bytes => BitConverter.ToSingle(bytes, 0);
                    break;

                case MatlabData.Double:
                    elementType = typeof(Double);
                    elementSize = 8;
                    convertFunc = bytes => BitConverter.ToDouble(bytes, 0);
                    break;

                case MatlabData.Int64:
                    elementType = typeof(Int64);
                    elementSize = 8;
                    convertFunc = bytes => BitConverter.ToInt64(bytes, 0);
                    break;

                case MatlabData.UInt64:
                    elementType = typeof(UInt64);
                    elementSize = 8;
                    convertFunc = bytes => BitConverter.ToUInt64(bytes, 0);
                    break;

                default:
                    elementType = typeof(byte);
                    elementSize = 1;
                    convertFunc = bytes => bytes[0];
                    break;
            }
        }

        /// <summary>
        /// Reads one data element with tag.Size / elementSize values, so 24 bytes of doubles give 3
        /// values.
        /// </summary>
        private Array ReadArrayData()
        {
            long tagStart = this._reader.BaseStream.Position;
            MatlabTag tag = ReadTag();
            long tagLength = this._reader.BaseStream.Position - tagStart;
            Type elementType;
            int elementSize;
            Func<byte[], object> convertFunc;
            GetDataTypeAttributes(tag.DataType, out elementType, out elementSize, out convertFunc);
            this.EnsureAvailable(tag.Size);
            int count = this.CurrentArrayLength = (int)((long)tag.Size / elementSize);
            // With a callback no array is allocated and null is returned, so the values exist only
            // in what the callback keeps.
            Array array = DataReadAction == null ? Array.CreateInstance(elementType, count) : null;
            for (int i = 0; i < count; i++)
            {
                object obj = convertFunc(this._reader.ReadBytes(elementSize));
                if (DataReadAction == null)
                {
                    array.SetValue(obj, i);
                }
                else
                {
                    DataReadAction(obj);
                }
            }
            // Data is padded to fill its 8-byte or packed 4-byte slot, and the padding is consumed here.
            int padLength = GetPaddedLength(tag.Size, tagLength) - (int)tag.Size;
            if (padLength > 0)
            {
                this._reader.ReadBytes(padLength);
            }
            return array;
        }

        /// <summary>
        /// Reads a real then an imaginary data element by keeping one position in each and
        /// switching between them, so every value pair is produced in order.
        /// </summary>
        private void ReadComplexArrayData()
        {
            long tagStart = this._reader.BaseStream.Position;
            MatlabTag tag = ReadTag();
            long pos1 = this._reader.BaseStream.Position;
            this.EnsureAvailable(tag.Size);
            // Skips the real part's data and padding to reach the imaginary element's tag, while
            // pos1 still marks where the real values start.
            this._reader.BaseStream.Seek(GetPaddedLength(tag.Size, pos1 - tagStart), SeekOrigin.Current);
            long tag2Start = this._reader.BaseStream.Position;
            MatlabTag tag2 = ReadTag();
            long pos2 = this._reader.BaseStream.Position;
            this.EnsureAvailable(tag2.Size);
            long endPosition = pos2 + GetPaddedLength(tag2.Size, pos2 - tag2Start);
            Type elementType;
            int elementSize;
            Func<byte[], object> convertFunc;
            GetDataTypeAttributes(tag.DataType, out elementType, out elementSize, out convertFunc);
            // Both parts are decoded with the real element's type and count.
            int count = (int)((long)tag.Size / elementSize);
            // Without a handler, both parts are collected into arrays instead.
            this._complexRealData = ComplexDataReadAction == null ? Array.CreateInstance(elementType, count) : null;
            this._complexImaginaryData = ComplexDataReadAction == null ? Array.CreateInstance(elementType, count) : null;
            for (int i = 0; i < count; i++)
            {
                this._reader.BaseStream.Position = pos1;
                object real = convertFunc(this._reader.ReadBytes(elementSize));
                pos1 = this._reader.BaseStream.Position;

                this._reader.BaseStream.Position = pos2;
                object imag = convertFunc(this._reader.ReadBytes(elementSize));
                pos2 = this._reader.BaseStream.Position;
                if (ComplexDataReadAction != null)
                    ComplexDataReadAction(real, imag);
                else
                {
                    this._complexRealData.SetValue(real, i);
                    this._complexImaginaryData.SetValue(imag, i);
                }
            }
            // The per-value seeks leave the stream inside the imaginary data, so it is moved past
            // that element and its padding.
            this._reader.BaseStream.Position = endPosition;
        }

        /// <summary>
        /// Returns how many bytes follow a tag of tagLength bytes up to the next 8-byte boundary.
        /// Size 5 after an 8-byte tag gives (8 + 5 + 7) &amp; ~7 = 16, minus 8 = 8; size 3 after a
        /// 4-byte packed tag gives 8 - 4 = 4.
        /// </summary>
        private static int GetPaddedLength(uint size, long tagLength)
        {
            // A tag and its data end on an 8-byte boundary, so a packed 4-byte tag leaves a
            // 4-byte data slot and a full tag pads its data to a multiple of 8.
            return (int)(((tagLength + size + 7) & ~7L) - tagLength);
        }

        /// <summary>
        /// True when a cell carries at least one real value; structure building uses it to choose
        /// between taking a scalar and recursing.
        /// </summary>
        private static bool HasValues(MatlabMatrix cell)
        {
            return cell.RealData != null && cell.RealData.Length > 0;
        }

        /// <summary>
        /// A second call finds the reader null and does nothing.
        /// </summary>
        public void Close()
        {
            if (this._reader != null)
            {
                this._reader.Dispose();
                this._reader = null;
            }
        }

        /// <summary>
        /// A decoded element tag: the data type and the byte count of the data that follows it.
        /// </summary>
        private class MatlabTag
        {
            public MatlabData DataType { get; private set; }
            public UInt32 Size { get; private set; }

            public MatlabTag(MatlabData dataType, UInt32 size)
            {
                this.DataType = dataType;
                this.Size = size;
            }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(this.DataType).Append(", ").Append(this.Size);
                return builder.ToString();
            }
        }

        /// <summary>
        /// Reads a tag in either form. A first UInt32 above 65535 has nonzero upper 16 bits, which
        /// marks a packed 4-byte tag with the type in the low half and the byte count in the high
        /// half; 0x00040005 gives type 5 and size 4. Otherwise it is the type of an 8-byte tag, and
        /// the next UInt32 is the byte count.
        /// </summary>
        private MatlabTag ReadTag()
        {
            uint first = this._reader.ReadUInt32();
            if (first > ushort.MaxValue)
            {
                MatlabData dataType = (MatlabData)(first & 0xFFFF);
                uint byteNumber = (first >> 16) & 0xFFFF;
                return new MatlabTag(dataType, byteNumber);
            }
            else
            {
                MatlabData dataType = (MatlabData)first;
                uint byteNumber = this._reader.ReadUInt32();
                return new MatlabTag(dataType, byteNumber);
            }
        }

        /// <summary>
        /// Keys each matrix by name; Dictionary.Add throws on a repeated name.
        /// </summary>
        private Dictionary<string, object> GenerateTable(IList<MatlabMatrix> matrices)
        {
            Dictionary<string, object> table = new Dictionary<string, object>();
            foreach (MatlabMatrix matrix in matrices)
            {
                table.Add(matrix.Name, this.GenerateContent(matrix));
            }
            return table;
        }

        /// <summary>
        /// Turns a parsed matrix into its result value; cells become object arrays of their
        /// contents, and unhandled types yield null.
        /// </summary>
        private object GenerateContent(MatlabMatrix matrix)
        {
            switch (matrix.ArrayType)
            {
                case MatlabArray.Cell:
                    return matrix.Cells.Select(cell => this.GenerateContent(cell)).ToArray();
                case MatlabArray.Structure:
                    return this.GenerateStructureContent(matrix);
                case MatlabArray.Double:
                case MatlabArray.Single:
                case MatlabArray.Int8:
                case MatlabArray.UInt8:
                case MatlabArray.Int16:
                case MatlabArray.UInt16:
                case MatlabArray.Int32:
                case MatlabArray.UInt32:
                case MatlabArray.Int64:
                case MatlabArray.UInt64:
                case MatlabArray.Character:
                    return this.GenerateNumericContent(matrix);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a dictionary from each field name to an array with one entry per structure
        /// element, where length is the product of the dimensions. For a 1x2 structure whose fields
        /// a and b hold scalars, the result is a -&gt; [a0, a1] and b -&gt; [b0, b1].
        /// </summary>
        private object GenerateStructureContent(MatlabMatrix matrix)
        {
            int fieldCount = matrix.FieldNames.Length;
            Dictionary<string, object> structureContent = new Dictionary<string, object>();
            // A structure without fields returns an empty dictionary before any division by
            // fieldCount.
            if (fieldCount == 0)
            {
                return structureContent;
            }
            int length = matrix.GetNumberOfCells() / fieldCount;
            Array[] fieldContents = new Array[fieldCount];

            for (int j = 0; j < fieldCount; j++)
            {
                // Each field array takes its element type from the first element's cell for that
                // field; a field with an empty or nested value in any element holds objects.
                bool allValues = Enumerable.Range(0, length).All(k => HasValues(matrix.Cells[(k * fieldCount) + j]));
                fieldContents[j] = Array.CreateInstance(allValues ? matrix.Cells[j].RealData.GetType().GetElementType() : typeof(object), length);
                structureContent.Add(matrix.FieldNames[j], fieldContents[j]);
            }

            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < fieldCount; j++)
                {
                    int cellIndex = (i * fieldCount) + j;
                    // Only the first value of each numeric cell is taken, so each field gathers one
                    // scalar per structure element; other cells give their whole content.
                    MatlabMatrix cell = matrix.Cells[cellIndex];
                    fieldContents[j].SetValue(HasValues(cell) ? cell.RealData.GetValue(0) : this.GenerateContent(cell), i);
                }
            }

            return structureContent;
        }

        /// <summary>
        /// Returns null when no data was stored, because it was skipped or streamed to a callback.
        /// Otherwise it returns the single value or the flat data array, with complex data
        /// interleaved as real, imaginary pairs, so 3 values give 6 entries.
        /// </summary>
        private object GenerateNumericContent(MatlabMatrix matrix)
        {
            if (matrix.RealData == null)
            {
                return null;
            }
            
            // The largest dimension decides the scalar case: {1, 1} gives 1 and a boxed scalar,
            // while {3, 1} gives 3 and the whole array.
            int totalSize = matrix.Dimensions.Max();
            if (totalSize == 1 && !matrix.IsComplex)
            {
                return matrix.RealData.GetValue(0);
            }
            else
            {
                if (matrix.IsComplex)
                {
                    int length = matrix.RealData.Length;
                    Array complexArray = Array.CreateInstance(matrix.RealData.GetType().GetElementType(), length * 2);
                    for (int i = 0; i < length; i++)
                    {
                        complexArray.SetValue(matrix.RealData.GetValue(i), i * 2);
                        complexArray.SetValue(matrix.ImaginaryData.GetValue(i), i * 2 + 1);
                    }
                    return complexArray;
                }
                return matrix.RealData;
            }
        }

        /// <summary>
        /// A parsed matrix element: Cells holds the nested elements of cell and structure matrices,
        /// and RealData and ImaginaryData hold the values of numeric ones.
        /// </summary>
        private class MatlabMatrix
        {
            /// <summary>
            /// Byte count of the matrix element after its tag, as read from that tag.
            /// </summary>
            public uint Size { get; set; }
            public MatlabArray ArrayType { get; set; }
            public bool IsComplex { get; set; }
            public string Name { get; set; }
            public int[] Dimensions { get; set; }
            public string[] FieldNames { get; set; }
            public IList<MatlabMatrix> Cells { get; private set; }
            public Array RealData { get; set; }
            public Array ImaginaryData { get; set; }

            public MatlabMatrix()
            {
                this.Cells = new List<MatlabMatrix>();
            }

            /// <summary>
            /// Returns the product of the dimensions, times the field count for a structure, so {1,
            /// 2} with 3 fields gives 6. Overflow throws, and a matrix without dimensions counts 0.
            /// </summary>
            public int GetNumberOfCells()
            {
                if (Dimensions == null)
                {
                    return 0;
                }

                int totalSize = 1;
                foreach (int size in this.Dimensions)
                {
                    totalSize = checked(totalSize * size);
                }
                if (this.FieldNames != null)
                {
                    totalSize = checked(totalSize * this.FieldNames.Length);
                }

                return totalSize;
            }

            /// <summary>
            /// Shows the name and, only when there is exactly one cell and stored data, the first
            /// value and any imaginary value.
            /// </summary>
            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(Name).Append(", {");
                if (GetNumberOfCells() == 1 && RealData != null)
                {
                    builder.Append(RealData.GetValue(0));
                    if (ImaginaryData != null)
                    {
                        builder.Append(", ");
                        builder.Append(ImaginaryData.GetValue(0));
                    }
                }
                builder.Append("}");
                return builder.ToString();
            }
        }
    }
}
