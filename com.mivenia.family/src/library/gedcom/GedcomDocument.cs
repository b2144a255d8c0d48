#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using com.mivenia.gedcom.records;
using com.mivenia.gedcom.structures;

#endregion

namespace com.mivenia.gedcom
{
    /// <summary>
    /// A GEDCOM 5.5 file read into its records: each line "level [@xref@] tag [value]" becomes a
    /// record below the last record of the level above; CONC and CONT lines extend that record's value.
    /// </summary>
    public class GedcomDocument
    {
        private static readonly Regex LinePattern = new Regex(@"^\s*(\d+)\s+(?:(@[^@]+@)\s+)?(\S+)(?: (.*))?$");

        #region Static state of the reading

        /// <summary>
        /// Set while a file is read to stop reading at the next line.
        /// </summary>
        public static bool CancelRead { get; set; }

        public static event Action<int> MaxNumberOfLinesDetermined;

        public static event Action LineRead;

        #endregion

        #region Records

        public List<GedcomRecord> Records { get; } = new List<GedcomRecord>();

        public IEnumerable<GedcomIndividualRecord> IndividualRecords => Records.OfType<GedcomIndividualRecord>();

        public IEnumerable<GedcomFamilyRecord> FamilyRecords => Records.OfType<GedcomFamilyRecord>();

        public IEnumerable<GedcomSubmitterRecord> SubmitterRecords => Records.OfType<GedcomSubmitterRecord>();

        /// <summary>
        /// The individual with the id "@I1@", or null.
        /// </summary>
        public GedcomIndividualRecord SelectIndividualRecord(string id)
        {
            return IndividualRecords.FirstOrDefault(r => r.Id == id);
        }

        public GedcomNoteRecord SelectNoteRecord(string id)
        {
            return Records.OfType<GedcomNoteRecord>().FirstOrDefault(r => r.Id == id);
        }

        #endregion

        #region Load and save

        public void Load(string fileName)
        {
            var lines = ReadText(fileName).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            MaxNumberOfLinesDetermined?.Invoke(lines.Length);

            // open[n] is the record last read on level n
            var open = new List<GedcomRecord>();
            foreach (var line in lines)
            {
                if (CancelRead)
                {
                    return;
                }
                LineRead?.Invoke();

                var match = LinePattern.Match(line);
                if (!match.Success)
                {
                    continue;
                }
                var level = int.Parse(match.Groups[1].Value);
                var tag = match.Groups[3].Value;
                var value = match.Groups[4].Value;
                var continuation = tag == "CONC" || tag == "CONT";
                // a line without a record on the level above it has nowhere to go
                if (level > open.Count || level == 0 && continuation)
                {
                    continue;
                }
                if (continuation)
                {
                    open[level - 1].Value += (tag == "CONT" ? "\n" : string.Empty) + value;
                    continue;
                }

                var record = Create(level, tag);
                record.Id = match.Groups[2].Success ? match.Groups[2].Value : null;
                record.Tag = tag;
                record.Value = value;
                if (level == 0)
                {
                    Records.Add(record);
                }
                else
                {
                    record.Parent = open[level - 1];
                    record.Parent.ChildRecords.Add(record);
                }
                open.RemoveRange(level, open.Count - level);
                open.Add(record);
            }
        }

        /// <summary>
        /// Writes the records back as GEDCOM lines in UTF-8; a value with line breaks is written with CONT lines.
        /// </summary>
        public void Save(string fileName)
        {
            using (var writer = new StreamWriter(fileName, false, new UTF8Encoding(false)))
            {
                foreach (var record in Records)
                {
                    Write(writer, record, 0);
                }
            }
        }

        private static void Write(TextWriter writer, GedcomRecord record, int level)
        {
            var lines = record.Value.Split('\n');
            writer.WriteLine(string.Join(" ", new[] { level.ToString(), record.Id, record.Tag, lines[0] }.Where(s => !string.IsNullOrEmpty(s))));
            foreach (var line in lines.Skip(1))
            {
                writer.WriteLine(line.Length == 0 ? $"{level + 1} CONT" : $"{level + 1} CONT {line}");
            }
            foreach (var child in record.ChildRecords)
            {
                Write(writer, child, level + 1);
            }
        }

        /// <summary>
        /// UTF-8 or UTF-16 (by its byte order mark); a file that is no valid UTF-8 is read as Windows-1252 (ANSI).
        /// </summary>
        private static string ReadText(string fileName)
        {
            var bytes = File.ReadAllBytes(fileName);
            try
            {
                using (var reader = new StreamReader(new MemoryStream(bytes), new UTF8Encoding(false, true), true))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(1252).GetString(bytes);
            }
        }

        private static GedcomRecord Create(int level, string tag)
        {
            if (level == 0)
            {
                switch (tag)
                {
                    case "INDI":
                        return new GedcomIndividualRecord();
                    case "FAM":
                        return new GedcomFamilyRecord();
                    case "SUBM":
                        return new GedcomSubmitterRecord();
                    case "NOTE":
                        return new GedcomNoteRecord();
                }
                return new GedcomRecord();
            }
            switch (tag)
            {
                case "NOTE":
                    return new GedcomNoteStructure();
                case "PLAC":
                    return new GedcomPlaceStructure();
                case "NAME":
                    return new GedcomNameStructure();
                case "ADDR":
                    return new GedcomAddressStructure();
                case "OBJE":
                    return new GedcomMultimediaStructure();
            }
            return GedcomEventStructure.IsEvent(tag) ? new GedcomEventStructure() : new GedcomStructure();
        }

        #endregion
    }
}
