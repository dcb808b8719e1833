/*
 * Recalls a setup file into a Hashtable of keys and values, choosing a parser by file extension: a
 * line-based key=value format for .set and an XML format for .setx. Both parsers pass each raw
 * value to ChangeType. ChangeType looks up the same key in the data dictionary and converts the
 * value to the type of that parameter's current value, item by item for arrays. Lines, elements
 * and conversions that fail are skipped, so the table holds only entries that could be read. The
 * base also sets the default extension and file filter and accepts only paths whose extension is
 * in its valid list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using BriroDor.InstInterfaces;
using Sd=System.Data;
using Keysight.SA.Data;

using BriroDor.Serialize;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Common serialize functionality for Setup file. 	
    /// </summary>
    public abstract class VsaSetupSerializerBase : DataSerializerBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the VsaSetupSerializerBase class.
        /// </summary>
        public VsaSetupSerializerBase()
        {
            FileExtension = "set";
            FileNameFilter = "89601 Setup Files (*.set;*.setx)|*.set;*.setx";
        }

        #endregion

        #region File extension

        /// <summary>
        /// Check forfile extension
        /// </summary>
        /// <param name="path">Full path of the specified file</param>
        /// <returns></returns>
        public override bool CheckFileExtension(string path)
        {   
            // GetExtension can throw ArgumentException for a malformed path; that case returns
            // false, like a path with no extension.
            string extension = null;
            try
            {
                extension = Path.GetExtension(path);
            }
            catch (ArgumentException)
            {}

            if (string.IsNullOrEmpty(extension))
            {
                return false;
            }

            // The extension is lowercased so .SET or .Setx still match, and the list comes from
            // GetValidFileExtensions, so an override changes what is accepted.
            extension = extension.ToLower();

            string validExtensions = GetValidFileExtensions(0, true);
            string[] splitedExtensions = validExtensions.Split(new char[] {';'});
            foreach (string validExtension in splitedExtensions)
            {
                if (extension == validExtension)
                {
                    return true;
                    
                }
            }
            
            return false;
        }

        /// <summary>
        /// Get file extensions, seperated by ';'
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isImport"></param>
        /// <returns></returns>

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            // Index and import direction are ignored, so both formats are always offered.
            return ".set;.setx";
        } 
   
        #endregion

        #region Deserialize

        /// <summary>
        /// Reads the specified object‘s state from a file named “filename".         
        /// </summary>        
        /// <param name="filename">The name of the file to recall state information from.</param>
        /// <param name="data">A IDataDictionary.</param>
        /// <returns>The recalled state.</returns>
        public static Hashtable Deserialize(string filename, IDataDictionary data)
        {
            // A missing file throws, while null is returned only for an extension other than .set
            // or .setx.
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException();
            }
        
            // The extension test is case-insensitive, as in CheckFileExtension.
            switch (Path.GetExtension(filename).ToLower())
            {
                case ".set":
                    return DeserializeASetup(filename, data);

                case ".setx":
                    return DeserializeBSetup(filename, data);

                default:                  
                    return null;
            }
        }

        /// <summary>
        /// Based on the data value's type, convert the data in params to the correct type.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="data"></param>
        /// <param name="key"></param>        
        protected static object ChangeType(object value, IDataDictionary data, string key)
        {
            if (value == null)
            {
                return null;
            }
	    
            // With no dictionary, or no entry for the key, the value is returned unchanged.
            if (data != null && data.Contains(key))
            {
                //Convert value based on the type
                object obj = data[key];

                IParameterArray parameterArray = obj as IParameterArray;

                IParameter par;
                if (parameterArray == null)
                {
                    //Change type when it is parameter
                    par = obj as IParameter;
                }
                else
                {
                    // For a parameter array, the first element decides the target type of every
                    // item.
                    par = parameterArray[0];
                }

                if (par == null)
                {
                    //Leave things as it is when it is not.
                    return value;
                }

                IListParameter listParameter = par as IListParameter;
                if (listParameter != null)
                {
                    // For a list parameter, its element-type parameter supplies the type, so a
                    // list of doubles converts each recalled item to double.
                    par = listParameter.ElementType;
                    if (par == null)
                    {
                        return value;
                    }
                }
            
                // The target type is the runtime type of the parameter's current value, not a
                // declared type.
                Type valueType = par.Value.GetType();
                TypeCode typeCode = Type.GetTypeCode(valueType);

                Array array = value as Array;
                if (array == null)
                {
                    return ChangeType(value, typeCode);
                }
                
                // Arrays come back as object[] even when the source was typed: an int[] {1, 2} for
                // a double parameter becomes object[] {1.0, 2.0}.
                object[] objArray = new object[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    objArray[i] = ChangeType(array.GetValue(i), typeCode);
                }
                return objArray;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Change the value to typeCode supported type.
        /// </summary>
        /// <param name="value">Source object</param>
        /// <param name="typeCode">Target type code</param>
        /// <returns>Target object</returns>
        protected static object ChangeType(object value, TypeCode typeCode)
        {
            // Only bool, double, 16- or 32-bit integer and string targets are converted. Int16
            // targets also get an Int32, and any other type code returns the value untouched.
            switch (typeCode)
            {
                case TypeCode.Boolean:
                    return Convert.ToBoolean(value);

                // Should use double as parameter
                case TypeCode.Double:
                    // String input is parsed with the invariant culture, so a dot is the decimal
                    // separator whatever the machine's culture.
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);

                case TypeCode.Int16:
                case TypeCode.Int32:
                    return Convert.ToInt32(value, CultureInfo.InvariantCulture);

                case TypeCode.String:

                    // Particular thing to convert string, since String.Empty.ToString() cannot work.
                    if (value != null)
                    {
                        return value.ToString();
                    }

                    return null;

                default:
                    return value;                    
            }
        }
        #endregion

        #region Deserialize A Setup
        private static Hashtable DeserializeASetup(string filename, IDataDictionary data)
        {
            // Each line holds key=value, and empty lines or lines starting with an apostrophe are
            // comments.
            Hashtable state = new Hashtable();
            using (StreamReader reader = File.OpenText(filename))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Comment
                    if (line == string.Empty || line[0] == '\'')
                    {
                        continue;
                    }

                    string[] kv = line.Split(new char[] {'='});

                    // A line with more than one '=' splits into more than two parts and is
                    // skipped, as is a line with an empty key or value. A later line with the same
                    // key overwrites the earlier one.
                    if (kv.Length != 2 || string.IsNullOrEmpty(kv[0]) || string.IsNullOrEmpty(kv[1]))
                    {
                        continue;
                    }

                    string key = kv[0];
                    try
                    {
                        // A parse or conversion failure drops only this entry, while a null from
                        // RecallAValue is still stored under the key.
                        state[key] = ChangeType(RecallAValue(kv[1]), data, key);
                    }
                    catch (System.Exception)
                    {
                    }                                                           
                }
            }
 
            return state;
        }

        private static object RecallAValue(string valueString)
        {
            // The last character is a type marker: 5% gives int 5, 2.5! gives float 2.5, a value
            // wrapped in double quotes gives the text inside, and a trailing comma marks a list.
            int index = valueString.Length;
            char type = valueString[index - 1];
            switch (type)
            {
                case '%':
                    return int.Parse(valueString.Substring(0, index - 1));

                case '!':
                    return float.Parse(valueString.Substring(0, index - 1), CultureInfo.InvariantCulture);

                case '"':
                    // This drops the first and last characters, so the surrounding quotes are
                    // removed.
                    return valueString.Substring(1, index - 2);

                case ',':
                    // Items are recalled one by one, and the array's element type is that of the
                    // first item: 1,2,3, gives int[] {1, 2, 3}. A later item of another type makes
                    // SetValue throw, which the caller catches, and a lone comma yields null.
                    string[] objs = valueString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (objs.Length > 0)
                    {
                        object tmp = RecallAValue(objs[0]);
                        
                        //Get the element type of it, Create array.
                        Array ret = Array.CreateInstance(tmp.GetType(), objs.Length);
                        ret.SetValue(tmp, 0);
                        for (int i = 1; i < objs.Length; i++)
                        {
                            ret.SetValue(RecallAValue(objs[i]), i);
                        }

                        return ret;
                    }

                    break;

                default:
                    // Without a marker, a dot after the first character means double, then bool is
                    // tried, then int, and anything else gives null. So 3.5 is a double, True a
                    // bool and 7 an int, while .5 has its dot at index 0 and ends as null.
                    if (valueString.IndexOf('.') > 0)
                    {
                        return double.Parse(valueString, CultureInfo.InvariantCulture);
                    }

                    bool b;
                    if (bool.TryParse(valueString, out b))
                    {
                        return b;
                    }

                    int k;
                    if (int.TryParse(valueString, out k))
                    {
                        return k;
                    }

                    break;
            }

            return null;
        }
        #endregion
    
        #region Deserialize B Setup

        private static Hashtable DeserializeBSetup(string filename, IDataDictionary data)
        {
            // Only elements that come after both a State and a Measurement start tag are read as
            // entries. The element name gives the type, and its key and value attributes give the
            // entry.
            Hashtable state = new Hashtable();
            bool isMeasNodeArrive = false;
            bool isStateNodeArrive = false;
            bool isEnded = false;
            
            using (XmlReader reader = XmlReader.Create(filename))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (reader.LocalName)
                            {
                                case "State":
                                    isStateNodeArrive = true;
                                    break;

                                case "Measurement":
                                    isMeasNodeArrive = true;
                                    break;

                                default:
                                    if ((isMeasNodeArrive) && (isStateNodeArrive))
                                    {
										// With no dictionary the value is stored as read; with one
										// it is also converted to the parameter's type.
										if (data != null)
    									{
    									    RecallBKeyValue(reader, state, data);
    									}
                                        else
                                        {
                                            RecallBKeyValue(reader, state, data, false);
                                        }
                                    }
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            switch (reader.LocalName)
                            {
                                case "State":
                                    if (isMeasNodeArrive)
                                    {
                                        isEnded = true;
                                    }
                                    break;

                                case "Measurement":
                                    isMeasNodeArrive = false;
                                    break;

                                default:
                                    break;
                            }
                            break;
                    }
                    // Reading stops at the first State end tag met while a Measurement element is
                    // open, so anything after it in the file is not read.
                    if (isEnded)
                    {
                        break;
                    }
                }
            }
            return state;
        }

        private static void RecallBKeyValue(XmlReader reader, Hashtable state, IDataDictionary data, bool isTypeChanged)
        {
            if (reader.NodeType != XmlNodeType.Element)
            {
                return;
            }

            // The element's local name names the type, so Double gives System.Double and
            // Int32Array gives int[]; an unknown name skips the element.
            Type type = GetType(reader.LocalName);

            if (type == null)
            {
                return;
            }

            object value = null;
            String key = reader["key"];
            try
            {
                // String arrays are stored as child Item elements rather than in a value
                // attribute.
                if (type == typeof(string[]))
                {
                    value = ReadStringArray(reader);
                }
                else if (type.IsArray)
                {
                    Type eType = type.GetElementType();
                    // Other arrays are one value attribute with space-separated items: "1.5 2 3"
                    // under DoubleArray gives {1.5, 2.0, 3.0}. A missing value attribute throws
                    // inside the try and skips the entry.
                    String[] strArray = reader["value"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Array array = Array.CreateInstance(eType, strArray.Length);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        // Invariant culture keeps decimal separators independent of the machine.
                        array.SetValue(Convert.ChangeType(strArray[i], eType, CultureInfo.InvariantCulture), i);
                    }
                    value = array;
                }
                else
                {
                    value = Convert.ChangeType(reader["value"], type, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
            }

            // A failed conversion leaves value null, so nothing is stored for that key.
            if (value != null)
            {
                if (isTypeChanged)
                {
                    state[key] = ChangeType(value, data, key);
                }
                else
                {
                    state[key] = value;
                }
            }
        }

        private static void RecallBKeyValue(XmlReader reader, Hashtable state, IDataDictionary data)
        {
            // The default form converts to the dictionary's parameter types.
            RecallBKeyValue(reader, state, data, true);	
        }

        /// <summary>
        /// Returns an Array.
        /// typeIdentifier is a string, problem is similar to bitarray.
        /// XmlDocumentReadWriter.WriteType((Type)type) returns the type fullName without assembly information.
        /// </summary>
        /// <param name="typeIdentifier"></param>
        /// <returns></returns>
        private static Type GetType(string typeIdentifier)
        {
            // A name ending in Array loses that suffix, and any name containing Float then maps to
            // Double, so FloatArray gives double[].
            if (typeIdentifier.EndsWith("Array"))// It's an array
            {
                typeIdentifier = typeIdentifier.Substring(0, typeIdentifier.Length - 5); //sub the Array string
                // special for Double because it has old setting in SA UI app, may be removed in future version
                if (typeIdentifier.Contains("Float"))
                {
                    typeIdentifier = "Double";
                }
                
                Type eType = System.Type.GetType("System." + typeIdentifier);
                // An unknown element name in an array gives null, and the caller skips it.
                return eType == null ? null : eType.MakeArrayType();
            }

            // Names that are not arrays are used as is, so a plain Float element resolves to no
            // type and is skipped.
            return System.Type.GetType("System." + typeIdentifier);
        }

        private static String[] ReadStringArray(XmlReader reader)
        {
            List<String> array = new List<string>();
            // An empty element has no children, and reading on would consume the elements that
            // follow it.
            if (reader.IsEmptyElement)
            {
                return array.ToArray();
            }
            // This collects the value attribute of each Item child in turn. The first element with
            // another name, or any end tag, stops the loop and leaves the reader on that node for
            // the outer loop.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName != "Item")
                    {
                        break;
                    }
                    array.Add(reader["value"]);
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
            return array.ToArray(); ;
        }

        #endregion
    }
}
