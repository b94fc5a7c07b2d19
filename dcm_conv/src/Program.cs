/*
 * Shows the main form only in the first instance, which takes ownership of a named mutex. A later
 * instance instead joins its command-line arguments, encodes them with EncDec.encStrToPerEsc,
 * creates a file with that name in FormMain.strMsgDir holding one text line, and exits.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using misc;

namespace dcm_conv {
    static class Program {
        /// <summary>
        /// Kept in a static field so the mutex object stays referenced while Application.Run
        /// executes.
        /// </summary>
        private static System.Threading.Mutex m_mutex;

        [STAThread]
        static void Main() {
            // Check for duplicate
            m_mutex = new System.Threading.Mutex(false, "DICOM Converter | KESTREL DICOM Tools");
            // A zero timeout makes WaitOne return at once; false means another process already
            // owns the mutex.
            if (!m_mutex.WaitOne(0, false)) {
                string[] astrCmds = Environment.GetCommandLineArgs();
                string strCmd = "";
                // Index 0 is the program path, so joining starts at index 1.
                if (2 <= astrCmds.Length)
                    for (int i = 1; i < astrCmds.Length; i++) {
                        if (1 < i) strCmd += " ";
                        // An argument that already starts with a quote is appended as it is;
                        // every other argument is wrapped in its own quotes.
                        if (astrCmds[i].StartsWith("\"")) strCmd += astrCmds[i];
                        else strCmd += "\"" + astrCmds[i] + "\"";
                    }
                String strCmdPerEsc;
                // Without arguments, "%NC" becomes the file name.
                if (strCmd.Length < 1) strCmdPerEsc = "%NC"; // No Command
                else strCmdPerEsc = EncDec.encStrToPerEsc(strCmd);

                StreamWriter sw;
                string sStrMsgFile = FormMain.strMsgDir + "\\" + strCmdPerEsc;
                try {
                    if (File.Exists(sStrMsgFile)) {
                        File.Delete(sStrMsgFile);
                        System.Threading.Thread.Sleep(1);
                    }
                    sw = new StreamWriter(sStrMsgFile);
                    sw.WriteLine("DICOM Converter Messaging");
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                } catch (Exception e) {
                    MessageBox.Show("Failed to send a command.\nCannot open file:"
                          + sStrMsgFile + "\nError: "
                          + e.Message + "\n" + e.StackTrace, "DICOM Converter");
                }
                
                return;
            } else {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Blocks until the main form closes.
                Application.Run(new FormMain());
            }
        }
    }
}
