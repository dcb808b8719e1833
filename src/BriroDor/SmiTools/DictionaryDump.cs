using System;
using System.Collections;
using System.IO;

namespace BriroDor.SmiTools
{
/// <summary>
/// Generate debug report from DataObject Dictionary
/// </summary>
public class DictionaryDump
{
	public DictionaryDump()
	{
	}

	/// <summary>
	/// Generate Debug Report to given file.
	/// </summary>
	/// <param name="dict">Dictionary to generate report</param>
	/// <param name="file">String filename, generate file at application path.</param>
	public void GenerateReport(IDictionary dict, string file)
	{
		// Keys must be strings, or the copy throws.
		Array keys = Array.CreateInstance(typeof(string), dict.Keys.Count);
		Array vals = Array.CreateInstance(typeof(object), dict.Values.Count);

		dict.Keys.CopyTo(keys, 0);
		dict.Values.CopyTo(vals, 0);

		// Values are sorted together with their keys, so each row keeps its pair.
		Array.Sort(keys, vals, 0, keys.Length, null);

		// An existing file is overwritten; a relative name resolves against the current directory.
		Stream reportStream = new FileStream(file, System.IO.FileMode.Create);
		StreamWriter sw = new StreamWriter(reportStream);

		sw.WriteLine("<html><body>");
		sw.WriteLine("<h1>Dictionary Dump</h1>");
		sw.WriteLine("<table>");
		sw.WriteLine("<tr><td><b>Name</b></td><td><b>Value</b></td><td><b>Type</b></td></tr>");
		for (int i = 0; i < keys.Length; i++)
		{
			string name = (string) keys.GetValue(i);
			object val = vals.GetValue(i);
			sw.WriteLine("<tr>");
			sw.WriteLine("<td>" + name + "</td>");
			// Keys and values are written without HTML escaping, and a null value throws.
			sw.WriteLine("<td>" + val.ToString() + "</td>");
			sw.WriteLine("<td>" + val.GetType().ToString() + "</td>");
			sw.WriteLine("</tr>");
		}

		sw.WriteLine("</table>");
		sw.WriteLine("</body></html>");
		sw.Close();
		reportStream.Close();
	}
}
}
