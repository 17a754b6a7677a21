/*
 * Installer custom action for the two after-steps of a setup run: after install it asks whether to
 * start the launcher, and after uninstall it clears leftovers in the install folder. Both steps
 * find that folder from the assemblyPath context parameter, so this assembly must sit directly in
 * it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows.Forms;
using System.IO;

namespace RemoveFilesCustomAction
{
    [RunInstaller(true)]
    public class RemoveFiles : Installer
    {
        string game_name = "诛神传";
        string launcher_name = "zsz-web7477.exe";
        protected override void OnAfterUninstall(System.Collections.IDictionary savedState)
        {
            // Only subfolders and the launcher are removed; other files lying directly in this
            // folder stay.
            string directoryPath = Path.GetDirectoryName(Context.Parameters["assemblyPath"]);

            string[] subdirs = Directory.GetDirectories(directoryPath);
            foreach (var subdir in subdirs)
            {
                // Every immediate subfolder of the install folder is removed recursively, whatever
                // it holds; a folder that is locked or denies access is left and the loop goes on.
                try
                {
                    Directory.Delete(subdir, true);
                }
                catch (IOException) { }
                catch (System.UnauthorizedAccessException) { }
            }
            // A locked or protected launcher is skipped silently, so cleanup never makes the
            // uninstall fail.
            try
            {
                File.Delete(Path.Combine(directoryPath, launcher_name));
            }
            catch (IOException) { }
            catch (System.UnauthorizedAccessException) { }
        }

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            // DefaultDesktopOnly shows the box on the active desktop although no window owns it.
            DialogResult msg_ret = MessageBox.Show($"安装已完成，是否运行{game_name}?", game_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            if (msg_ret == DialogResult.OK)
            {
                string launcher_path = Path.Combine(Path.GetDirectoryName(Context.Parameters["assemblyPath"]), launcher_name);
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                // Process.Start returns at once; setup does not wait for the game.
                info.UseShellExecute = true;
                info.FileName = launcher_path;
                System.Diagnostics.Process.Start(info);
            }
        }
    }
}
