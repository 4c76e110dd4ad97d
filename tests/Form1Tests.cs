/*
 * Runs xUnit tests against Form1 as shown on screen, setting WINSCARD_STUB_READERS beforehand to
 * choose which card readers it finds. A timer started in the constructor closes every message box
 * the program opens and records its text. Tests that provoke a message therefore never block, and
 * they can assert on the exact list of texts shown. Logged captures only what one action appends
 * to the day's log file. Parallel runs are disabled because the tests share process-wide state:
 * the environment variable, the current folder and the My.MyProject.Forms instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NFC_Master_WiFi_NFC_Writer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Form1 as the program gives it (My.MyProject.Forms), shown so that Form1_Load runs, with the reader stand-in from stubs/.
public class Form1Tests : IDisposable
{
    /// <summary>
    /// Texts in the order the boxes were closed; tests compare the whole list, so every box shown
    /// during a test counts.
    /// </summary>
    private readonly List<string> messages = new List<string>();
    /// <summary>
    /// A Windows Forms timer ticks through the message loop, so it still fires while a modal box
    /// runs its own loop.
    /// </summary>
    private readonly Timer closer = new Timer { Interval = 100 };
    private Form1 form;

    public Form1Tests()
    {
        // Closes each message box that the program shows, keeping its text.
        this.closer.Tick += (sender, e) =>
        {
            // ToList copies the matches first because closing a box removes it from
            // Application.OpenForms during the loop.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open.GetType().Name == "MessageBoxForm").ToList())
            {
                // Reads the non-public instance field msgbox_text by reflection, which expects a
                // string field of that name.
                this.messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Close();
            }
        };
        this.closer.Start();
    }

    public void Dispose()
    {
        this.closer.Dispose();
        // form stays null if the test never called Start.
        this.form?.Dispose();
    }

    /// <summary>
    /// The variable must be set before Show, because Form1_Load detects readers then; passing null
    /// removes the variable.
    /// </summary>
    private Form1 Start(string readers)
    {
        Environment.SetEnvironmentVariable("WINSCARD_STUB_READERS", readers);
        this.form = NFC_Master_WiFi_NFC_Writer.My.MyProject.Forms.Form1;
        this.form.Show();
        return this.form;
    }

    // What an action adds to the day's log file, in the log folder that Form1_Load makes current.
    private static string Logged(Action action)
    {
        // Relative to the current folder, so ReadAllText throws unless Form1_Load already created
        // today's file.
        string log = DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
        int before = File.ReadAllText(log).Length;
        action();
        // Keeps only the appended characters, which holds while the action appends and never
        // rewrites.
        return File.ReadAllText(log).Substring(before);
    }

    [Fact]
    public void Start_ShowsTheTextsTheListsAndTheNtagScreen()
    {
        Form1 form = this.Start(null);
        Assert.Equal("執行", form.Run_NTAG.Text);
        Assert.Equal("使用上限: 5 次", form.SW_Enabled.Text);
        Assert.Equal(8, form.RequiredNTAG_Type.Items.Count);
        Assert.Equal("NXP NTAG 213", form.RequiredNTAG_Type.SelectedItem);
        // Range(2, 9) yields 2 through 10.
        Assert.Equal(Enumerable.Range(2, 9).Cast<object>(), form.IntervalSelection.Items.Cast<object>());
        Assert.Equal(3, form.IntervalSelection.SelectedItem);
        Assert.True(form.Test_Manual_Button.Checked);
        NTAGWriteForm screen = NFC_Master_WiFi_NFC_Writer.My.MyProject.Forms.NTAGWriteForm;
        Assert.Equal("網路設備名稱", screen.Device_Name_Label.Text);
        Assert.Same(form.Card_Container, screen.Parent);
        Assert.True(screen.Device_Name_Label.Visible);
    }

    [Fact]
    public void DetectReaders_ListsTheReadersAndLogsEachLineOnce()
    {
        Form1 form = this.Start("Reader A;Reader B");
        Assert.Equal(new[] {"Reader A", "Reader B"}, form.ReadersTable.Items.Cast<string>());
        Assert.Equal(0, form.ReadersTable.SelectedIndex);
        form.ReadersTable.SelectedIndex = 1;
        // Index 1 is reported as reader 2, so readers are numbered from 1.
        Assert.Contains("Reader 2 ( Reader B ) is selected!", form.Action_Recording_Temp);
        string logged = Logged(form.DetectReaders.PerformClick);
        // The pending selection line is written first, at the start of what detection appends.
        Assert.StartsWith("Reader 2 ( Reader B ) is selected!", logged);
        // Exactly one detection line, so the pending text isn't written twice.
        Assert.Single(logged.Split('\n'), line => line.Contains("Reader(s) detected"));
        Assert.Contains("2 Reader(s) detected. Reader 1 ( Reader A ) is selected!", logged);
    }

    [Fact]
    public void DetectReaders_WithNoReader_TellsTheUserAndDisablesRun()
    {
        Form1 form = this.Start(null);
        Assert.True(form.Run_NTAG.Enabled);
        Environment.SetEnvironmentVariable("WINSCARD_STUB_READERS", ";");
        form.DetectReaders.PerformClick();
        // Exactly one box was shown.
        Assert.Equal(new[] {"無讀卡機,請關掉視窗後插入讀卡機再按偵測按鍵."}, this.messages);
        Assert.Empty(form.ReadersTable.Items);
        Assert.False(form.Run_NTAG.Enabled);
        Assert.False(form.SW_Enabled.Visible);
    }

    [Fact]
    public void ReaderWithoutKey_LeavesTheProgramATrial()
    {
        Form1 form = this.Start(null);
        string logged = Logged(form.DetectReaders.PerformClick);
        Assert.True(form.SW_Enabled.Visible);
        Assert.Equal("使用上限: 5 次", form.SW_Enabled.Text);
        // Three result texts are logged consecutively, joined by CRLF.
        Assert.Contains(form.Text_Result_Info[19] + "\r\n" + form.Text_Result_Info[13] + "\r\n" + form.Text_Result_Info[33], logged);
        Assert.DoesNotContain("licensed", form.AboutDescription ?? "");
        // A reader that is gone by the time of the connection
        Environment.SetEnvironmentVariable("WINSCARD_STUB_READERS", "Other Reader");
        form.Reader_Config_Click();
        // The failed connection ends the pending text with result text 15 and leaves the trial
        // counter unchanged.
        Assert.EndsWith(form.Text_Result_Info[15] + "\r\n", form.Action_Recording_Temp);
        Assert.True(form.SW_Enabled.Visible);
        Assert.Equal("使用上限: 5 次", form.SW_Enabled.Text);
    }

    [Fact]
    public void MacAddressCheck_CountsTheRangeOrTellsWhatIsWrong()
    {
        Form1 form = this.Start(null);
        Assert.Equal("可使用的數量 : 256", form.NumberOfMAC.Text);
        form.MAC_Addr_From.Text = "00:1A:2B:3C:4E:F0";
        form.MAC_Addr_To.Text = "00:1A:2B:3C:4F:09";
        form.MAC_Addr_Check.PerformClick();
        // Inclusive count: 0x4F09 − 0x4EF0 = 0x19 = 25, plus 1 gives 26.
        Assert.Equal("可使用的數量 : 26", form.NumberOfMAC.Text);
        // A one-digit last octet puts Text_Info[4] in NumberOfMAC and shows the first message.
        form.MAC_Addr_From.Text = "00:1A:2B:3C:4E:0";
        form.MAC_Addr_Check.PerformClick();
        Assert.Equal(form.Text_Info[4], form.NumberOfMAC.Text);
        // From above To (0x4F10 > 0x4F09) gives the second message.
        form.MAC_Addr_From.Text = "00:1A:2B:3C:4F:10";
        form.MAC_Addr_Check.PerformClick();
        // G is not a hex digit, yet it gets the same message as the reversed range.
        form.MAC_Addr_From.Text = "00:1A:2B:3C:4F:0G";
        form.MAC_Addr_Check.PerformClick();
        Assert.Equal(new[] {form.Text_Info[5], form.Text_Info[6], form.Text_Info[6]}, this.messages);
        Assert.Equal(form.Text_Info[4], form.NumberOfMAC.Text);
    }
}
