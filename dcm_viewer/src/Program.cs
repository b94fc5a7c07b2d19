using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using misc;

namespace dcm_viewer {
    static class Program {
        /// <summary>
        /// Held in a static field for the life of the process.
        /// </summary>
        private static System.Threading.Mutex m_mutex;

        [STAThread]
        static void Main() {
            string[] astrCmds = Environment.GetCommandLineArgs();
            string strCmd = "";
            for (int i = 1; i < astrCmds.Length; i++) {
                if (1 < i) strCmd += " ";
                strCmd += "\"" + astrCmds[i] + "\"";
            }
            // Check for duplicate: a second launch hands its command line to the first through
            // RemObjViewer (FormMdi.setCmd) and exits. Mono's named mutex is per process, so the
            // IPC port, which only one process can hold, also tells.
            m_mutex = new System.Threading.Mutex(false, "DICOM Viewer | KESTREL DICOM Tools");
            bool isFirst = m_mutex.WaitOne(0, false);
            if (isFirst) {
                try {
                    ChannelServices.RegisterChannel(new IpcServerChannel(RemObjViewer.strIpcPort), false);
                } catch (Exception) {
                    isFirst = false;
                }
            }
            if (!isFirst) {
                try {
                    RemObjViewer rem = (RemObjViewer)Activator.GetObject(typeof(RemObjViewer), RemObjViewer.strIpcUrl);
                    rem.strByStr(strCmd);
                } catch (Exception e) {
                    MessageBox.Show("Failed to send a command.\nError: " + e.Message, "DICOM Viewer");
                }
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormSplash.ShowSplash();
            FormMdi frm = new FormMdi();
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemObjViewer), RemObjViewer.strIpcObj, WellKnownObjectMode.Singleton);
            // Remoting calls arrive on a pool thread, so the command is handed to the form's thread.
            RemObjViewer.sm_deleStrByStrCmd = s => (string)frm.Invoke(new Func<string, string>(frm.setCmd), s);
            // FormMdi.onIdle runs the deferred start (the command line, the timer) and the views' idle work.
            Application.Idle += frm.onIdle;
            Application.Run(frm);
        }
    }
}
