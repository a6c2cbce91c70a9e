// Stand-in for the outside LiveUpdate library and its update server, which can't be had here. The "server" is the
// text file LiveUpdateServer.txt beside this library: one line "<product id>=<latest version>" per product.
using System;
using System.IO;
using System.Windows.Forms;

namespace LiveUpdate
{
    public enum CheckUpdateMethod { AtStart, MenuCommand }

    public static class LiveUpdate
    {
        /// <summary>
        /// Compares the running program's version with the latest version the server names for productId. At start
        /// it says something only when a newer version exists; from the menu it always answers.
        /// </summary>
        public static void CheckAppUpdate(IWin32Window owner, CheckUpdateMethod method, string productId, string email)
        {
            Version current = new Version(Application.ProductVersion);
            Version latest = GetLatestVersion(productId);
            string title = Application.ProductName + " LiveUpdate";
            if (latest == null)
            {
                if (method == CheckUpdateMethod.MenuCommand)
                    MessageBox.Show(owner, "Unable to get update information from the server.", title);
            }
            else if (latest > current)
            {
                MessageBox.Show(owner, string.Format("A new version {0} is available. You are using version {1}.", latest, current), title);
            }
            else if (method == CheckUpdateMethod.MenuCommand)
            {
                MessageBox.Show(owner, string.Format("You are using the latest version {0}.", current), title);
            }
        }

        private static Version GetLatestVersion(string productId)
        {
            string server = Path.Combine(Path.GetDirectoryName(typeof(LiveUpdate).Assembly.Location), "LiveUpdateServer.txt");
            if (!File.Exists(server)) return null;
            foreach (string line in File.ReadAllLines(server))
            {
                int pos = line.IndexOf('=');
                Version version;
                if (pos > 0 && line.Substring(0, pos).Trim() == productId && Version.TryParse(line.Substring(pos + 1).Trim(), out version))
                    return version;
            }
            return null;
        }
    }
}
