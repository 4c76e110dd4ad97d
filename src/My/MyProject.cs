using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;

namespace NFC_Master_WiFi_NFC_Writer.My
{
    [GeneratedCode("MyTemplate", "8.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class MyApplication : WindowsFormsApplicationBase
    {
        [STAThread]
        [DebuggerHidden]
        internal static void Main(string[] Args)
        {
            Application.SetCompatibleTextRenderingDefault(WindowsFormsApplicationBase.UseCompatibleTextRendering);
            MyProject.Application.Run(Args);
        }

        [DebuggerStepThrough]
        public MyApplication() : base(AuthenticationMode.Windows)
        {
            this.IsSingleInstance = false;
            this.EnableVisualStyles = true;
            this.ShutdownStyle = ShutdownMode.AfterMainFormCloses;
        }

        [DebuggerStepThrough]
        protected override void OnCreateMainForm()
        {
            this.MainForm = MyProject.Forms.Form1;
        }
    }

    [StandardModule]
    [HideModuleName]
    [GeneratedCode("MyTemplate", "8.0.0.0")]
    internal sealed class MyProject
    {
        private static readonly MyApplication m_MyApplication = new MyApplication();
        private static readonly MyForms m_MyForms = new MyForms();

        internal static MyApplication Application
        {
            [DebuggerHidden]
            get { return m_MyApplication; }
        }

        internal static MyForms Forms
        {
            [DebuggerHidden]
            get { return m_MyForms; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [MyGroupCollection("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
        internal sealed class MyForms
        {
            public Form1 m_Form1;
            public NTAGWriteForm m_NTAGWriteForm;

            public Form1 Form1
            {
                [DebuggerHidden]
                get { this.m_Form1 = Create__Instance__(this.m_Form1); return this.m_Form1; }
            }

            public NTAGWriteForm NTAGWriteForm
            {
                [DebuggerHidden]
                get { this.m_NTAGWriteForm = Create__Instance__(this.m_NTAGWriteForm); return this.m_NTAGWriteForm; }
            }

            [DebuggerHidden]
            private static T Create__Instance__<T>(T Instance) where T : Form, new()
            {
                if (Instance == null || Instance.IsDisposed)
                    return new T();
                return Instance;
            }
        }
    }
}
