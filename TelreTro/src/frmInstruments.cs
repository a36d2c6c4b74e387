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
		/// Clears the tolerance boxes so the designer's default values never show; they are filled
		/// only from a matched active instrument or from the selected driver's text.
		/// </summary>
		private void frmInstruments_Load(object sender, EventArgs e)
		{
			this.txtAngleAccuracy.Text = "";
			this.txtEDMbaseAccuracy.Text = "";
			this.txtEDMppmAccuracy.Text = "";
			this.lstbxInstruments.Items.Clear();
			InstDrivers instDrivers = new InstDrivers();
			List<string> list = new List<string>();
			instDrivers.GetDriversListing(out list);
			for (int i = 0; i < list.Count; i++)
			{
				this.lstbxInstruments.Items.Add(list[i]);
			}
			if (GlobalVars.activeInstrument.Length > 0)
			{
				for (int j = 0; j < this.lstbxInstruments.Items.Count; j++)
				{
					// Matches by substring, so the first listed entry containing the stored name
					// is selected.
					if (this.lstbxInstruments.Items[j].ToString().Trim().Contains(GlobalVars.activeInstrument))
					{
						this.lstbxInstruments.SetSelected(j, true);
						this.txtAngleAccuracy.Text = GlobalVars.angAccuracy;
						this.txtEDMbaseAccuracy.Text = GlobalVars.EDMAccuracy;
						this.txtEDMppmAccuracy.Text = GlobalVars.EDMppm;
						this.txtComNum.Text = GlobalVars.InstCOMnum;
						break;
					}
				}
			}
			// Restores the COM number even when no listed entry matches the active instrument.
			if (GlobalVars.InstCOMnum.Trim() != "")
			{
				this.txtComNum.Text = GlobalVars.InstCOMnum;
			}
		}

		private void lstbxInstruments_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				string startupPath = Application.StartupPath;
				// Clearing first means a driver whose text has no tolerance line leaves the boxes
				// blank, and blank boxes block Accept.
				this.txtAngleAccuracy.Text = "";
				this.txtEDMbaseAccuracy.Text = "";
				this.txtEDMppmAccuracy.Text = "";
				if (this.lstbxInstruments.SelectedItem == null)
				{
					return;
				}
				string text = this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper();
				string[] array = new string[20];
				List<string> list = new List<string>();
				bool flag = true;
				if (string.IsNullOrEmpty(text))
				{
					flag = false;
				}
				if (flag)
				{
					// Entries ending in ":" are manufacturer headings, not drivers, and get the
					// contact text instead of driver details.
					if (text.Trim().EndsWith(":"))
					{
						flag = false;
					}
					if (text.Trim() == "")
					{
						flag = false;
					}
				}
				if (flag)
				{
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
						list = new List<string>();
						string location = Assembly.GetExecutingAssembly().Location;
						string directoryName = Path.GetDirectoryName(location);
						// Driver assemblies sit beside the executable as "DRV_<name>.dll". When
						// both spellings test true, the lowercase check runs last and wins. If
						// neither exists, the path stays empty and LoadFile throws, which the
						// catch below reports.
						string text3 = directoryName + "\\DRV_" + text;
						bool flag2 = false;
						bool flag3 = false;
						if (File.Exists(text3 + ".dll"))
						{
							flag2 = true;
						}
						if (File.Exists(text3 + ".DLL"))
						{
							flag3 = true;
						}
						string text4 = "";
						if (flag3)
						{
							text4 = directoryName + "\\" + ("DRV_" + text + ".DLL").ToUpper();
						}
						if (flag2)
						{
							text4 = directoryName + "\\" + ("DRV_" + text + ".dll").ToUpper();
						}
						Assembly assembly = Assembly.LoadFile(text4);
						string fullName = assembly.FullName;
						string[] array2 = fullName.Split(new char[]
						{
							','
						});
						// FullName is "Name, Version=..., Culture=..., PublicKeyToken=...", so
						// element 1 holds the version. Drivers versioned 86.x can be viewed and
						// tested but not accepted.
						if (array2[1].Trim().StartsWith("Version=86."))
						{
							this.btnAccept.Enabled = false;
						}
						else
						{
							this.btnAccept.Enabled = true;
						}
						// The notes are an embedded resource named "DRV_<NAME>.<NAME>.TXT" in
						// upper case. A different name makes the stream null and the reader
						// throws.
						string resourceName = "DRV_" + text.Trim().ToUpper() + "." + text.Trim().ToUpper() + ".TXT";
						using (Stream manifestResourceStream = assembly.GetManifestResourceStream(resourceName))
						{
							using (StreamReader streamReader = new StreamReader(manifestResourceStream))
							{
								string text5 = "";
								// The loop stops only after ReadLine returns null, so the last
								// entry in the list is always null.
								while (text5 != null)
								{
									text5 = streamReader.ReadLine();
									list.Add(text5);
								}
							}
						}
						array = list.ToArray();
						int num = 0;
						// Scans at most the last five entries, counting the trailing null, from
						// the end. The first line with exactly seven comma fields supplies angle,
						// EDM base and EDM ppm from fields 3, 4 and 5.
						for (int i = list.Count - 1; i >= 0; i--)
						{
							num++;
							string text6 = list[i];
							if (!string.IsNullOrEmpty(text6))
							{
								string[] array3 = text6.Split(new char[]
								{
									','
								});
								if (array3.Length == 7)
								{
									this.txtAngleAccuracy.Text = array3[3];
									this.txtEDMbaseAccuracy.Text = array3[4];
									this.txtEDMppmAccuracy.Text = array3[5];
									break;
								}
							}
							if (num >= 5)
							{
								break;
							}
						}
					}
				}
				else
				{
					array[0] = "Contact Northwind Metrology to obtain a Driver for your instrument;";
					array[1] = "   www.northwind-metrology.example ";
					array[2] = "   support@northwind-metrology.example ";
				}
				this.rtxtbxDetail.Clear();
				if (array.Count<string>() > 0)
				{
					// Unfilled (null) entries show as blank lines; Mono's Lines setter throws on them.
					this.rtxtbxDetail.Lines = Array.ConvertAll(array, l => l ?? "");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "TelreTro.lstbxInstruments_SelectedIndexChanged");
			}
		}

		/// <summary>
		/// Returns only non-empty lines; blank lines in the file are dropped.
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

		private void btnAccept_Click(object sender, EventArgs e)
		{
			try
			{
				// Nothing is applied without a project database, because the choice is logged
				// there.
				if (GlobalVars.origDBfilespec.Trim() == "")
				{
					MessageBox.Show("Unable to [Accept], No DataBase file;\r\nSelect project's DataBase file @ [File]");
					return;
				}
				else
				{
					bool flag = false;
					if (this.lstbxInstruments.SelectedItem == null)
					{
						flag = true;
					}
					if (this.lstbxInstruments.SelectedItem != null && this.lstbxInstruments.SelectedItem.ToString().Trim().EndsWith(":"))
					{
						flag = true;
					}
					if (this.txtAngleAccuracy.Text.Trim() == "")
					{
						flag = true;
					}
					if (this.txtEDMbaseAccuracy.Text.Trim() == "")
					{
						flag = true;
					}
					if (this.txtEDMppmAccuracy.Text.Trim() == "")
					{
						flag = true;
					}
					if (this.lstbxInstruments.SelectedItem != null && string.IsNullOrEmpty(this.lstbxInstruments.SelectedItem.ToString().Trim()))
					{
						flag = true;
					}
					int num = 0;
					// A missing or non-numeric COM number parses to 0 and fails the check below,
					// except for USER_HVD and USER_XYZ, which need no port.
					int.TryParse(this.txtComNum.Text.Trim(), out num);
					if (num < 1 | this.txtComNum.Text.Trim() == "")
					{
						bool flag2 = false;
						if (this.lstbxInstruments.SelectedItem != null && this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper() == "USER_HVD")
						{
							flag2 = true;
						}
						if (this.lstbxInstruments.SelectedItem != null && this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper() == "USER_XYZ")
						{
							flag2 = true;
						}
						if (!flag2)
						{
							flag = true;
						}
					}
					if (this.txtAngleAccuracy.Text.Trim() == "")
					{
						flag = true;
					}
					if (this.txtEDMbaseAccuracy.Text.Trim() == "")
					{
						flag = true;
					}
					if (!flag)
					{
						// The globals are written before the installed-driver check, so a rejected
						// driver still becomes the active instrument.
						GlobalVars.activeInstrument = this.lstbxInstruments.SelectedItem.ToString().Trim();
						GlobalVars.angAccuracy = this.txtAngleAccuracy.Text.Trim();
						GlobalVars.EDMAccuracy = this.txtEDMbaseAccuracy.Text.Trim();
						GlobalVars.EDMppm = this.txtEDMppmAccuracy.Text.Trim();
						GlobalVars.InstCOMnum = this.txtComNum.Text.Trim();
						if (this.lstbxInstruments.SelectedItem.ToString().Trim() != "")
						{
							InstDrivers instDrivers = new InstDrivers();
							List<string> list = new List<string>();
							instDrivers.GetDriversListing(out list);
							List<string> list2 = new List<string>();
							for (int i = 0; i < list.Count; i++)
							{
								// Headings are removed before the installed-driver match: first
								// "_...:" entries, then any entry ending in ":".
								if (!(list[i].Trim().StartsWith("_") & list[i].Trim().EndsWith(":")))
								{
									list2.Add(list[i].Trim());
								}
							}
							List<string> list3 = new List<string>();
							for (int j = 0; j < list2.Count; j++)
							{
								if (!list2[j].Trim().EndsWith(":"))
								{
									list3.Add(list2[j].Trim());
								}
							}
							list2 = list3;
							bool flag3 = false;
							list2 = list2.ConvertAll<string>((string n) => n.Trim().ToUpper());
							if (list2.Contains(this.lstbxInstruments.SelectedItem.ToString().Trim().ToUpper()))
							{
								flag3 = true;
							}
							if (!flag3)
							{
								MessageBox.Show("Selected Driver NOT Currently Installed; Contact Northwind Metrology.");
								return;
							}
							// Finds the main window and its labels by name. If the window is not
							// open, the cast yields null, the next line throws, the outer catch
							// reports it, and the dialog still closes.
							frmTelreTro frmTelreTro = (frmTelreTro)Application.OpenForms["frmTelreTro"];
							Label label = (Label)frmTelreTro.Controls["lblSensor"];
							label.Text = this.lstbxInstruments.SelectedItem.ToString();
							label.Text = label.Text.Trim();
							Label label2 = (Label)frmTelreTro.Controls["lblAccuracy"];
							label2.Text = string.Concat(new string[]
							{
								this.txtAngleAccuracy.Text,
								", ",
								this.txtEDMbaseAccuracy.Text,
								", ",
								this.txtEDMppmAccuracy.Text,
								", {sec:inch:ppm}"
							});
							if (this.txtEDMppmAccuracy.Text.Trim() == "")
							{
								label2.Text = this.txtAngleAccuracy.Text + ", " + this.txtEDMbaseAccuracy.Text + ", ---, {sec:inch:ppm}";
							}
							// Shown as Project > Open file shows it, "1 | .040 | 2 | {sec:inch:ppm}", which
							// frmActivateFrame splits on '|'.
							label2.Text = label2.Text.Replace(",", " |");
							Label label3 = (Label)frmTelreTro.Controls["lblComNum"];
							label3.Text = this.txtComNum.Text.Trim();
							Application.DoEvents();
							FileDb fileDb = new FileDb();
							try
							{
								fileDb.Open(GlobalVars.origDBfilespec);
								int numRecords = fileDb.NumRecords;
								FieldValues fieldValues = new FieldValues();
								// Record numbers continue from the current count, e.g. 41 records
								// give "42". Fields not relevant to a sensor change hold ":".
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
								string value = label2.Text.Replace(" |", "|");
								fieldValues.Add("TOL-X | TOL-Y | TOL-Z", value);
								fieldValues.Add("Xfr | Yfr | Zfr", ":");
								fieldValues.Add("CMUnits", ":");
								fieldValues.Add("Transform FROM", ":");
								fieldValues.Add("Transform TO", ":");
								fieldValues.Add("Rx|Ry|Rz|Tx|Ty|Tz|Scale", ":");
								fieldValues.Add("Runit | Tunit", ":");
								fieldValues.Add("InstrumentID", label.Text);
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
						// Validation failures return before Close, so the dialog stays open for
						// correction.
						string text = "Unable to [Accept] Driver;\r\n";
						text += "Additional information required;\r\n";
						if (this.txtComNum.Text.Trim() == "")
						{
							text += "\r\n";
							text += "_Did you forget to enter COM # ?\r\n";
							text += "_Sensor Manufacturer 'HEADINGs:' are Not Drivers.";
						}
						MessageBox.Show(text, "[Accept] @ frmInstruments");
						return;
					}
				}
			}
			catch (Exception ex)
			{
				string text2 = "Problem @ [Accept]:\r\n";
				text2 += "\r\n";
				text2 = text2 + " " + ex.Message + "\r\n";
				MessageBox.Show(text2, "Error @ frmInstruments.btnAccept_Click():");
			}
			// Reached after a successful accept and also after any exception caught above.
			base.Close();
		}

		private void btnTestInstCom_Click(object sender, EventArgs e)
		{
			// Static guard against re-entry while a test is running. Every exit below resets it
			// and re-enables the list and COM box; FormClosed resets it as well.
			if (frmInstruments.InHere)
			{
				return;
			}
			frmInstruments.InHere = true;
			Color backColor = this.btnTestInstCom.BackColor;
			this.btnTestInstCom.BackColor = Color.Gray;
			this.lstbxInstruments.Enabled = false;
			this.txtComNum.Enabled = false;
			string text = "";
			string text2 = "";
			if (this.lstbxInstruments.SelectedItem != null)
			{
				text2 = this.lstbxInstruments.SelectedItem.ToString().Trim();
			}
			else
			{
				// Selects the first item but leaves text2 empty, so this path still ends in "No
				// Sensor Selected".
				this.lstbxInstruments.SelectedItem = this.lstbxInstruments.Items[0];
			}
			if (!(text2 == "") && !this.lstbxInstruments.SelectedItem.ToString().Trim().EndsWith(":"))
			{
				// This number is checked here, and PollInstrument passes it to the driver.
				int.TryParse(this.txtComNum.Text, out int num);
				bool flag = true;
				if (text2.Trim().ToUpper() == "USER_HVD".ToUpper())
				{
					flag = false;
				}
				if (text2.Trim().ToUpper() == "USER_XYZ".ToUpper())
				{
					flag = false;
				}
				if (num == 0 & flag)
				{
					text = "Bad COM Port:\r\n";
					text += "Port is   UnSelected or Incorrect or NotFound.\r\n";
					text += "Procedure Terminated.";
					MessageBox.Show(text, "Test Instrument Com:");
					frmInstruments.InHere = false;
					this.btnTestInstCom.BackColor = backColor;
					this.lstbxInstruments.Enabled = true;
					this.txtComNum.Enabled = true;
					return;
				}
				if (text2.Length > 0)
				{
					bool flag2 = true;
					if (text2.Trim().ToUpper() == "USER_HVD".ToUpper())
					{
						flag2 = false;
					}
					if (text2.Trim().ToUpper() == "USER_XYZ".ToUpper())
					{
						flag2 = false;
					}
					if (flag2)
					{
						text = "Insure Sensor  <" + text2 + ">  :\r\n";
						text += "   _Correctly Configured per 'Detail';\r\n";
						text = text + "   _Properly Connected to Com port  <" + num.ToString() + ">  ;\r\n";
						if (MessageBox.Show(text, "Test Sensor Communication:", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
						{
							MessageBox.Show("Procedure Terminated by User", "Test Sensor Communication:");
							frmInstruments.InHere = false;
							this.btnTestInstCom.BackColor = backColor;
							this.lstbxInstruments.Enabled = true;
							this.txtComNum.Enabled = true;
							return;
						}
					}
					if (flag2)
					{
						text = "AIM sensor for an appropriate Target;\r\n";
						text += "Insure sensor is in correct Measure mode.";
						if (MessageBox.Show(text, "Test Sensor Com:", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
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
					string text3 = "";
					string text4 = "";
					string text5 = "";
					string text6 = "";
					string text7 = "";
					this.PollInstrument(text2, out text3, out text4, out text5, out text6, out text7);
					this.Cursor = Cursors.Default;
					// A driver status of "0" counts as success. "13" also proceeds, followed by
					// the test-driver notice after the results.
					if (text7.Trim() == "0")
					{
						text7 = "";
					}
					if (text7 == "" | text7 == "13")
					{
						double.TryParse(text3, out double num2);
						double.TryParse(text4, out double num3);
						double.TryParse(text5, out double num4);
						double num5 = 0.0;
						double num6 = 0.0;
						double num7 = 0.0;
						string text8 = "";
						this.GenPntICS_1Inst(num2, num3, num4, out num5, out num6, out num7, out text8);
						// A zero, negative or unparseable distance ends the test.
						if (num4 > 0.0)
						{
							text = "Sensor:  " + text2 + "\r\n";
							text += "\r\n";
							text = text + "H= " + num2.ToString() + "  (gon)\r\n";
							text = text + "V= " + num3.ToString() + "  (gon)\r\n";
							text = text + "D= " + num4.ToString() + "  (inch)\r\n";
							text += "\r\n";
							text += "Values may vary from sensor readout depending upon sensor:\r\n";
							text += "   _Compensation\r\n";
							text += "   _Settings\r\n";
							text += "   _Stability/Movement\r\n";
							text += "\r\n";
							text += "Following should aprox match rounded instrument parameters:\r\n";
							text = string.Concat(new string[]
							{
								text,
								"   H= ~",
								num2.ToString("###0.0"),
								",  V= ~",
								num3.ToString("###0.0"),
								",  D= ~",
								num4.ToString("####0.0"),
								"\r\n"
							});
							text += "\r\n";
							if (text8.Trim() == "")
							{
								text += "Calculated local (ICS) Coordinate (RH, Inch):\r\n";
								text = text + "  X= " + num5.ToString() + "\r\n";
								text = text + "  Y= " + num6.ToString() + "\r\n";
								text = text + "  Z= " + num7.ToString() + "\r\n";
								text += "\r\n";
								// Straight-line distance to the previous test's point, in inches.
								double num8 = Math.Sqrt(Math.Pow(frmInstruments.lastX - num5, 2.0) + Math.Pow(frmInstruments.lastY - num6, 2.0) + Math.Pow(frmInstruments.lastZ - num7, 2.0));
								double.TryParse(this.txtEDMbaseAccuracy.Text, out double num9);
								// The per-axis difference is shown only when the two points agree
								// within twice the EDM base accuracy, e.g. .040 gives 0.08 inch.
								// On the first test after opening, the last point is the origin.
								if (num8 < num9 * 2.0)
								{
									text += "Coordinate Difference {last - present} (Inch):\r\n";
									text += "  Dx= ~ ";
									text += (frmInstruments.lastX - num5).ToString("#0.0000##");
									text += "\r\n";
									text += "  Dy= ~ ";
									text += (frmInstruments.lastY - num6).ToString("#0.0000##");
									text += "\r\n";
									text += "  Dz= ~ ";
									text += (frmInstruments.lastZ - num7).ToString("#0.0000##");
									text += "\r\n";
									text = text + "       Dp= " + num8.ToString() + "\r\n";
									text += "\r\n";
								}
							}
							if (text6.Trim().Length > 0)
							{
								string[] array = text6.Split(new char[]
								{
									'|'
								});
								text += "Notes: \r\n";
								if (array.Count<string>() > 0)
								{
									for (int i = 0; i < array.Count<string>(); i++)
									{
										text = text + "  " + array[i] + "\r\n";
									}
								}
								else
								{
									text = text + "  " + text6 + "\r\n";
								}
								text += "\r\n";
							}
							text += "User is responsible for insuring correct settings.\r\n";
							text += "Application 'URTest1.exe' available if to test your RS232.\r\n";
							text += "Contact your supplier if you desire assistance.";
							MessageBox.Show(text, "Results: Sensor Communications Check:");
							text = "";
							// Only a test with a positive distance updates the reference point.
							frmInstruments.lastX = num5;
							frmInstruments.lastY = num6;
							frmInstruments.lastZ = num7;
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
						text = "Problem @ Instrument Polling;\r\n";
						text = text + "Status=  " + text7 + "\r\n";
						text += "Procedure Terminated.";
						MessageBox.Show(text, "Test Instrument Communication:");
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
		/// Loads the named driver and calls its method through reflection. Any failure is reported
		/// and yields status "86" with empty readings. For Test_Drvr nothing is called and all
		/// outputs stay empty.
		/// </summary>
		public void PollInstrument(string InstName, out string angH, out string angV, out string distD, out string OtherStuff, out string aStatusMsg)
		{
			string text = "";
			angH = "";
			angV = "";
			distD = "";
			OtherStuff = "";
			string text2 = "";
			string text3 = "";
			string text4 = "";
			aStatusMsg = "";
			string instGonD = "";
			try
			{
				if (InstName.Trim() != "")
				{
					if (!(InstName.Trim().ToUpper() == "Test_Drvr".ToUpper()))
					{
						this.Cursor = Cursors.WaitCursor;
						string location = Assembly.GetExecutingAssembly().Location;
						string directoryName = Path.GetDirectoryName(location);
						string text5 = directoryName + "\\DRV_" + InstName;
						bool flag = false;
						bool flag2 = false;
						if (File.Exists(text5 + ".dll"))
						{
							flag = true;
						}
						if (File.Exists(text5 + ".DLL"))
						{
							flag2 = true;
						}
						string text6 = "";
						if (flag2)
						{
							text6 = directoryName + "\\" + ("DRV_" + InstName + ".DLL").ToUpper();
						}
						if (flag)
						{
							text6 = directoryName + "\\" + ("DRV_" + InstName + ".dll").ToUpper();
						}
						Assembly assembly = Assembly.LoadFile(text6);
						Type[] types = assembly.GetTypes();
						// Uses the type named CLASS1 in any case; if none exists, index 0 (the
						// first type) is used.
						int num = 0;
						for (int i = 0; i < types.Length; i++)
						{
							if (types[i].Name.ToString().Trim().ToUpper() == "CLASS1")
							{
								num = i;
								break;
							}
						}
						// The driver method is named after the instrument in upper case and takes
						// seven arguments: name, COM number, H, V, D, notes and status.
						MethodInfo method = types[num].GetMethod(InstName.Trim().ToUpper());
						object obj = Activator.CreateInstance(types[num]);
						object[] array = new object[7];
						array[0] = InstName;
						// The shown dialog tests the number typed in it; a hidden instance, as
						// frmMeasure makes, polls the accepted one.
						string text7 = (this.Visible ? this.txtComNum.Text : GlobalVars.InstCOMnum).Trim();
						array[1] = text7;
						array[2] = text2;
						array[3] = text3;
						array[4] = text4;
						array[5] = OtherStuff;
						array[6] = instGonD;
						method.Invoke(obj, array);
						// The reflection call writes by-ref results back into the argument array,
						// so the readings are read from the array and not from the local strings.
						text2 = array[2].ToString();
						text3 = array[3].ToString();
						text4 = array[4].ToString();
						OtherStuff = array[5].ToString();
						instGonD = array[6].ToString();
						aStatusMsg = instGonD;
						this.Cursor = Cursors.Default;
					}
				}
				else
				{
					// Runs only when the instrument name is blank.
					text = "Your selected COM driver:\r\n";
					text = text + "   " + InstName.Trim() + "\r\n";
					text += "Presently not included for this COM Test;\r\n";
					text += "Contact your TelreTro supplier for this addition.";
					MessageBox.Show(text);
					aStatusMsg = "86";
					text2 = "";
					text3 = "";
					text4 = "";
					OtherStuff = "Driver NOT Available";
				}
				angH = text2;
				angV = text3;
				distD = text4;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "frmInstruments.PollInstrument");
				aStatusMsg = "86";
				text2 = "";
				text3 = "";
				text4 = "";
				OtherStuff = "Exception: " + ex.Message;
			}
		}

		/// <summary>
		/// Converts H and V in gon, and D, into right-hand local coordinates. V is measured from
		/// the zenith and H is turned by 400 - H. Example: H=100, V=100, D=10 gives a 300 gon
		/// azimuth, so X=0, Y=-10, Z=0.
		/// </summary>
		public void GenPntICS_1Inst(double AangH, double AangV, double AdistD, out double Axis1ics, out double Axis2ics, out double Axis3ics, out string aStatus)
		{
			aStatus = "";
			try
			{
				Axis1ics = 0.0;
				Axis2ics = 0.0;
				Axis3ics = 0.0;
				double num = AangV;
				double num2 = Math.Abs(400.0 - AangH);
				// 0.015707963267948967 is π/200, which converts gon to radians; 400 gon = 2π.
				num *= 0.015707963267948967;
				num2 *= 0.015707963267948967;
				Axis1ics = AdistD * Math.Cos(num2) * Math.Sin(num);
				Axis2ics = AdistD * Math.Sin(num2) * Math.Sin(num);
				Axis3ics = AdistD * Math.Cos(num);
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
		/// Clears the static reference point and the re-entry guard so the next opening starts
		/// fresh.
		/// </summary>
		private void frmInstruments_FormClosed(object sender, FormClosedEventArgs e)
		{
			frmInstruments.lastX = 0.0;
			frmInstruments.lastY = 0.0;
			frmInstruments.lastZ = 0.0;
			frmInstruments.InHere = false;
		}

		private static double lastX = 0.0;

		private static double lastY = 0.0;

		private static double lastZ = 0.0;

		private global::System.ComponentModel.IContainer components = null;

		private static bool InHere = false;
	}
}
