using System.Collections.Generic;
using System.Linq;
using FileDbNs;
using FileDbEVBERA3;

namespace CommonPtsDLL2
{
    /// <summary>
    /// Finds the points two stations have in common: the PointNames recorded from both.
    /// </summary>
    public class CommonPtsDLL
    {
        /// <summary>
        /// lstInstrs_Common_Pts gets the common names joined with ","; lstInstrs_CommonPts_All gets
        /// every point name of station B. Side A is AllCommonPts when it holds names, else the
        /// names of station A. Only measured ("M") records count unless bundling. RequestManual
        /// asks for nothing here: this runs headless, station after station.
        /// </summary>
        public void FindCommonPts(string DBfilespec, List<string> AllCommonPts, int StaANum, int StaBNum, bool Bundling, bool RequestManual, string CheckPointSourceColumn, string PointNameColumn, string StationNumColumn, ref string lstInstrs_Common_Pts, ref List<string> lstInstrs_CommonPts_All)
        {
            List<string> namesA = AllCommonPts != null && AllCommonPts.Count > 0 ? CleanNames(AllCommonPts, PointNameColumn)
                : StationPtNames(DBfilespec, StaANum, Bundling, CheckPointSourceColumn, PointNameColumn, StationNumColumn);
            List<string> namesB = StationPtNames(DBfilespec, StaBNum, Bundling, CheckPointSourceColumn, PointNameColumn, StationNumColumn);
            lstInstrs_Common_Pts = string.Join(",", namesB.Where(namesA.Contains));
            lstInstrs_CommonPts_All = namesB;
        }

        // the point names of one station's records ("M" only unless bundling)
        private static List<string> StationPtNames(string DBfilespec, int StaNum, bool Bundling, string CheckPointSourceColumn, string PointNameColumn, string StationNumColumn)
        {
            FileDb db = new FileDb();
            db.Open(DBfilespec);
            FilterExpressionGroup expressionGroup1 = new FilterExpressionGroup();
            expressionGroup1.Add(BoolOpEnum.Or, new FilterExpression(StationNumColumn, StaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase));
            if (!Bundling)
                expressionGroup1.Add(BoolOpEnum.And, new FilterExpression(CheckPointSourceColumn, "M", ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase));
            Table SelectedRecs = db.SelectRecords(expressionGroup1);
            db.Close();

            List<string> listPtNames = new List<string>();
            new FileDbEVBERA().ExtractColumnValues(PointNameColumn, SelectedRecs, ref listPtNames);
            return CleanNames(listPtNames, PointNameColumn);
        }

        // Names compare as GenComSys compares them: without the "POINTNAME:" label, upper case,
        // no spaces or ':'. Blank names (":" on transform records) and repeats are dropped.
        private static List<string> CleanNames(List<string> names, string PointNameColumn)
        {
            return names.Where(d => d != null)
                .Select(d => d.ToUpper().Replace(PointNameColumn.ToUpper() + ":", "").Replace(":", "").Replace(" ", ""))
                .Where(d => d != "").Distinct().ToList();
        }
    }
}
