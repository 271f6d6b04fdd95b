/*
 * Hands a prefilled message to the user's default email client: the message is written as an
 * unsent .eml draft and opened with the system's default handler, so the user can check and send it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace TigerSwLoadUtils.IO
{
    public static class Email
    {
        /// <summary>
        /// cc and attachments may be null; attachment files that don't exist are left out.
        /// </summary>
        public static void SendMail(List<string> to, List<string> cc, string subject, string body, List<string> attachments)
        {
            string boundary = "----=_Part_" + Guid.NewGuid().ToString("N");
            StringBuilder message = new StringBuilder();

            message.AppendLine("To: " + string.Join(", ", to));
            if (cc != null && cc.Count > 0)
            {
                message.AppendLine("Cc: " + string.Join(", ", cc));
            }
            message.AppendLine("Subject: " + subject);
            message.AppendLine("X-Unsent: 1");
            message.AppendLine("MIME-Version: 1.0");
            message.AppendLine("Content-Type: multipart/mixed; boundary=\"" + boundary + "\"");
            message.AppendLine();
            message.AppendLine("--" + boundary);
            message.AppendLine("Content-Type: text/plain; charset=utf-8");
            message.AppendLine("Content-Transfer-Encoding: 8bit");
            message.AppendLine();
            message.AppendLine(body);

            if (attachments != null)
            {
                foreach (string attachment in attachments)
                {
                    if (!File.Exists(attachment))
                    {
                        continue;
                    }

                    message.AppendLine("--" + boundary);
                    message.AppendLine("Content-Type: application/octet-stream; name=\"" + Path.GetFileName(attachment) + "\"");
                    message.AppendLine("Content-Transfer-Encoding: base64");
                    message.AppendLine("Content-Disposition: attachment; filename=\"" + Path.GetFileName(attachment) + "\"");
                    message.AppendLine();
                    message.AppendLine(Convert.ToBase64String(File.ReadAllBytes(attachment), Base64FormattingOptions.InsertLineBreaks));
                }
            }

            message.AppendLine("--" + boundary + "--");

            string draftPath = Path.Combine(Path.GetTempPath(), "ErrorReport_" + Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(draftPath, message.ToString(), new UTF8Encoding(false));

            // Mono's shell execute does not open documents on Linux, so there the desktop's default
            // handler, xdg-open, is called directly.
            bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
            ProcessStartInfo startInfo = unix ? new ProcessStartInfo("xdg-open", "\"" + draftPath + "\"") : new ProcessStartInfo(draftPath);
            startInfo.UseShellExecute = !unix;
            Process.Start(startInfo);
        }
    }
}
