/*
 * Drives a smart-card reader form. At load it fills fixed command buffers and three language
 * tables, creates a log folder on the Windows drive, copies one language set into the active text
 * arrays, and then detects readers. Detection lists PC/SC readers into ReaderName and the
 * ReadersTable combo, then opens a direct connection to the selected reader to read its
 * configuration. Only when that succeeds does it read user memory for a key and a customer name,
 * leaving the outcome in ReaderType. Status lines collect in Action_Recording_Temp until
 * SaveFile_Result appends them to a dated file, and hContext and hCard are shared by every PC/SC
 * call here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.MyServices;
namespace NFC_Master_WiFi_NFC_Writer
{
	public partial class Form1 : Form
	{
	/// <summary>
	/// This only sizes buffers and sets defaults. The command bytes are written in Form1_Load, so
	/// none of these buffers may be sent before Load has run.
	/// </summary>
	public Form1()
		{
			// Hooking Load means Form1_Load, which ends by detecting readers, runs after
			// InitializeComponent has built every control it touches.
			this.Load += new System.EventHandler(Form1_Load);
			this.INFINITE = -1;
			this.lpBytesReturned = 0;
			// Holds at most five reader names; UpdateReader caps its count at this length, so a
			// sixth reader is never listed.
			this.ReaderName = new string[5];
			// Eight bytes are used: Form1_Load builds the user-memory read command here and
			// Reader_Type_Verify sends it with length 8.
			this.SendAPDU = new byte[17];
			this.SendLEDBUZCOM = new byte[18];
			this.FindAddressIndex = 0;
			this.ReadBinaryAPDU = new byte[6];
			this.WriteBinaryAPDU = new byte[21];
			this.TransferAPDU = new byte[6];
			this.UIDGetAPDU = new byte[5];
			this.Block_Address = 1;
			this.ReceiveAPDU = new byte[17];
			// Control code handed to every SCardControl call that goes through Reader_Escape.
			this.dwControlCode = 3225264;
			this.DetectReaderClickCounter = 0;
			this.UIDGetClickCounter = 0;
			this.DetectReadersProcessCounter = 0;
			this.LEDBUZSharedTestCounter = 0;
			this.LEDBUZDirectTestCounter = 0;
			this.UpdateReaderCounter = 0;
			this.TerminateCardConnectionCounter = 0;
			this.ConnectReaderCounter = 0;
			this.GetDataCounter = 0;
			this.APDUCommandCounter = 0;
			this.CardCheckClickCounter = 0;
			this.ReadCardClickCounter = 0;
			this.WriteCardClickCounter = 0;
			this.AuthenticationClickCounter = 0;
			this.IncreValueClickCounter = 0;
			this.DecValueClickCounter = 0;
			this.InitValueClickCounter = 0;
			this.ReadersTable_SelectedIndexChangedCounter = 0;
			this.SCard_ShareMode = 1;
			this.AuthCode = "";
			this.TestSpeed = 35;
			this.Key_Len = 6;
			this.RedLED = 142;
			this.BlueLED = 30;
			this.YellowLED = 46;
			this.UserMemory_Pages_Len = 8;
			// Reply buffer for the user-memory read. Read_All_UserMemory_Len is the output size
			// given to SCardControl, and Reader_Type_Verify parses the key and customer name from
			// the first bytes.
			this.Read_All_UserMemory = new byte[2000];
			this.Read_All_UserMemory_Len = 2000;
			this.Read_ReaderData_Counter = 0;
			this.Last_Memory_Len = 0;
			this.UID = "";
			this.CardType_Item_Selected = 1;
			this.CardATR = new byte[32];
			// Becomes the length byte of WriteBinaryAPDU in Form1_Load.
			this.MifareBlockByteLen = 16;
			// Parallel to NTAG_Type_Name_Code: entry i names the tag type whose code sits at index
			// i. The names fill RequiredNTAG_Type in the same order, so a combo index maps
			// straight to a code.
			this.NTAG_Type_Name = new string[8] {"NXP NTAG 203", "NXP NTAG 210", "NXP NTAG 212", "NXP NTAG 213", "NXP NTAG 215", "NXP NTAG 216", "NXP ULC MF0ICU2", "Fudan FM11NT020"};
			this.NTAG_Type_Name_Code = new int[8] {203, 210, 212, 213, 215, 216, 2, 20};
			// Each language set matches the length of its *_Info array, because Change_Text_Info
			// copies every index of the active array from the chosen set.
			this.Text_Eng = new string[20];
			this.Text_Cht = new string[20];
			this.Text_Chs = new string[20];
			this.Text_Info = new string[20];
			this.Text_MsgBox_Eng = new string[23];
			this.Text_MsgBox_Cht = new string[23];
			this.text_MsgBox_Chs = new string[23];
			this.Text_MsgBox_Info = new string[23];
			this.Text_Result_Eng = new string[36];
			this.Text_Result_Cht = new string[36];
			this.text_Result_Chs = new string[36];
			this.Text_Result_Info = new string[36];
			// Reader state as the detection methods leave it: 5 until the configuration read
			// succeeds, 3 after it does, 0 once a stored key is found, and 1 when no reader is
			// present.
			this.ReaderType = 5;
			this.TestLimited = 5;
			this.CustomerName = "";
			this.CustomerName_Len = 0;
			this.Action_Recording_Temp = "";
			this.SEL_SYSTEM_CONFIG_PAGE = new byte[8];
			this.SEL_SYSTEM_CONFIG_PAGE_Len = 8;
			this.ReaderSNAPDU = new byte[21];
			this.ReaderSN8ToFAPDU = new byte[21];
			this.ReaderSNAPDU_Len = 21;
			// The serial-read replies are offered ReaderReturn_Len, 10 bytes, of their 11: eight
			// configuration bytes plus the two status bytes that Reader_Escape checks.
			this.ReaderSN0To7Return = new byte[11];
			this.ReaderSN8ToFReturn = new byte[11];
			this.ReaderReturn_Len = 10;
			this.RALMERO_Detect_Reader_Pressed = 1;
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Order matters. The command buffers and text tables are filled first, then
		/// Change_Text_Info fills the *_Info arrays and OriginalColor is captured, because
		/// DetectReaders_Click reads both. Detection runs last, once the combos are populated.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			this.UIDGetAPDU[0] = 255;
			this.UIDGetAPDU[1] = 202;
			this.UIDGetAPDU[2] = 0;
			this.UIDGetAPDU[3] = 0;
			this.UIDGetAPDU[4] = 0;
			this.SendLEDBUZCOM[0] = 255;
			this.SendLEDBUZCOM[1] = 225;
			this.SendLEDBUZCOM[2] = 2;
			this.SendLEDBUZCOM[3] = 1;
			this.SendLEDBUZCOM[4] = 12;
			this.SendLEDBUZCOM[5] = 160;
			this.SendLEDBUZCOM[6] = 252;
			this.SendLEDBUZCOM[7] = 28;
			this.SendLEDBUZCOM[8] = 160;
			this.SendLEDBUZCOM[9] = 253;
			this.SendLEDBUZCOM[10] = 2;
			this.SendLEDBUZCOM[11] = 160;
			this.SendLEDBUZCOM[12] = 254;
			this.SendLEDBUZCOM[13] = 2;
			this.SendLEDBUZCOM[14] = 160;
			this.SendLEDBUZCOM[15] = 255;
			this.SendLEDBUZCOM[16] = 1;
			this.ReadBinaryAPDU[0] = 255;
			this.ReadBinaryAPDU[1] = 176;
			this.ReadBinaryAPDU[2] = 0;
			// Block_Address, 1 at construction, becomes P2 of the read, write and transfer
			// commands; the checked cast throws OverflowException for any value outside 0 to 255.
			this.ReadBinaryAPDU[3] = checked((byte)this.Block_Address);
			this.ReadBinaryAPDU[4] = 16;
			this.WriteBinaryAPDU[0] = 255;
			this.WriteBinaryAPDU[1] = 214;
			this.WriteBinaryAPDU[2] = 0;
			this.WriteBinaryAPDU[3] = checked((byte)this.Block_Address);
			this.WriteBinaryAPDU[4] = this.MifareBlockByteLen;
			this.TransferAPDU[0] = 255;
			this.TransferAPDU[1] = 242;
			this.TransferAPDU[2] = 0;
			this.TransferAPDU[3] = checked((byte)this.Block_Address);
			this.TransferAPDU[4] = 0;
			// Reader commands through SCardControl, FF 00 00 00 03 INS P1 P2: C0 selects page P1 (1: configuration), C1 reads P2 configuration bytes from P1, C2 reads P2 user memory pages from P1.
			this.SEL_SYSTEM_CONFIG_PAGE[0] = 255;
			// Unset bytes stay zero, so this command is FF 00 00 00 03 C0 01 00, which selects
			// page 1, the configuration page.
			this.SEL_SYSTEM_CONFIG_PAGE[4] = 3;
			this.SEL_SYSTEM_CONFIG_PAGE[5] = 192;
			this.SEL_SYSTEM_CONFIG_PAGE[6] = 1;
			this.ReaderSNAPDU[0] = 255;
			this.ReaderSNAPDU[4] = 3;
			this.ReaderSNAPDU[5] = 193;
			// This reads 8 configuration bytes from offset 0 (C1, P1 0, P2 8); the next command
			// reads the following 8 bytes from offset 8.
			this.ReaderSNAPDU[7] = 8;
			this.ReaderSN8ToFAPDU[0] = 255;
			this.ReaderSN8ToFAPDU[4] = 3;
			this.ReaderSN8ToFAPDU[5] = 193;
			this.ReaderSN8ToFAPDU[6] = 8;
			this.ReaderSN8ToFAPDU[7] = 8;
			this.SendAPDU[0] = 255;
			this.SendAPDU[4] = 3;
			this.SendAPDU[5] = 194;
			// The user-memory read is C2 with P1 0 and P2 UserMemory_Pages_Len, so it reads 8
			// pages starting at page 0.
			this.SendAPDU[7] = checked((byte)this.UserMemory_Pages_Len);
			this.Text_Eng[0] = "The Range Of MAC Address - From :";
			this.Text_Eng[1] = "To";
			this.Text_Eng[2] = "The Quantity of MAC address : ";
			this.Text_Eng[3] = "Run";
			this.Text_Eng[4] = "The Quantity of MAC address : 0";
			this.Text_Eng[5] = "The structure of the input MAC address is not correct. Must be 2 digits.";
			this.Text_Eng[6] = "The structure of the input MAC address is not correct.";
			this.Text_Eng[7] = "Network Device SSID (Name)";
			this.Text_Eng[8] = "Next MAC addreess will be written to device";
			this.Text_Eng[9] = "Network Key (Password)";
			this.Text_Eng[10] = "Total number of the address in the range";
			this.Text_Eng[11] = "Number of haven't used MAC address ";
			this.Text_Eng[12] = "Number of the used MAC address";
			this.Text_Eng[13] = "Failed to write to NTAG";
			this.Text_Eng[14] = "Manual Test";
			this.Text_Eng[15] = "Auto Test";
			this.Text_Eng[16] = "Interval";
			this.Text_Eng[17] = "Authentication Type";
			this.Text_Eng[18] = "Encryption Type";
			this.Text_Eng[19] = "Available Network device";
			this.Text_Cht[0] = "網路設備地址 的範圍.  從: ";
			this.Text_Cht[1] = "到 :";
			this.Text_Cht[2] = "可使用的數量 : ";
			this.Text_Cht[3] = "執行";
			this.Text_Cht[4] = "待測 MAC Address 的數量 : ";
			this.Text_Cht[5] = "輸入地址資料結構錯誤. 必須是 2 位數.";
			this.Text_Cht[6] = "輸入地址資料結構錯誤.";
			this.Text_Cht[7] = "網路設備名稱";
			this.Text_Cht[8] = "將寫入網路設備的地址";
			this.Text_Cht[9] = "網路設備金鑰(密碼)";
			this.Text_Cht[10] = "總數量";
			this.Text_Cht[11] = "尚未使用地址的數量";
			this.Text_Cht[12] = "已寫入的數量(累計)";
			this.Text_Cht[13] = "寫入失敗";
			this.Text_Cht[14] = "手動測試";
			this.Text_Cht[15] = "自動測試";
			this.Text_Cht[16] = "間隔";
			this.Text_Cht[17] = "認證方式";
			this.Text_Cht[18] = "加密方式";
			this.Text_Cht[19] = "可用的網路設備";
			this.Text_Chs[0] = "网络设备地址 的范围.   从: ";
			this.Text_Chs[1] = "到 :";
			this.Text_Chs[2] = "可使用的数量 :";
			this.Text_Chs[3] = "执行";
			this.Text_Chs[4] = "待测 MAC Address 的数量 : 0";
			this.Text_Chs[5] = "输入地址数据结构错误. 必须是 2 位数.";
			this.Text_Chs[6] = "输入地址数据结构错误.";
			this.Text_Chs[7] = "网络设备名称";
			this.Text_Chs[8] = "将写入网络设备的地址";
			this.Text_Chs[9] = "网络设备密钥(密码)";
			this.Text_Chs[10] = "总数量";
			this.Text_Chs[11] = "尚未使用过地址的数量";
			this.Text_Chs[12] = "已写入的数量(累计)";
			this.Text_Chs[13] = "写入失败";
			this.Text_Chs[14] = "手动测试";
			this.Text_Chs[15] = "自动测试";
			this.Text_Chs[16] = "间隔";
			this.Text_Chs[17] = "认证方式";
			this.Text_Chs[18] = "加密方式";
			this.Text_Chs[19] = "可用的网络设备";
			this.Text_Result_Eng[0] = "";
			this.Text_Result_Eng[1] = "Successfully save to file: ";
			this.Text_Result_Eng[2] = "     Card's UID Number";
			this.Text_Result_Eng[3] = "  S50 Card Detected.  ";
			this.Text_Result_Eng[4] = "  S70 Card Detected.";
			this.Text_Result_Eng[5] = "This Is Not S50/S70 MiFare Card.";
			this.Text_Result_Eng[6] = "  This Is MiFare UL MF0ICU1. ";
			this.Text_Result_Eng[7] = " is detected.  ";
			this.Text_Result_Eng[8] = "  Unknown NTAG type detected";
			this.Text_Result_Eng[9] = "  This Is Not NTAG Or ULc Card.";
			this.Text_Result_Eng[10] = "  This Is Not UL Card.";
			this.Text_Result_Eng[11] = "T=CL smart card detected";
			this.Text_Result_Eng[12] = "Failed in reading User Memory pages.";
			this.Text_Result_Eng[13] = "Successfully Read all data from the reader.";
			this.Text_Result_Eng[14] = "Haven't yet disconnect card connection in the previous work.";
			this.Text_Result_Eng[15] = " Failed in reader connection.";
			this.Text_Result_Eng[16] = "Failed in Set Reader to Config Memory";
			this.Text_Result_Eng[17] = "Failed in read Reader data 0 to 7 command";
			this.Text_Result_Eng[18] = "Failed in read Reader data 8 to 0F command";
			this.Text_Result_Eng[19] = "   Successfully read the reader's configuration information.";
			this.Text_Result_Eng[20] = "   This version doesn't support user memory function.";
			this.Text_Result_Eng[21] = "   This F/W doesn't support reader config and user memory function.";
			this.Text_Result_Eng[22] = "Failed Write Data to Mirror Config Block!  ";
			this.Text_Result_Eng[23] = "   -Failed Write Data to selected block!  ";
			this.Text_Result_Eng[24] = "   MAC address: ";
			this.Text_Result_Eng[25] = " has been successfully wrote to NTAG.  Time :  ";
			this.Text_Result_Eng[26] = "Successfully wrote data To NTAG user Memory.";
			this.Text_Result_Eng[27] = "There is data error in the device field.";
			this.Text_Result_Eng[28] = "The physical memory size is only ";
			this.Text_Result_Eng[29] = " Bytes. The message data size is ";
			this.Text_Result_Eng[30] = " Bytes.";
			this.Text_Result_Eng[31] = "   -Failed to Format User Memory on block ";
			this.Text_Result_Eng[32] = "Can't save data to the file. Please close the file if it is opened by other application. ";
			this.Text_Result_Eng[33] = "There is no authentication key in the reader. The usage limits to 5 times.";
			this.Text_Result_Eng[34] = "The usage limits to 5 times";
			this.Text_Result_Eng[35] = "The reader is authorized to  ";
			this.Text_Result_Cht[0] = "";
			this.Text_Result_Cht[1] = " 存檔成功";
			this.Text_Result_Cht[2] = "      卡片 UID 號碼";
			this.Text_Result_Cht[3] = "      偵測到 S50";
			this.Text_Result_Cht[4] = "      偵測到 S70";
			this.Text_Result_Cht[5] = "      此卡片不是 MiFare S50/S70";
			this.Text_Result_Cht[6] = "      偵測到 MiFare UL MF0ICU1";
			this.Text_Result_Cht[7] = "      被偵測到 ";
			this.Text_Result_Cht[8] = "      偵測到未知的卡 ";

			this.Text_Result_Cht[9] = "    這不是 NTAG 或 ULc 卡  ";
			this.Text_Result_Cht[10] = "   這不是 UL卡 ";
			this.Text_Result_Cht[11] = "偵測到 T=CL 卡";
			this.Text_Result_Cht[12] = "讀取使用者記憶體頁面失敗";
			this.Text_Result_Cht[13] = "成功讀取讀卡機記憶體";
			this.Text_Result_Cht[14] = "尚未中斷與卡片的連結";
			this.Text_Result_Cht[15] = " 讀卡機連結失敗";
			this.Text_Result_Cht[16] = "讀取讀卡機設定記憶體失敗";
			this.Text_Result_Cht[17] = "讀取讀卡機資料命令 0-7 失敗";
			this.Text_Result_Cht[18] = "讀取讀卡機資料命令 8-F 失敗";
			this.Text_Result_Cht[19] = "   成功讀取讀卡機的設定資料";
			this.Text_Result_Cht[20] = "   這版本不支援讀卡機使用者記憶體資料的讀寫功能";
			this.Text_Result_Cht[21] = "   這版本的讀卡機不支援所有使用者記憶體的功能";
			this.Text_Result_Cht[22] = "把資料寫入 Mirror Config 區塊失敗";
			this.Text_Result_Cht[23] = "   把資料寫入所選擇的區塊失敗  ";
			this.Text_Result_Cht[24] = "   MAC 地址: ";
			this.Text_Result_Cht[25] = " 成功寫入 NTAG.  時間 :  ";
			this.Text_Result_Cht[26] = "成功寫入 NTAG 使用者記憶體.";
			this.Text_Result_Cht[27] = "在裝置區有資料錯誤.";
			this.Text_Result_Cht[28] = "實體記憶體容量是 ";
			this.Text_Result_Cht[29] = " 個位元組.  訊息資料容量是  ";
			this.Text_Result_Cht[30] = " 位元組";
			this.Text_Result_Cht[31] = "   格式化使用者記憶體失敗";
			this.Text_Result_Cht[32] = "要寫入的檔案被其他程式開啟中, 請關閉檔案後再關掉本視窗.  寫入動作會重新執行.";
			this.Text_Result_Cht[33] = "讀卡器內無認證密鑰, 只能使用 5 次。";
			this.Text_Result_Cht[34] = "使用上限: 5 次";
			this.Text_Result_Cht[35] = "讀卡器已被授權予 ";
			this.text_Result_Chs[0] = "";
			this.text_Result_Chs[1] = " 存档成功";
			this.text_Result_Chs[2] = "      卡片UID号码";
			this.text_Result_Chs[3] = "      侦测到 S50";
			this.text_Result_Chs[4] = "      侦测到 S70 ";
			this.text_Result_Chs[5] = "      此卡片不是 MiFare S50/S70";
			this.text_Result_Chs[6] = "      侦测到 MiFare UL MF0ICU1";
			this.text_Result_Chs[7] = "      被侦测到 ";
			this.text_Result_Chs[8] = "      侦测到未知的卡 ";
			this.text_Result_Chs[9] = "    这不是 NTAG 或 ULc 卡  ";
			this.text_Result_Chs[10] = "   这不是 UL卡 ";
			this.text_Result_Chs[11] = "侦测到 T=CL 卡";
			this.text_Result_Chs[12] = "读取用户内存页面失败";
			this.text_Result_Chs[13] = "成功读取读卡机内存";
			this.text_Result_Chs[14] = "尚未中断与卡片的链接";
			this.text_Result_Chs[15] = " 读卡机连结失败";
			this.text_Result_Chs[16] = "读取读卡机设定内存失败";
			this.text_Result_Chs[17] = "读取读卡机数据命令 0-7 失败";
			this.text_Result_Chs[18] = "读取读卡机数据命令 8-F 失败";
			this.text_Result_Chs[19] = "   成功读取卡片阅读机的设定数据";
			this.text_Result_Chs[20] = "   这版本不支持读卡机用户内存数据的读写功能";
			this.text_Result_Chs[21] = "   这版本的读卡机不支持所有用户内存的功能";
			this.text_Result_Chs[22] = "把资料写入 Mirror Config 区块失败";
			this.text_Result_Chs[23] = "   把数据写入所选择的区块失败  ";
			this.text_Result_Chs[24] = "   MAC 地址: ";
			this.text_Result_Chs[25] = " 成功写入 NTAG.  时间 :  ";
			this.text_Result_Chs[26] = "成功写入 NTAG 用户内存.";
			this.text_Result_Chs[27] = "在装置区有数据错误.";
			this.text_Result_Chs[28] = "物理内存容量是 ";
			this.text_Result_Chs[29] = " 个字节.  讯息数据容量是  ";
			this.text_Result_Chs[30] = " 字节";
			this.text_Result_Chs[31] = "   格式化用户内存失败";
			this.text_Result_Chs[32] = "要写入的档案被其他程序开启中, 请关闭档案后再关掉本窗口.  写入动作会重新执行.";
			this.text_Result_Chs[33] = "读卡器内无认证密钥, 只能使用 5 次。";
			this.text_Result_Chs[34] = "使用上限: 5 次";
			this.text_Result_Chs[35] = "读卡器已被授权予 ";
			this.Text_MsgBox_Eng[0] = " If you want to create a file in the Windows/Admin rights required folder. You need close the program and run as administrator.";
			this.Text_MsgBox_Eng[1] = " The reader is plugged out.";
			this.Text_MsgBox_Eng[2] = "No reader,";
			this.Text_MsgBox_Eng[3] = "Please close the message window then plug the contactless reader into USB port and press Detect Readers button.";
			this.Text_MsgBox_Eng[4] = " The reader is not plugged in.";
			this.Text_MsgBox_Eng[5] = "The program reached the limited testing times for Trail version, please purchase CL-2100R with license keys included to enable unlimited usage. Please contact : sales@reader-vendor.example";
			this.Text_MsgBox_Eng[6] = "Please close the message window then plug the contactless reader into USB port.";
			this.Text_MsgBox_Eng[7] = "More Reader has been plugged!";
			this.Text_MsgBox_Eng[8] = "Please Check if ";
			this.Text_MsgBox_Eng[9] = " 1. The reader is not plugged in well.";
			this.Text_MsgBox_Eng[10] = " 2. The card is not on the selected reader.";
			this.Text_MsgBox_Eng[11] = " Please close this window because unknow exception.";
			this.Text_MsgBox_Eng[12] = "Failed in fetching card UID!";
			this.Text_MsgBox_Eng[13] = "Unknow status of the card!!";
			this.Text_MsgBox_Eng[14] = "Card Type is not matched NTAG card!!";
			this.Text_MsgBox_Eng[15] = "The tested NTAG card is ";
			this.Text_MsgBox_Eng[16] = " ,which is not matched the requied NTAG Card (";
			this.Text_MsgBox_Eng[17] = "The NTAG tag on the Reader is not NTAG 213. Change a NTAG card then test it again.";
			this.Text_MsgBox_Eng[18] = "The NTAG tag on the Reader is ";
			this.Text_MsgBox_Eng[19] = "No more MAC addresses can be used.";
			this.Text_MsgBox_Eng[20] = "The program reached the limited testing times for Trail version, please purchase CL-2100R with license keys included to enable unlimited usage. Please contact : sales@reader-vendor.example";
			this.Text_MsgBox_Eng[21] = "Passed";
			this.Text_MsgBox_Cht[0] = "如果要在 Windows/Admin 管理者的資料夾下建立新檔. 必須以管理者身分重新執行";
			this.Text_MsgBox_Cht[1] = " 讀卡機被拔除";
			this.Text_MsgBox_Cht[2] = "無讀卡機,";
			this.Text_MsgBox_Cht[3] = "請關掉視窗後插入讀卡機再按偵測按鍵.";
			this.Text_MsgBox_Cht[4] = " 讀卡機未插入.";
			this.Text_MsgBox_Cht[5] = " 本試用版程式已經達到使用次數的上限，如需無限次數版， 請購買內含授權金鑰的CL-2100R讀卡機以開啟無限制使用的功能。購買資訊請聯絡: sales@reader-vendor.example";
			this.Text_MsgBox_Cht[6] = "請關掉視窗後插入讀卡機.";
			this.Text_MsgBox_Cht[7] = "所選取的讀卡機與測試到數量不符合";
			this.Text_MsgBox_Cht[8] = "請確認 ";
			this.Text_MsgBox_Cht[9] = " 1. 讀卡機未插好";
			this.Text_MsgBox_Cht[10] = " 2. 卡片未放在讀卡機上";
			this.Text_MsgBox_Cht[11] = " 因為程式意外發生請關閉視窗.";
			this.Text_MsgBox_Cht[12] = "讀取卡片 UID 失敗!";
			this.Text_MsgBox_Cht[13] = "從卡片中讀取到未知狀態!";
			this.Text_MsgBox_Cht[14] = "此卡片非 NTAG 卡!!";
			this.Text_MsgBox_Cht[15] = "測試中的 NTAG 卡是 ";
			this.Text_MsgBox_Cht[16] = " ,並不符合所要求的 NTAG 卡 (";
			this.Text_MsgBox_Cht[17] = "此卡片不是 NTAG 213, 請更換正確的卡片再測.";
			this.Text_MsgBox_Cht[18] = "在讀卡機上的 NTAG 是 ";
			this.Text_MsgBox_Cht[19] = "所設定的 MAC 地址已使用完畢";
			this.Text_MsgBox_Cht[20] = "本試用版程式已經達到使用次數的上限，如需無限次數版， 請購買內含授權金鑰的CL-2100R讀卡機以開啟無限制使用的功能。購買資訊請聯絡: sales@reader-vendor.example";
			this.Text_MsgBox_Cht[21] = "測試成功";
			this.text_MsgBox_Chs[0] = "如果要在 Windows/Admin 管理者的文件夹下建立新檔. 必须以管理者身分重新执行";
			this.text_MsgBox_Chs[1] = " 读卡器被拔除";
			this.text_MsgBox_Chs[2] = "无读卡器,";
			this.text_MsgBox_Chs[3] = "请关掉窗口后插入读卡器再按侦测按键.";
			this.text_MsgBox_Chs[4] = " 读卡机未插入.";
			this.text_MsgBox_Chs[5] = "本试用版程序已经达到使用次数的上限，如需无限次数版， 请购买内含授权密钥的CL-2100R读写器以开启无限制使用的功能。购买信息请联络: sales@reader-vendor.example";
			this.text_MsgBox_Chs[6] = "请关掉窗口后插入读卡机.";
			this.text_MsgBox_Chs[7] = "所选取的读卡器与测试到数量不符合";
			this.text_MsgBox_Chs[8] = "请确认 ";
			this.text_MsgBox_Chs[9] = " 1. 读卡器未插好";
			this.text_MsgBox_Chs[10] = " 2. 卡片未放在读卡器上";
			this.text_MsgBox_Chs[11] = " 因为程序意外发生请关闭窗口.";
			this.text_MsgBox_Chs[12] = "读取卡片 UID 失败!";
			this.text_MsgBox_Chs[13] = "从卡片中读取到未知状态!";
			this.text_MsgBox_Chs[14] = "此卡片非 NTAG 卡!!";
			this.text_MsgBox_Chs[15] = "测试中的 NTAG 卡是 ";
			this.text_MsgBox_Chs[16] = " ,并不符合所要求的 NTAG 卡 (";
			this.text_MsgBox_Chs[17] = "此卡片不是 NTAG 213, 请更换正确的卡片再测.";
			this.text_MsgBox_Chs[18] = "在读卡器上的 NTAG 是 ";
			this.text_MsgBox_Chs[19] = "所设定的 MAC 地址已使用完毕";
			this.text_MsgBox_Chs[20] = "本试用版程序已经达到使用次数的上限，如需无限次数版， 请购买内含授权密钥的CL-2100R读写器以开启无限制使用的功能。购买信息请联络: sales@reader-vendor.example";
			this.text_MsgBox_Chs[21] = "测试成功";
			// Mid keeps the first two characters of windir, the drive letter and colon. With
			// windir at C:\Windows the folder is C:\NFC Master_log\NFC_WiFiWrite.
			this.filedirectory = Strings.Mid(Environment.GetEnvironmentVariable("windir"), 1, 2) + "\\NFC Master_log\\NFC_WiFiWrite";
			this.Folder_Path = new DirectoryInfo(this.filedirectory);
			// Any creation error is recorded and cleared at once, so it neither reaches the user
			// nor stops the load.
			try
			{
				if (!(Folder_Path.Exists))
				{
					Folder_Path.Create();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			// Making the log folder current lets SaveFile_Result write its dated file by bare name
			// into that folder.
			System.Environment.CurrentDirectory = this.filedirectory;
			// Items are inserted in NTAG_Type_Name order, so the selected index also indexes
			// NTAG_Type_Name_Code.
			int num = checked(NTAG_Type_Name.Length - 1);
			for (int index = 0; index <= num; index = checked(index + 1))
				this.RequiredNTAG_Type.Items.Insert(index, this.NTAG_Type_Name[index]);
			// The Text_Cht set is loaded at start. This must come before detection, whose messages
			// are read from Text_MsgBox_Info and Text_Result_Info.
			this.Change_Text_Info(this.Text_Cht, this.Text_MsgBox_Cht, this.Text_Result_Cht);
			this.Card_Container.Visible = true;
			this.Card_Container.Enabled = true;
			this.ReadCardAll.Enabled = false;
			// S50_B_Color keeps the button's original back color before the button is highlighted.
			this.S50_B_Color = this.NTAG_Button.BackColor;
			this.NTAG_Button.BackColor = System.Drawing.Color.LightBlue;
			this.SubCode = 0;
			this.CardActiveFlag = false;
			// OriginalColor is the label's starting background; DetectReaders_Click restores
			// UID_Info_Label and ReadCardResult to it.
			this.OriginalColor = this.UID_Info_Label.BackColor;
			// Fills the interval choices 2 through 10, so SelectedIndex 1 below selects 3.
			int num1 = 2;
			do
			{
				this.IntervalSelection.Items.Add(num1);
				num1 = checked(num1 + 1);
			} while (num1 <= 10);
			this.IntervalSelection.SelectedIndex = 1;
			// Index 3 is the fourth type, whose code in NTAG_Type_Name_Code is 213.
			RequiredNTAG_Type.SelectedIndex = 3;
			// The click handler is called directly and its boxed reader count is converted to int,
			// so Result is 0 when no reader was found.
			this.Result = Conversions.ToInteger(this.DetectReaders_Click(DetectReaders, new EventArgs()));
			Test_Manual_Button.Checked = true;
			// Embedding the write form and checking the MAC range here leaves the form ready
			// without any click; the range is read from the boxes as they stand.
			NTAG_Button_Click(sender, e);
			this.MAC_Addr_Check_Click(sender, e);
		}
	/// <summary>
	/// Copies one language set into the active arrays and relabels both forms. Each source array
	/// must be at least as long as the array it fills, because the loops run over the *_Info
	/// lengths.
	/// </summary>
	private void Change_Text_Info(string[] text_type, string[] text_type_Msg, string[] text_type_result)
		{
			int num = checked(Text_Info.Length - 1);
			for (int index = 0; index <= num; index = checked(index + 1))
				this.Text_Info[index] = text_type[index];
			this.BT_MAC_Addr_From.Text = this.Text_Info[0];
			this.BT_MAC_Address_To.Text = this.Text_Info[1];
			this.NumberOfMAC.Text = this.Text_Info[2];
			this.Run_NTAG.Text = this.Text_Info[3];
			this.ReadCardResult.Text = "";
			// SW_Enabled takes its text straight from the parameter, so it is correct even though
			// Text_Result_Info is only copied at the end.
			this.SW_Enabled.Text = text_type_result[34];
			// Reading My.MyProject.Forms.NTAGWriteForm creates that form on first use, and
			// NTAG_Button_Click later embeds this same instance.
			My.MyProject.Forms.NTAGWriteForm.Device_Name_Label.Text = this.Text_Info[7];
			My.MyProject.Forms.NTAGWriteForm.BT_MAC_Addr.Text = this.Text_Info[8];
			My.MyProject.Forms.NTAGWriteForm.Network_Key_Label.Text = this.Text_Info[9];
			My.MyProject.Forms.NTAGWriteForm.Auth_Label.Text = this.Text_Info[17];
			My.MyProject.Forms.NTAGWriteForm.Encr_Label.Text = this.Text_Info[18];
			My.MyProject.Forms.NTAGWriteForm.Avai_Network_Label.Text = this.Text_Info[19];
			My.MyProject.Forms.NTAGWriteForm.MAC_Total_Number_Label.Text = this.Text_Info[10];
			My.MyProject.Forms.NTAGWriteForm.Havent_Test_MAC.Text = this.Text_Info[11];
			My.MyProject.Forms.NTAGWriteForm.Tested_Number.Text = this.Text_Info[12];
			My.MyProject.Forms.NTAGWriteForm.Failed_Number_Label.Text = this.Text_Info[13];
			this.Test_Manual_Button.Text = this.Text_Info[14];
			this.Test_Auto_Button.Text = this.Text_Info[15];
			this.IntervalLabel.Text = this.Text_Info[16];
			int num1 = checked(Text_MsgBox_Info.Length - 1);
			for (int index = 0; index <= num1; index = checked(index + 1))
				this.Text_MsgBox_Info[index] = text_type_Msg[index];
			int num2 = checked(Text_Result_Info.Length - 1);
			for (int index = 0; index <= num2; index = checked(index + 1))
				this.Text_Result_Info[index] = text_type_result[index];
		}
		// Event Handlers
		public object DetectReaders_Click(object sender, EventArgs e)
		{
			// A value of 1 stops ReadersTable_SelectedIndexChanged from logging the SelectedIndex
			// change that ReadersDetect makes; it is set back to 0 before returning.
			this.DetectReadersProcessCounter = 1;
			ReadersTable.Items.Clear();
			ReadersTable.Enabled = true;
			this.Shared_Mode_Panel.Enabled = true;
			// The UID label and result box go back to their load-time text and color, so stale
			// results don't survive a new detection.
			this.UID_Info_Label.Text = this.Text_Result_Info[2];
			this.UID_Info_Label.BackColor = this.OriginalColor;
			this.ReadCardResult.Text = "";
			this.ReadCardResult.BackColor = this.OriginalColor;
			// ReadersDetect returns the count boxed as object, hence the conversion. The items
			// were cleared above, so the list is rebuilt rather than appended to.
			this.ReaderCounter = Conversions.ToShort(this.ReadersDetect());
			if (this.ReaderCounter != 0)
			{
				// With two readers and the first one selected, this logs "   2 Reader(s) detected.
				// Reader 1 ( name ) is selected!" and a blank line; the index is shown one-based.
				this.Action_Recording_Temp += "   " + Conversions.ToString(this.ReadersTable.Items.Count) + " Reader(s) detected. Reader " + Conversions.ToString(checked(ReadersTable.SelectedIndex + 1)) + " ( " + this.ReaderName[this.ReadersTable.SelectedIndex] + " ) is selected! \r\n\r\n";
				this.Reader_ON = true;
				// Reader_Config_Click leaves ReaderType at 3 only when every configuration command
				// succeeds, and only then is user memory read for a key.
				this.Reader_Config_Click();
				if (this.ReaderType == 3)
				this.Reader_Type_Verify();
				this.AboutInfo_Verify();
				Run_NTAG.Enabled = true;
			}
			else
			{
				this.SW_Enabled.Visible = false;
				Run_NTAG.Enabled = false;
				this.Reader_ON = false;
				// ReaderType 1 records the no-reader state before AboutInfo_Verify runs.
				this.ReaderType = 1;
				this.AboutInfo_Verify();
			}
			// Flushes the log buffer and a blank line to the day's file; SaveFile_Result clears
			// the buffer only if the write works.
			this.SaveFile_Result(this.Action_Recording_Temp + "\r\n");
			this.DetectReadersProcessCounter = 0;
			return this.ReaderCounter;
		}
		public object ReadersDetect()
		{
			// UpdateReader has filled ReaderName[0] to ReaderName[count-1]. Only those entries are
			// listed, because later slots may still hold names from an earlier detection.
			this.ReaderCounter = this.UpdateReader();
			if (this.ReaderCounter != 0)
			{
				int num = checked(this.ReaderCounter - 1);
				for (int index = 0; index <= num; index = checked(index + 1))
				this.ReadersTable.Items.Add(this.ReaderName[index]);
				// Selecting index 0 raises SelectedIndexChanged, and the caller's counter keeps
				// that event out of the log.
				ReadersTable.SelectedIndex = 0;
			}
			else
			{
				ReadersTable.Text = string.Empty;
			}
			return this.ReaderCounter;
		}
		public void ReadersTable_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only user-made selections are logged, and the text waits in the buffer until the
			// next SaveFile_Result.
			if (this.DetectReadersProcessCounter == 0)
				this.Action_Recording_Temp += "Reader " + Conversions.ToString(checked(ReadersTable.SelectedIndex + 1)) + " ( " + this.ReaderName[ReadersTable.SelectedIndex] + " ) is selected! \r\n";
		}
		public short UpdateReader()
		{
			int size = 0;
			short count = 0;
			// A new context is established on each call, and its handle replaces hContext, which
			// the later SCardConnect calls use.
			ModWinsCard.SCardEstablishContext(ModWinsCard.SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, ref this.hContext);
			// This is a two-call pattern. With a null buffer, SCardListReaders only reports in
			// size how many characters the list needs, and the second call fills a buffer of
			// exactly that size. If either call fails, including when there are no readers, count
			// stays 0.
			if (ModWinsCard.SCardListReaders(this.hContext, null, null, ref size) == ModWinsCard.SCARD_S_SUCCESS)
			{
				byte[] readers = new byte[size];
				if (ModWinsCard.SCardListReaders(this.hContext, null, readers, ref size) == ModWinsCard.SCARD_S_SUCCESS)
				{
					// The list is a multi-string: each name ends with NUL and one more NUL closes
					// the list. Splitting on a single NUL with RemoveEmptyEntries drops the
					// trailing empties, so "A\0B\0\0" gives two names.
					string[] names = System.Text.Encoding.Default.GetString(readers, 0, size).Split(new char[1], StringSplitOptions.RemoveEmptyEntries);
					// No more than five names are kept; with seven readers, count is 5 and the
					// last two are dropped.
					count = checked((short)Math.Min(names.Length, this.ReaderName.Length));
					Array.Copy(names, this.ReaderName, count);
				}
			}
			// The no-reader message shows for any failure, including a failed list call.
			if (count == 0)
				Interaction.MsgBox(this.Text_MsgBox_Info[2] + this.Text_MsgBox_Info[3]);
			return count;
		}
		public void SaveFile_Result(string text)
		{
			try
			{
				// The bare name resolves against the current directory set at load. Each day gets
				// one file named yyyy-MM-dd.txt, created on the first append.
				File.AppendAllText(DateTime.Now.ToString("yyyy-MM-dd") + ".txt", text);
				// The buffer is cleared only after a successful write. Callers pass
				// Action_Recording_Temp, so after a failure the next save repeats the unsaved
				// text.
				this.Action_Recording_Temp = "";
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(this.Text_Result_Info[32]);
				ProjectData.ClearProjectError();
			}
		}
		// Sends a command to the reader through SCardControl: -1 when the reader doesn't take it, 1 when it answers other than 90 00.
		private int Reader_Escape(byte[] command, int command_Len, byte[] reply, int reply_Len)
		{
			this.lpBytesReturned = 0;
			if (ModWinsCard.SCardControl(this.hCard, this.dwControlCode, command, command_Len, reply, reply_Len, ref this.lpBytesReturned) != ModWinsCard.SCARD_S_SUCCESS)
				return -1;
			// The status word is taken from the end of the reply. With 10 bytes returned, reply[8]
			// and reply[9] must be 144 and 0 (90 00), and fewer than two bytes counts as a
			// non-success answer.
			if (this.lpBytesReturned < 2 || reply[checked(this.lpBytesReturned - 2)] != 144 || reply[checked(this.lpBytesReturned - 1)] != 0)
				return 1;
			return 0;
		}
		public void Reader_Config_Click()
		{
			int protocol = 0;
			this.ReaderType = 5;
			this.SW_Enabled.Visible = true;
			this.SW_Enabled.Text = this.Text_Result_Info[34];
			// SCARD_SHARE_DIRECT opens the reader itself, so these commands work with no card
			// present. ReaderType 5 and the trial text stay in place unless the whole sequence
			// succeeds.
			if (ModWinsCard.SCardConnect(this.hContext, this.ReaderName[this.ReadersTable.SelectedIndex], ModWinsCard.SCARD_SHARE_DIRECT, ModWinsCard.SCARD_PROTOCOL_UNDEFINED, ref this.hCard, ref protocol) != ModWinsCard.SCARD_S_SUCCESS)
			{
				this.Action_Recording_Temp += this.Text_Result_Info[15] + "\r\n";
				return;
			}
			// The page select must come first. The else-if chain stops at the first failure, so
			// the serial reads run only after a clean select. A negative status means the control
			// call was refused and is logged as firmware without config support; a positive status
			// means the reader returned a different status word.
			int status = this.Reader_Escape(this.SEL_SYSTEM_CONFIG_PAGE, this.SEL_SYSTEM_CONFIG_PAGE_Len, this.ReceiveAPDU, this.ReceiveAPDU.Length);
			if (status < 0)
				this.Action_Recording_Temp += this.Text_Result_Info[21] + "\r\n";
			else if (status > 0)
				this.Action_Recording_Temp += this.Text_Result_Info[16] + "\r\n";
			else if (this.Reader_Escape(this.ReaderSNAPDU, this.ReaderSNAPDU_Len, this.ReaderSN0To7Return, this.ReaderReturn_Len) != 0)
				this.Action_Recording_Temp += this.Text_Result_Info[17] + "\r\n";
			else if (this.Reader_Escape(this.ReaderSN8ToFAPDU, this.ReaderSNAPDU_Len, this.ReaderSN8ToFReturn, this.ReaderReturn_Len) != 0)
				this.Action_Recording_Temp += this.Text_Result_Info[18] + "\r\n";
			else
			{
				this.Action_Recording_Temp += this.Text_Result_Info[19] + "\r\n";
				// This is the only branch that sets ReaderType 3, which DetectReaders_Click
				// requires before it reads user memory.
				this.ReaderType = 3;
			}
			// Every path past a successful connect reaches this disconnect, so the reader is
			// released whichever step failed.
			ModWinsCard.SCardDisconnect(this.hCard, ModWinsCard.SCARD_LEAVE_CARD);
		}
		public void Reader_Type_Verify()
		{
			int protocol = 0;
			// Starts at -1 so that a failed connect is reported the same way as a refused control
			// call.
			int status = -1;
			if (ModWinsCard.SCardConnect(this.hContext, this.ReaderName[this.ReadersTable.SelectedIndex], ModWinsCard.SCARD_SHARE_DIRECT, ModWinsCard.SCARD_PROTOCOL_UNDEFINED, ref this.hCard, ref protocol) == ModWinsCard.SCARD_S_SUCCESS)
			{
				// Sends only the 8 command bytes, while the reply may use all 2000 bytes of
				// Read_All_UserMemory.
				status = this.Reader_Escape(this.SendAPDU, 8, this.Read_All_UserMemory, this.Read_All_UserMemory_Len);
				ModWinsCard.SCardDisconnect(this.hCard, ModWinsCard.SCARD_LEAVE_CARD);
			}
			// Picks the log message by status: positive gives 20, negative (connect or control
			// failed) gives 12, and zero gives 13.
			this.Action_Recording_Temp += this.Text_Result_Info[status > 0 ? 20 : status < 0 ? 12 : 13] + "\r\n";
			// The first Key_Len bytes become the key in hex without dashes; bytes 12 34 56 78 9A
			// BC give "123456789ABC".
			this.AuthCode = BitConverter.ToString(this.Read_All_UserMemory, 0, this.Key_Len).Replace("-", "");
			// A blank user memory reads FF; a reader that holds a key is licensed to the customer's name stored after it.
			if (status == 0 && Operators.CompareString(this.AuthCode, new string('F', checked(this.Key_Len * 2)), false) != 0)
			{
				// After the key comes one length byte at index Key_Len (6), then the name from
				// index 7, so a length byte of 5 reads bytes 7 to 11. ReaderType 0 marks a
				// licensed reader.
				this.CustomerName_Len = this.Read_All_UserMemory[this.Key_Len];
				this.CustomerName = System.Text.Encoding.Default.GetString(this.Read_All_UserMemory, checked(this.Key_Len + 1), this.CustomerName_Len);
				this.ReaderType = 0;
				this.SW_Enabled.Text = this.Text_Result_Info[35] + this.CustomerName;
			}
			else
				this.Action_Recording_Temp += this.Text_Result_Info[33] + "\r\n";
		}
		/// <summary>
		/// Selects item 1 and hosts the write form inside Card_Container. TopLevel must be false
		/// before a Form can be added as a child control, and Show is still needed for the form to
		/// appear.
		/// </summary>
		public void NTAG_Button_Click(object sender, EventArgs e)
		{
			this.CardType_Item_Selected = 1;
			My.MyProject.Forms.NTAGWriteForm.TopLevel = false;
			My.MyProject.Forms.NTAGWriteForm.Dock = DockStyle.Fill;
			this.Card_Container.Controls.Add(My.MyProject.Forms.NTAGWriteForm);
			My.MyProject.Forms.NTAGWriteForm.Show();
		}
		public void MAC_Addr_Check_Click(object sender, EventArgs e)
		{
			long first = 0;
			long last = 0;
			string message = "";
			// From and To are joined with ":" so one pass checks every group in both. Any group
			// that isn't exactly two characters, including an empty box, sets the length message.
			foreach (string group in Strings.Split(this.MAC_Addr_From.Text + ":" + this.MAC_Addr_To.Text, ":"))
				if (group.Length != 2)
					message = this.Text_Info[5];
			// This runs only if the length check passed. Each address needs six groups, must parse
			// as hex (12 digits fit in a long), and To must not be below From; otherwise the
			// general format message is used. A group like "G1" passes the length test but fails
			// here.
			if (message.Length == 0 && (Strings.Split(this.MAC_Addr_From.Text, ":").Length != 6 || Strings.Split(this.MAC_Addr_To.Text, ":").Length != 6
				|| !long.TryParse(Strings.Replace(this.MAC_Addr_From.Text, ":", ""), System.Globalization.NumberStyles.AllowHexSpecifier, null, out first)
				|| !long.TryParse(Strings.Replace(this.MAC_Addr_To.Text, ":", ""), System.Globalization.NumberStyles.AllowHexSpecifier, null, out last) || last < first))
				message = this.Text_Info[6];
			// The count is inclusive: 00:00:00:00:00:00 to 00:00:00:00:00:0F gives 0x0F - 0x00 + 1
			// = 16. On error the count label is reset instead.
			if (message.Length != 0)
			{
				Interaction.MsgBox(message);
				this.NumberOfMAC.Text = this.Text_Info[4];
			}
			else
				this.NumberOfMAC.Text = this.Text_Info[2] + Conversions.ToString(checked(last - first + 1));
		}
	    }
}
