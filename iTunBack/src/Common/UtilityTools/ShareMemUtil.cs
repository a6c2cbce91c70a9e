/*
 * Stores a window handle as decimal text in a file named after a key, and reads it back, so one
 * process can find a window that another process recorded. Both methods build the same path under
 * Utility.ShareMemPath and create the folder if it is missing. On any exception they show an error
 * dialog instead of throwing.
 */
using System;
using System.Windows.Forms;
using iTunBack.Common;
using System.IO;

namespace iTunBack.Common.UtilityTools
{
    public class ShareMemUtil
    {
        public static void WriteHandle(string fileName, IntPtr handle)
        {
            try
            {
                // This path must match the one built in ReadHandle, or a reader will not find what
                // was written.
                string path = Utility.ShareMemPath + @"\Wondershare TORDEREX_Share Mem\" + fileName + ".txt";

                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                // StreamWriter(path) overwrites any earlier file, so only the last handle written
                // under a name is kept.
                using (StreamWriter sw = new StreamWriter(path))
                {
                    // ToInt32 throws on a handle that does not fit in 32 bits; the file is closed
                    // and the catch then shows the error.
                    sw.Write(handle.ToInt32());
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                CommonTools.ShowError("Share Memory Failed" + "\n" + ex.InnerException + "\n" + "\n" + "Please run me as Administrator!" +
                 "\n" + "And You can find log information at C:\\Users\\All User\\Peldabex TORDEREX\\Peldabex TORDEREX.log", new object[] { "Critical Error!" });
                return;
            }
        }

        public static IntPtr ReadHandle(string fileName)
        {
            // Stays IntPtr.Zero when the file is empty or any step fails, so callers treat zero as
            // no handle.
            IntPtr wndPtr = IntPtr.Zero;
            try
            {
                string path = Utility.ShareMemPath + @"\Wondershare TORDEREX_Share Mem\" + fileName + ".txt";
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                // A missing file throws here even though the folder was just created; the catch
                // shows a dialog and zero is returned.
                StreamReader sr = new StreamReader(path);
                string handle = sr.ReadToEnd();
                sr.Close();
                if (handle != null && handle != string.Empty)
                {
                    // Convert.ToInt32 throws on text that is not a whole number, such as "12a",
                    // which also ends in the catch with zero returned.
                    wndPtr = new IntPtr(Convert.ToInt32(handle));
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Read Share Memory Failed" + "\n" + ex.InnerException + "\n" + "\n" + "Please run me as Administrator!" + 
                "\n" + "And You can find log information at C:\\Users\\All User\\Peldabex TORDEREX\\Peldabex TORDEREX.log", "Critical Error!");
            }
            return wndPtr;
        }
    }
}
