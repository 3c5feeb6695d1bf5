/*
 * Lets the user pick a CSV file in a save dialog, then writes text to it. Only a SelectCSVFile
 * call that returns true creates the writer, so it must come before Write or WriteLine, and Close
 * ends it. The last chosen folder becomes the next dialog's start folder.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using FenmeTor;
namespace Welrevex.Utility
{
    public class FileLog
    {
        private SaveFileDialog fileDialog = new SaveFileDialog();
        private StreamWriter outputStream;
        private string fileDirectory;

        public FileLog()
        {
            fileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            fileDialog.InitialDirectory = fileDirectory;
        }
        public string FileDirectory
        {
            get { return fileDirectory; }
            set { fileDirectory = value; }
        }

        public Boolean SelectCSVFile(string fileName)
        {
            // The default name is the given name, an underscore, the current time as
            // yyyy-MM-dd_HH-mm-ss, then .csv.
            fileDialog.FileName = fileName + "_" + String.Format("{0:yyyy-MM-dd_HH-mm-ss}", DateTime.Now) + ".csv";
            fileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            fileDialog.InitialDirectory = fileDirectory;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                fileDirectory = Path.GetDirectoryName(fileDialog.FileName);
                // False overwrites any existing file; AutoFlush writes each call through at once.
                outputStream = new StreamWriter(fileDialog.FileName, false, Encoding.UTF8);
                outputStream.AutoFlush = true;
                return true;
            }
            return false;
        }

        public void Close()
        {
            if (outputStream != null)
            {
                // A writer that is already disposed makes Flush throw; that is ignored and Close
                // still runs.
                try
                {
                    outputStream.Flush();
                }
                catch (ObjectDisposedException) { }
                
                outputStream.Close();
            }
        }
        public void Write(string value)
        {
            // Throws while outputStream is still null, before any successful SelectCSVFile.
            outputStream.Write(value);
        }
        public void WriteLine(string value)
        {
            outputStream.WriteLine(value);
        }
        public EventHandler<FenmeTor.ErrorEventArgs> Error;
    }
}
