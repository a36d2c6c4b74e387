using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using FileDbNs;

namespace TelreTro.Tests
{
    /// <summary>Project databases for tests, in the program's own layout.</summary>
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

        /// <summary>Creates an empty project database in a new temporary folder, makes it the active one
        /// (GlobalVars.origDBfilespec) and returns its path.</summary>
        public static string Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "TelreTroTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "project.3DB");
            var db = new FileDb();
            db.Create(path, Fields().Select(n => new Field(n, DataTypeEnum.String)).ToArray());
            db.Close();
            GlobalVars.origDBfilespec = path;
            return path;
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
        public static void AddPoint(string path, int station, string name, double x, double y, double z, string measuredOrCalculated = "M")
        {
            string ics = "ICS" + station, xyz = x + " | " + y + " | " + z;
            Add(path, "0", measuredOrCalculated, name, station.ToString(), ": | : | :", "gon | gon | inch", ics, xyz, ":", xyz,
                "INCH", ics, ics, "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", ":", DateTime.Now.ToShortDateString(),
                DateTime.Now.ToShortTimeString(), "imported: test");
        }
    }
}
