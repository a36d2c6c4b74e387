// Stand-in for the third-party FileDb flat-file database library (namespace FileDbNs): the rows that
// selects return. Every row keeps its record's 0-based position in the file as its "index".
using System;
using System.Collections.Generic;
using System.Linq;

namespace FileDbNs
{
    public class Record
    {
        private readonly object[] values;

        internal Record(string[] fieldNames, object[] values, int index)
        {
            FieldNames = fieldNames;
            this.values = values;
            Index = index;
        }

        /// <summary>The position of the record in the file.</summary>
        internal int Index { get; }

        public string[] FieldNames { get; }

        public List<object> GetValues()
        {
            return new List<object>(values);
        }

        public int? GetInt(string fieldName)
        {
            return Convert.ToInt32(values[Find(fieldName)]);
        }

        /// <summary>One "Name: value" line per field, joined by CRLF, with no trailing newline.</summary>
        public override string ToString()
        {
            return string.Join("\r\n", FieldNames.Select((n, i) => n + ": " + values[i]));
        }

        /// <summary>The value as text ("" for null), for filters.</summary>
        internal string Text(string fieldName)
        {
            return Convert.ToString(values[Find(fieldName)]) ?? "";
        }

        /// <summary>This row with the fields asked for in that order ("index" gives the file position), then "index" if withIndex.</summary>
        internal Record Project(string[] fieldList, bool withIndex)
        {
            string[] names = withIndex ? fieldList.Concat(new[] { "index" }).ToArray() : fieldList;
            return new Record(names, names.Select(n => n == "index" ? Index : values[Find(n)]).ToArray(), Index);
        }

        private int Find(string fieldName)
        {
            int i = Array.IndexOf(FieldNames, fieldName);
            if (i < 0)
            {
                throw new ArgumentException("Field not found: " + fieldName);
            }
            return i;
        }
    }

    public class Records : List<Record>
    {
        public Records()
        {
        }

        internal Records(IEnumerable<Record> rows) : base(rows)
        {
        }
    }

    /// <summary>An in-memory snapshot of selected rows; it does not need the database to stay open.</summary>
    public class Table : Records
    {
        internal Table(IEnumerable<Record> rows) : base(rows)
        {
        }

        /// <summary>The rows matching the filter, in the same order, with the fields asked for; no sorting.</summary>
        public Table SelectRecords(FilterExpressionGroup filter, string[] fieldList, string[] orderByList)
        {
            return new Table(this.Where(filter.IsMatch).Select(r => r.Project(fieldList, false)));
        }
    }
}
