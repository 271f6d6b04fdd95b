/*
 * Checks that the network and a remote update location are reachable. When a check fails, a
 * Retry/Cancel box repeats the check until it succeeds or the user gives up. It also offers an
 * OK/Cancel prompt about sending an error report. The class keeps no state.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace TigerSwLoadUtils.Prompts
{
    public static class PromptUtils
    {
        #region private methods

        /// <summary>
        /// The Retry/Cancel result drives the loop in IsNetworkAvailable.
        /// </summary>
        private static DialogResult PromptToConnectNetwork()
        {
            string caption = "Connect network";
            
            StringBuilder promptText = new StringBuilder();
            promptText.Append("Network connection not available! Please connect to network and try again.");

            MessageBoxIcon icon = MessageBoxIcon.Exclamation;
            MessageBoxButtons buttons = MessageBoxButtons.RetryCancel;

            return MessageBox.Show(promptText.ToString(), caption, buttons, icon);
        }

        /// <summary>
        /// The Retry/Cancel result drives the loop in IsURLAvailable; the url is shown in the text.
        /// </summary>
        private static DialogResult PromptToMakeURLAvailable(string url)
        {
            string caption = "Connect to remote update location";

            StringBuilder promptText = new StringBuilder();
            promptText.Append("Remote update location " + url + " is not available! Please make sure that remote location is available and try again.");

            MessageBoxIcon icon = MessageBoxIcon.Exclamation;
            MessageBoxButtons buttons = MessageBoxButtons.RetryCancel;

            return MessageBox.Show(promptText.ToString(), caption, buttons, icon);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns true at once when a network is available. Otherwise Retry checks again and
        /// leaves the loop on success, while any other result, such as Cancel or closing the box,
        /// returns false. The prompt repeats for as long as the user keeps choosing Retry without
        /// success.
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            if (NetworkInterface.GetIsNetworkAvailable() == true)
                return true;

            while (true)
            {
                DialogResult option = PromptToConnectNetwork();

                if (option == DialogResult.Retry)
                {
                    if (NetworkInterface.GetIsNetworkAvailable() == true)
                        break;
                }
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same retry loop as IsNetworkAvailable, but the check is Directory.Exists, so
        /// url is treated as a directory path such as a network share.
        /// </summary>
        public static bool IsURLAvailable(IWin32Window owner, string url)
        {
            if (Directory.Exists(url) == true)
                return true;

            while (true)
            {
                DialogResult option = PromptToMakeURLAvailable(url);

                if (option == DialogResult.Retry)
                {
                    if (Directory.Exists(url) == true)
                        break;
                }
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the raw dialog result; the caller decides what OK means.
        /// </summary>
        public static DialogResult SendErrorReportViaEmail()
        {
            string title = "Send error report";
            string prompt = "Would you like to save log file and send it to the application developer with prefilled error report via default email client?";

            MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
            MessageBoxIcon icon = MessageBoxIcon.Question;

            DialogResult result = MessageBox.Show(prompt, title, buttons, icon);

            return result;
        }

        #endregion
    }
}
