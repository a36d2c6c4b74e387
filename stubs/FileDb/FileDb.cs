// Stand-in for the third-party FileDb flat-file database library (namespace FileDbNs): only the members
// the callers use. One text file per database: a marker line, the field names, then one line per record
// (tab-separated, escaped). Open reads the whole file and holds no handle; each write goes straight to disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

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
        private bool readOnly;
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
            string[] names = fields.Select(f => f.Name).ToArray();
            File.WriteAllText(path, Marker + "\n" + Join(names) + "\n", new UTF8Encoding(false));
            Opened(path, false, names, new List<string[]>());
        }

        /// <summary>Loads the database fresh from disk (closing any open one); throws if it is not one.</summary>
        public void Open(string path)
        {
            Open(path, false);
        }

        public void Open(string path, bool readOnly)
        {
            Close();
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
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
            Opened(path, readOnly, names, data);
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

        /// <summary>Appends one record, its values matched to the fields by name; it is on disk on return. Returns its index.</summary>
        public int AddRecord(FieldValues values)
        {
            CheckWritable();
            string unknown = values.Keys.FirstOrDefault(k => Array.IndexOf(fieldNames, k) < 0);
            if (unknown != null)
            {
                throw new ArgumentException("Field not found: " + unknown);
            }
            string[] row = fieldNames.Select(n => values.TryGetValue(n, out object v) ? Convert.ToString(v) ?? "" : "").ToArray();
            File.AppendAllText(path, Join(row) + "\n", new UTF8Encoding(false));
            rows.Add(row);
            return rows.Count - 1;
        }

        /// <summary>Removes the records matching the filter from the file; returns how many.</summary>
        public int DeleteRecords(FilterExpressionGroup filter)
        {
            CheckWritable();
            List<string[]> kept = AllRows().Where(r => !filter.IsMatch(r)).Select(r => rows[r.Index]).ToList();
            int removed = rows.Count - kept.Count;
            if (removed > 0)
            {
                var text = new StringBuilder(Marker + "\n" + Join(fieldNames) + "\n");
                kept.ForEach(r => text.Append(Join(r)).Append('\n'));
                File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
                rows = kept;
            }
            return removed;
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

        private void Opened(string path, bool readOnly, string[] names, List<string[]> data)
        {
            this.path = path;
            this.readOnly = readOnly;
            fieldNames = names;
            rows = data;
            IsOpen = true;
        }

        private void CheckWritable()
        {
            CheckOpen();
            if (readOnly)
            {
                throw new InvalidOperationException("The FileDb database was opened read-only.");
            }
        }

        private static string Join(string[] values)
        {
            return string.Join("\t", values.Select(v => v.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n")));
        }

        private static string[] Split(string line)
        {
            var parts = new List<string>();
            var part = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\t')
                {
                    parts.Add(part.ToString());
                    part.Clear();
                }
                else if (c == '\\' && i + 1 < line.Length)
                {
                    char e = line[++i];
                    part.Append(e == 't' ? '\t' : e == 'r' ? '\r' : e == 'n' ? '\n' : e);
                }
                else
                {
                    part.Append(c);
                }
            }
            parts.Add(part.ToString());
            return parts.ToArray();
        }
    }
}
