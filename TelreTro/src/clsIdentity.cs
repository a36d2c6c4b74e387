/*
 * Provides separate helpers for identity and mail: reading the signed-in user's name and address,
 * checking an address's form with a regex, probing its domain on TCP port 25, sending a message
 * over SSL with SMTP credentials, and testing web reachability. The methods share no state and can
 * be called in any order. Most report through an out string that is "OK" on success and "86" (or
 * "86: " plus exception text) otherwise.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Mail;
using System.DirectoryServices.AccountManagement;
using System.Text.RegularExpressions;
using System.Net;

namespace TelreTro
{
    class clsIdentity
    {
        //Check User ID ***
        public void GetUserCredentials(out string UserID, out string UserEM)
        {
            UserID = "";
            UserEM = "";
            try
            {
                // Any failure to reach the directory is swallowed, leaving both values empty.
                UserID = System.DirectoryServices.AccountManagement.UserPrincipal.Current.Name;           //UserPrincipal Requires reference to "System.DirectoryServices.AccountManagement.UserPrincipal"
                UserEM = System.DirectoryServices.AccountManagement.UserPrincipal.Current.EmailAddress;   //UserPrincipal Requires reference to "System.DirectoryServices.AccountManagement.UserPrincipal"
            }
            catch { }
            // Null results are turned into empty strings, so callers never receive null.
            if (String.IsNullOrEmpty(UserID)) UserID = "";
            if (String.IsNullOrEmpty(UserEM)) UserEM = "";
        }

        public void CheckEMailSyntax(string inputEmail, out string Status)
        {
            Status = "86";
            if (string.IsNullOrEmpty(inputEmail))
            {
                Status = "86";
            }
            else
            {
                string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                    @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                    @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

                Regex re = new Regex(strRegex);

                if (re.IsMatch(inputEmail))
                {
                    Status = "OK";
                }
                else
                {
                    Status = "86";
                }
            }
            return;
        }

        public void SMTPcheck(string inputEmail, out string Status)
        {
            Status = "86";
            if (string.IsNullOrEmpty(inputEmail))
            {
                Status = "86";
            }
            else
            {
                try
                {
                    // Input without '@' makes host[1] throw, which the catch turns into "86". With
                    // more than one '@', only the text between the first and second is used.
                    String[] host = inputEmail.Split('@');
                    string hostname = host[1];

                    IPHostEntry IPhst = Dns.GetHostEntry(hostname);
                    IPEndPoint endPt = new IPEndPoint(IPhst.AddressList[0], 25);
                    System.Net.Sockets.Socket s = new System.Net.Sockets.Socket(endPt.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    // Connect blocks until it succeeds or throws, so a failed connection normally
                    // ends in the catch.
                    s.Connect(endPt);

                    // Despite its name, PingEndTime holds the start time. The loop keeps checking
                    // for about 20 seconds of time of day.
                    double PingEndTime = DateTime.Now.TimeOfDay.TotalSeconds;
                    double PingTime = 0;
                    do
                    {
                        if (!s.Connected)
                        {
                            Status = "86";
                        }
                        else
                        {
                            s.Disconnect(true);
                            s.Close();
                            Status = "OK";
                            return;
                        }

                        double TmpTime = DateTime.Now.TimeOfDay.TotalSeconds;
                        // If the clock passes midnight, the start is reset so the elapsed time
                        // never turns negative.
                        if (TmpTime < PingEndTime)
                        {
                            PingEndTime = DateTime.Now.TimeOfDay.TotalSeconds;
                        }

                        PingTime = TmpTime - PingEndTime;
                    }
                    while (!(PingTime >= 20));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    Status = "86";
                }
            }
            return;
        }

        public void SendEM(string Server, int aPort, string un, string pw, string FromName, string FromEMaddress,
                           string ToName, string ToEMaddress, string SubjTitle, string BodyText, out string msgStatus)
        {
            msgStatus = "";

            // The From address is parsed before the try block, so a malformed sender address
            // throws to the caller instead of becoming a status.
            MailMessage Msg = new MailMessage();

            //Sender e-mail address.
            Msg.From = new MailAddress(FromEMaddress);

            //Recipient e-mail address.
            Msg.To.Add(ToEMaddress);

            //Subject and Body for Message.
            Msg.Subject = SubjTitle;
            Msg.Body = BodyText;

            SmtpClient smtp = new SmtpClient(Server);
            smtp.Port = aPort;
            smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtp.UseDefaultCredentials = false;
            smtp.EnableSsl = true;
            smtp.Credentials = new System.Net.NetworkCredential(un, pw);
            // The wait cursor is shown only while Send blocks and is restored on both the success
            // and failure paths.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                smtp.Send(Msg);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                msgStatus = "86: " + ex.ToString();
                smtp.Dispose();
                return;
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            msgStatus = "OK";
            smtp.Dispose();
        }

        public bool CheckForInternetConnection()
        {
            try
            {
                // Returns true only if a read stream to the fixed address opens. Any exception,
                // such as a DNS or HTTP failure, gives false, and the stream is disposed unread.
                using (var client = new WebClient())
                {
                    using (var stream = client.OpenRead("http://www.google.com"))
                    {
                        //in case you need to access the HTML result you can get it from the return object of the OpenRead method. You can use the StreamReader to read the content of the stream.
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
