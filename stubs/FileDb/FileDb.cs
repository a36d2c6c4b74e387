// Stand-in for the third-party FileDb flat-file database library (namespace FileDbNs): only the members
// the callers use. One text file per database: a marker line, the field names, then one line per record
// (tab-separated, escaped). Open reads the whole file and holds no handle; each write goes straight to disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace FileDbNs
{
    public enum DataTypeEnum { String }

    public class Field
    {
        public Field(string name, DataTypeEnum dataType)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The values of a new record, by field name.</summary>
    public class FieldValues : Dictionary<string, object>
    {
    }

    public class FileDb : IDisposable
    {
        private const string Marker = "#FileDbNs stand-in database v1";
        private string path;
        private string[] fieldNames;
        private List<string[]> rows;

        public bool IsOpen { get; private set; }

        public int NumRecords
        {
            get { CheckOpen(); return rows.Count; }
        }

        /// <summary>The fields in creation order, as a fresh list.</summary>
        public List<Field> Fields
        {
            get { CheckOpen(); return fieldNames.Select(n => new Field(n, DataTypeEnum.String)).ToList(); }
        }

        /// <summary>Writes a new empty database with these fields, replacing any file there, and leaves it open.</summary>
        public void Create(string path, Field[] fields)
        {
            Close();
            Opened(path, fields.Select(f => f.Name).ToArray(), new List<string[]>());
            Save();
        }

        /// <summary>Loads the database fresh from disk (closing any open one); throws if it is not one.</summary>
        public void Open(string path)
        {
            Close();
            string[] lines = File.ReadAllLines(path);
            if (lines.Length < 2 || lines[0] != Marker)
            {
                throw new InvalidDataException("Not a FileDb database: " + path);
            }
            string[] names = Split(lines[1]);
            var data = new List<string[]>(lines.Length - 2);
            for (int i = 2; i < lines.Length; i++)
            {
                string[] row = Split(lines[i]);
                if (row.Length != names.Length)
                {
                    throw new InvalidDataException("Corrupt FileDb database (record " + (i - 2) + "): " + path);
                }
                data.Add(row);
            }
            Opened(path, names, data);
        }

        /// <summary>Only reads follow this call, so it opens as Open(path) does.</summary>
        public void Open(string path, bool readOnly)
        {
            Open(path);
        }

        /// <summary>Safe to call when nothing is open; keeps no handle.</summary>
        public void Close()
        {
            IsOpen = false;
            path = null;
            fieldNames = null;
            rows = null;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>Appends one record, its values matched to the fields by name; it is on disk on return.</summary>
        public void AddRecord(FieldValues values)
        {
            CheckOpen();
            string unknown = values.Keys.FirstOrDefault(k => Array.IndexOf(fieldNames, k) < 0);
            if (unknown != null)
            {
                throw new ArgumentException("Field not found: " + unknown);
            }
            string[] row = fieldNames.Select(n => values.TryGetValue(n, out object v) ? Convert.ToString(v) ?? "" : "").ToArray();
            File.AppendAllText(path, Join(row) + Environment.NewLine);
            rows.Add(row);
        }

        /// <summary>Removes the records matching the filter from the file; returns how many.</summary>
        public int DeleteRecords(FilterExpressionGroup filter)
        {
            int count = NumRecords;
            rows = rows.Where((r, i) => !filter.IsMatch(new Record(fieldNames, r, i))).ToList();
            Save();
            return count - rows.Count;
        }

        /// <summary>Every record with every field, in file order.</summary>
        public Table SelectAllRecords()
        {
            return new Table(AllRows());
        }

        /// <summary>Every record in file order with the fields asked for, then "index" if includeIndex; no sorting.</summary>
        public Table SelectAllRecords(string[] fieldList, string[] orderByList, bool includeIndex)
        {
            return new Table(AllRows().Select(r => r.Project(fieldList, includeIndex)));
        }

        /// <summary>The records matching the filter, with every field, in file order.</summary>
        public Table SelectRecords(FilterExpressionGroup filter)
        {
            return new Table(AllRows().Where(filter.IsMatch));
        }

        private void CheckOpen()
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("No FileDb database is open.");
            }
        }

        private IEnumerable<Record> AllRows()
        {
            CheckOpen();
            return rows.Select((r, i) => new Record(fieldNames, r, i));
        }

        private void Opened(string path, string[] names, List<string[]> data)
        {
            this.path = path;
            fieldNames = names;
            rows = data;
            IsOpen = true;
        }

        private void Save()
        {
            File.WriteAllLines(path, new[] { Marker, Join(fieldNames) }.Concat(rows.Select(Join)));
        }

        private static string Join(string[] values)
        {
            return string.Join("\t", values.Select(v => v.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n")));
        }

        private static string[] Split(string line)
        {
            return line.Split('\t').Select(p => Regex.Replace(p, @"\\.", m =>
                m.Value == @"\t" ? "\t" : m.Value == @"\r" ? "\r" : m.Value == @"\n" ? "\n" : m.Value.Substring(1))).ToArray();
        }
    }
}
