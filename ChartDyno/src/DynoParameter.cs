/*
 * Loads dyno run recordings into a DynoParameter that wraps a DataAnalysis built from the parsed
 * rows. The path-and-extension constructor reads a legacy semicolon-separated file straight from
 * disk. The content constructor parses rows that ReadFormatedFile has already split off from a run
 * file. CreateFormatedFile writes that run-file text: signature, key=value header, data marker,
 * then rows. Each reader sets DataAnalysis and points its Parent back at this instance, and
 * FileValid keeps the reader's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Nevron.Chart;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace ChartDyno
{
    public class DynoParameter
    {
        public string FileName
        {
            get { return Path.GetFileName(FilePath); }
        }
        public string FilePath { get; }
        public DataAnalysis DataAnalysis { get; set; }
        public List<NLegendItemCellData> LegendCellData = new List<NLegendItemCellData>();
        public List<SeriesParameter> SeriesInformation = new List<SeriesParameter>();
        /// <summary>
        /// Both constructors overwrite this with their reader's result, so false means the legacy
        /// reader rejected the extension or found no rows.
        /// </summary>
        public bool FileValid = false;
        /// <summary>
        /// Compared against the lowercased extension of the path, including its dot, so it must be
        /// given in that form, e.g. ".csv".
        /// </summary>
        private string extensionFile = "";

        /// <summary>
        /// Exceptions from opening or parsing the file are not caught and propagate out of this
        /// constructor.
        /// </summary>
        public DynoParameter(string path, string ext)
        {
            FilePath = path;
            extensionFile = ext;
            FileValid = ReadFile(FilePath, extensionFile);
        }
        /// <summary>
        /// The content holds only the rows after the data marker; param[0] is the box parameter
        /// and, for version 1.1, param[1] the motor parameters.
        /// </summary>
        public DynoParameter(string path, string content, Version ver, List<string> param)
        {
            FilePath = path;
            FileValid = ReadFile(content, ver, param);
        }

        /// <summary>
        /// Parsing runs under en-US because float.TryParse without a provider uses the thread
        /// culture; commas are first turned into dots, so "14,7" and "14.7" both read as 14.7.
        /// </summary>
        private bool ReadFile(string content, Version fileVersion, List<string> param)
        {
            var tempCulture = Thread.CurrentThread.CurrentCulture;
            CultureInfo ciEN = new CultureInfo("en-ID"); ;
            CultureInfo ciMY = new CultureInfo("en-MY");
            CultureInfo ciID = new CultureInfo("id-ID");
            CultureInfo ciVN = new CultureInfo("vi-VN");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // Only versions 1.0 and 1.1 are parsed; any other version leaves DataAnalysis unset
            // and still reports true.
            if (fileVersion == new Version(1, 0) || fileVersion == new Version(1, 1))
            {
                using (StringReader sr = new StringReader(content))
                {
                    int countLine = 0;
                    List<DataAnalysis.RawFileData> rawData = new List<DataAnalysis.RawFileData>();
                    string Line;
                    // Blank lines are skipped without advancing countLine, so Index numbers the
                    // non-blank rows 0, 1, 2… without gaps.
                    while ((Line = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(Line))
                        {
                            int rpm = 0;
                            int prox = 0;
                            int time = 0;
                            float afr1 = 0;
                            float afr2 = 0;
                            float pumppress = 0;
                            float voltage = 0;
                            // Example: "3000;120;14,7;13,9;250;3,5;12,6" gives rpm 3000, prox 120,
                            // afr2 14.7, afr1 13.9, time 250, pump pressure 3.5, voltage 12.6.
                            string val = Line.Replace(',', '.');
                            string[] arrayLine = val.Split(';');
                            // Fields after the seventh are ignored, and missing or unparsable
                            // fields stay 0 because TryParse writes 0 on failure. The third column
                            // goes to afr2 and the fourth to afr1, the reverse of the legacy
                            // reader.
                            for (int i = 0; i < arrayLine.Length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        int.TryParse(arrayLine[i], out rpm);
                                        break;
                                    case 1:
                                        int.TryParse(arrayLine[i], out prox);
                                        break;
                                    case 2:
                                        float.TryParse(arrayLine[i], out afr2);
                                        break;
                                    case 3:
                                        float.TryParse(arrayLine[i], out afr1);
                                        break;
                                    case 4:
                                        int.TryParse(arrayLine[i], out time);
                                        break;
                                    case 5:
                                        float.TryParse(arrayLine[i], out pumppress);
                                        break;
                                    case 6:
                                        float.TryParse(arrayLine[i], out voltage);
                                        break;
                                }
                            }
                            DataAnalysis.RawFileData data = new DataAnalysis.RawFileData()
                            {
                                Rpm = rpm,
                                Prox = prox,
                                Time = time,
                                Afr1 = afr1,
                                Afr2 = afr2,
                                Index = countLine,
                                PumpPressure = pumppress,
                                Voltage = voltage
                            };
                            rawData.Add(data);
                            countLine += 1; // Increase the count of line
                        }
                    }
                    // Version 1.0 passes an empty motor parameter; version 1.1 reads param[1], so
                    // a list with one entry throws ArgumentOutOfRangeException here.
                    if (fileVersion == new Version(1, 0))
                    {
                        DataAnalysis = new DataAnalysis(rawData, param[0], "");
                        DataAnalysis.Parent = this;
                    }
                    if (fileVersion == new Version(1, 1))
                    {
                        DataAnalysis = new DataAnalysis(rawData, param[0], param[1]);
                        DataAnalysis.Parent = this;
                    }
                    sr.Close();
                }
            }
            
            // The previous culture is restored; these four are set afresh by name.
            Thread.CurrentThread.CurrentCulture = tempCulture;
            if (tempCulture.Name == ciEN.Name) Thread.CurrentThread.CurrentCulture = new CultureInfo("en-ID");
            if (tempCulture.Name == ciMY.Name) Thread.CurrentThread.CurrentCulture = new CultureInfo("en-MY");
            if (tempCulture.Name == ciID.Name) Thread.CurrentThread.CurrentCulture = new CultureInfo("id-ID");
            if (tempCulture.Name == ciVN.Name) Thread.CurrentThread.CurrentCulture = new CultureInfo("vi-VN");
            // Returned for every input that reaches this point, whatever the version.
            return true;
        }

        /// <summary>
        /// Reads the file in two passes: one counts non-blank data rows, and after rewinding, the
        /// other parses them. Returns false when the extension differs or no non-blank row follows
        /// the header line.
        /// </summary>
        private bool ReadFile(string filePath, string extensionFile)
        {
            // Retrieve the extension if any
            string extension = Path.GetExtension(filePath);
            // Path.GetExtension gives an empty string, not null, for a path without an extension,
            // and that fails the next comparison unless extensionFile is also empty.
            if (extension == null) return false;
            string extensionLowerCase = extension.ToLower();
            if (extensionLowerCase != extensionFile) return false;
            using (Stream sourceStream = File.OpenRead(filePath))
            {
                int rpm = 0, prox = 0, time = 0;
                float afr1 = 0, afr2 = 0;
                string line;
                string[] val = new string[0];
                int countLine = 0, columnCount = 0;
                using (StreamReader sr = new StreamReader(sourceStream))
                {
                    // The header line fixes the expected column count, and later rows with a
                    // different count are dropped.
                    line = sr.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                        columnCount = line.Split(';').Length;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(line))
                            countLine += 1;
                    }

                    // Validate the number of line
                    if (countLine < 1) return false;

                    // Rewind so the rows can be read again after the counting pass. As in that pass,
                    // the first line (the column header) is skipped; the loop below reads every
                    // line after it and skips blank ones.
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);
                    sr.ReadLine();

                    var listRawData = new List<DataAnalysis.RawFileData>();
                    // Here i counts every line after the header, blank ones included. Header, row,
                    // blank, row gives Index values 0 and 2, unlike the gap-free numbering of the
                    // content reader.
                    for (int i = 0; (line = sr.ReadLine()) != null; i++)
                    {
                        if (string.IsNullOrEmpty(line)) continue;
                        val = line.Split(';');
                        // A row with the right field count must hold at least five fields, with
                        // numbers using '.' as the decimal point. Otherwise Parse or the array
                        // index throws, and the exception leaves the constructor.
                        if (val.Length == columnCount)
                        {
                            rpm = Int32.Parse(val[0], CultureInfo.InvariantCulture);
                            prox = Int32.Parse(val[1], CultureInfo.InvariantCulture);
                            afr1 = Single.Parse(val[2], CultureInfo.InvariantCulture);
                            afr2 = Single.Parse(val[3], CultureInfo.InvariantCulture);
                            time = Int32.Parse(val[4], CultureInfo.InvariantCulture);
                            DataAnalysis.RawFileData data = new DataAnalysis.RawFileData()
                            {
                                Rpm = rpm,
                                Prox = prox,
                                Time = time,
                                Afr1 = afr1,
                                Afr2 = afr2,
                                Index = i,
                            };
                            listRawData.Add(data);
                        }
                    }
                    // Legacy files carry no box or motor parameters, so both are passed empty.
                    DataAnalysis = new DataAnalysis(listRawData,"","");
                    DataAnalysis.Parent = this;
                    sr.Close();
                }
            }
            return true;
        }

        // A run file: the signature line, "key=value" header lines, the data marker, then the
        // rows as recorded (rpm;prox;afr2;afr1;time;pump;voltage;...).
        private const string FileSignature = "[ChartDyno run]";
        private const string DataMarker = "[Data]";

        /// <summary>
        /// The text of a run file holding the recorded rows and the parameters the reader needs
        /// back (version 1.1: the box parameter and the motor parameters).
        /// </summary>
        public static string CreateFormatedFile(string data, string dataParameter, string motorParam, string identity, string boxVersion)
        {
            StringWriter sw = new StringWriter();
            sw.WriteLine(FileSignature);
            // The version is always written as 1.1, so files made here are read back with both the
            // box and the motor parameters.
            sw.WriteLine("Version=1.1");
            sw.WriteLine("Parameter=" + dataParameter);
            sw.WriteLine("MotorParam=" + motorParam);
            sw.WriteLine("Identity=" + identity);
            sw.WriteLine("DynoBoxVersion=" + boxVersion);
            sw.WriteLine(DataMarker);
            // The rows are written as given, with no newline added after them.
            sw.Write(data);
            return sw.ToString();
        }

        /// <summary>
        /// Reads a file written by CreateFormatedFile; null when the file does not start with its
        /// signature (a legacy file, for the ".csv" reader).
        /// </summary>
        public static DynoParameter ReadFormatedFile(string path)
        {
            // The whole file is read into memory, and the header and rows are then taken from one
            // reader in sequence.
            using (StringReader sr = new StringReader(File.ReadAllText(path)))
            {
                // The first line must match the signature exactly, with no leading or trailing
                // spaces.
                if (sr.ReadLine() != FileSignature) return null;
                Dictionary<string, string> header = new Dictionary<string, string>();
                string line;
                // The header ends at the data marker or at end of text. A line without '=', or
                // starting with it, is ignored, a later duplicate key replaces an earlier one, and
                // a value may itself contain '='.
                while ((line = sr.ReadLine()) != null && line != DataMarker)
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0) header[line.Substring(0, separator)] = line.Substring(separator + 1);
                }
                // Version 1.0 files carry only the box parameter, 1.1 files the motor parameters too.
                List<string> param = new List<string> { header.TryGetValue("Parameter", out string parameter) ? parameter : "" };
                // MotorParam is added only when present, so a 1.1 header without it leaves one
                // entry and the content reader throws on param[1].
                if (header.TryGetValue("MotorParam", out string motorParam)) param.Add(motorParam);
                // A missing Version key throws KeyNotFoundException and a malformed one a
                // Version.Parse exception. Without a data marker, ReadToEnd yields an empty string
                // and no rows.
                return new DynoParameter(path, sr.ReadToEnd(), Version.Parse(header["Version"]), param);
            }
        }
    }
}
