/*
 * Connects the user-defined measurement and reference filter coefficient registers to the SCPI
 * tree and to a text file format. The constructor takes both coefficient list parameters and the
 * filter coefficient serializer from the shared data dictionary, so the state factory must have
 * filled those keys first. It then gives the serializer this object, loads its data and publishes
 * itself under its own key. The MMEMory store and load commands route through private delegates
 * into the serializer. The two string methods turn one register into lines of text or back: a
 * header, a "DATA" keyword, then one invariant-culture number per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Serialize;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.DDemod
{
    public class UserDefinedFilterUiFunctionality
    {
        private IDataDictionary _dict;
        private FilterCoefSerializer _filterCoefSerializer;
        private IListParameter _measFilterCoef;
        private IListParameter _refFilterCoef;

        /// <summary>
        /// Throws if "FilterCoefSerializer" is missing or is not a FilterCoefSerializer, because it
        /// is read with an indexer and a direct cast.
        /// </summary>
        public UserDefinedFilterUiFunctionality(IDataDictionary data)
        {
            _dict = data;

            _measFilterCoef = _dict.SafeGet<IListParameter>("UserDefinedMeasFilterCoef");
            _refFilterCoef = _dict.SafeGet<IListParameter>("UserDefinedRefFilterCoef");

            // link the filter coef serializer
            _filterCoefSerializer = (FilterCoefSerializer)_dict["FilterCoefSerializer"];
            // The shim is set before LoadData, so anything the load does with it already sees this
            // object.
            _filterCoefSerializer.SetEventsShim(this);
            _filterCoefSerializer.LoadData();

            // add this object to the dictionary
            _dict.Add("UserDefinedFilterFunctionality", this);

        }

        public void ConnectSpiderman(ScpiTree tree, ScpiExtender scpiExtender)
        {
            SAScpiFactory scpiFactory = new SAScpiFactory();
            scpiFactory.ScpiTree = tree;
            // The extender label uses the dictionary's ISaveRecallable name, so the dictionary
            // must implement that interface or the cast throws.
            ScpiUtil.AddScpiExtender(scpiFactory, scpiExtender, this.GetType().Name, (((ISaveRecallable)_dict).Name + " User-Defined Filter SCPI"));

            // Now, make the connections for the auto-import/export section of .fil file
            ConnectSpidermanExportImport(tree);
        }

        public void ConnectSpidermanExportImport(ScpiTree tree)
        {
            // When disk access is not licensed, no MMEMory filter commands are registered at all.
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                ScpiNode storeFilter = tree.FindNode(":MMEMory:STORe");
                // The FILTer child must exist under STORe and LOAD before the full COEFficient
                // paths are added to the root.
                ScpiUtil.FindOrCreateChildNode(storeFilter, "FILTer");

                ScpiNode loadFilter = tree.FindNode(":MMEMory:LOAD");
                ScpiUtil.FindOrCreateChildNode(loadFilter, "FILTer");

                CommandUIAction commandAction;
                ScpiCommand command;

                // Both commands share these two setting elements and pass them to the delegate as
                // filter type and file name. The defaults are the measurement filter and an empty
                // name.
                EnumDataElement filterTypeEnum = new EnumDataElement(SelectedFilterType.MeasFilter);
                EnumParameter filterTypeParam = new EnumParameter(filterTypeEnum);

                StringDataElement fileNameInput = new StringDataElement(string.Empty);
                StringParameter fileNameParam = new StringParameter(fileNameInput);

                commandAction = new CommandUIAction(new ExportImportDelegate(ExportFitlerCoefFile),
                    null, new IScpiSetting[] { filterTypeEnum, fileNameInput });
                command = new ScpiCommand(new ScpiParameter[] { filterTypeParam, fileNameParam }, commandAction);
                tree.AddNodeToRoot(":MMEMory:STORe:FILTer:COEFficient", command, null);

                commandAction = new CommandUIAction(new ExportImportDelegate(ImportFilterCoefFile),
                    null, new IScpiSetting[] { filterTypeEnum, fileNameInput });
                command = new ScpiCommand(new ScpiParameter[] { filterTypeParam, fileNameParam }, commandAction);
                tree.AddNodeToRoot(":MMEMory:LOAD:FILTer:COEFficient", command, null);
            }
        }

        /// <summary>
        /// A selectedFilter of 1 writes the reference register, and any other value writes the
        /// measurement register. For reference coefficients {0.5, -0.25} the lines are "Type, REF",
        /// "DATA", "0.5", "-0.25".
        /// </summary>
        public void ExportFilterCoefString(System.IO.StreamWriter sw, int selectedFilter)
        {
            // write the header
            if (selectedFilter == 1)
            {
                sw.WriteLine("Type, REF");
            }
            else
            {
                sw.WriteLine("Type, MEAS");
            }

            // set data title
            sw.WriteLine("DATA");

            // write data
            double[] data = (selectedFilter == 1) ? (double[])_refFilterCoef.Value.ToArray() : (double[])_measFilterCoef.Value.ToArray();
            for (int i = 0; i < data.Length; i++)
            {
                // ToString uses the invariant culture, matching the invariant parse on import.
                sw.WriteLine(data[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public bool ImportFilterCoefString(int selectedFilter, string text)
        {
            // patterns for preprocessing csv data
            Regex regexCSV = new Regex(@"\s*,\s*");
            // Runs of whitespace in the first field become one space before comparing, and the
            // field is lower-cased first, so "DATA" and "Data" both match "data".
            Regex regexExtraSpaces = new Regex(@"\s+");

            // Seperate data to lines
            string[] dataLines = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            // Read header
            string header1 = dataLines[0];
            string header2 = dataLines[1];
            string header3 = dataLines[2];

            // Got to where the data begins
            bool headerFound = false;
            // The search starts with the "not found" value. Only a line whose first field is
            // "data" moves it.
            int dataStartLine = dataLines.Length;

            // The keyword search starts at line index 3 and skips the three header lines. Only the
            // first comma-separated field counts, so "DATA, anything" still matches.
            for (int i = 3; i < dataLines.Length; i++)
            {
                string[] values = regexCSV.Split(dataLines[i].Trim());

                // A blank or whitespace-only line trims to "", which splits into a single empty
                // field.
                if (values[0] == "")
                {
                    // empty line
                    continue;
                }

                string key = regexExtraSpaces.Replace(values[0].ToLower(), " ");
                if (key == "data")
                {
                    dataStartLine = i;
                    headerFound = true;
                    break;
                }
                else if (i == dataLines.Length - 1)
                {
                    dataStartLine = dataLines.Length;
                    headerFound = false;
                }
            }

            if (headerFound)
            {
                // read data
                bool readDataFail = false;
                List<double> coefList = new List<double>();
                // Only the first field of each line after the keyword is parsed. For example,
                // "1.5, 2" adds 1.5 and ignores 2.
                for (int i = dataStartLine + 1; i < dataLines.Length; i++)
                {
                    string[] values = regexCSV.Split(dataLines[i].Trim());

                    if (values[0] == "")
                    {
                        // empty line
                        continue;
                    }

                    string key = regexExtraSpaces.Replace(values[0].ToLower(), " ");

                    double convertDoubleResult;
                    // NumberStyles.Any with the invariant culture accepts signs and exponents such
                    // as "-1e-3", which matches the export format.
                    if (double.TryParse(key, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out convertDoubleResult))
                    {
                        coefList.Add(convertDoubleResult);
                    }
                    else
                    {
                        // if fail, clear out the adding values, stop adding and post an error message
                        coefList.Clear();
                        // Any line that fails to parse discards every value read so far and posts
                        // error -250. The register keeps its previous value.
                        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        messageService.PostErrorMsg((ScpiStatusNumber)(-250), "Import Filter Coefficient : Don't understand '" + key + "'");
                        readDataFail = true;
                        break;
                    }
                }

                // read data fail, return false;
                if (readDataFail)
                {
                    return false;
                }

                // A register is written only when at least one value parsed. An empty data section
                // falls to the error below.
                if (coefList.Count > 0)
                {
                    // read data success, apply the coefficient to register
                    if (selectedFilter == 1)
                    {
                        // Extra values are dropped rather than rejected. With MaxLength 1000 and
                        // 1200 parsed values, the register gets the first 1000.
                        int maxLength = _refFilterCoef.MaxLength;
                        if (coefList.Count > maxLength)
                        {
                            // Cap the coef list size to maxLength that allowed by the Filter Register
                            double[] shortedArray = new double[maxLength];
                            coefList.CopyTo(0, shortedArray, 0, maxLength);
                            _refFilterCoef.Value = new ListValue(shortedArray);
                        }
                        else
                        {
                            _refFilterCoef.Value = new ListValue(coefList.ToArray());
                        }
                    }
                    else
                    {
                        // The same truncation applies to the measurement register, using its own
                        // MaxLength.
                        int maxLength = _measFilterCoef.MaxLength;
                        if (coefList.Count > maxLength)
                        {
                            // Cap the coef list size to maxLength that allowed by the Filter Register
                            double[] shortedArray = new double[maxLength];
                            coefList.CopyTo(0, shortedArray, 0, maxLength);
                            _measFilterCoef.Value = new ListValue(shortedArray);
                        }
                        else
                        {
                            _measFilterCoef.Value = new ListValue(coefList.ToArray());
                        }
                    }
                    return true;
                }
                else
                {
                    // Reached when the DATA keyword was found but no non-blank line followed it.
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostErrorMsg((ScpiStatusNumber)(-250), "Import Filter Coefficient : The input coefficient data length is 0");
                    return false;
                }
            }
            else
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                // Reached when no line after the header starts with "data".
                messageService.PostErrorMsg((ScpiStatusNumber)(-250), "Import Filter Coefficient : Cannot find keyword 'Data'.");
                return false;
            }
        }

        #region ExportImport Delegate
        /// <summary>
        /// The parameter order matches the setting elements given to CommandUIAction: filter type
        /// first, then file name.
        /// </summary>
        private delegate void ExportImportDelegate(SelectedFilterType filter, string fileName);
        private void ExportFitlerCoefFile(SelectedFilterType selectedFilter, string filename)
        {
            // The enum's integer value is passed as the filter selector. ExportFilterCoefString
            // treats 1 as the reference register.
            _filterCoefSerializer.ExportFilterCoef(filename, (int)selectedFilter);
        }

        private void ImportFilterCoefFile(SelectedFilterType selectedFilter, string filename)
        {
            // Import uses the same integer selector as export, so the same enum member chooses the
            // register in both directions.
            _filterCoefSerializer.ImportFilterCoef(filename, (int)selectedFilter);
        }

        #endregion


    }// end class

}// namespace
