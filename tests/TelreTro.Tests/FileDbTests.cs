using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using FileDbEVBERA3;
using FileDbNs;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>The project database (FileDbNs stand-in) as the program uses it.</summary>
    public class FileDbTests : IDisposable
    {
        /// <summary>The 19 field names of a new project database, from frmTelreTro.GetDBFieldNames.</summary>
        private static string[] Schema()
        {
            var names = new string[19];
            typeof(frmTelreTro).GetMethod("GetDBFieldNames", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(FormatterServices.GetUninitializedObject(typeof(frmTelreTro)), new object[] { names });
            return names;
        }

        private readonly string path = Path.Combine(Path.GetTempPath(), "FileDbTests_" + Guid.NewGuid().ToString("N") + ".3DB");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>Creates the project database as frmTelreTro does and adds one record per (Measured or
        /// Calculated, PointName, StationNum) through separate instances, as the screens do.</summary>
        private void CreateDb(params string[][] points)
        {
            var db = new FileDb();
            db.Create(path, Schema().Select(n => new Field(n, DataTypeEnum.String)).ToArray());
            db.Close();
            foreach (string[] p in points)
            {
                db = new FileDb();
                db.Open(path);
                List<Field> fields = db.Fields;
                var values = new FieldValues();
                values.Add(fields[0].Name, (db.NumRecords + 1).ToString());
                for (int i = 1; i < fields.Count; i++)
                {
                    values.Add(fields[i].Name, i <= 3 ? p[i - 1] : i == 18 ? "note\tof " + p[1] : ":");
                }
                db.AddRecord(values);
                db.Close();
                db.Dispose();
            }
        }

        private static FilterExpression Is(string field, string value, ComparisonOperatorEnum op = ComparisonOperatorEnum.Equal)
        {
            return new FilterExpression(field, value, op, MatchTypeEnum.IgnoreCase);
        }

        private List<string> Select(FilterExpressionGroup filter)
        {
            var db = new FileDb();
            db.Open(path);
            Table table = db.SelectRecords(filter);
            db.Close();
            var names = new List<string>();
            new FileDbEVBERA().ExtractColumnValues("PointName", table, ref names);
            return names;
        }

        [Fact]
        public void ExtractColumnValuesReadsAColumnOfTheRecordsAddedBeforeClose()
        {
            CreateDb(new[] { "M", "Pt1", "1" }, new[] { "C", "Pt2", "10" });
            var db = new FileDb();
            db.Open(path);
            Assert.Equal(2, db.NumRecords);
            Assert.Equal("Notes", db.Fields[18].Name);
            Table all = db.SelectAllRecords();
            db.Close();

            FileDbEVBERA.FieldNameToNum(" stationnum ", all, out int num);
            Assert.Equal(3, num);
            var values = new List<string>();
            new FileDbEVBERA().ExtractColumnValues("Notes", all, ref values);
            Assert.Equal(new[] { "NOTES: NOTE\tOF PT1", "NOTES: NOTE\tOF PT2" }, values);
            Assert.Equal(19, all[1].GetValues().Count);
        }

        [Fact]
        public void RecordTextListsTheAskedFieldsThenTheFileIndexKeptThroughFilters()
        {
            CreateDb(new[] { "M", "Pt1", "1" }, new[] { "M", "Pt2", "2" }, new[] { "C", "Pt3", "2" });
            var db = new FileDb();
            db.Open(path);
            Table table = db.SelectAllRecords(new[] { "StationNum", "PointName" }, new[] { "PointName", "StationNum" }, true);
            db.Close();

            Assert.Equal("StationNum: 2\r\nPointName: Pt2\r\nindex: 1", table[1].ToString());
            Assert.Equal(2, table[2].GetInt("index"));
            var filter = new FilterExpressionGroup();
            filter.Add(BoolOpEnum.And, Is("StationNum", "2"));
            Table picked = table.SelectRecords(filter, new[] { "index", "PointName" }, new[] { "index", "PointName" });
            Assert.Equal(new[] { "index: 1\r\nPointName: Pt2", "index: 2\r\nPointName: Pt3" }, picked.ConvertAll(r => r.ToString()));
        }

        [Fact]
        public void FiltersMatchWholeValuesIgnoringCaseAndReadGroupsLeftToRight()
        {
            CreateDb(new[] { "M", "Pt1", "1" }, new[] { "M", "pt1", "10" }, new[] { "m", "Pt2", "2" }, new[] { "M", "Pt3", "1" });

            var byName = new FilterExpressionGroup();
            byName.Add(BoolOpEnum.Or, Is("PointName", "PT1"));
            Assert.Equal(new[] { "POINTNAME: PT1", "POINTNAME: PT1" }, Select(byName));

            // (StationNum = 1 Or StationNum = 2) And source M And PointName <> Pt3, plus an empty group.
            var stations = new FilterExpressionGroup();
            stations.Add(BoolOpEnum.Or, Is("StationNum", "1"));
            stations.Add(BoolOpEnum.Or, Is("StationNum", "2"));
            var measured = new FilterExpressionGroup();
            measured.Add(BoolOpEnum.And, Is("Measured or Calculated", "M"));
            measured.Add(BoolOpEnum.And, Is("PointName", "pt3", ComparisonOperatorEnum.NotEqual));
            var filter = new FilterExpressionGroup();
            filter.Add(BoolOpEnum.Or, stations);
            filter.Add(BoolOpEnum.And, measured);
            filter.Add(BoolOpEnum.And, new FilterExpressionGroup());
            Assert.Equal(new[] { "POINTNAME: PT1", "POINTNAME: PT2" }, Select(filter));
        }

        [Fact]
        public void DeleteRecordsRemovesTheMatchingRecordsFromTheFile()
        {
            CreateDb(new[] { "M", "Pt1", "1" }, new[] { "M", "Pt2", "1" }, new[] { "M", "pt1", "2" });
            var db = new FileDb();
            db.Open(path);
            var filter = new FilterExpressionGroup();
            filter.Add(BoolOpEnum.And, Is("PointName", "PT1"));
            Assert.Equal(2, db.DeleteRecords(filter));
            db.Close();

            Assert.Equal(new[] { "POINTNAME: PT2" }, Select(new FilterExpressionGroup()));
        }

        [Fact]
        public void OpenThrowsOnAFileThatIsNotADatabase()
        {
            var db = new FileDb();
            foreach (string text in new[] { "", "Record #,PointName\r\n1,Pt1\r\n" })
            {
                File.WriteAllText(path, text);
                Assert.ThrowsAny<Exception>(() => db.Open(path));
                Assert.False(db.IsOpen);
            }
            db.Close();
        }
    }
}
