/*
 * Checks whether the running build matches the version published in a small online text file and,
 * if not, leads the user through an email-based update request before opening the download link.
 * CheckForUpdates downloads that file to the roaming application-data folder, reads it, deletes
 * it, and reports through three out strings: Status, the link and the online version.
 * RunUpdateCheck drives the UI around it. It shows and hides a wait form around each blocking call
 * and gets credentials from clsIdentity. It asks for an email address until one passes
 * IsValidEmail or the user gives up, then needs "OK" from both SMTPcheck and SendEM before
 * IsWebLink lets the link open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;

namespace TelreTro
{
    class clsUpdate
    {
        public void CheckForUpdates(out string Status, out string download_link, out string dnldVersion)
        {
            Status = "";
            download_link = "";
            dnldVersion = "";
            string ver_url = Properties.Settings.Default.UpdateVersionUrl;
            //refers to the version text file with the content format | 1.14.1.716 = http://link-to-download-file

            string saveToPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TelreTro_version.txt";

            using (var client = new WebClient())
            {
                try
                {
                    // An empty base address means ver_url is used as it stands.
                    client.BaseAddress = "";
                    // Any failure, such as a bad URL or no connection, is caught and only recorded
                    // in Status, so the caller never sees this exception.
                    client.DownloadFile(ver_url, saveToPath); //Download online version text file
                }
                catch (Exception)
                {
                    Status = "Error";
                }
            }

            // Only "Error" is ever assigned before this point, so this test and the exact one
            // below agree.
            if (!Status.Trim().ToUpper().Equals("ERROR"))
            {
                if (File.Exists(saveToPath))
                {
                    // A count of 2 splits at the first '=' only, so a link with '=' in its query
                    // survives intact. Content with no '=' gives one element and becomes "Error".
                    var online_version_content = File.ReadAllText(saveToPath).Split(new[] { '=' }, 2); //Separate version and download link from online file 

                    string v = "";
                    if (online_version_content.Length == 2)
                    {
                        // v and dnldVersion keep any spaces around the version. They are trimmed
                        // only for the comparison below and when building the request email.
                        v = online_version_content[0];
                        dnldVersion = v;

                        download_link = online_version_content[1];

                        // A trailing line break becomes a space and is then removed by the Trim.
                        if (download_link.Contains('\r')) download_link = download_link.Replace('\r', ' ');
                        if (download_link.Contains('\n')) download_link = download_link.Replace('\n', ' ');

                        download_link = download_link.Trim();

                    }
                    else
                    {
                        Status = "Error";
                    }
                    if (!Status.Equals("Error"))
                    {
                        if (Application.ProductVersion.ToString().Trim().Equals(v.Trim()))
                        {
                            Status = "Updated"; //Current version is up-to-date
                        }
                        else
                        {
                            Status = "needs_update";
                        }
                    }

                }
            }

            //Delete the downloaded file
            if (File.Exists(saveToPath))
            {
                // The downloaded copy is removed on every path, including after an error.
                File.Delete(saveToPath);
            }


        }

        /// <summary>
        /// There is no await, so the whole method runs synchronously on the calling UI thread.
        /// DoEvents calls let the wait form repaint between blocking steps.
        /// </summary>
        public async void RunUpdateCheck()
        {
            Cursor.Current = Cursors.WaitCursor;
            frmWait a_frmWait = new frmWait();
            try
            {
                a_frmWait.Show();
                Application.DoEvents();
                string Status;
                string download_link;
                string dnldVersion;
                CheckForUpdates(out Status, out download_link, out dnldVersion);

                // The wait form is hidden before each message box or prompt so it cannot cover
                // them.
                a_frmWait.Visible = false;

                string Msg = "";

                // Upper-casing maps "needs_update" to NEEDS_UPDATE. An empty Status is reported
                // like an error.
                switch (Status.Trim().ToUpper())
                {
                    case "ERROR":
                    case "":
                        Msg = "Warning @ gathering Update:\r\n"; 
                             Msg += "\r\n";
                             Msg += "   _Insure Inet Connection is Active\r\n";
                             Msg += "   _Update may not exist;\r\n";
                             Msg += "\r\n";
                             Msg += "Contact your application provider if further assistance needed.";
                             MessageBox.Show(Msg);
                        break;
                    case "UPDATED":
                        Msg = "Your App Version is Current.";
                        MessageBox.Show(Msg);
                        break;
                    case "NEEDS_UPDATE":
                        Cursor.Current = Cursors.WaitCursor;
                        a_frmWait.Visible = true;
                        Application.DoEvents();

                        clsIdentity a_clsIdentity = new clsIdentity();
                        string UserID = "";
                        string UserEM = "";
                        // Where System.DirectoryServices.AccountManagement is missing (Mono), the call fails before
                        // GetUserCredentials' own catch; the credentials are then blank, as there.
                        try { a_clsIdentity.GetUserCredentials(out UserID, out UserEM); } catch { }
                        a_frmWait.Visible = false;
                        Application.DoEvents();

                        string aUserInput = "";
                        // The single | evaluates IsValidEmail even for an empty address. It
                        // returns false there, so the result matches ||.
                        if (string.IsNullOrEmpty(UserEM) | !IsValidEmail(UserEM))
                        {
                            bool EMailOK = false;
                            do
                            {
                                // The prompt is prefilled with the rejected address. InputBox
                                // returns "" on Cancel, and that or a blank entry ends the loop.
                                aUserInput = Interaction.InputBox("Enter your EMail Address:", "TelreTro UpDate:", UserEM, -1, -1);
                                if (aUserInput.Trim().Equals(""))
                                {
                                    break;
                                }
                                
                                if (clsUpdate.IsValidEmail(aUserInput)) EMailOK = true;

                            } while (EMailOK == false);

                            // UserEM becomes the last entry, which is blank when the user gave up.
                            UserEM = aUserInput;
                        }

                        if (string.IsNullOrWhiteSpace(UserEM))
                        {
                            Cursor.Current = Cursors.Default;
                            // Early returns skip the shared cleanup at the end, so each closes and
                            // disposes the wait form itself.
                            a_frmWait.Close();
                            a_frmWait.Dispose();
                            Application.DoEvents();

                            MessageBox.Show("No EMail; Update Procedure Canceled");
                            return;
                        }
                        //Review validity
                        a_frmWait.Visible = true;
                        Application.DoEvents();

                        string smtpStatus;
                        // smtpStatus must be "OK", ignoring case and surrounding spaces, for the
                        // request to continue.
                        a_clsIdentity.SMTPcheck(UserEM, out smtpStatus);

                        a_frmWait.Visible = false;

                        if (!smtpStatus.Trim().ToUpper().Equals("OK"))
                        {
                            Cursor.Current = Cursors.Default;
                            a_frmWait.Close();
                            a_frmWait.Dispose();
                            Application.DoEvents();

                            MessageBox.Show("EMail UnAcceptable; Contact your supplier");
                            return;
                        }


                        string Server = "smtp.gmail.com";
                        int aPort = 587;

                        // The SMTP login comes from settings, while the sender name and address
                        // are the user's.
                        string un = Properties.Settings.Default.SmtpUser;
                        string pw = Properties.Settings.Default.SmtpPassword;
                        // A blank user ID gets a placeholder, so both the sender name and the body
                        // always carry a value.
                        if (String.IsNullOrEmpty(UserID)) UserID = "ComputerName_UnSpecified";
                        string FromName = UserID;
                        string FromEMaddress = UserEM;
                        string ToName = "TelreTroApplication";
                        string ToEMaddress = "update-requests@mail.example";
                        string SubjTitle = "TelreTro DownLoad";
                        string eText = "TelreTro Download scheduled by  {user reported}:\r\n";
                            eText += "   " + UserEM + "\r\n";
                            eText += "\r\n";
                                eText += "Computer {apparent} used for download:\r\n";
                        eText += "   " + UserID + "\r\n";
                                eText += "\r\n";
                                    eText += "TelreTro Download Version:\r\n";
                            // dnldVersion is blank when the file had nothing before '='. The body
                            // then says "Not Available".
                            if (dnldVersion.Trim().Length > 0)
                            {
                                eText += "   " + dnldVersion;
                            }
                            else
                            {
                                eText += "   Not Available";
                            }
                        string BodyText = eText;

                        a_frmWait.Visible = true;
                        Application.DoEvents();

                        string msgStatus;
                        a_clsIdentity.SendEM(Server, aPort, un, pw, FromName, FromEMaddress,
                                                ToName, ToEMaddress, SubjTitle, BodyText, out msgStatus);
                        a_frmWait.Visible = false;

                        // Only the failure branch acts. Success falls through to opening the link.
                        if (msgStatus.Trim().ToUpper().Equals("OK"))
                        {
                        }
                        else
                        {
                            Cursor.Current = Cursors.Default;
                            a_frmWait.Close();
                            a_frmWait.Dispose();
                            Application.DoEvents();

                            MessageBox.Show("UpDate process terminated;\r\nOption: try again with email/internet active;",
                                            "clsIdentity.SendEM()");
                            return;
                        }


                        //open the update download link
                        if (!IsWebLink(download_link))
                        {
                            MessageBox.Show("Problem processing UpDate, Contact your supplier.");
                            // break leaves the switch, so the shared cleanup below still runs.
                            break;
                        }
                        // The link is handed to Process.Start as is. Anything it throws is caught
                        // by the outer handler.
                        Process.Start(download_link);

                        string cMsg = "You should Backup your TelreTro existing data prior to UpDate Install;\r\n";
                        cMsg += "This in-part if data is stored in your application install folder.\r\n";
                        cMsg += "\r\n";
                        cMsg += "Review your system Downloads Folder for the update\r\n";
                        cMsg += " " + dnldVersion;

                        MessageBox.Show(cMsg, "TelreTro UpDate:");
                        break;
                }
            }
            catch
            {
                // This catch also receives exceptions from CheckForUpdates' file reading, which
                // has no handler of its own.
                MessageBox.Show("Problem processing UpDate, Contact your supplier.");
            }

            // This runs for every case that ends with break and for the catch. It is the cleanup
            // the early returns duplicate.
            Cursor.Current = Cursors.Default;
            a_frmWait.Close();
            a_frmWait.Dispose();
            Application.DoEvents();
        }

        private static bool IsWebLink(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;

            try
            {
                // Normalize the domain
                email = Regex.Replace(email, @"(@)(.+)$", match =>
                {
                    var idn = new System.Globalization.IdnMapping();

                    // GetAscii throws ArgumentException for a domain it cannot map, caught below
                    // as an invalid address.
                    string domainName = idn.GetAscii(match.Groups[2].Value);

                    return match.Groups[1].Value + domainName;
                }, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(email,
                    @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
