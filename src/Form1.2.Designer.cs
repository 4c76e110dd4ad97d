using Microsoft.VisualBasic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace NFC_Master_WiFi_NFC_Writer
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void AboutInfo_Verify()
        {
            string applicationTitle;
            if (!string.IsNullOrEmpty(NFC_Master_WiFi_NFC_Writer.My.MyProject.Application.Info.Title))
            {
                applicationTitle = NFC_Master_WiFi_NFC_Writer.My.MyProject.Application.Info.Title;
            }
            else
            {
                applicationTitle = Path.GetFileNameWithoutExtension(NFC_Master_WiFi_NFC_Writer.My.MyProject.Application.Info.AssemblyName);
            }
            if (ReaderType != 0)
            {
                AboutDescription = NFC_Master_WiFi_NFC_Writer.My.MyProject.Application.Info.Description;
            }
            else
            {
                AboutDescription = "This software is licensed to " + CustomerName;
            }
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
