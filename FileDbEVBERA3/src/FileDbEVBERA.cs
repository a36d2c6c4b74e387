/*
 * Pulls one named column out of a set of records as trimmed, upper-cased strings.
 * ExtractColumnValues asks FieldNameToNum for the column's position, then splits each record's
 * string form on CRLF and takes the piece at that position.
 */
using FileDbNs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FileDbEVBERA3
{
    public class FileDbEVBERA
    {
        public void ExtractColumnValues(string strAFieldName, Records lst_tbl2Check, ref List<string> listFieldValues)
        {
            List<string> tempList = new List<string>();

            int intTheFieldNo = -86;
            // The number stays negative when the name is absent or there are no records, so every
            // row is then skipped and the result is empty.
            FieldNameToNum(strAFieldName, lst_tbl2Check, out intTheFieldNo);

            String sep = "\r\n";
            String[] strArrAFieldValue = new String[] { };
            for (int x = 0; x <= lst_tbl2Check.Count() - 1; x++)
            {
                strArrAFieldValue = lst_tbl2Check[x].ToString().Split(new string[] { sep }, StringSplitOptions.None);

                // A row whose split has too few pieces to reach the field is skipped, so the
                // output can be shorter than the input.
                if (intTheFieldNo >= 0 && strArrAFieldValue.GetUpperBound(0) >= intTheFieldNo)
                {
                    tempList.Add(strArrAFieldValue[intTheFieldNo].Trim().ToUpper());
                }
            }
            listFieldValues = tempList;
        } //extractColumnValues

        /// <summary>
        /// Given the name of a field in a row of data, this gets the field number
        /// </summary>
        /// <param name="strAFieldName"></param>
        /// <param name="lst_tbl2Check"></param>
        /// <param name="intTheFieldNo"></param>
        public static void FieldNameToNum(String strAFieldName, Records lst_tbl2Check, out int intTheFieldNo)
        {
            intTheFieldNo = -86; //default
            if (lst_tbl2Check.Count < 1) { return; }
            // Field names come from the first record only.
            int intFieldCount = lst_tbl2Check[0].FieldNames.Count();
            List<String> tempFieldsList = new List<string>(intFieldCount);
            for (int i = 0; i < intFieldCount; i++)
            {
                tempFieldsList.Add(lst_tbl2Check[0].FieldNames[i]);
            }
            for (int i = 0; i < tempFieldsList.Count(); i++)
            {
                // Case and surrounding spaces are ignored, so " id " matches "ID", and the first
                // match wins.
                if (tempFieldsList[i].Trim().ToUpper() == strAFieldName.Trim().ToUpper())
                {
                    intTheFieldNo = i;
                    return;
                }
            }
        } //FieldNameToNum
    }
}
