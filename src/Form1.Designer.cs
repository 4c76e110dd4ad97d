using Microsoft.VisualBasic;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace NFC_Master_WiFi_NFC_Writer
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private IContainer components;
        private int INFINITE, lpBytesReturned, FindAddressIndex, Block_Address, dwControlCode, DetectReaderClickCounter, UIDGetClickCounter;
        private int DetectReadersProcessCounter, LEDBUZSharedTestCounter, LEDBUZDirectTestCounter, UpdateReaderCounter, TerminateCardConnectionCounter;
        private int ConnectReaderCounter, GetDataCounter, APDUCommandCounter, CardCheckClickCounter, ReadCardClickCounter, WriteCardClickCounter;
        private int AuthenticationClickCounter, IncreValueClickCounter, DecValueClickCounter, InitValueClickCounter, ReadersTable_SelectedIndexChangedCounter;
        private int SCard_ShareMode, TestSpeed, Key_Len, RedLED, BlueLED, YellowLED, UserMemory_Pages_Len, Read_All_UserMemory_Len, Read_ReaderData_Counter;
        private int Last_Memory_Len, CardType_Item_Selected, ReaderType, TestLimited, CustomerName_Len, SEL_SYSTEM_CONFIG_PAGE_Len, ReaderSNAPDU_Len;
        private int ReaderReturn_Len, RALMERO_Detect_Reader_Pressed, SubCode, Result;
        private short ReaderCounter;
        private byte MifareBlockByteLen;
        private bool CardActiveFlag, Reader_ON;
        private byte[] SendAPDU, SendLEDBUZCOM, ReadBinaryAPDU, WriteBinaryAPDU, TransferAPDU, UIDGetAPDU, ReceiveAPDU, Read_All_UserMemory, CardATR;
        private byte[] SEL_SYSTEM_CONFIG_PAGE, ReaderSNAPDU, ReaderSN8ToFAPDU, ReaderSN0To7Return, ReaderSN8ToFReturn;
        private int[] NTAG_Type_Name_Code;
        private string[] ReaderName, NTAG_Type_Name, Text_Eng, Text_Cht, Text_Chs, Text_MsgBox_Eng, Text_MsgBox_Cht, text_MsgBox_Chs;
        private string[] Text_Result_Eng, Text_Result_Cht, text_Result_Chs;
        internal string[] Text_Info, Text_MsgBox_Info, Text_Result_Info;
        private string AuthCode, UID, CustomerName, filedirectory;
        internal string AboutDescription, Action_Recording_Temp;
        private DirectoryInfo Folder_Path;
        private System.Drawing.Color OriginalColor, S50_B_Color;
        private IntPtr hContext, hCard;
        internal Button DetectReaders, Run_NTAG, ReadCardAll, NTAG_Button, MAC_Addr_Check;
        internal ComboBox ReadersTable, IntervalSelection, RequiredNTAG_Type;
        internal Panel Shared_Mode_Panel, Card_Container;
        internal Label UID_Info_Label, ReadCardResult, SW_Enabled, BT_MAC_Addr_From, BT_MAC_Address_To, NumberOfMAC, IntervalLabel;
        internal RadioButton Test_Manual_Button, Test_Auto_Button;
        internal TextBox MAC_Addr_From, MAC_Addr_To;

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.DetectReaders = new Button();
            this.ReadersTable = new ComboBox();
            this.NTAG_Button = new Button();
            this.ReadCardAll = new Button();
            this.UID_Info_Label = new Label();
            this.ReadCardResult = new Label();
            this.SW_Enabled = new Label();
            this.BT_MAC_Addr_From = new Label();
            this.MAC_Addr_From = new TextBox();
            this.BT_MAC_Address_To = new Label();
            this.MAC_Addr_To = new TextBox();
            this.MAC_Addr_Check = new Button();
            this.NumberOfMAC = new Label();
            this.RequiredNTAG_Type = new ComboBox();
            this.Shared_Mode_Panel = new Panel();
            this.Test_Manual_Button = new RadioButton();
            this.Test_Auto_Button = new RadioButton();
            this.IntervalLabel = new Label();
            this.IntervalSelection = new ComboBox();
            this.Run_NTAG = new Button();
            this.Card_Container = new Panel();
            this.Shared_Mode_Panel.SuspendLayout();
            this.SuspendLayout();
            this.DetectReaders.Location = new System.Drawing.Point(12, 12);
            this.DetectReaders.Size = new System.Drawing.Size(120, 28);
            this.DetectReaders.Text = "Detect Readers";
            this.DetectReaders.Click += (sender, e) => this.DetectReaders_Click(sender, e);
            this.ReadersTable.Location = new System.Drawing.Point(140, 15);
            this.ReadersTable.Size = new System.Drawing.Size(300, 24);
            this.ReadersTable.SelectedIndexChanged += new EventHandler(this.ReadersTable_SelectedIndexChanged);
            this.NTAG_Button.Location = new System.Drawing.Point(450, 12);
            this.NTAG_Button.Size = new System.Drawing.Size(90, 28);
            this.NTAG_Button.Text = "NTAG";
            this.NTAG_Button.Click += new EventHandler(this.NTAG_Button_Click);
            this.ReadCardAll.Location = new System.Drawing.Point(550, 12);
            this.ReadCardAll.Size = new System.Drawing.Size(110, 28);
            this.ReadCardAll.Text = "Read Card";
            this.UID_Info_Label.Location = new System.Drawing.Point(12, 50);
            this.UID_Info_Label.Size = new System.Drawing.Size(220, 22);
            this.ReadCardResult.Location = new System.Drawing.Point(240, 50);
            this.ReadCardResult.Size = new System.Drawing.Size(420, 22);
            this.SW_Enabled.Location = new System.Drawing.Point(12, 78);
            this.SW_Enabled.Size = new System.Drawing.Size(648, 22);
            this.BT_MAC_Addr_From.Location = new System.Drawing.Point(12, 110);
            this.BT_MAC_Addr_From.Size = new System.Drawing.Size(230, 22);
            this.MAC_Addr_From.Location = new System.Drawing.Point(245, 107);
            this.MAC_Addr_From.Size = new System.Drawing.Size(140, 24);
            this.MAC_Addr_From.Text = "00:1A:2B:3C:4D:00";
            this.BT_MAC_Address_To.Location = new System.Drawing.Point(395, 110);
            this.BT_MAC_Address_To.Size = new System.Drawing.Size(40, 22);
            this.MAC_Addr_To.Location = new System.Drawing.Point(440, 107);
            this.MAC_Addr_To.Size = new System.Drawing.Size(140, 24);
            this.MAC_Addr_To.Text = "00:1A:2B:3C:4D:FF";
            this.MAC_Addr_Check.Location = new System.Drawing.Point(590, 105);
            this.MAC_Addr_Check.Size = new System.Drawing.Size(70, 28);
            this.MAC_Addr_Check.Text = "Check";
            this.MAC_Addr_Check.Click += new EventHandler(this.MAC_Addr_Check_Click);
            this.NumberOfMAC.Location = new System.Drawing.Point(12, 142);
            this.NumberOfMAC.Size = new System.Drawing.Size(370, 22);
            this.RequiredNTAG_Type.Location = new System.Drawing.Point(440, 139);
            this.RequiredNTAG_Type.Size = new System.Drawing.Size(220, 24);
            this.Shared_Mode_Panel.BorderStyle = BorderStyle.FixedSingle;
            this.Shared_Mode_Panel.Controls.Add(this.Test_Manual_Button);
            this.Shared_Mode_Panel.Controls.Add(this.Test_Auto_Button);
            this.Shared_Mode_Panel.Controls.Add(this.IntervalLabel);
            this.Shared_Mode_Panel.Controls.Add(this.IntervalSelection);
            this.Shared_Mode_Panel.Location = new System.Drawing.Point(12, 172);
            this.Shared_Mode_Panel.Size = new System.Drawing.Size(528, 36);
            this.Test_Manual_Button.Location = new System.Drawing.Point(6, 6);
            this.Test_Manual_Button.Size = new System.Drawing.Size(140, 24);
            this.Test_Auto_Button.Location = new System.Drawing.Point(150, 6);
            this.Test_Auto_Button.Size = new System.Drawing.Size(140, 24);
            this.IntervalLabel.Location = new System.Drawing.Point(300, 9);
            this.IntervalLabel.Size = new System.Drawing.Size(80, 22);
            this.IntervalSelection.Location = new System.Drawing.Point(390, 5);
            this.IntervalSelection.Size = new System.Drawing.Size(70, 24);
            this.Run_NTAG.Location = new System.Drawing.Point(550, 172);
            this.Run_NTAG.Size = new System.Drawing.Size(110, 36);
            this.Card_Container.Location = new System.Drawing.Point(12, 218);
            this.Card_Container.Size = new System.Drawing.Size(648, 330);
            this.ClientSize = new System.Drawing.Size(672, 560);
            this.Controls.Add(this.DetectReaders);
            this.Controls.Add(this.ReadersTable);
            this.Controls.Add(this.NTAG_Button);
            this.Controls.Add(this.ReadCardAll);
            this.Controls.Add(this.UID_Info_Label);
            this.Controls.Add(this.ReadCardResult);
            this.Controls.Add(this.SW_Enabled);
            this.Controls.Add(this.BT_MAC_Addr_From);
            this.Controls.Add(this.MAC_Addr_From);
            this.Controls.Add(this.BT_MAC_Address_To);
            this.Controls.Add(this.MAC_Addr_To);
            this.Controls.Add(this.MAC_Addr_Check);
            this.Controls.Add(this.NumberOfMAC);
            this.Controls.Add(this.RequiredNTAG_Type);
            this.Controls.Add(this.Shared_Mode_Panel);
            this.Controls.Add(this.Run_NTAG);
            this.Controls.Add(this.Card_Container);
            this.Text = "Form1";
            this.Shared_Mode_Panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void AboutInfo_Verify()
        {
            string applicationTitle;
            if (!string.IsNullOrEmpty(My.MyProject.Application.Info.Title))
            {
                applicationTitle = My.MyProject.Application.Info.Title;
            }
            else
            {
                applicationTitle = Path.GetFileNameWithoutExtension(My.MyProject.Application.Info.AssemblyName);
            }
            if (ReaderType != 0)
            {
                AboutDescription = My.MyProject.Application.Info.Description;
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
