/*
 * Builds a borderless 624×320 form with ten 600×24 labels in a column at x = 12. Label n sits at y
 * = 12 + 30n, so the tenth ends at 306, inside the client area.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace NFC_Master_WiFi_NFC_Writer
{
    // The NTAG writer screen that Form1 shows inside Card_Container; Form1's Change_Text_Info sets its labels.
    public class NTAGWriteForm : System.Windows.Forms.Form
    {
        internal Label Device_Name_Label, BT_MAC_Addr, Network_Key_Label, Auth_Label, Encr_Label, Avai_Network_Label;
        internal Label MAC_Total_Number_Label, Havent_Test_MAC, Tested_Number, Failed_Number_Label;

        public NTAGWriteForm()
        {
            InitializeComponent();
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.Device_Name_Label = new Label();
            this.BT_MAC_Addr = new Label();
            this.Network_Key_Label = new Label();
            this.Auth_Label = new Label();
            this.Encr_Label = new Label();
            this.Avai_Network_Label = new Label();
            this.MAC_Total_Number_Label = new Label();
            this.Havent_Test_MAC = new Label();
            this.Tested_Number = new Label();
            this.Failed_Number_Label = new Label();
            this.SuspendLayout();
            Label[] labels = new Label[10] {this.Device_Name_Label, this.BT_MAC_Addr, this.Network_Key_Label, this.Auth_Label, this.Encr_Label, this.Avai_Network_Label, this.MAC_Total_Number_Label, this.Havent_Test_MAC, this.Tested_Number, this.Failed_Number_Label};
            for (int index = 0; index <= 9; index = checked(index + 1))
            {
                labels[index].Location = new System.Drawing.Point(12, checked(12 + index * 30));
                labels[index].Size = new System.Drawing.Size(600, 24);
                this.Controls.Add(labels[index]);
            }
            this.ClientSize = new System.Drawing.Size(624, 320);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Text = "NTAGWriteForm";
            this.ResumeLayout(false);
        }
    }
}
