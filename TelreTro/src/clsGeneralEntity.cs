/*
 * Runs two interactive geometry commands for a WinForms measurement tool: one computes scalar
 * values (distances and angles) and the other builds geometric entities (points, lines, planes,
 * circles, intersections and projections) from points the user picks. Both public methods follow
 * the same path. They compose pick instructions and call clsMiscFunction.EntityPickPoints against
 * the database named by GlobalVars.origDBfilespec, then check the pick count against MinRqdPts.
 * Next they dispatch on the type/subtype pair to a calculator class, render the outcome in a
 * Yes/No MessageBox, and on Yes hand a field list to WriteEntityRecsToDB. Picked rows are read as
 * "name,x,y,z", and a status string of "86" from any called method stops the command. The entity
 * path can also name its records through GetEntityBaseName and convert coordinates with
 * TransformEVBERA when the picker returns seven transform values.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using TransformEVBERA;
using MathNet.Spatial.Euclidean;

namespace TelreTro
{
    /// <summary>
    /// Holds no fields. Every method creates its own helper objects, so no state carries over from
    /// one command to the next, and one instance can run any number of commands in sequence.
    /// </summary>
    class clsGeneralEntity
    {

    #region "Scalar Coding:"

    /// <summary>
    /// Computes a scalar (point-to-points, point-to-line or point-to-plane distance, or the angle
    /// between two lines), shows it, and on confirmation stores one "C" record. EntityType must
    /// arrive upper-case, because most comparisons below match it exactly, and MinRqdPts must cover
    /// the highest pick index a branch reads: 2 for the line and plane distances, 4 for the angle.
    /// </summary>
    public void GenEntityScalar(string EntityType,string EntitySubType,
            string WarningStmt, string aActiveStation, string aActiveFrame,
            string CoordsFRAMEOrICS, int MinRqdPts)
        {
            // The wait cursor is shown while the picker loads. It is reset to the default before
            // each message box and on the early returns that follow a failed calculation.
            Cursor.Current = Cursors.WaitCursor;
            clsMiscFunction clsM = new clsMiscFunction();

            string theDBFile = "";
            // The same database path is used for picking points here and for writing the result
            // record at the end, so both sides act on one file.
            theDBFile = GlobalVars.origDBfilespec;

            // The type and subtype are joined with two spaces. The result is the label handed to
            // both the picker and the record writer, for example "DISTANCE  POINTS".
            string Selected_EntityTypes = EntityType + "  " + EntitySubType;

            // This instruction text is passed to the picker as its prompt. The lines below add a
            // pick-order hint chosen by the subtype.
            string strWarning2 = "Pick points @ 'Available:' box;\r\n";
            strWarning2 += "points @ 'Selected:' box shall be used for calculating scalar " + EntityType + ".\r\n";
            strWarning2 += "\r\n";
            // The subtype is trimmed and upper-cased before it is compared, but EntityType is
            // compared as given. A lower-case "distance" therefore gets no hint here, even though
            // the first dispatch branch below would still accept it.
            if ((EntityType == "DISTANCE") & (EntitySubType.Trim().ToUpper() == "POINTS"))
            {
                strWarning2 += "Point Pick 1 will be calculated to remaining selected. \r\n";
            }
            else if ((EntityType == "DISTANCE") & (EntitySubType.Trim().ToUpper() == "POINTS TO LINE"))
            {
                strWarning2 += "Point Picks 1 & 2 define LINE;\r\n";
                strWarning2 += "      Pick 3, etc define POINTs for Distance Calculate to Line \r\n";
            }
            else if ((EntityType == "DISTANCE") & (EntitySubType.Trim().ToUpper() == "POINTS TO PLANE"))
            {
                strWarning2 += "Point Picks 1 & 2 define PLANE Normal, Pt1 ON PLANE;\r\n";
                strWarning2 += "      Pick 3, etc define POINTs for Distance Calculate to Plane.\r\n";
            }
            else if ((EntityType == "ANGLE") & (EntitySubType.Trim().ToUpper() == "2 LINES"))
            {
                strWarning2 += "Point Picks 1 & 2 define LINE 1;\r\n";
                strWarning2 += "      Picks 3 & 4 define LINE 2\r\n";
            }
            else if ((EntityType == "PROJECTION") & (EntitySubType.Trim().ToUpper() == "POINT ON LINE"))
            {
                strWarning2 += "Point Picks 1 & 2 define LINE;  Pick 3 defines POINT to Project \r\n";
            }

            // The caller's warning is appended only if it is longer than one character after
            // trimming. An empty string or a single character adds nothing.
            if (WarningStmt.Trim().Length > 1)
            {
                strWarning2 += "WARNING:\r\n" + WarningStmt + "\r\n";
            }

            string strWarning1 = strWarning2;

            // The normalized station and frame go to the picker and to the report header. The save
            // step later uses the untrimmed aActiveStation.
            string activeStation = aActiveStation.Trim().ToUpper();
            string activeFrame = aActiveFrame.Trim().ToUpper();
            
            
            List<string> theForeSitesAndReds;
            List<string> SelectedPointList;
            string aResult;

            // The picker fills three outputs. theForeSitesAndReds holds transform values,
            // SelectedPointList holds the chosen rows in pick order, and aResult is a status
            // string that is checked right after.
            clsM.EntityPickPoints(theDBFile, Selected_EntityTypes, strWarning1, activeStation, activeFrame,
                                CoordsFRAMEOrICS, out theForeSitesAndReds, out SelectedPointList, out aResult);
        
            Cursor.Current = Cursors.Default;
            // There are three early outcomes. A status of "86" ends silently. Too few picks with
            // an empty status shows a message naming the procedure, and too few picks with any
            // other status shows a titled message. For example, with MinRqdPts 3 and two picks,
            // one of the two messages appears and nothing is calculated.
            if (aResult.Trim() == "86")
            {
                //do nothing
            }
            else if ((SelectedPointList.Count < MinRqdPts) & (aResult.Trim() == ""))
            {
                System.Windows.Forms.MessageBox.Show("Insufficient Points Selected; " + EntityType.Trim().ToUpper() + " Procedure Terminated.");
            }
            else if (SelectedPointList.Count < MinRqdPts)
            {
                System.Windows.Forms.MessageBox.Show("Insufficient Points Selected; Procedure Terminated.", EntityType.Trim().ToUpper() + " Points:");
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;

                // initialize logical variables:
                string result = "";
                string dts_status = "0";
                bool needToSaveResults = false;
                bool needToSaveToDB = false;
                string Fformat = ""; //need to always initialize this.
                string Warning = "";
                string AllPointsUsed = "";
                string textX11 = "0";
                List<string> Points_to;
                string EntityPoints = "";
                // ResultItems holds the lines printed for the first result only. textXArray holds
                // the sorted "name, value" listing of all results, and Save_Pref holds the point
                // summary stored with the record.
                List<string> ResultItems = new List<string>();
                int totalset = 0;
                List<string> textXArray = new List<string>();
                string Save_Pref = "";

                // Each recognized type/subtype pair fills the same set of locals and sets
                // needToSaveToDB to true. Any other pair leaves it false, which produces the "Code
                // Not Found" message below.
                if (EntityType.Trim().ToUpper() == "DISTANCE" & EntitySubType.Trim().ToUpper() == "POINTS")
                {
                    #region "DIST - POINTS TO POINTS : "
                    clsDISTANCEs aDist = new clsDISTANCEs();
                    List<string> DistCalcdPointList;
                    List<string> NetList;
                    string distResult;
                    // Each output row is read positionally: [0] base point name, [1] target name,
                    // [2] to [4] Dx, Dy and Dz, and [5] the 3D distance.
                    aDist.Dist1PtToPoints(SelectedPointList, out DistCalcdPointList, out NetList, out distResult);

                    // check results:
                    for (int x1 = 0; x1 < DistCalcdPointList.Count; x1++)
                    {
                        // Rows whose 3D field does not parse are left out of the listing but still
                        // count in totalset. A parsed value is rounded to four places, for example
                        // 12.34567 becomes "12.3457".
                        string[] AllData = DistCalcdPointList[x1].Split(',');
                        double dR = 9191.1919;
                        bool res = false;
                        res = double.TryParse(AllData[5].Trim(), out dR);
                        if (res == true)
                        {
                            string strdR = dR.ToString("0.0000");
                            textXArray.Add(AllData[1] + ", " + strdR);
                        }
                    }

                    // All spaces are stripped so that each entry reads "name,value", for example
                    // "P2, 1.5000" becomes "P2,1.5000". The sort key below splits on that comma.
                    textXArray = textXArray.ConvertAll(d => d.Replace(" ", ""));

                    //sort array numerically; 
                    List<string> TextXArray2 = new List<string>(textXArray.Count);
                    // The listing is ordered by ascending absolute distance, so "P3,-0.5000" comes
                    // before "P2,2.0000". A value that does not parse here would throw, which is
                    // why only entries that passed TryParse are added above.
                    TextXArray2 = textXArray.OrderBy(g => Math.Abs(double.Parse((g.Split(',')[1])))).ToList();

                    textXArray = TextXArray2;
                    TextXArray2 = new List<string>();

                    Warning = "  3D Distances:";
                    // This failure check runs after the listing is built. A status of "86" or an
                    // empty result list returns with the default cursor and shows no message.
                    if (distResult.Trim() == "86" | DistCalcdPointList.Count < 1)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    totalset = DistCalcdPointList.Count();
                    // Only the first result row fills the Dx/Dy/Dz/3D block and textX11, the short
                    // summary that becomes the stored record's main text. The other rows appear
                    // only in the sorted listing.
                    string[] AllData1 = DistCalcdPointList[0].Split(',');
                    string Base1stName = AllData1[0];
                    Fformat = EntityType.Trim().ToUpper() + " from " + Base1stName + " to:";
                    EntityPoints = AllData1[1].Trim() + ": ";
                    ResultItems.Add("Dx= " + AllData1[2].Trim());
                    ResultItems.Add("Dy= " + AllData1[3].Trim());
                    ResultItems.Add("Dz= " + AllData1[4].Trim());
                    ResultItems.Add("3D= " + AllData1[5].Trim());
                    textX11 = "3D " + Base1stName + "=>" + EntityPoints + " | " + AllData1[5].Trim();
                    needToSaveResults = false;
                    AllPointsUsed = "";

                    // At most the first five target names are kept. For example, seven rows from
                    // base B give "B=>P1:P2:P3:P4:P5: ...more".
                    string PtNames = Base1stName + "=>";
                    for (int x1 = 0; x1 < DistCalcdPointList.Count; x1++)
                    {
                        if (x1 == 5)
                        {
                            PtNames += " ...more";
                            break;
                        }
                        string[] AllData2 = DistCalcdPointList[x1].Split(',');
                        PtNames = PtNames + AllData2[1] + ":";
                    }
                    Save_Pref = " | PtsUsed: " + PtNames;
                    needToSaveToDB = true;

                    #endregion
                }

                else if ((EntityType == "DISTANCE") & (EntitySubType.Trim().ToUpper() == "POINTS TO LINE"))
                {
                    #region "DIST - POINTS TO LINE : "
                    clsDISTANCEs aDist = new clsDISTANCEs();

                    List<string> DistCalcdPointList;
                    List<string> NetList;
                    // Each row of DistPointsToLine is read as [0] point name and [1] distance. The
                    // call's status goes into result, which is checked after the listing is built.
                    aDist.DistPointsToLine(SelectedPointList, out DistCalcdPointList, out NetList, out result);
                    for (int x1 = 0; x1 < DistCalcdPointList.Count; x1++)
                    {
                        string[] AllData = DistCalcdPointList[x1].Split(',');
                        double dR = 9191.1919;
                        bool res = false;
                        res = double.TryParse(AllData[1].Trim(), out dR);
                        if (res == true)
                        {
                            string strdR = dR.ToString("0.0000");
                            textXArray.Add(AllData[0] + ", " + strdR);
                        }
                    }

                    // Spaces are first removed and then a single space is restored after each
                    // comma. "P3 ,1.2 " therefore becomes "P3, 1.2", and double.Parse in the sort
                    // accepts the leading blank.
                    textXArray = textXArray.ConvertAll(d => d.Replace(" ", ""));
                    textXArray = textXArray.ConvertAll(d => d.Replace(",", ", "));

                    //sort array numerically; 
                    List<string> TextXArray2 = new List<string>(textXArray.Count);
                    TextXArray2 = textXArray.OrderBy(g => Math.Abs(double.Parse((g.Split(',')[1])))).ToList();

                    textXArray = TextXArray2;
                    TextXArray2 = new List<string>();

                    Warning = "  3D Distances (rounded):";
                    if (result.Trim() == "86" | DistCalcdPointList.Count < 1)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    //remove any spaces in the 1st parse of Points:
                    SelectedPointList = SelectedPointList.ConvertAll(d => d.Replace(" ", ""));

                    totalset = DistCalcdPointList.Count();
                    string[] AllData1 = DistCalcdPointList[0].Split(',');
                    string Base1stName = AllData1[0];
                    Fformat = EntityType.Trim().ToUpper() + " from LINE:\r\n";
                        // Picks 1 and 2 are printed as the line's defining points, each as a name
                        // line followed by an x,y,z line. This needs at least two picked rows with
                        // four fields each.
                        string[] theLPt = SelectedPointList[0].Split(',');
                        Fformat += "   " + theLPt[0] + "\r\n";
                        Fformat += "   " + theLPt[1] + "," + theLPt[2] + "," + theLPt[3] + "\r\n";
                        string[] theLPt2 = SelectedPointList[1].Split(',');
                        Fformat += "   " + theLPt2[0] + "\r\n";
                        Fformat += "   " + theLPt2[1] + "," + theLPt2[2] + "," + theLPt2[3] + "\r\n";
                    Fformat += "To:\r\n";
                    EntityPoints = AllData1[0].Trim() + ": ";
                    ResultItems.Add("3D Distance= " + AllData1[1].Trim());
                    textX11 = "3D " + Base1stName + "=>LINE | " + AllData1[1].Trim();
                    needToSaveResults = false;

                    string st2 = "";
                    AllPointsUsed = "";
                    for (int x1 = 0; x1 < DistCalcdPointList.Count; x1++)
                    {
                        if (x1 == 5)
                        {
                            st2 += " ...more";
                            break;
                        }
                        string[] AllData2 = DistCalcdPointList[x1].Split(',');
                        st2 = st2 + AllData2[0] + ":";
                    }
                    // For example, a line P1–P2 and points P3 and P4 give " | Line= P1:P2 | Pt=
                    // P3:P4:". This text later closes the stored preferences field.
                    Save_Pref = " | Line= " + theLPt[0] + ":" + theLPt2[0] + " | Pt= " + st2;
                    needToSaveToDB = true;

                    #endregion
                }
                else if ((EntityType == "DISTANCE") & (EntitySubType.Trim().ToUpper() == "POINTS TO PLANE"))
                {
                    #region "DIST - POINTS TO PLANE : "
                    clsDISTANCEs aDist = new clsDISTANCEs();
                    List<string> DistCalcdPointList;
                    List<string> NetList;
                    // Same flow as the line branch, with DistPointsToPlane taking picks 1 and 2 as
                    // the plane definition and the remaining picks as the points to measure.
                    aDist.DistPointsToPlane(SelectedPointList, out DistCalcdPointList, out NetList, out result);
                    for (int x1 = 0; x1 < DistCalcdPointList.Count; x1++)
                    {
                        string[] AllData = DistCalcdPointList[x1].Split(',');
                        double dR = 9191.1919;
                        bool res = false;
                        res = double.TryParse(AllData[1].Trim(), out dR);
                        if (res == true)
                        {
                            string strdR = dR.ToString("0.0000");
                            textXArray.Add(AllData[0] + ", " + strdR);
                        }
                    }

                    textXArray = textXArray.ConvertAll(d => d.Replace(" ", ""));
                    textXArray = textXArray.ConvertAll(d => d.Replace(",", ", "));

                    //sort array numerically; 
                    List<string> TextXArray2 = new List<string>(textXArray.Count);
                    TextXArray2 = textXArray.OrderBy(g => Math.Abs(double.Parse((g.Split(',')[1])))).ToList();

                    textXArray = TextXArray2;
                    TextXArray2 = new List<string>();

                    Warning = "  3D Distances (rounded):";
                    if (result.Trim() == "86" | DistCalcdPointList.Count < 1)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    //remove any spaces in the 1st parse of Points:
                    SelectedPointList = SelectedPointList.ConvertAll(d => d.Replace(" ", ""));

                    totalset = DistCalcdPointList.Count();
                    string[] AllData1 = DistCalcdPointList[0].Split(',');
                    string Base1stName = AllData1[0];
                    Fformat = EntityType.Trim().ToUpper() + " from PLANE:\r\n";
                    string[] theLPt = SelectedPointList[0].Split(',');
                        Fformat += "   " + theLPt[0] + "\r\n";
                        Fformat += "   " + theLPt[1] + "," + theLPt[2] + "," + theLPt[3] + "\r\n";
                        string[] theLPt2 = SelectedPointList[1].Split(',');
                        Fformat += "   " + theLPt2[0] + "\r\n";
                        Fformat += "   " + theLPt2[1] + "," + theLPt2[2] + "," + theLPt2[3] + "\r\n";
                    Fformat += "To:\r\n";
                    EntityPoints = AllData1[0].Trim() + ": ";
                    ResultItems.Add("3D Distance= " + AllData1[1].Trim());
                    textX11 = "3D " + Base1stName + "=>PLANE | " + AllData1[1].Trim();
                    needToSaveResults = false;

                    string st2 = "";
                    AllPointsUsed = "";
                    for (int x1 = 0; x1 < DistCalcdPointList.Count; x1++)
                    {
                        if (x1 == 5)
                        {
                            st2 += " ...more";
                            break;
                        }
                        string[] AllData2 = DistCalcdPointList[x1].Split(',');
                        st2 = st2 + AllData2[0] + ":";
                    }
                    // Stores the two plane-defining pick names and up to five measured point
                    // names, in the same layout as the line branch.
                    Save_Pref = " | Plane= " + theLPt[0] + ":" + theLPt2[0] + " | Pt= " + st2;
                    needToSaveToDB = true;

                    #endregion
                }
                else if ((EntityType.Trim().ToUpper() == "ANGLE") & (EntitySubType.Trim().ToUpper() == "2 LINES"))
                {
                    #region "Angle 2 LINES : "

                    clsANGLEs theAngle = new clsANGLEs();
                    List<string> Angles0_360;
                    List<string> Angles0_180;

                    // AngleBetween2Lines also overwrites theForeSitesAndReds and dts_status. The
                    // branch reads only result and the two angle lists afterwards.
                    theAngle.AngleBetween2Lines(SelectedPointList,out Angles0_360, out Angles0_180, out result, out dts_status, out theForeSitesAndReds);
                    if((result.Trim() == "86") | (Angles0_360.Count < 1))
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    //remove any spaces in the 1st parse of Points:
                    SelectedPointList = SelectedPointList.ConvertAll(d => d.Replace(" ", ""));

                    totalset = Angles0_360.Count();
                    string[] AllData1 = Angles0_360[0].Split(',');
                    Fformat = EntityType.Trim().ToUpper() + " between LINEs:\r\n";
                    Fformat += "\r\n";
                    Fformat += "\r\n";
                    // The four picks are printed as two arrows, pick 1 to pick 2 and pick 3 to
                    // pick 4. This needs at least four picked rows.
                    string[] theLPt = SelectedPointList[0].Split(',');
                        Fformat += "   " + theLPt[0] + "\r\n";
                        Fformat += "   " + theLPt[1] + "," + theLPt[2] + "," + theLPt[3] + "\r\n";
                    Fformat += "       |\r\n";
                    Fformat += "       V\r\n";
                    string[] theLPt2 = SelectedPointList[1].Split(',');
                        Fformat += "   " + theLPt2[0] + "\r\n";
                        Fformat += "   " + theLPt2[1] + "," + theLPt2[2] + "," + theLPt2[3] + "\r\n";
                    Fformat += "\r\n";
                    Fformat += "\r\n";
                    string[] theLPt3 = SelectedPointList[2].Split(',');
                        Fformat += "   " + theLPt3[0] + "\r\n";
                        Fformat += "   " + theLPt3[1] + "," + theLPt3[2] + "," + theLPt3[3] + "\r\n";
                    Fformat += "       |\r\n";
                    Fformat += "       V\r\n";
                    string[] theLPt4 = SelectedPointList[3].Split(',');
                        Fformat += "   " + theLPt4[0] + "\r\n";
                        Fformat += "   " + theLPt4[1] + "," + theLPt4[2] + "," + theLPt4[3] + "\r\n";
                    Fformat += "\r\n";
                    // Field [7] of the first row of Angles0_360 is used as the 3D angle, both in
                    // the record text and in ResultItems.
                    textX11 = "3D ANGLE  between LINEs | " + AllData1[7].Trim();
                    needToSaveResults = false;

                    Save_Pref = " | Lines= " + theLPt[0] + "=>" + theLPt2[0] + " : " + theLPt3[0] + "=>" + theLPt4[0] + " | Ang3D= " + AllData1[7];
                    // The angle header replaces the per-point name used by the distance branches.
                    EntityPoints = "Angle {given | reversed} (deg): ";

                    //clear ResultItems so it won't have remnant calc Pt Xyz from elsewhere:
                    string[] AllData11 = Angles0_360[0].Split(',');
                    ResultItems = new List<string>();
                    ResultItems.Add("3D= " + AllData11[7]);
                    // Fields [4] to [6] are listed as the XY, XZ and YZ angles, and an empty field
                    // is skipped. Warning stays empty in this branch, so these lines print
                    // directly below a blank heading.
                    if (AllData11[4].Trim() != "") textXArray.Add("XY= " + AllData11[4]);
                    if (AllData11[5].Trim() != "") textXArray.Add("XZ= " + AllData11[5]);
                    if (AllData11[6].Trim() != "") textXArray.Add("YZ= " + AllData11[6]);

                    needToSaveToDB = true;

                    #endregion
                }

                else
                    needToSaveToDB = false;
                                
                // Reached when no branch matched the type/subtype pair. Nothing is stored in that
                // case.
                if (needToSaveToDB == false)
                {
                    System.Windows.Forms.MessageBox.Show(EntityType + " Scalar Construction Code Not Found;\r\n Contact your TelreTro supplier");
                }
                else
                {
                    Cursor.Current = Cursors.Default;

                    // The report is assembled in this order: a header with the frame, Fformat's
                    // geometry description, the first result block, the total count, the optional
                    // point list, the heading, the sorted listing, and the save prompt.
                    string textX3 = EntityType.Trim().ToUpper() + ", " + EntitySubType + " , (" + activeFrame + "):\r\n";
                    textX3 += "\r\n";


                    textX3 = textX3 + Fformat + "\r\n";

                    textX3 = textX3 + "  " + EntityPoints + "\r\n";
                    for (int xt = 0; xt < (ResultItems.Count); xt++)
                    {
                        textX3 = textX3 + "    " + ResultItems[xt] + "\r\n";
                    }
                    textX3 += "\r\n";

                    textX3 = textX3 + "  Total items calculated= "
                                + totalset + "\r\n";
                    textX3 += "\r\n";

                    // AllPointsUsed is printed only when needToSaveResults is true.
                    if (needToSaveResults == true)
                    {
                        textX3 = textX3 + AllPointsUsed + "\r\n";
                        textX3 += "\r\n";
                    }
                    textX3 = textX3 + Warning + "\r\n";

                    // The length check runs after each entry is appended. The text can therefore
                    // exceed 1000 characters by one entry before " ...more" is added and the loop
                    // stops.
                    if (SelectedPointList.Count >= MinRqdPts)
                    {
                        for (int x1 = 0; x1 < textXArray.Count; x1++)
                        {
                            textX3 = textX3 + textXArray[x1] + "\r\n";
                            if (textX3.Length > 1000)
                            {
                                textX3 += " ...more\r\n";
                                break;
                            }
                        }
                    }
                    else
                    {
                        textX3 += "\r\n";
                    }

                    textX3 += "\r\n";
                    textX3 = textX3 + "First Item: " + EntityPoints + "\r\n";


                    textX3 += "    Save to DataBase ?";

                    // The dialog defaults to Yes. Its DialogResult is compared by its name, so
                    // "Yes" saves and "No" returns without writing anything.
                    dts_status = System.Windows.Forms.MessageBox.Show(textX3, "Scalar: " + EntityType.Trim().ToUpper() + "  " + EntitySubType + ":",
                            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question,
                                    System.Windows.Forms.MessageBoxDefaultButton.Button1).ToString();
                    if (dts_status == DialogResult.No.ToString())
                    {
                        return;
                    }
                    else if (dts_status == DialogResult.Yes.ToString())
                    {
                        // ReF stays empty and is passed as the name argument to
                        // WriteEntityRecsToDB for scalar records.
                        string ReF = "";
                        Cursor.Current = Cursors.WaitCursor;
                        string tnstation = aActiveStation;
                        string strNStype1b1 = tnstation;

                        // The list starts as 19 empty strings. Because Insert shifts rather than
                        // replaces, the 18 inserted fields occupy indices 1 to 18, index 0 stays
                        // empty, and the 18 remaining placeholders follow them, giving 37 entries
                        // in total.
                        int textArrayLenRqd = 19;
                        List<string> textArray2 = new List<string>(textArrayLenRqd);
                        for (int xt = 0; xt < textArrayLenRqd; xt++)
                        {
                            textArray2.Add("");
                        }

                        // Index 1 marks the record type "C". Indices 2, 3 and 5 to 9 hold ":"
                        // placeholders, index 4 holds the summary text (or ":" when it is empty),
                        // and index 10 holds the length unit.
                        textArray2.Insert(1, "C");
                        textArray2.Insert(2, ":");
                        textArray2.Insert(3, ":");
                        if (textX11.Trim().Length > 0)
                            textArray2.Insert(4, textX11);
                        else
                            textArray2.Insert(4, ":");
                        textArray2.Insert(5, ":");
                        textArray2.Insert(6, ":");
                        textArray2.Insert(7, ":");
                        textArray2.Insert(8, ":");
                        textArray2.Insert(9, ":");
                        textArray2.Insert(10, "INCH");
                        textArray2.Insert(11, ":");
                        textArray2.Insert(12, ":");
                        // Zero rotations, zero translations and a scale of 1, meaning scalar
                        // records carry no frame transform.
                        string txt7 = "0 | 0 | 0 | 0 | 0 | 0 | 1";
                        textArray2.Insert(13, txt7);
                        textArray2.Insert(14, "DEG | INCH");
                        textArray2.Insert(15, ":");
                        DateTime CurrentTime;
                        // Converting UtcNow to local time gives the current local time. The short
                        // date and time strings follow the current culture's formats.
                        CurrentTime = DateTime.UtcNow;
                        CurrentTime = CurrentTime.ToLocalTime();
                        textArray2.Insert(16, CurrentTime.ToShortDateString());
                        textArray2.Insert(17, CurrentTime.ToShortTimeString());

                        string strPreferences = "";
                        // For example, "Scalar: DISTANCE POINTS | | PtsUsed: B=>P1:P2:" is
                        // produced when Save_Pref starts with " | PtsUsed:".
                        strPreferences = "Scalar: " + EntityType.Trim().ToUpper() + " " + EntitySubType + " ";
                        if (needToSaveResults == true)
                            strPreferences = strPreferences + "| " + AllPointsUsed.Trim();
                        strPreferences = strPreferences + "| " + Save_Pref.Trim();

                        textArray2.Insert(18, strPreferences);

                        string result1 = "";
                        result1 = "";
                        // A status of "86" from the write shows a termination message and returns.
                        // Any other status ends the command normally.
                        clsM.WriteEntityRecsToDB(theDBFile,tnstation, ReF, Selected_EntityTypes, textArray2, out result1);
                        if (result1.Trim() == "86")
                        {
                            System.Windows.Forms.MessageBox.Show(Selected_EntityTypes + " Procedure Terminated by issue @ Scalar save.");
                            return;
                        }

                        Cursor.Current = Cursors.Default;
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
        }
    #endregion


    #region "Entity Coding:"

    /// <summary>
    /// Builds one geometric entity from the picked points, shows its coordinates and fit
    /// deviations, and on confirmation stores a "p." record and, for lines, vector reversals,
    /// planes and circles, a second "v." record. Both records are named through GetEntityBaseName.
    /// MinRqdPts must cover the highest pick index a branch reads; for example, line/plane
    /// intersection needs 4.
    /// </summary>
    public void GenEntity1or2Pts(string EntityType, string EntitySubType,
            string WarningStmt, string aActiveStation, string aActiveFrame,
            string CoordsFRAMEOrICS, int MinRqdPts)
        {
            Cursor.Current = Cursors.WaitCursor;
            clsMiscFunction clsM = new clsMiscFunction();

            string theDBFile = GlobalVars.origDBfilespec;

            string Selected_EntityTypes = EntityType + "  " + EntitySubType;

            string strWarning2 = "Pick points @ 'Available:' box;\r\n";
            strWarning2 += "points @ 'Selected:' box shall be used for calculating entity " + EntityType + ".\r\n";
            strWarning2 += "\r\n";
            // The pick-order hints depend on the subtype. As in the scalar method, EntityType is
            // compared exactly here, while the dispatch below trims and upper-cases it.
            if ((EntityType == "INTERSECTION") & (EntitySubType.Trim().ToUpper() == "LINE/PLANE"))
            {
                strWarning2 += "Point Picks 1 & 2 define LINE;\r\n";
                strWarning2 += "  Picks 3 & 4 define PLANE Normal, Pick 3 ON PLANE \r\n";
            }
            else if ((EntityType == "PROJECTION") & (EntitySubType.Trim().ToUpper() == "POINT ON LINE"))
            {
                strWarning2 += "Point Picks 1 & 2 define LINE;\r\n";
                strWarning2 += "  Pick 3 defines POINT to Project \r\n";
            }
            else if ((EntityType == "PROJECTION") & (EntitySubType.Trim().ToUpper() == "PT ON PLANE"))
            {
                strWarning2 += "Point Picks 1 & 2 define PLANE Normal, Pt 1 ON Plane;\r\n";
                strWarning2 += "  Pick 3 defines POINT to Project \r\n";
            }
            else if ((EntityType == "LINE") & (EntitySubType.Trim().ToUpper() == "VECTOR REVERSE"))
            {
                strWarning2 += "Point Picks 1 & 2 define vector LINE, Pt 1 ON Line BASE;\r\n";
            }

            if (WarningStmt.Trim().Length > 1)
            {
                strWarning2 += "WARNING:\r\n" + WarningStmt + "\r\n";
            }

            string strWarning1 = strWarning2;

            string activeStation = aActiveStation.Trim().ToUpper();
            string activeFrame = aActiveFrame.Trim().ToUpper();


            List<string> theForeSitesAndReds;
            List<string> SelectedPointList;
            string aResult;

            clsM.EntityPickPoints(theDBFile, Selected_EntityTypes, strWarning1, activeStation, activeFrame,
                                CoordsFRAMEOrICS, out theForeSitesAndReds, out SelectedPointList, out aResult);


            Cursor.Current = Cursors.Default;
            // The same three early exits as the scalar method, based on the picker status and the
            // pick count against MinRqdPts.
            if (aResult.Trim() == "86")
            {
                //do nothing
            }
            else if ((SelectedPointList.Count < MinRqdPts) & (aResult.Trim() == ""))
            {
                System.Windows.Forms.MessageBox.Show("Insufficient Points Selected; " + EntityType.Trim().ToUpper() + " Procedure Terminated.");
            }
            else if (SelectedPointList.Count < MinRqdPts)
            {
                System.Windows.Forms.MessageBox.Show("Insufficient Points Selected; Procedure Terminated.", EntityType.Trim().ToUpper() + " Points:");
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;

                // initialize logical variables:
                string dts_status = "";
                bool needToSaveToDB = false;
                bool needToSaveToDB2 = false;
                // Pentity and Ventity hold "x, y, z" text for the first and second constructed
                // points. Ventity stays empty for point-type results.
                string Pentity = "";
                string Ventity = "";
                string Ventity2 = "";
                string Pentity2 = "";
                string Warning = "";
                // Radius_R is printed and stored only when it is neither "0" nor empty, so it
                // starts at "0" to mean "no radius".
                string Radius_R = "0";
                // Each Points_to entry is read as "name,deviation". The list drives the fit-point
                // count, the deviation statistics and the sorted deviation listing.
                List<string> Points_to = new List<string>();
                // Spread keeps this initial value unless a branch sets it. The report compares its
                // string form with "9191.1919" to decide whether to print StdDev.
                double Spread = 9191.1919;
                // VintActivated enables the deviation section of the report. IncludesPDev controls
                // whether Warning is printed, and CodeFound records whether any branch matched.
                bool VintActivated = true;
                bool IncludesPDev = false;
                bool CodeFound = false;
                string EntityPoints = "";
                string result = "";

                if (EntityType.Trim().ToUpper() == "POINT" & EntitySubType.Trim().ToUpper() == "AVERAGE")
                {
                    #region "POINT: Average of user defined points: "
                    clsEntityPOINT anEntity = new clsEntityPOINT();
                    double _3Dx, _3Dy, _3Dz, centroid_X, centroid_Y, centroid_Z, Max_Dev;
                    int PtsAveraged;
                    List<string> NetList;

                    // Averages the picked points. Besides the coordinates, the call returns the
                    // per-point deviations in Points_to, the largest deviation, and how many
                    // points were actually averaged.
                    anEntity.EntityPOINT_Average(SelectedPointList, out _3Dx, out _3Dy, out _3Dz, out centroid_X, out centroid_Y, out centroid_Z,
                                                 out Max_Dev, out VintActivated, out Points_to, out PtsAveraged, out NetList);
                    dts_status = "";
                    // The command stops if fewer points were averaged than required, even when
                    // enough were picked. For example, 4 picks with MinRqdPts 3 but only 2
                    // averaged returns without a message.
                    if (PtsAveraged < MinRqdPts)
                        dts_status = "86";
                    if (SelectedPointList.Count < MinRqdPts)
                        dts_status = "86";
                    if (dts_status == "86")
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // Each coordinate uses the default ToString, and the parts are joined with ",
                    // ". The report splits this text into exactly three parts.
                    Pentity = _3Dx.ToString() + ", " + _3Dy.ToString() + ", " + _3Dz.ToString();
                    Ventity = "";
                    Spread = Max_Dev;
                    IncludesPDev = false;
                    Warning = "";

                    string st2, st4;
                    int Get1stNnames = 5;
                    // Up to five names are kept for the stored "PtsUsed" summary. The full
                    // comma-joined list is not used here.
                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames, out st2, out st4);
                    result = " | PtsUsed: " + st4;
                    needToSaveToDB = true;
                    needToSaveToDB2 = false;
                    CodeFound = true;
                    #endregion
                }
                else if (EntityType.Trim().ToUpper() == "INTERSECTION" & EntitySubType.Trim().ToUpper() == "LINE/PLANE")
                {
                    #region "LINE/PLANE Intersection: "
                    clsEntityPOINT anEntity = new clsEntityPOINT();
                    double _3Dx, _3Dy, _3Dz, centroid_X, centroid_Y, centroid_Z, Max_Dev;
                    List<string> NetList;

                    // Picks 1 and 2 define the line and picks 3 and 4 the plane. The status comes
                    // back in dts_status, and a short pick list also forces "86".
                    anEntity.EntityIntersectionLineToPlane(SelectedPointList, out _3Dx, out _3Dy, out _3Dz, out centroid_X, out centroid_Y, out centroid_Z,
                                                            out Max_Dev, out VintActivated, out Points_to, out NetList, out dts_status);

                    if(SelectedPointList.Count < MinRqdPts)
                        dts_status = "86";
                    if (dts_status == "86")
                    {
                        Cursor.Current = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Incorrect Data/Error @ Intersection Calculation; Procedure Terminated");
                        return;
                    }

                    Pentity = _3Dx.ToString() + ", " + _3Dy.ToString() + ", " + _3Dz.ToString();
                    Ventity = "";
                    Spread = Max_Dev;
                    IncludesPDev = true;

                    // Builds the line description from the two raw rows, for example "P1, 1, 2, 3"
                    // and "P2, 4, 5, 6" become "P1:1:2:3->P2:4:5:6". The report later breaks this
                    // text at each "=" and "->".
                    string Line = SelectedPointList[0] + "->" + SelectedPointList[1];
                    Line = Line.Replace(",", ":");
                    Line = Line.Replace(" ", "");
                    string Plane = SelectedPointList[2] + "->" + SelectedPointList[3];
                    Plane = Plane.Replace(",", ":");
                    Plane = Plane.Replace(" ", "");
                    Warning = " Lin= " + Line + " Pln= " + Plane;

                    int Get1stNnames = 8;
                    string st2, st4;
                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames, out st2, out st4);
                    result = " | PtsUsed: " + st4;

                    needToSaveToDB = true;
                    needToSaveToDB2 = false;
                    CodeFound = true;
                    #endregion
                }

                else if (EntityType.Trim().ToUpper() == "LINE" & EntitySubType.Trim().ToUpper() == "FROM POINTS")
                {
                    #region "LINE: Best-Fit from user defined points: "
                    clsEntityLINE anEntity = new clsEntityLINE();
                    // Fits a line through all picks. The returned status, deviations in Points_to
                    // and Spread are used below.
                    anEntity.EntityLINE_fromPts(SelectedPointList, out Pentity, out Ventity, out Points_to, out dts_status, out Spread);
                    if (dts_status == "86")
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    // A small Spread adds a caution to the report and the stored preferences. For
                    // example, Spread 0.4 gives 0.8, which is below 1.0 and triggers it, while 0.5
                    // gives exactly 1.0 and does not.
                    if ((Spread * 2) < 1.0)
                    {
                        Warning = "CAUTION! " + EntityType.Trim().ToUpper() + " Low Leverage 'Best-Fit' may not be unique";
                        IncludesPDev = true;
                    }

                    string Get1stfew;
                    string st4;
                    int Get1stNnames = 5;
                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames, out Get1stfew, out st4);
                    result = " | PtsUsed: " + st4;
                    needToSaveToDB2 = true;
                    needToSaveToDB = true;
                    CodeFound = true;
                    #endregion
                }
                else if (EntityType.Trim().ToUpper() == "LINE" & EntitySubType.Trim().ToUpper() == "VECTOR REVERSE")
                {
                    #region "LINE: Vector from point 1 [user defined], point 2 [user defined]: "
                    clsEntityLINE anEntity = new clsEntityLINE();
                    string NewPtNamesSuffix, Pt1XYZ, XYZ_at_Pt2, VectorStatus;
                    // Takes picks 1 and 2. Pt1XYZ becomes the base point and XYZ_at_Pt2 the second
                    // point. VectorStatus "86" stops the command.
                    anEntity.EntityVectorREVERSE(SelectedPointList, out NewPtNamesSuffix, out Pt1XYZ, out XYZ_at_Pt2, out VectorStatus);
                    if (VectorStatus.Trim() == "86")
                        dts_status = "86";
                    if (dts_status == "86")
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    Pentity = Pt1XYZ;
                    Ventity = XYZ_at_Pt2;
                    Warning = "";
                    IncludesPDev = false;
                    string Get1stfew;
                    int Get1stNnames = 2;
                    string Pts5rd5;
                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames, out Get1stfew, out Pts5rd5);
                    result = " | PtsUsed: " + Pts5rd5;
                    // No deviation list is produced for a two-point vector, so the deviation
                    // section is turned off while Warning is still printed.
                    VintActivated = false;
                    IncludesPDev = true;

                    // The two picks are rewritten in place only after their names were collected
                    // above. "P1, 1, 2, 3" becomes "P1:1:2:3", which keeps the Warning text free
                    // of commas.
                    SelectedPointList[0] = SelectedPointList[0].Replace(" ", "");
                    SelectedPointList[0] = SelectedPointList[0].Replace(",", ":");
                    SelectedPointList[1] = SelectedPointList[1].Replace(" ", "");
                    SelectedPointList[1] = SelectedPointList[1].Replace(",", ":");
                    Warning = "Constructed From= Base=" + SelectedPointList[0] + "-> vPt= " + SelectedPointList[1];
                    needToSaveToDB2 = true;
                    needToSaveToDB = true;
                    CodeFound = true;

                    #endregion
                }
                else if (EntityType.Trim().ToUpper() == "PLANE" & EntitySubType.Trim().ToUpper() == "FROM POINTS")
                {
                    #region "Plane from Points: "
                    clsSURFACEs anEntity = new clsSURFACEs();
                    // Fits a plane through all picks. Pentity and Ventity both come back, so both
                    // records are saved, and Spread is reported as StdDev.
                    anEntity.BestFitPlaneTo3Dpoints(SelectedPointList, out Pentity, out Ventity, out Points_to, out Spread, out dts_status);
                    if (dts_status == "86")
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    string Get1stNnames11;
                    string Get1stNnames12;
                    int Get1stNnames1 = 5;

                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames1, out Get1stNnames11, out Get1stNnames12);
                    result = " | PtsUsed: " + Get1stNnames12;
                    needToSaveToDB = true;
                    needToSaveToDB2 = true;
                    CodeFound = true;

                    #endregion
                }
                else if (EntityType.Trim().ToUpper() == "CIRCLE" & EntitySubType.Trim().ToUpper() == "FROM POINTS")
                {
                    #region "Circle from Points: "
                    clsSURFACEs anEntity = new clsSURFACEs();
                    // The radius is passed by ref as an empty string here. The "/R" branch passes
                    // the user's value instead, which is the only difference between the two
                    // calls.
                    Radius_R = "";

                    // On a fit failure, this branch shows a message, unlike the line and plane
                    // branches, which return silently.
                    anEntity.BestFitCircleTo3Dpoints(SelectedPointList, out Pentity, out Ventity, ref Radius_R, out Points_to, out Spread, out dts_status);
                    if (dts_status == "86")
                    {
                        System.Windows.Forms.MessageBox.Show("Circle Fit NOT Calculated; Issue with data; Procedure Terminated.");
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    IncludesPDev = true;

                    string Warning2 = "\r\n  |Deviation| = 3D Absolute Distance Pt-to-Circle\r\n";
                    Warning2 += "   {neg sign => ~typically Pt INSIDE Circle}";
                    Warning = Warning2;

                    string Get1stNnames11;
                    string Get1stNnames12;
                    int Get1stNnames1 = 5;
                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames1, out Get1stNnames11, out Get1stNnames12);
                    result = " | PtsUsed: " + Get1stNnames12;

                    needToSaveToDB2 = true;
                    needToSaveToDB = true;
                    CodeFound = true;
                    #endregion
                }
                else if (EntityType.Trim().ToUpper() == "CIRCLE" & EntitySubType.Trim().ToUpper() == "FROM POINTS/R")
                {
                    #region "Circle from Points w Radius R input: "
                    clsSURFACEs anEntity = new clsSURFACEs();
                    // InputBox returns an empty string when the user cancels. TryParse then fails
                    // and the command ends. A zero or negative entry also ends it, while "2.5" is
                    // accepted and stored as "2.5".
                    string ReF1 = Microsoft.VisualBasic.Interaction.InputBox("Enter Value for Radius (inch units):",
                                "BF Circle from Pts/R", "", -1, -1);
                    double aR = -1;
                    bool reE1 = false;
                    reE1 = double.TryParse(ReF1, out aR);
                    if (reE1 == false | aR <= 0)
                    {
                        string strMsg1 = "Entered Radius value not valid; Procedure Terminated.";
                        System.Windows.Forms.MessageBox.Show(strMsg1);
                        dts_status = "86";
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    else
                    {
                        Radius_R = aR.ToString();
                    }

                    anEntity.BestFitCircleTo3Dpoints(SelectedPointList, out Pentity, out Ventity, ref Radius_R, out Points_to, out Spread, out dts_status);
                    if (dts_status == "86")
                    {
                        System.Windows.Forms.MessageBox.Show("Circle Fit NOT Calculated; Issue with data; Procedure Terminated.");
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    IncludesPDev = true;

                    string Warning1 = "\r\n  |Deviation| = 3D Absolute Distance Pt-to-Circle\r\n";
                    Warning1 += "   {neg sign => ~typically Pt INSIDE Circle}\r\n";
                    Warning1 += "   R fixed by user";
                    Warning = Warning1;

                    string Get1stNnames11;
                    string Get1stNnames12;
                    int Get1stNnames1 = 6;
                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames1, out Get1stNnames11, out Get1stNnames12);
                    result = " | PtsUsed: " + Get1stNnames12;

                    needToSaveToDB2 = true;
                    needToSaveToDB = true;
                    CodeFound = true;
                    #endregion
                }
                else if (EntityType.Trim().ToUpper() == "PROJECTION" & EntitySubType.Trim().ToUpper() == "POINT ON LINE")
                {
                    #region "Projection Pt on Line:  Pt3 on Line Pt1->Pt2"
                    clsPROJECTIONs ptOnLine = new clsPROJECTIONs();
                    List<string> Ln_Pts = new List<string>();
                    string theLnStr = "";
                    string theLnEnd = "";
                    string thePt = "";
                    try
                    {
                        // Picks 1 and 2 give the line ends and pick 3 the point to project. Each
                        // is reformatted as "x, y, z". Any indexing failure from too few rows or
                        // fields is caught and reported.
                        string[] AllData = SelectedPointList[0].Split(',');
                        theLnStr = AllData[1] + ", " + AllData[2] + ", " + AllData[3];
                        Ln_Pts.Add(AllData[0]);
                        string[] AllData2 = SelectedPointList[1].Split(',');
                        theLnEnd = AllData2[1] + ", " + AllData2[2] + ", " + AllData2[3];
                        Ln_Pts.Add(AllData2[0]);
                        string[] AllData3 = SelectedPointList[2].Split(',');
                        thePt = AllData3[1] + ", " + AllData3[2] + ", " + AllData3[3];
                        Ln_Pts.Add(AllData3[0]);
                    }
                    catch
                    {
                        Cursor.Current = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Incorrect Data/Error @ Intersection Calculation; Procedure Terminated");
                        return;
                    }

                    // The pick-count check comes after the call. With fewer rows than MinRqdPts
                    // the parsing above would already have failed into the catch.
                    ptOnLine.ProjectPtOnLine(theLnStr, theLnEnd, thePt, out double Px1l, out double Py1l, out double Pz1l, out string Derr);

                    if (SelectedPointList.Count < MinRqdPts)
                        Derr = "86";
                    if (Derr == "86")
                    {
                        Cursor.Current = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Incorrect Data/Error @ Projection Calculation; Procedure Terminated");
                        return;
                    }

                    Pentity = Px1l.ToString() + ", " + Py1l.ToString() + ", " + Pz1l.ToString();
                    Ventity = "";
                    // A projection has no fit deviations. Turning VintActivated off skips the
                    // deviation section, and Spread 0 is then unused by the report.
                    VintActivated = false;
                    Spread = 0;
                    IncludesPDev = true;

                    string Line = SelectedPointList[0] + "->" + SelectedPointList[1];
                    Line = Line.Replace(",", ":");
                    Line = Line.Replace(" ", "");
                    string Prj = SelectedPointList[2];
                    Prj = Prj.Replace(",", ":");
                    Prj = Prj.Replace(" ", "");
                    Warning = " Lin= " + Line + "\r\n Prj= " +  Prj;

                    int Get1stNnames = 8;
                    string Get1stNnames1, Get1stNnames2;
                    GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames, out Get1stNnames1, out Get1stNnames2);
                    result = " | PtsUsed: " + Get1stNnames2;

                    needToSaveToDB = true;
                    needToSaveToDB2 = false;
                    CodeFound = true;

                    #endregion
                }
                else if (EntityType.Trim().ToUpper() == "PROJECTION" & EntitySubType.Trim().ToUpper() == "PT ON PLANE")
                {
                    #region "Projection Pt on Plane:  Pt3 on Plane Pts1&2"

                    clsPROJECTIONs ptOnPln = new clsPROJECTIONs();

                    List<string> Pln_Pts = new List<string>();
                    string thePln1Str = "";
                    string thePln2End = "";
                    string thePtPjPt = "";
                    try
                    {
                        string[] AllData = SelectedPointList[0].Split(',');
                        thePln1Str = AllData[1] + ", " + AllData[2] + ", " + AllData[3];
                        Pln_Pts.Add(AllData[0]);
                        string[] AllData2 = SelectedPointList[1].Split(',');
                        thePln2End = AllData2[1] + ", " + AllData2[2] + ", " + AllData2[3];
                        Pln_Pts.Add(AllData2[0]);
                        string[] AllData3 = SelectedPointList[2].Split(',');
                        thePtPjPt = AllData3[1] + ", " + AllData3[2] + ", " + AllData3[3];
                        Pln_Pts.Add(AllData3[0]);
                    }
                    catch
                    {
                        Cursor.Current = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Incorrect Data/Error @ Intersection Calculation; Procedure Terminated");
                        return;

                    }

                    try
                    {
                        //plane normal from picks 1 -> 2, plane through pick 1:
                        string[] PlnPt1 = thePln1Str.Split(',');
                        string[] PlnPt2 = thePln2End.Split(',');
                        string[] PrjPt = thePtPjPt.Split(',');
                        double PtX = Convert.ToDouble(PrjPt[0]);
                        double PtY = Convert.ToDouble(PrjPt[1]);
                        double PtZ = Convert.ToDouble(PrjPt[2]);
                        double NormX = Convert.ToDouble(PlnPt2[0]) - Convert.ToDouble(PlnPt1[0]);
                        double NormY = Convert.ToDouble(PlnPt2[1]) - Convert.ToDouble(PlnPt1[1]);
                        double NormZ = Convert.ToDouble(PlnPt2[2]) - Convert.ToDouble(PlnPt1[2]);
                        Vector3D NormVector = new Vector3D(NormX, NormY, NormZ);
                        UnitVector3D UnitNormal = NormVector.Normalize();
                        NormX = UnitNormal.X;
                        NormY = UnitNormal.Y;
                        NormZ = UnitNormal.Z;
                        // With a unit normal n, D = -(n·P1), so the plane satisfies n·X + D = 0
                        // through P1. For example, P1 (1,2,3) and P2 (1,2,5) give n (0,0,1) and D
                        // -3, which is the plane z = 3.
                        double PlnD = -(NormX * Convert.ToDouble(PlnPt1[0]) + NormY * Convert.ToDouble(PlnPt1[1]) + NormZ * Convert.ToDouble(PlnPt1[2]));

                        double _3Dx, _3Dy, _3Dz;
                        string err2;
                        ptOnPln.ProjectPtOnPlane(PtX, PtY, PtZ, NormX, NormY, NormZ, PlnD, out _3Dx, out _3Dy, out _3Dz, out err2);

                        if (SelectedPointList.Count < MinRqdPts)
                            err2 = "86";
                        if (err2 == "86")
                        {
                            Cursor.Current = Cursors.Default;
                            System.Windows.Forms.MessageBox.Show("Incorrect Data/Error @ Projection Calculation; Procedure Terminated");
                            return;
                        }

                        Pentity = _3Dx.ToString() + ", " + _3Dy.ToString() + ", " + _3Dz.ToString();
                        Ventity = "";
                        VintActivated = false;
                        Spread = 0;
                        IncludesPDev = true;

                        string Line = SelectedPointList[0] + "->" + SelectedPointList[1];
                        Line = Line.Replace(",", ":");
                        Line = Line.Replace(" ", "");
                        string Prj = SelectedPointList[2];
                        Prj = Prj.Replace(",", ":");
                        Prj = Prj.Replace(" ", "");
                        // The "Normal=" label lets the report break the normal's defining pair
                        // onto separate lines, just as "Lin=" does for the line projection.
                        Warning = " Normal= " + Line + "\r\n Prj= " + Prj;

                        int Get1stNnames = 8;
                        string Get1stNnames1, Get1stNnames2;
                        GetAllPtNamesSelectedForEntity(SelectedPointList, Get1stNnames, out Get1stNnames1, out Get1stNnames2);
                        result = " | PtsUsed: " + Get1stNnames2;

                        needToSaveToDB = true;
                        needToSaveToDB2 = false;
                        CodeFound = true;
                    }
                    catch
                    {
                        Cursor.Current = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Incorrect Data/Error @ Intersection Calculation; Procedure Terminated");
                        return;
                    }

                    #endregion
                }
                else
                    CodeFound = false;

                // Reached only when no branch matched. A branch that fails returns before this
                // point.
                if (CodeFound == false)
                {
                    System.Windows.Forms.MessageBox.Show(EntityType + " Entity Construction Code Not Found;\r\n Contact your TelreTro supplier");
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    string textX3;
                    textX3 = EntityType.Trim().ToUpper() + " Coordinates (" + activeFrame + "):\r\n";
                    textX3 += "\r\n";

                    // Pentity must split into exactly three parts. Because of the ", " joins, Y
                    // and Z keep a leading space when printed.
                    string[] aPL = Pentity.Split(',');
                    if (Pentity == "" | aPL.Length != 3)
                    {
                        System.Windows.Forms.MessageBox.Show("Error, " + EntityType.Trim().ToUpper() + " Procedure Terminated.");
                        return;
                    }

                    textX3 = textX3 + EntitySubType + "  p.Point1:\r\n";
                    textX3 = textX3 + "  X= " + aPL[0] + "\r\n";
                    textX3 = textX3 + "    Y= " + aPL[1] + "\r\n";
                    textX3 = textX3 + "      Z= " + aPL[2] + "\r\n";

                    textX3 += "\r\n";


                    // bPL defaults to three empty strings. It keeps that value when Ventity has no
                    // comma, and a "v." save would then write empty coordinates.
                    string[] bPL = new string[3];
                    for (int intFull = 0; intFull < bPL.Length; intFull++)
                    {
                        bPL[intFull] = "";
                    }
                    if (Ventity.Contains(","))
                    {
                        bPL = Ventity.Split(',');
                        if (bPL.Length != 3)
                        {
                            System.Windows.Forms.MessageBox.Show("Error, " + EntityType.Trim().ToUpper() + " Procedure Terminated.");
                            return;
                        }

                        textX3 = textX3 + EntitySubType + "  v.Point2:\r\n";
                        textX3 = textX3 + "  X= " + bPL[0] + "\r\n";
                        textX3 = textX3 + "    Y= " + bPL[1] + "\r\n";
                        textX3 = textX3 + "      Z= " + bPL[2] + "\r\n";
                        textX3 += "\r\n";
                    }
                    else
                    {
                        //do nothing
                    }

                    if (Radius_R != "0" & Radius_R.Trim().Length > 0)
                    {
                        textX3 = textX3 + "  R= " + Radius_R + "\r\n";
                        textX3 += "\r\n";
                    }


                    // Printed only when the calculator returned deviations. Projections and vector
                    // reversals return none.
                    if (Points_to.Count > 0)
                        textX3 = textX3 + "  Total # of Fit points= " + Points_to.Count.ToString().Trim() + "\r\n";

                    double n1 = 0.0;
                    string n2 = "";
                    // The deviation section needs both enough picks and VintActivated. Otherwise
                    // only the Warning text, if enabled, is printed.
                    if (SelectedPointList.Count >= MinRqdPts & (VintActivated == true))
                    {
                        double TotalDev = 0;

                        // Entries that do not split into exactly two fields are skipped. For
                        // example, "A,-0.3" and "B,0.1" give a maximum of 0.3 at A and a total of
                        // 0.4.
                        for (int Dev = 0; Dev < Points_to.Count; Dev++)
                        {
                            string[] aPL1 = Points_to[Dev].Split(',');
                            if (aPL1.Length == 2)
                            {
                                double zD = Math.Abs(Convert.ToDouble(aPL1[1]));
                                TotalDev = TotalDev + Math.Abs(zD);
                                if (Math.Abs(zD) > n1)
                                {
                                    n1 = Math.Abs(zD);
                                    n2 = aPL1[0];
                                }
                            }
                        }

                        textX3 = textX3 + "  Max Deviation= " + n1.ToString() + "\r\n";
                        if (n2.Trim() != "")
                        {
                            textX3 = textX3 + "               @ " + n2 + "\r\n";
                        }
                        textX3 = textX3 + "  Total Sum of Deviations= " + TotalDev.ToString() + "\r\n";

                        string SigmaUnits = "";
                        // StdDev is printed unless Spread still formats as the initial value. It
                        // is rounded to four places.
                        SigmaUnits = Spread.ToString();
                        if (SigmaUnits != "9191.1919")
                        {
                            textX3 = textX3 + "  StdDev= " + Spread.ToString("0.0000") + "\r\n";
                        }



                        if (IncludesPDev == true)
                        {
                            string WarningLines = Warning;
                            // Each "=" and "->" starts a new line. " Lin= P1:1:2:3->P2:4:5:6"
                            // therefore prints the label, the first point, the arrow and the
                            // second point on separate lines.
                            WarningLines = WarningLines.Replace("=", "=\r\n");
                            WarningLines = WarningLines.Replace("->", "\r\n->\r\n");
                            textX3 = textX3 + WarningLines + "\r\n";
                        }

                        textX3 += "\r\n";
                        textX3 += "  |Deviation| (max-->min):\r\n";

                        var SortMe = new List<string>();
                        // Sorts by absolute deviation, largest first. The key parses the second
                        // field of every entry, so each entry must contain a comma and a number.
                        SortMe = Points_to.OrderByDescending(g => Math.Abs(Convert.ToDouble(g.Split(',')[1]))).ToList();

                        for (int Dev = 0; Dev < SortMe.Count; Dev++)
                        {
                            string[] aPL1 = SortMe[Dev].Split(',');
                            if (aPL1.Length == 2)
                            {
                                textX3 = textX3 + "  " + aPL1[0] + ",  " + Convert.ToDouble(aPL1[1]).ToString("0.0000") + "\r\n";
                            }
                            // The check follows each appended line. The listing can run slightly
                            // past 950 characters before "more..." closes it.
                            if (textX3.Length > 950)
                            {
                                textX3 += "   more...\r\n";
                                break;
                            }
                        }

                    }
                    else
                    {
                        if (IncludesPDev == true)
                        {
                            string WarningLines = Warning;
                            WarningLines = WarningLines.Replace("=", "=\r\n");
                            WarningLines = WarningLines.Replace("->", "\r\n->\r\n");
                            textX3 = textX3 + WarningLines + "\r\n";
                        }

                        textX3 += "\r\n";
                    }

                    textX3 += "\r\n";


                    textX3 += "Save Entity to DataBase ?";

                    // Same YesNo prompt as the scalar method, titled "Best-Fit" for every entity
                    // type.
                    dts_status = System.Windows.Forms.MessageBox.Show(textX3, "Best-Fit " + EntityType.Trim().ToUpper() + "  " + EntitySubType + ":",
                            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question,
                                    System.Windows.Forms.MessageBoxDefaultButton.Button1).ToString();
                    if (dts_status == DialogResult.No.ToString())
                    {
                        return;
                    }
                    else if (dts_status == DialogResult.Yes.ToString())
                    {
                        //First Save the base name
                        string Chr1;
                        // EntityPoints is reused to hold the entity's base name. A second output
                        // of "86?" means no name was given, and nothing is saved.
                        clsM.GetEntityBaseName(theDBFile, Selected_EntityTypes, out EntityPoints, out Chr1);
                        if (Chr1 == "86?")
                        {
                            System.Windows.Forms.MessageBox.Show("Entity NAME not user defined;\r\nEntity Procedure Terminated.");
                            return;
                        }

                        Pentity2 = "";
                        Ventity2 = "";
                        // For example, the base name "BORE1" yields "p.BORE1" for the first record
                        // and, when a second record is due, "v.BORE1".
                        if (needToSaveToDB == true)
                        {
                            Pentity2 = "p." + EntityPoints.Trim();
                        }
                        if (needToSaveToDB2 == true)
                        {
                            Ventity2 = "v." + EntityPoints.Trim();
                        }

                        Cursor.Current = Cursors.WaitCursor;
                        string tnstation = aActiveStation;
                        string strNStype1b1 = tnstation;

                        int textArrayLenRqd = 19;
                        // Built like the scalar record: 19 empty strings with fields inserted at
                        // indices 1 to 18, which pushes the placeholders behind them. Index 1 "M"
                        // marks an entity record.
                        List<string> textXArray = new List<string>(textArrayLenRqd);
                        for (int xt = 0; xt < textArrayLenRqd; xt++)
                        {
                            textXArray.Add("");
                        }
                        textXArray.Insert(1, "M");
                        textXArray.Insert(2, Pentity2);
                        textXArray.Insert(3, tnstation.Trim());
                        // For circles, field 4 carries the radius as "R=<value>". For every other
                        // entity it is ":".
                        if (Radius_R != "0" & Radius_R.Trim().Length > 0) textXArray.Insert(4, "R=" + Radius_R);
                        else textXArray.Insert(4, ":");
                        textXArray.Insert(5, ":");
                        textXArray.Insert(6, activeFrame);
                        TransformEVBERA.Class_Transform aTransform = new TransformEVBERA.Class_Transform();
                        // When the picker returned transform values, its first seven entries are
                        // taken as Rx, Ry and Rz in degrees, then Tx, Ty, Tz and the scale. The
                        // list must hold at least seven entries whenever it is not empty.
                        if (theForeSitesAndReds.Any())
                        {
                            aTransform.Frame2Points = new string[] { Pentity };

                            aTransform.strRxDeg = theForeSitesAndReds[0];
                            aTransform.strRyDeg = theForeSitesAndReds[1];
                            aTransform.strRzDeg = theForeSitesAndReds[2];
                            aTransform.strTx = theForeSitesAndReds[3];
                            aTransform.strTy = theForeSitesAndReds[4];
                            aTransform.strTz = theForeSitesAndReds[5];
                            aTransform.strScale = theForeSitesAndReds[6];

                            // The output slot is set before CalcXYZnFromXYZp runs. The converted
                            // point is then read from its first element as comma-separated x, y
                            // and z.
                            aTransform.Frame1PointsCalcd = new string[] { "" };
                            aTransform.CalcXYZnFromXYZp();

                            string[] Corrected = aTransform.Frame1PointsCalcd[0].Split(',');
                            textXArray.Insert(7, Corrected[0] + " | " + Corrected[1] + " | " + Corrected[2]);
                        }
                        else
                        {
                            // Without transform values, field 7 repeats the frame coordinates
                            // unchanged.
                            textXArray.Insert(7, aPL[0] + " | " + aPL[1] + " | " + aPL[2]);
                        }

                        textXArray.Insert(8, "-0 | -0 | -0");
                        // Field 9 always holds the coordinates in the active frame, and field 7
                        // holds the converted or repeated copy.
                        textXArray.Insert(9, aPL[0] + " | " + aPL[1] + " | " + aPL[2]);
                        textXArray.Insert(10, "INCH");
                        textXArray.Insert(11, activeFrame);

                        // Field 12 names the station's coordinate system by prefixing "ICS" to the
                        // station, for example "ICSST1".
                        textXArray.Insert(12, "ICS" + tnstation.Trim());

                        // The seven transform values are stored in the same order they were read.
                        // Without them, the values for no rotation, no translation and unit scale
                        // are stored.
                        string txt7g = "";
                        if (theForeSitesAndReds.Any())
                        {
                            txt7g = theForeSitesAndReds[0] + " | " + theForeSitesAndReds[1] + " | " + theForeSitesAndReds[2] + " | " +
                                    theForeSitesAndReds[3] + " | " + theForeSitesAndReds[4] + " | " + theForeSitesAndReds[5] + " | " + theForeSitesAndReds[6];
                        }
                        else
                        {
                            txt7g = "0 | 0 | 0 | 0 | 0 | 0 | 1";
                        }
                        textXArray.Insert(13, txt7g);
                        textXArray.Insert(14, "DEG | INCH");
                        textXArray.Insert(15, ":");
                        DateTime CurrentTime;
                        CurrentTime = DateTime.UtcNow;
                        CurrentTime = CurrentTime.ToLocalTime();
                        textXArray.Insert(16, CurrentTime.ToShortDateString());
                        textXArray.Insert(17, CurrentTime.ToShortTimeString());

                        string strPreferences = "";
                        // For example, 12 fit points with a maximum deviation of 1.23456 give
                        // "Entity: LINE FROM POINTS 12_pts | MaxDev (rounded)= 1.2346".
                        if (Points_to.Count > 0)
                            strPreferences = "Entity: " + EntityType.Trim().ToUpper() + " " + EntitySubType + " " + Points_to.Count + "_pts | MaxDev (rounded)= " + n1.ToString("0.0###");
                        else
                            strPreferences = "Entity: " + EntityType.Trim().ToUpper() + " " + EntitySubType + " ";
                        // Warning is stored only for a low-leverage caution or a user-fixed
                        // radius. Projection and intersection descriptions are shown in the report
                        // but not saved.
                        if (IncludesPDev == true & Warning.Trim().ToUpper().StartsWith("CAUTION"))
                            strPreferences = strPreferences + "| " + Warning.Trim();
                        else if (EntitySubType.Trim().ToUpper() == "FROM POINTS/R")
                            strPreferences = strPreferences + "| " + Warning.Trim();
                        // Only the "p." record ends with the "PtsUsed" name summary.
                        strPreferences = strPreferences + "| " + result.Trim();

                        textXArray.Insert(18, strPreferences);

                        string result1 = "";
                        // Every matching branch sets needToSaveToDB, so the "p." record is written
                        // first. If it fails, the "v." record is never attempted.
                        if (needToSaveToDB == true)
                        {
                            result1 = "";
                            clsM.WriteEntityRecsToDB(theDBFile, tnstation, EntityPoints, Selected_EntityTypes, textXArray, out result1);
                            if (result1.Trim() == "86")
                            {
                                System.Windows.Forms.MessageBox.Show(Selected_EntityTypes + " Procedure Terminated by issue @ P. Point save.");
                                return;
                            }
                        }


                        // The same list is reused. Nineteen more empty strings are appended and
                        // the "v." fields are inserted at indices 1 to 18, which moves the earlier
                        // "p." fields further back in the list.
                        if (needToSaveToDB2 == true)
                        {
                            for (int xt = 0; xt < textArrayLenRqd; xt++)
                            {
                                textXArray.Add("");
                            }

                            textXArray.Insert(1, "M");
                            textXArray.Insert(2, Ventity2);
                            textXArray.Insert(3, tnstation.Trim());
                            textXArray.Insert(4, ":");
                            textXArray.Insert(5, ":");
                            textXArray.Insert(6, activeFrame);
                            if (theForeSitesAndReds.Any())
                            {
                                // The second point is passed to the transform from bPL, rejoined
                                // with plain commas.
                                aTransform.Frame2Points = new string[] { bPL[0] + "," + bPL[1] + "," + bPL[2] };

                                aTransform.strRxDeg = theForeSitesAndReds[0];
                                aTransform.strRyDeg = theForeSitesAndReds[1];
                                aTransform.strRzDeg = theForeSitesAndReds[2];
                                aTransform.strTx = theForeSitesAndReds[3];
                                aTransform.strTy = theForeSitesAndReds[4];
                                aTransform.strTz = theForeSitesAndReds[5];
                                aTransform.strScale = theForeSitesAndReds[6];

                                aTransform.Frame1PointsCalcd = new string[] { "" };
                                aTransform.CalcXYZnFromXYZp();

                                string[] Corrected = aTransform.Frame1PointsCalcd[0].Split(',');
                                textXArray.Insert(7, Corrected[0] + " | " + Corrected[1] + " | " + Corrected[2]);
                            }
                            else
                            {
                                textXArray.Insert(7, bPL[0] + " | " + bPL[1] + " | " + bPL[2]);
                            }

                            textXArray.Insert(8, "-0 | -0 | -0");
                            textXArray.Insert(9, bPL[0] + " | " + bPL[1] + " | " + bPL[2]);
                            textXArray.Insert(10, "INCH");
                            textXArray.Insert(11, activeFrame);
                            textXArray.Insert(12, "ICS" + tnstation.Trim());
                            if (theForeSitesAndReds.Any())
                            {
                                txt7g = theForeSitesAndReds[0] + " | " + theForeSitesAndReds[1] + " | " + theForeSitesAndReds[2] + " | " +
                                        theForeSitesAndReds[3] + " | " + theForeSitesAndReds[4] + " | " + theForeSitesAndReds[5] + " | " + theForeSitesAndReds[6];
                            }
                            else
                            {
                                txt7g = "0 | 0 | 0 | 0 | 0 | 0 | 1";
                            }
                            textXArray.Insert(13, txt7g);
                            textXArray.Insert(14, "DEG | INCH");
                            textXArray.Insert(15, ":");
                            // The earlier timestamp is reused, so both records of one entity share
                            // the same date and time.
                            textXArray.Insert(16, CurrentTime.ToShortDateString());
                            textXArray.Insert(17, CurrentTime.ToShortTimeString());

                            strPreferences = "";
                            // Unlike the "p." record, this summary uses ", " before Warning and
                            // omits the "PtsUsed" names.
                            if (Points_to.Count == 0)
                                strPreferences = "Entity: " + EntityType.Trim().ToUpper() + " " + EntitySubType + " ";
                            else
                                strPreferences = "Entity: " + EntityType.Trim().ToUpper() + " " + EntitySubType + " " + Points_to.Count + "_pts | MaxDev (rounded)= " + n1.ToString("0.0###");

                            if (IncludesPDev == true & Warning.Trim().ToUpper().StartsWith("CAUTION"))
                                strPreferences = strPreferences + ", " + Warning.Trim();
                            else if (EntitySubType.Trim().ToUpper() == "FROM POINTS/R")
                                strPreferences = strPreferences + ", " + Warning.Trim();

                            textXArray.Insert(18, strPreferences);

                            result1 = "";
                            // Both records are written under the same base name and type label.
                            // They differ in field 2, "p." or "v." plus the name, and in their
                            // coordinates.
                            clsM.WriteEntityRecsToDB(theDBFile, tnstation, EntityPoints, Selected_EntityTypes, textXArray, out result1);
                            if (result1.Trim() == "86")
                            {
                                System.Windows.Forms.MessageBox.Show(Selected_EntityTypes + " Procedure Terminated by issue @ V. Point save.");
                                return;
                            }
                        }
                        Cursor.Current = Cursors.Default;
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        #region "Procedures/Functions: "

        /// <summary>
        /// Collects the name field of each picked row in two forms. AllPtNamesUsed is the
        /// comma-joined list of all names, and Names1st5Used holds up to Get1stNnames names joined
        /// by colons.
        /// </summary>
        private void GetAllPtNamesSelectedForEntity(List<string> theSelectedPts, int Get1stNnames, out string AllPtNamesUsed, out string Names1st5Used)
        {
            int cnts = theSelectedPts.Count;
            AllPtNamesUsed = "";
            for (int x = 0; x < cnts; x++)
            {
                string[] AllData = theSelectedPts[x].Split(',');
                if (AllData.Length < 1) continue;
                // Every name is followed by a comma, so the list ends with one. For example, rows
                // P1 and P2 give "P1,P2,".
                AllPtNamesUsed += AllData[0] + ",";
            }
            //get 1st n set for results:
            Names1st5Used = "";
            int ncnts = 0;
            // The trailing comma leaves an empty last element. "P1,P2," therefore splits into
            // "P1", "P2" and "", and with a limit of 5 the result is "P1:P2::".
            string[] FirstN = AllPtNamesUsed.Split(',');
            for (int Names = 0; Names < FirstN.Length; Names++)
            {
                ncnts++;
                // Once the count passes the limit, " ?... " is appended and the loop stops. For
                // example, "P1,P2,P3," with a limit of 2 gives "P1:P2: ?... ".
                if (ncnts > Get1stNnames)
                {
                    Names1st5Used += " ?... ";
                    break;
                }
                Names1st5Used = Names1st5Used + FirstN[Names].Trim() + ":";
            }
        }
        #endregion
        #endregion

    }
}
