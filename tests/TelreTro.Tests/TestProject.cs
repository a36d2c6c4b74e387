using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using FileDbNs;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Project databases for tests, in the program's own layout, the internal clsMiscFunction on them, and coordinate checks.</summary>
    public static class TestProject
    {
        /// <summary>The 19 field names of a new project database, from frmTelreTro.GetDBFieldNames.</summary>
        public static string[] Fields()
        {
            var names = new string[19];
            typeof(frmTelreTro).GetMethod("GetDBFieldNames", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(FormatterServices.GetUninitializedObject(typeof(frmTelreTro)), new object[] { names });
            return names;
        }

        /// <summary>Creates an empty project database in dir (null: a new temporary folder), makes it the active one
        /// (GlobalVars.origDBfilespec) and returns its path.</summary>
        public static string Create(string dir = null)
        {
            dir = dir ?? Folder();
            string path = Path.Combine(dir, "project.3DB");
            var db = new FileDb();
            db.Create(path, Fields().Select(n => new Field(n, DataTypeEnum.String)).ToArray());
            db.Close();
            GlobalVars.origDBfilespec = path;
            return path;
        }

        /// <summary>A new temporary folder.</summary>
        public static string Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "TelreTroTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Adds one record of 19 values, in field order.</summary>
        public static void Add(string path, params string[] values)
        {
            string[] fields = Fields();
            var fv = new FieldValues();
            for (int i = 0; i < fields.Length; i++) fv.Add(fields[i], values[i]);
            var db = new FileDb();
            db.Open(path);
            db.AddRecord(fv);
            db.Close();
        }

        /// <summary>Adds a point of a station in its ICS frame, as Project > Import writes it.</summary>
        public static void AddPoint(string path, int station, string name, params double[] xyz)
        {
            string ics = "ICS" + station, v = string.Join(" | ", xyz);
            Add(path, "0", "M", name, station.ToString(), ": | : | :", "gon | gon | inch", ics, v, ":", v,
                "INCH", ics, ics, "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", ":", DateTime.Now.ToShortDateString(),
                DateTime.Now.ToShortTimeString(), "imported: test");
        }

        /// <summary>The records of the database, each as its 19 values.</summary>
        public static List<string[]> Records(string path)
        {
            var db = new FileDb();
            db.Open(path);
            var rows = db.SelectAllRecords().Select(r => r.GetValues().Select(v => v.ToString()).ToArray()).ToList();
            db.Close();
            return rows;
        }

        /// <summary>Calls a method of one of the program's internal classes; ref and out values come back in args.</summary>
        public static void Call(string cls, string method, params object[] args)
        {
            Type type = typeof(frmTelreTro).Assembly.GetType("TelreTro." + cls);
            type.GetMethod(method).Invoke(Activator.CreateInstance(type, true), args);
        }

        /// <summary>Calls a method of the program's internal clsMiscFunction.</summary>
        public static void Misc(string method, params object[] args)
        {
            Call("clsMiscFunction", method, args);
        }

        /// <summary>Asserts that got holds the values of want, each within tolerance.</summary>
        public static void Near(IEnumerable<double> want, IEnumerable<double> got, double tolerance = 1e-6)
        {
            Assert.Equal(want, got, (a, b) => Math.Abs(a - b) < tolerance);
        }
    }
}
