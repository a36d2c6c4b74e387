using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileDbEVBERA3;
using FileDbNs;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>The project database as the program reads it through FileDbEVBERA.</summary>
    public class FileDbTests
    {
        /// <summary>A new project database holding one record per (Measured or Calculated, PointName, StationNum),
        /// each added through its own instance, as the screens do.</summary>
        private static string CreateDb(params string[][] points)
        {
            string path = TestProject.Create();
            foreach (string[] p in points)
                TestProject.Add(path, new[] { "0" }.Concat(p).Concat(Enumerable.Repeat(":", 14)).Concat(new[] { "note\tof " + p[1] }).ToArray());
            return path;
        }

        [Fact]
        public void ExtractColumnValuesReadsAColumnOfTheRecordsAddedBeforeClose()
        {
            string path = CreateDb(new[] { "M", "Pt1", "1" }, new[] { "C", "Pt2", "10" });
            var db = new FileDb();
            db.Open(path);
            Table all = db.SelectAllRecords();
            db.Close();
            Directory.Delete(Path.GetDirectoryName(path), true);

            FileDbEVBERA.FieldNameToNum(" stationnum ", all, out int num);
            Assert.Equal(3, num);
            var values = new List<string>();
            new FileDbEVBERA().ExtractColumnValues("Notes", all, ref values);
            Assert.Equal(new[] { "NOTES: NOTE\tOF PT1", "NOTES: NOTE\tOF PT2" }, values);
        }
    }
}
