/*
 * Starts the Windows Forms app, running FormMain's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace clut_editor {
    static class Program {
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
