using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace TelreTro
{
    class InstDrivers
    {
        /// <summary>
        /// Builds the selection list from DRV_*.dll files in the working directory: heading entries
        /// end with ":", driver entries are indented. The list is returned even when a warning is
        /// shown.
        /// </summary>
        public void GetDriversListing(out System.Collections.Generic.List<string> DriverListing)
        {
            // get all file names in the current directory, as ".\name" also where "/" is the separator
            string[] filenames = System.IO.Directory.GetFiles(".").Select(f => ".\\" + System.IO.Path.GetFileName(f)).ToArray();

            // put files list into a list<> structure
            List<string> filesListOrg = new List<string>();
            filesListOrg = filenames.ToList<string>();

            // create list to hold all .dll files in driver directory
            List<string> filesList = new List<string>();
            // The prefix and extension tests run on an upper-cased copy, so any casing of "DRV_"
            // and ".dll" matches.
            filesList = filesListOrg.FindAll(delegate (string s) { return s.Trim().ToUpper().StartsWith(".\\DRV_") & (s.Trim().ToUpper().EndsWith(".DLL") | s.Trim().ToUpper().EndsWith(".dll")); });

            // create a list that only contains the driver file names
            List<string> outList = new List<string>();

            // remove unnecessary text frm file names
            outList = filesList.ConvertAll(new Converter<string, string>(s => s.Replace(".\\DRV_", "")));
            // For example, ".\DRV_LEICA1.DLL" becomes "LEICA1" here, and later "      LEICA1".
            outList = outList.ConvertAll(new Converter<string, string>(s => s.Replace(".DLL", "")));
            outList = outList.ConvertAll(new Converter<string, string>(s => s.Replace(".dll", "")));


            // we want to keep a list of driver file names
            //     , with as little as possible other things
            // then sort that list
            // then verify the list has only driver file names
            // then add our dummy outer firm name list items
            // then for display, indent the firm drivers for hierachy display


            // verify .dll names are all capitalized letters
            bool mismatched = false;
            for (int ls = 0; ls < outList.Count; ls++)
            {
                // A name holding any lower-case letter is set to "", and the blanks are removed
                // after the loop.
                if (outList[ls].ToUpper() != outList[ls])
                {
                    mismatched = true;
                    outList[ls] = "";
                }
            }
            outList.RemoveAll(n => n == "");


            // add after verifying validity
            outList.Add("API:");
            outList.Add("KERN:");
            outList.Add("LEICA:");
            outList.Add("NIKON:");
            outList.Add("SOKKIA:");
            outList.Add("TOPCON:");
            outList.Add("WILD:");
            outList.Add("ZEISS:");

            outList.Add("USER:");

            // sort before inserting "Other:" so that it goes to bottom of list
            outList.Sort();

            // Added after the sort so it always stays last.
            outList.Add("Other:");

            // if debug mode is on, add in a Test_Drvr
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // Added after the sort, so it shows below "Other:" only while a debugger is
                // attached.
                outList.Add("Test_Drvr");
            }
            // indent the actual drivers for better hierarchical display
            for (int ow = 0; ow < outList.Count(); ow++)
            {
                // Headings end with ":" and stay flush left; every other entry gets the
                // six-space indent.
                if (outList[ow].Trim().EndsWith(":"))
                {
                    continue;
                }
                outList[ow] = "      " + outList[ow];    // indent
            }


            // initialize and assign for returning list of driver display keywords
            DriverListing = new List<string>();
            DriverListing = outList;



            // The warning comes after the list is assigned, so the caller always receives a list.
            if (mismatched)
            {
                string strx = "Format Problem with one or more Drivers:\r\n";
                strx += "Driver file .dll NAMES need to have All CAPITALIZED letters;\r\n";
                strx += "Problem drivers are not listed.\r\n";

                System.Windows.Forms.MessageBox.Show(strx, "InstDrivers.GetDriversListing");
            }
        }
    }
}
