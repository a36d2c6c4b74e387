/*
 * Lets the user pick a sensor driver, read its notes and default tolerances, test communication
 * with it, and accept it as the active instrument. On load the list is filled from InstDrivers and
 * the instrument saved in GlobalVars is selected again. Changing the selection loads the driver
 * DLL that sits beside the executing assembly and reads its embedded text resource to get detail
 * lines and tolerances. Test calls PollInstrument, which invokes the driver by reflection, and
 * then GenPntICS_1Inst turns the H, V, D reading into local coordinates. Accept checks the inputs,
 * copies them into GlobalVars, updates labels on the open main form and appends a record to the
 * project FileDb database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FileDbNs;
using Microsoft.VisualBasic;

namespace TelreTro
{
	public partial class frmInstruments : Form
	{
		public frmInstruments()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Clears the tolerance boxes and rebuilds the list on every load, so entries from an
		/// earlier showing do not linger.
		/// </summary>
		private void frmInstruments_Load(object sender, EventArgs e)
		{
			this.txtAngleAccuracy.Text = "";
			this.txtEDMbaseAccuracy.Text = "";
			this.txtEDMppmAccuracy.Text = "";
			this.lstbxInstruments.Items.Clear();
			InstDrivers instDrivers = new InstDrivers();
			List<string> driverListing = new List<string>();
			instDrivers.GetDriversListing(out driverListing);
			for (int i = 0; i < driverListing.Count; i++)
			{
				this.lstbxInstruments.Items.Add(driverListing[i]);
			}
			// The saved instrument is matched with Contains, not equality, so the first list entry
			// whose trimmed text includes it is selected.
			if (GlobalVars.activeInstrument.Length > 0)
			{
				for (int j = 0; j < this.lstbxInstruments.Items.Count; j++)
				{
					if (this.lstbxInstruments.Items[j].ToString().Trim().Contains(GlobalVars.activeInstrument))
					{
						// SetSelected raises SelectedIndexChanged, which fills the tolerance boxes
						// from the driver's notes. The next lines then overwrite those values with
						// the saved GlobalVars ones, so this order keeps the user's accepted
						// tolerances rather than the driver defaults.
						this.lstbxInstruments.SetSelected(j, true);
						this.txtAngleAccuracy.Text = GlobalVars.angAccuracy;
						this.txtEDMbaseAccuracy.Text = GlobalVars.EDMAccuracy;
						this.txtEDMppmAccuracy.Text = GlobalVars.EDMppm;
						this.txtComNum.Text = GlobalVars.InstCOMnum;
						break;
					}
				}
			}
			// The saved COM number is shown even when no list entry matched the active instrument.
			if (GlobalVars.InstCOMnum.Trim() != "")
			{
				this.txtComNum.Text = GlobalVars.InstCOMnum;
			}
		}

		/// <summary>
		/// Works out the detail text and default tolerances for the chosen entry. Any exception,
		/// such as a missing driver file or resource, is shown in a message box and leaves the
		/// boxes cleared.
		/// </summary>
		private void lstbxInstruments_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				string startupPath = Application.StartupPath;
				this.txtAngleAccuracy.Text = "";
				this.txtEDMbaseAccuracy.Text = "";
				this.txtEDMppmAccuracy.Text = "";
				if (this.lstbxInstruments.SelectedItem == null)
				{
					return;
				}
				// Upper-casing here makes the driver file name and resource name below upper case
				// as well.
				string text = this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper();
				// Has 20 null slots; only the non-driver branch fills slots 0 to 2, and the rest
				// show as blank lines.
				string[] detailLines = new string[20];
				List<string> driverNotes = new List<string>();
				bool isDriver = true;
				if (string.IsNullOrEmpty(text))
				{
					isDriver = false;
				}
				if (isDriver)
				{
					// Entries ending in ':' are manufacturer headings, not drivers, so they get
					// the contact text instead of a DLL lookup.
					if (text.Trim().EndsWith(":"))
					{
						isDriver = false;
					}
					if (text.Trim() == "")
					{
						isDriver = false;
					}
				}
				if (isDriver)
				{
					// For this entry nothing is loaded, so btnAccept stays as it was and the
					// detail pane is left unchanged unless the prompt check returns early first.
					if (text == "Test_Drvr".ToUpper())
					{
						string text2 = Interaction.InputBox("Enter pw:", "Driver Dev:", "", -1, -1);
						if (text2.Trim() != "z")
						{
							MessageBox.Show("nope");
							return;
						}
					}
					else
					{
						driverNotes = new List<string>();
						string location = Assembly.GetExecutingAssembly().Location;
						string directoryName = Path.GetDirectoryName(location);
						// The driver is expected at DRV_<NAME>.dll beside the running assembly;
						// both extension casings are probed.
						string driverPathStem = directoryName + "\\DRV_" + text;
						bool lowerCaseFound = false;
						bool upperCaseFound = false;
						if (File.Exists(driverPathStem + ".dll"))
						{
							lowerCaseFound = true;
						}
						if (File.Exists(driverPathStem + ".DLL"))
						{
							upperCaseFound = true;
						}
						string driverPath = "";
						if (upperCaseFound)
						{
							driverPath = directoryName + "\\" + ("DRV_" + text + ".DLL").ToUpper();
						}
						// When both casings exist, the '.dll' path is assigned last and wins. In
						// either case the whole file name is upper-cased.
						if (lowerCaseFound)
						{
							driverPath = directoryName + "\\" + ("DRV_" + text + ".dll").ToUpper();
						}
						Assembly assembly = Assembly.LoadFile(driverPath);
						string fullName = assembly.FullName;
						string[] fullNameParts = fullName.Split(',');
						// FullName has the form 'name, Version=..., Culture=...,
						// PublicKeyToken=...', so part 1 is the version. A driver whose version
						// starts with 86. disables Accept, and any other version enables it.
						if (fullNameParts[1].Trim().StartsWith("Version=86."))
						{
							this.btnAccept.Enabled = false;
						}
						else
						{
							this.btnAccept.Enabled = true;
						}
						string resourceName = "DRV_" + text.Trim().ToUpper() + "." + text.Trim().ToUpper() + ".TXT";
						using (Stream manifestResourceStream = assembly.GetManifestResourceStream(resourceName))
						{
							using (StreamReader streamReader = new StreamReader(manifestResourceStream))
							{
								string line = "";
								// ReadLine returns null at end of stream, and that null is still
								// added, so driverNotes always ends with one null entry.
								while (line != null)
								{
									line = streamReader.ReadLine();
									driverNotes.Add(line);
								}
							}
						}
						detailLines = driverNotes.ToArray();
						int linesScanned = 0;
						// Scans backward from the end through at most 5 entries, the trailing null
						// included, for a line with exactly seven comma fields. Fields 3, 4 and 5
						// give angle, EDM base and EDM ppm. For example 'a,b,c,1,.040,2,g' yields
						// 1, .040 and 2.
						for (int i = driverNotes.Count - 1; i >= 0; i--)
						{
							linesScanned++;
							string noteLine = driverNotes[i];
							if (!string.IsNullOrEmpty(noteLine))
							{
								string[] fields = noteLine.Split(',');
								if (fields.Length == 7)
								{
									this.txtAngleAccuracy.Text = fields[3];
									this.txtEDMbaseAccuracy.Text = fields[4];
									this.txtEDMppmAccuracy.Text = fields[5];
									break;
								}
							}
							if (linesScanned >= 5)
							{
								break;
							}
						}
					}
				}
				else
				{
					detailLines[0] = "Contact Northwind Metrology to obtain a Driver for your instrument;";
					detailLines[1] = "   www.northwind-metrology.example ";
					detailLines[2] = "   support@northwind-metrology.example ";
				}
				this.rtxtbxDetail.Clear();
				// Count() on the array is never negative; an empty driverNotes would still pass
				// the check with length 0 only if the resource were empty, and the trailing null
				// rules that out.
				if (detailLines.Count() > 0)
				{
					// Unfilled (null) entries show as blank lines; Mono's Lines setter throws on them.
					this.rtxtbxDetail.Lines = Array.ConvertAll(detailLines, l => l ?? "");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "TelreTro.lstbxInstruments_SelectedIndexChanged");
			}
		}

		/// <summary>
		/// Returns every non-empty line of the file in order. The reader is closed after a normal
		/// read or when reading throws.
		/// </summary>
		private void ReadFileIntoArray(string TextFilespec, out List<string> lstLines)
		{
			lstLines = new List<string>();
			StreamReader streamReader = File.OpenText(TextFilespec);
			try
			{
				if (File.Exists(TextFilespec))
				{
					string item = "";
					while (item != null)
					{
						item = streamReader.ReadLine();
						if (!string.IsNullOrEmpty(item))
						{
							lstLines.Add(item);
						}
					}
					streamReader.Close();
				}
			}
			catch
			{
				streamReader.Close();
			}
		}

		/// <summary>
		/// Validates the selection and tolerance boxes, stores them globally, mirrors them on the
		/// main form and logs the change. The form closes only on success or after an exception;
		/// the early returns for no database, incomplete input or a driver that is not installed
		/// keep it open.
		/// </summary>
		private void btnAccept_Click(object sender, EventArgs e)
		{
			try
			{
				// A database file path is required first because the sensor change is logged to
				// it.
				if (GlobalVars.origDBfilespec.Trim() == "")
				{
					MessageBox.Show("Unable to [Accept], No DataBase file;\r\nSelect project's DataBase file @ [File]");
					return;
				}
				else
				{
					bool incomplete = false;
					if (this.lstbxInstruments.SelectedItem == null)
					{
						incomplete = true;
					}
					if (this.lstbxInstruments.SelectedItem != null && this.lstbxInstruments.SelectedItem.ToString().Trim().EndsWith(":"))
					{
						incomplete = true;
					}
					if (this.txtAngleAccuracy.Text.Trim() == "")
					{
						incomplete = true;
					}
					if (this.txtEDMbaseAccuracy.Text.Trim() == "")
					{
						incomplete = true;
					}
					if (this.txtEDMppmAccuracy.Text.Trim() == "")
					{
						incomplete = true;
					}
					if (this.lstbxInstruments.SelectedItem != null && string.IsNullOrEmpty(this.lstbxInstruments.SelectedItem.ToString().Trim()))
					{
						incomplete = true;
					}
					int comNum = 0;
					int.TryParse(this.txtComNum.Text.Trim(), out comNum);
					// The single '|' evaluates both sides. A COM number that does not parse
					// becomes 0 and so counts as missing. USER_HVD and USER_XYZ entries need no
					// port.
					if (comNum < 1 | this.txtComNum.Text.Trim() == "")
					{
						bool noPortNeeded = false;
						if (this.lstbxInstruments.SelectedItem != null && this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper() == "USER_HVD")
						{
							noPortNeeded = true;
						}
						if (this.lstbxInstruments.SelectedItem != null && this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper() == "USER_XYZ")
						{
							noPortNeeded = true;
						}
						if (!noPortNeeded)
						{
							incomplete = true;
						}
					}
					if (this.txtAngleAccuracy.Text.Trim() == "")
					{
						incomplete = true;
					}
					if (this.txtEDMbaseAccuracy.Text.Trim() == "")
					{
						incomplete = true;
					}
					if (!incomplete)
					{
						// The global values are written before the installed-driver check, so they
						// keep the new selection even when that check rejects it.
						GlobalVars.activeInstrument = this.lstbxInstruments.SelectedItem.ToString().Trim();
						GlobalVars.angAccuracy = this.txtAngleAccuracy.Text.Trim();
						GlobalVars.EDMAccuracy = this.txtEDMbaseAccuracy.Text.Trim();
						GlobalVars.EDMppm = this.txtEDMppmAccuracy.Text.Trim();
						GlobalVars.InstCOMnum = this.txtComNum.Text.Trim();
						if (this.lstbxInstruments.SelectedItem.ToString().Trim() != "")
						{
							InstDrivers instDrivers = new InstDrivers();
							List<string> driverListing = new List<string>();
							instDrivers.GetDriversListing(out driverListing);
							List<string> driverNames = new List<string>();
							for (int i = 0; i < driverListing.Count; i++)
							{
								// First pass drops entries that both start with '_' and end with
								// ':'. The second pass drops every remaining ':' heading, so only
								// driver names are left for the case-insensitive Contains check.
								if (!(driverListing[i].Trim().StartsWith("_") & driverListing[i].Trim().EndsWith(":")))
								{
									driverNames.Add(driverListing[i].Trim());
								}
							}
							List<string> driversOnly = new List<string>();
							for (int j = 0; j < driverNames.Count; j++)
							{
								if (!driverNames[j].Trim().EndsWith(":"))
								{
									driversOnly.Add(driverNames[j].Trim());
								}
							}
							driverNames = driversOnly;
							bool installed = false;
							driverNames = driverNames.ConvertAll(n => n.Trim().ToUpper());
							if (driverNames.Contains(this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper()))
							{
								installed = true;
							}
							if (!installed)
							{
								MessageBox.Show("Selected Driver NOT Currently Installed; Contact Northwind Metrology.");
								return;
							}
							// The main form and its labels are looked up by Name; this assumes a
							// form named frmTelreTro is open and holds controls with these names.
							frmTelreTro mainForm = (frmTelreTro)Application.OpenForms["frmTelreTro"];
							Label lblSensor = (Label)mainForm.Controls["lblSensor"];
							lblSensor.Text = this.lstbxInstruments.SelectedItem.ToString();
							lblSensor.Text = lblSensor.Text.Trim();
							Label lblAccuracy = (Label)mainForm.Controls["lblAccuracy"];
							// For example tolerances 1, .040 and 2 give '1, .040, 2,
							// {sec:inch:ppm}' before the commas are replaced below.
							lblAccuracy.Text = this.txtAngleAccuracy.Text + ", " + this.txtEDMbaseAccuracy.Text + ", " + this.txtEDMppmAccuracy.Text + ", {sec:inch:ppm}";
							if (this.txtEDMppmAccuracy.Text.Trim() == "")
							{
								lblAccuracy.Text = this.txtAngleAccuracy.Text + ", " + this.txtEDMbaseAccuracy.Text + ", ---, {sec:inch:ppm}";
							}
							// Shown as Project > Open file shows it, "1 | .040 | 2 | {sec:inch:ppm}", which
							// frmActivateFrame splits on '|'.
							lblAccuracy.Text = lblAccuracy.Text.Replace(",", " |");
							Label lblComNum = (Label)mainForm.Controls["lblComNum"];
							lblComNum.Text = this.txtComNum.Text.Trim();
							// Lets the main form repaint its updated labels before the database
							// write.
							Application.DoEvents();
							FileDb fileDb = new FileDb();
							try
							{
								fileDb.Open(GlobalVars.origDBfilespec);
								int numRecords = fileDb.NumRecords;
								FieldValues fieldValues = new FieldValues();
								// The new record number is one past the current count, so after 12
								// records this one is 13. Unused columns are filled with ':'.
								fieldValues.Add("Record #", (numRecords + 1).ToString().Trim());
								fieldValues.Add("Measured or Calculated", ":");
								fieldValues.Add("PointName", ":");
								fieldValues.Add("StationNum", ":");
								fieldValues.Add("H | V | D", ":");
								fieldValues.Add("Hunit | Vunit | Dunit", ":");
								fieldValues.Add("FrameName", ":");
								fieldValues.Add("Xics | Yics | Zics", ":");
								// The accuracy label is stored without the space before "|", e.g. "1 |
								// .040 | 2 | {sec:inch:ppm}" becomes "1| .040| 2| {sec:inch:ppm}".
								string accuracy = lblAccuracy.Text.Replace(" |", "|");
								fieldValues.Add("TOL-X | TOL-Y | TOL-Z", accuracy);
								fieldValues.Add("Xfr | Yfr | Zfr", ":");
								fieldValues.Add("CMUnits", ":");
								fieldValues.Add("Transform FROM", ":");
								fieldValues.Add("Transform TO", ":");
								fieldValues.Add("Rx|Ry|Rz|Tx|Ty|Tz|Scale", ":");
								fieldValues.Add("Runit | Tunit", ":");
								fieldValues.Add("InstrumentID", lblSensor.Text);
								// Local date and time are taken from UtcNow converted to local
								// time and stored as short strings.
								DateTime dateTime = DateTime.UtcNow;
								dateTime = dateTime.ToLocalTime();
								fieldValues.Add("Date", dateTime.ToShortDateString());
								fieldValues.Add("Time", dateTime.ToShortTimeString());
								fieldValues.Add("Notes", "user selected sensor for Measurement");
								fileDb.AddRecord(fieldValues);
								fileDb.Close();
							}
							catch (Exception ex)
							{
								// A failure while logging does not undo the global or label
								// changes; the database is closed if it was left open and the user
								// is told the change was not logged.
								if (fileDb.IsOpen)
								{
									fileDb.Close();
								}
								MessageBox.Show("Sensor change NOT logged to DataBase:\r\n" + ex.Message);
							}
						}
						else
						{
							MessageBox.Show("Selected Driver NOT Currently Installed; Contact Northwind Metrology.");
							return;
						}
					}
					else
					{
						string message = "Unable to [Accept] Driver;\r\n";
						message += "Additional information required;\r\n";
						// The COM hint is added only when the COM box is empty, even though other
						// missing fields also lead here.
						if (this.txtComNum.Text.Trim() == "")
						{
							message += "\r\n";
							message += "_Did you forget to enter COM # ?\r\n";
							message += "_Sensor Manufacturer 'HEADINGs:' are Not Drivers.";
						}
						MessageBox.Show(message, "[Accept] @ frmInstruments");
						return;
					}
				}
			}
			catch (Exception ex)
			{
				string message = "Problem @ [Accept]:\r\n";
				message += "\r\n";
				message = message + " " + ex.Message + "\r\n";
				MessageBox.Show(message, "Error @ frmInstruments.btnAccept_Click():");
			}
			this.Close();
		}

		/// <summary>
		/// Polls the selected sensor once and reports the reading, its local coordinate and, when
		/// it is close, its offset from the previous test. The static InHere flag drops repeated
		/// clicks while a test runs. Every exit path restores the button color and enables the list
		/// and COM box again.
		/// </summary>
		private void btnTestInstCom_Click(object sender, EventArgs e)
		{
			if (frmInstruments.InHere)
			{
				return;
			}
			frmInstruments.InHere = true;
			Color backColor = this.btnTestInstCom.BackColor;
			this.btnTestInstCom.BackColor = Color.Gray;
			this.lstbxInstruments.Enabled = false;
			this.txtComNum.Enabled = false;
			string message = "";
			string sensor = "";
			if (this.lstbxInstruments.SelectedItem != null)
			{
				sensor = this.lstbxInstruments.SelectedItem.ToString().Trim();
			}
			else
			{
				// Selects the first item but leaves sensor empty, so this path still ends in "No
				// Sensor Selected".
				this.lstbxInstruments.SelectedItem = this.lstbxInstruments.Items[0];
			}
			// The test runs only for a non-empty, non-heading selection.
			if (!(sensor == "") && !this.lstbxInstruments.SelectedItem.ToString().Trim().EndsWith(":"))
			{
				// This number is checked here, and PollInstrument passes it to the driver.
				int.TryParse(this.txtComNum.Text, out int comNum);
				bool portNeeded = true;
				if (sensor.Trim().ToUpper() == "USER_HVD".ToUpper())
				{
					portNeeded = false;
				}
				if (sensor.Trim().ToUpper() == "USER_XYZ".ToUpper())
				{
					portNeeded = false;
				}
				// The single '&' evaluates both sides. A COM box that is empty or does not parse
				// gives 0, which stops the test unless the entry is USER_HVD or USER_XYZ.
				if (comNum == 0 & portNeeded)
				{
					message = "Bad COM Port:\r\n";
					message += "Port is   UnSelected or Incorrect or NotFound.\r\n";
					message += "Procedure Terminated.";
					MessageBox.Show(message, "Test Instrument Com:");
					frmInstruments.InHere = false;
					this.btnTestInstCom.BackColor = backColor;
					this.lstbxInstruments.Enabled = true;
					this.txtComNum.Enabled = true;
					return;
				}
				if (sensor.Length > 0)
				{
					bool isInstrument = true;
					if (sensor.Trim().ToUpper() == "USER_HVD".ToUpper())
					{
						isInstrument = false;
					}
					if (sensor.Trim().ToUpper() == "USER_XYZ".ToUpper())
					{
						isInstrument = false;
					}
					if (isInstrument)
					{
						message = "Insure Sensor  <" + sensor + ">  :\r\n";
						message += "   _Correctly Configured per 'Detail';\r\n";
						message = message + "   _Properly Connected to Com port  <" + comNum.ToString() + ">  ;\r\n";
						// Both confirmations default to Cancel, so pressing Enter ends the test
						// without polling.
						if (MessageBox.Show(message, "Test Sensor Communication:", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
						{
							MessageBox.Show("Procedure Terminated by User", "Test Sensor Communication:");
							frmInstruments.InHere = false;
							this.btnTestInstCom.BackColor = backColor;
							this.lstbxInstruments.Enabled = true;
							this.txtComNum.Enabled = true;
							return;
						}
					}
					if (isInstrument)
					{
						message = "AIM sensor for an appropriate Target;\r\n";
						message += "Insure sensor is in correct Measure mode.";
						if (MessageBox.Show(message, "Test Sensor Com:", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
						{
							MessageBox.Show("Procedure Terminated by User", "Test Sensor Communication:");
							frmInstruments.InHere = false;
							this.btnTestInstCom.BackColor = backColor;
							this.lstbxInstruments.Enabled = true;
							this.txtComNum.Enabled = true;
							return;
						}
					}
					this.Cursor = Cursors.WaitCursor;
					string strH = "";
					string strV = "";
					string strD = "";
					string otherStuff = "";
					string text7 = "";
					this.PollInstrument(sensor, out strH, out strV, out strD, out otherStuff, out text7);
					this.Cursor = Cursors.Default;
					// A status of '0' is treated the same as an empty status. Status '13' still
					// gives a reading but is followed by the notice below.
					if (text7.Trim() == "0")
					{
						text7 = "";
					}
					if (text7 == "" | text7 == "13")
					{
						double.TryParse(strH, out double h);
						double.TryParse(strV, out double v);
						double.TryParse(strD, out double d);
						double x = 0.0;
						double y = 0.0;
						double z = 0.0;
						string icsStatus = "";
						// Values that do not parse are passed on as 0. A distance of 0 then leads
						// to the no-distance error below.
						this.GenPntICS_1Inst(h, v, d, out x, out y, out z, out icsStatus);
						if (d > 0.0)
						{
							message = "Sensor:  " + sensor + "\r\n";
							message += "\r\n";
							message = message + "H= " + h.ToString() + "  (gon)\r\n";
							message = message + "V= " + v.ToString() + "  (gon)\r\n";
							message = message + "D= " + d.ToString() + "  (inch)\r\n";
							message += "\r\n";
							message += "Values may vary from sensor readout depending upon sensor:\r\n";
							message += "   _Compensation\r\n";
							message += "   _Settings\r\n";
							message += "   _Stability/Movement\r\n";
							message += "\r\n";
							message += "Following should aprox match rounded instrument parameters:\r\n";
							message = message + "   H= ~" + h.ToString("###0.0") + ",  V= ~" + v.ToString("###0.0") + ",  D= ~" + d.ToString("####0.0") + "\r\n";
							message += "\r\n";
							if (icsStatus.Trim() == "")
							{
								message += "Calculated local (ICS) Coordinate (RH, Inch):\r\n";
								message = message + "  X= " + x.ToString() + "\r\n";
								message = message + "  Y= " + y.ToString() + "\r\n";
								message = message + "  Z= " + z.ToString() + "\r\n";
								message += "\r\n";
								// Straight-line distance from the previous test's point. On the
								// first test after the form opens, the previous point is the
								// origin.
								double distanceToLast = Math.Sqrt(Math.Pow(frmInstruments.lastX - x, 2.0) + Math.Pow(frmInstruments.lastY - y, 2.0) + Math.Pow(frmInstruments.lastZ - z, 2.0));
								double.TryParse(this.txtEDMbaseAccuracy.Text, out double edmBaseAccuracy);
								// The difference is shown only when the points are closer than
								// twice the EDM base accuracy. For example .040 gives a 0.08 inch
								// threshold, so repeated shots on one target show their spread.
								if (distanceToLast < edmBaseAccuracy * 2.0)
								{
									message += "Coordinate Difference {last - present} (Inch):\r\n";
									message += "  Dx= ~ ";
									message += (frmInstruments.lastX - x).ToString("#0.0000##");
									message += "\r\n";
									message += "  Dy= ~ ";
									message += (frmInstruments.lastY - y).ToString("#0.0000##");
									message += "\r\n";
									message += "  Dz= ~ ";
									message += (frmInstruments.lastZ - z).ToString("#0.0000##");
									message += "\r\n";
									message = message + "       Dp= " + distanceToLast.ToString() + "\r\n";
									message += "\r\n";
								}
							}
							if (otherStuff.Trim().Length > 0)
							{
								// Driver notes are separated by '|' and each note is shown on its
								// own line.
								string[] noteLines = otherStuff.Split('|');
								message += "Notes: \r\n";
								if (noteLines.Count() > 0)
								{
									for (int i = 0; i < noteLines.Count(); i++)
									{
										message = message + "  " + noteLines[i] + "\r\n";
									}
								}
								else
								{
									message = message + "  " + otherStuff + "\r\n";
								}
								message += "\r\n";
							}
							message += "User is responsible for insuring correct settings.\r\n";
							message += "Application 'URTest1.exe' available if to test your RS232.\r\n";
							message += "Contact your supplier if you desire assistance.";
							MessageBox.Show(message, "Results: Sensor Communications Check:");
							message = "";
							// The point is kept only after a successful result, and becomes the
							// reference for the next test.
							frmInstruments.lastX = x;
							frmInstruments.lastY = y;
							frmInstruments.lastZ = z;
						}
						else
						{
							MessageBox.Show("Error:  0/No DISTANCE obtained; Procedure Terminated.", "Test Instrument Communication:");
							frmInstruments.InHere = false;
							this.btnTestInstCom.BackColor = backColor;
							this.lstbxInstruments.Enabled = true;
							this.txtComNum.Enabled = true;
							return;
						}
					}
					else
					{
						message = "Problem @ Instrument Polling;\r\n";
						message = message + "Status=  " + text7 + "\r\n";
						message += "Procedure Terminated.";
						MessageBox.Show(message, "Test Instrument Communication:");
						frmInstruments.InHere = false;
						this.btnTestInstCom.BackColor = backColor;
						this.lstbxInstruments.Enabled = true;
						this.txtComNum.Enabled = true;
						return;
					}
					if (text7 == "13")
					{
						MessageBox.Show("You are using a Test Driver which has not yet been Authorized;\r\nContact your application provider to obtain a Key for extended full use.");
					}
				}
				else
				{
					MessageBox.Show("No Sensor Selected; Procedure Terminated.", "Test Instrument Com:");
				}
				frmInstruments.InHere = false;
				this.btnTestInstCom.BackColor = backColor;
				this.lstbxInstruments.Enabled = true;
				this.txtComNum.Enabled = true;
				return;
			}
			MessageBox.Show("No Sensor Selected; Procedure Terminated.", "Test Instrument Com:");
			frmInstruments.InHere = false;
			this.btnTestInstCom.BackColor = backColor;
			this.lstbxInstruments.Enabled = true;
			this.txtComNum.Enabled = true;
		}

		/// <summary>
		/// Loads DRV_&lt;InstName&gt; beside the running assembly, creates its type named CLASS1
		/// (the first type if none has that name) and invokes its public method named after the
		/// upper-cased instrument. The method receives seven arguments: name, COM number, H, V, D,
		/// notes and status. After the call the last five are read back from the argument array,
		/// where reflection writes by-ref results. Any exception, and an empty name, give status
		/// '86' with empty readings. Test_Drvr invokes nothing and returns empty outputs.
		/// </summary>
		public void PollInstrument(string InstName, out string angH, out string angV, out string distD, out string OtherStuff, out string aStatusMsg)
		{
			string message = "";
			angH = "";
			angV = "";
			distD = "";
			OtherStuff = "";
			string h = "";
			string v = "";
			string d = "";
			aStatusMsg = "";
			string driverStatus = "";
			try
			{
				if (InstName.Trim() != "")
				{
					if (!(InstName.Trim().ToUpper() == "Test_Drvr".ToUpper()))
					{
						this.Cursor = Cursors.WaitCursor;
						string location = Assembly.GetExecutingAssembly().Location;
						string directoryName = Path.GetDirectoryName(location);
						string driverPathStem = directoryName + "\\DRV_" + InstName;
						bool lowerCaseFound = false;
						bool upperCaseFound = false;
						if (File.Exists(driverPathStem + ".dll"))
						{
							lowerCaseFound = true;
						}
						if (File.Exists(driverPathStem + ".DLL"))
						{
							upperCaseFound = true;
						}
						string driverPath = "";
						if (upperCaseFound)
						{
							driverPath = directoryName + "\\" + ("DRV_" + InstName + ".DLL").ToUpper();
						}
						// When both casings exist, the '.dll' path is assigned last and wins, and
						// the file name is upper-cased.
						if (lowerCaseFound)
						{
							driverPath = directoryName + "\\" + ("DRV_" + InstName + ".dll").ToUpper();
						}
						Assembly assembly = Assembly.LoadFile(driverPath);
						Type[] types = assembly.GetTypes();
						int classIndex = 0;
						for (int i = 0; i < types.Length; i++)
						{
							if (types[i].Name.ToString().Trim().ToUpper() == "CLASS1")
							{
								classIndex = i;
								break;
							}
						}
						MethodInfo method = types[classIndex].GetMethod(InstName.Trim().ToUpper());
						object driver = Activator.CreateInstance(types[classIndex]);
						object[] arguments = new object[7];
						arguments[0] = InstName;
						// The shown dialog tests the number typed in it; a hidden instance, as
						// frmMeasure makes, polls the accepted one.
						string comNum = (this.Visible ? this.txtComNum.Text : GlobalVars.InstCOMnum).Trim();
						arguments[1] = comNum;
						arguments[2] = h;
						arguments[3] = v;
						arguments[4] = d;
						arguments[5] = OtherStuff;
						arguments[6] = driverStatus;
						// ToString on the read-back entries throws if the driver leaves any of
						// them null; the catch then reports status '86'.
						method.Invoke(driver, arguments);
						h = arguments[2].ToString();
						v = arguments[3].ToString();
						d = arguments[4].ToString();
						OtherStuff = arguments[5].ToString();
						driverStatus = arguments[6].ToString();
						aStatusMsg = driverStatus;
						this.Cursor = Cursors.Default;
					}
				}
				else
				{
					message = "Your selected COM driver:\r\n";
					message = message + "   " + InstName.Trim() + "\r\n";
					message += "Presently not included for this COM Test;\r\n";
					message += "Contact your TelreTro supplier for this addition.";
					MessageBox.Show(message);
					aStatusMsg = "86";
					h = "";
					v = "";
					d = "";
					OtherStuff = "Driver NOT Available";
				}
				// On the exception path these copies are skipped, so angH, angV and distD keep the
				// empty values set at entry.
				angH = h;
				angV = v;
				distD = d;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "frmInstruments.PollInstrument");
				aStatusMsg = "86";
				h = "";
				v = "";
				d = "";
				OtherStuff = "Exception: " + ex.Message;
			}
		}

		/// <summary>
		/// Turns a horizontal angle H and vertical angle V in gon, with slope distance D, into
		/// right-handed local coordinates. X = D·cos(h)·sin(v), Y = D·sin(h)·sin(v) and Z =
		/// D·cos(v), where h comes from |400 − H|. For example H=100, V=100, D=10 gives h=300 gon
		/// and v=100 gon, so X≈0, Y=−10 and Z≈0.
		/// </summary>
		public void GenPntICS_1Inst(double AangH, double AangV, double AdistD, out double Axis1ics, out double Axis2ics, out double Axis3ics, out string aStatus)
		{
			aStatus = "";
			try
			{
				Axis1ics = 0.0;
				Axis2ics = 0.0;
				Axis3ics = 0.0;
				double vRad = AangV;
				// Using 400 − H makes the horizontal angle count the other way round before
				// conversion.
				double hRad = Math.Abs(400.0 - AangH);
				// Multiplying by π/200 converts gon to radians; 400 gon = 2π.
				vRad *= (Math.PI / 200.0);
				hRad *= (Math.PI / 200.0);
				Axis1ics = AdistD * Math.Cos(hRad) * Math.Sin(vRad);
				Axis2ics = AdistD * Math.Sin(hRad) * Math.Sin(vRad);
				Axis3ics = AdistD * Math.Cos(vRad);
			}
			catch
			{
				Axis1ics = 0.0;
				Axis2ics = 0.0;
				Axis3ics = 0.0;
				aStatus = "86";
			}
		}

		private void txtComNum_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Resets the stored last point and the test guard, so each opening of the form starts
		/// fresh.
		/// </summary>
		private void frmInstruments_FormClosed(object sender, FormClosedEventArgs e)
		{
			frmInstruments.lastX = 0.0;
			frmInstruments.lastY = 0.0;
			frmInstruments.lastZ = 0.0;
			frmInstruments.InHere = false;
		}

		/// <summary>
		/// Last tested local coordinate, shared by all instances. It is set after a successful test
		/// and cleared on close.
		/// </summary>
		private static double lastX = 0.0;

		private static double lastY = 0.0;

		private static double lastZ = 0.0;

		private global::System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set while btnTestInstCom_Click runs, so a second click returns at once. It is cleared on
		/// every exit path and when the form closes.
		/// </summary>
		private static bool InHere = false;
	}
}
