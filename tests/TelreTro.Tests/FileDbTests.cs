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
        [Fact]
        public void ExtractColumnValuesReadsAColumnOfTheRecordsAddedBeforeClose()
        {
            string path = TestProject.Create();
            // one record per (Measured or Calculated, PointName, StationNum), each through its own instance, as the screens do
            foreach (string[] p in new[] { new[] { "M", "Pt1", "1" }, new[] { "C", "Pt2", "10" } })
                TestProject.Add(path, new[] { "0" }.Concat(p).Concat(Enumerable.Repeat(":", 14)).Concat(new[] { "note\tof " + p[1] }).ToArray());
            var db = new FileDb();
            db.Open(path);
            Assert.Equal(2, db.NumRecords);
            Assert.Equal("Notes", db.Fields[18].Name);
            Table all = db.SelectAllRecords();
            db.Close();
            Directory.Delete(Path.GetDirectoryName(path), true);

            FileDbEVBERA.FieldNameToNum(" stationnum ", all, out int num);
            Assert.Equal(3, num);
            var values = new List<string>();
            new FileDbEVBERA().ExtractColumnValues("Notes", all, ref values);
            Assert.Equal(new[] { "NOTES: NOTE\tOF PT1", "NOTES: NOTE\tOF PT2" }, values);
            Assert.Equal(19, all[1].GetValues().Count);
        }
    }
}
