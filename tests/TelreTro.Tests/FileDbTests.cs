using System;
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

        private static FilterExpression Is(string field, string value, ComparisonOperatorEnum op = ComparisonOperatorEnum.Equal)
        {
            return new FilterExpression(field, value, op, MatchTypeEnum.IgnoreCase);
        }

        [Fact]
        public void ExtractColumnValuesReadsAColumnOfTheRecordsAddedBeforeClose()
        {
            string path = CreateDb(new[] { "M", "Pt1", "1" }, new[] { "C", "Pt2", "10" });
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
    
        // The parsers split the record text into "Field: value" lines in the order asked for, with the file index last,
        // and the screens' filters match whole values ignoring case, groups read left to right.
        [Fact]
        public void RecordTextAndFiltersFollowTheRulesTheParsersRestOn()
        {
            string path = CreateDb(new[] { "M", "Pt1", "1" }, new[] { "M", "pt1", "10" }, new[] { "m", "Pt2", "2" }, new[] { "C", "Pt3", "2" });
            var db = new FileDb();
            db.Open(path);
            Table table = db.SelectAllRecords(new[] { "StationNum", "PointName" }, new[] { "PointName", "StationNum" }, true);
            Assert.Equal("StationNum: 2\r\nPointName: Pt2\r\nindex: 2", table[2].ToString());

            var stations = new FilterExpressionGroup();
            stations.Add(BoolOpEnum.Or, Is("StationNum", "1"));
            stations.Add(BoolOpEnum.Or, Is("StationNum", "2"));
            var measured = new FilterExpressionGroup();
            measured.Add(BoolOpEnum.And, Is("Measured or Calculated", "M"));
            measured.Add(BoolOpEnum.And, Is("PointName", "pt3", ComparisonOperatorEnum.NotEqual));
            var filter = new FilterExpressionGroup();
            filter.Add(BoolOpEnum.Or, stations);
            filter.Add(BoolOpEnum.And, measured);
            Table picked = db.SelectRecords(filter);
            db.Close();
            Directory.Delete(Path.GetDirectoryName(path), true);
            Assert.Equal(new[] { "Pt1", "Pt2" }, picked.ConvertAll(r => r.GetValues()[2].ToString()));
        }

        [Fact]
        public void OpenThrowsOnAFileThatIsNotADatabase()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "Record #,PointName\r\n1,Pt1\r\n");
            var db = new FileDb();
            Assert.ThrowsAny<Exception>(() => db.Open(path));
            Assert.False(db.IsOpen);
            File.Delete(path);
        }
    }
}
