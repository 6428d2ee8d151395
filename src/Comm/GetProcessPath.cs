/*
 * Finds the executable paths of processes by running a 32- or 64-bit helper from the application's
 * directory with pids on its command line and reading its standard output. One method handles a
 * single pid. The other passes several pids joined with '|' and expects one '|'-separated path
 * back for each pid. Both block until the helper closes its output.
 */
using System;
using PxyTester;
using System.IO;
using System.Windows.Forms;

namespace PxyTester.Comm
{
    class GetProcessPath
    {
        /// <summary>
        /// 通过进程ID获取其进程路径
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static string GetProcessPathByPid(int pid, bool bX64)
        {

            using (System.Diagnostics.Process process = new System.Diagnostics.Process())
            {
                // The helper is picked by bX64 and must sit beside the application; if Start
                // fails, the exception is not caught here.
                process.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + (bX64 ? "\\PxyTesterGetPath64.exe" : "\\PxyTesterGetPath32.exe");
                process.StartInfo.Arguments = string.Format("-getprocesspath {0}", pid);
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();

                // ReadToEnd waits until the helper closes its output, so a helper that hangs also
                // blocks this call.
                var nameString = process.StandardOutput.ReadToEnd().Trim();
                // Accepts only output shaped like a drive-letter path, with ':\' at index 1 (e.g.
                // C:\app\a.exe). Anything else, including empty output, gives string.Empty.
                if (nameString.IndexOf(":\\") == 1)
                {
                    return nameString;
                }
                else
                {
                    return string.Empty;
                }
            }


        }

        /// <summary>
        /// 传入一组进程ID，获取其进程路径
        /// </summary>
        /// <param name="pidArray"></param>
        /// <returns></returns>
        public static string[] GetProcessPathByPidArray(int[] pidArray, bool bX64)
        {
            using (System.Diagnostics.Process process = new System.Diagnostics.Process())
            {
                process.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + (bX64 ? "\\PxyTesterGetPath64.exe" : "\\PxyTesterGetPath32.exe");
                // Pids are joined with '|', e.g. {12, 34} becomes -getprocesspath2 12|34.
                process.StartInfo.Arguments = "-getprocesspath2 " + string.Join("|", pidArray);
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();

                string[] nameStringArray = process.StandardOutput.ReadToEnd().Trim().Split('|');
                // Results match pids by position, so a count mismatch discards the whole reply and
                // returns an empty array.
                if (nameStringArray.Length == pidArray.Length)
                {
                    return nameStringArray;
                }
                else
                {
                    return new string[0];
                }
            }
        }
    }
}
