/*
 * Shows a modal prompt, returns its NH, NV and SD values as strings, and leaves OtherStuff and
 * cStatus empty unless SD is zero.
 */
namespace DRV_USER_XYZ
{
    public class Class1
    {
        public void USER_XYZ(string InstName, string ComNum,
                out string NH, out string NV, out string SD,
                out string OtherStuff, out string cStatus)
        {
            cStatus = "";
            OtherStuff = "";
            frmUser_XYZ_prompt P = new frmUser_XYZ_prompt();
            P.ShowDialog();
            NH = P.NH.ToString();
            NV = P.NV.ToString();
            SD = P.SD.ToString();
            // Only text that trims to exactly "0" sets status "86".
            if (SD.Trim() == "0")
            {
                cStatus = "86";
            }
            P.Close();
            P.Dispose();
        }
    }
}
