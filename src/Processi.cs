using System.Diagnostics;
using System.Windows.Forms;

namespace VALVAZO
{
    /// <summary>
    /// Process subclass: the file name can be any file with an associated program, and the call
    /// style decides whether the caller waits.
    /// </summary>
    public class Processi : Process
    {
        public Processi(string fileprogramma, string argomento)
        {
            EnableRaisingEvents = false;
            StartInfo.FileName = fileprogramma; // Gets or sets the program file name to start, for example, "Notepad.exe", or a file
            // with any extension for which there is an associated program, such as a txt Document"
            // file.
            StartInfo.Arguments = argomento;
        }
        /// <summary>
        /// This constructor starts the program and waits until it ends; a failure to start is
        /// ignored.
        /// </summary>
        public Processi(string fileprogramma)
        {
            try
            {

                StartInfo.FileName = fileprogramma;
                StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                Start();
                WaitForExit();
            }
            catch
            {
            }
        }
        public Processi()
        {
        }

        public void Programma(string fileprogramma, string argomento)
        {
            EnableRaisingEvents = false;
            StartInfo.FileName = fileprogramma;   // Gets or sets the program file name to start, for example, "Notepad.exe", or a file
            // with any extension for which there is an associated program, such as a txt Document"
            // file.
            StartInfo.Arguments = argomento;
            StartInfo.WindowStyle = ProcessWindowStyle.Normal;
        }

        /// <summary>
        /// Blocks until the program exits; failures to start are ignored.
        /// </summary>
        public void start()
        {
            try
            {
                Start();
                WaitForExit();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Starts without waiting; errors are ignored.
        /// </summary>
        public void startNonExit()
        {
            try
            {
                Start();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Ends every running process with that exact name, without the file extension, including
        /// other users' processes where rights allow.
        /// </summary>
        public void chiudiProcessoAttivo(string momeprocesso)
        {

            System.Diagnostics.Process[] local = Process.GetProcesses();

            foreach (System.Diagnostics.Process processo in local)
            {
                try
                {
                    if (processo.ProcessName == momeprocesso)
                        processo.Kill();
                }
                catch
                {
                }
                processo.Dispose();
            }

        }
    }
}
