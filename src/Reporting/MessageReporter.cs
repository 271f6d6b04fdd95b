/*
 * Shows user messages and errors in Windows Forms message boxes, and can email an error report.
 * The three Report overloads are the entry points. One picks the caption and icon from a
 * MessageType, and one appends a formatted exception to a message. The third looks up an ErrorCode
 * by method name in a Hashtable the caller supplies, shows it or a fallback text, and can then ask
 * whether to send a report. On OK, the report body is built from assembly version lines, the
 * formatted error code and the formatted exception, and passed to Email.SendMail.
 */
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using TigerSwLoadUtils.IO;
using TigerSwLoadUtils.ErrorCodes;

namespace TigerSwLoadUtils.Reporting
{
    public static class MessageReporter
    {
        /// <summary>
        /// Chooses the caption and icon used by Report(string, MessageType).
        /// </summary>
        public enum MessageType
        {
            Info,
            Warning,
            Error
        }

        #region private methods

        /// <summary>
        /// Builds tab-indented text from the exception's message, source, optional target site, any
        /// Data entries and stack trace. It is used both in message boxes and in the email body.
        /// Only this exception is written; inner exceptions are not walked.
        /// </summary>
        private static string GetExceptionAsString(Exception exc)
        {
            StringBuilder exceptionText = new StringBuilder();

            exceptionText.AppendLine("Exception:");
            exceptionText.AppendLine(string.Empty);
            exceptionText.AppendLine("\tMessage: " + exc.Message);
            exceptionText.AppendLine("\tSource: " + exc.Source);

            // TargetSite can be null, and the line is then left out.
            if (exc.TargetSite != null)
                exceptionText.AppendLine("\tTargetSite: " + exc.TargetSite);

            // The Data header is written only when there are entries, so an empty dictionary adds
            // nothing.
            if (exc.Data != null && exc.Data.Count > 0)
            {
                exceptionText.AppendLine(string.Empty);
                exceptionText.AppendLine("\tData:");
                exceptionText.AppendLine(string.Empty);

                foreach (DictionaryEntry entry in exc.Data)
                {
                    exceptionText.AppendLine("\t\tThe key is " + entry.Key + " and the value is " + entry.Value);
                }

                exceptionText.AppendLine(string.Empty);
            }

            exceptionText.AppendLine("\tStack trace:");
            exceptionText.AppendLine(string.Empty);
            exceptionText.AppendLine("\t\t" + exc.StackTrace);

            return exceptionText.ToString();
        }

        /// <summary>
        /// Returns the entry stored under methodName, or null when there is none; the caller uses
        /// null to choose its fallback text. Values are cast to ErrorCode, so the table must hold
        /// ErrorCode objects under these keys.
        /// </summary>
        private static ErrorCode GetErrorCode(string methodName, Hashtable errorCodes)
        {
            ErrorCode errorCode = null;

            if (errorCodes.ContainsKey(methodName))
                errorCode = (ErrorCode)errorCodes[methodName];

            return errorCode;
        }

        /// <summary>
        /// With toEmailBody true, adds an "Error:" header and a tab before each line to match the
        /// other email sections. For example, number 12 with description "X" gives "Error:", a
        /// blank line, "\tCode: 12" and "\tDescription: X". For a null error code the result is
        /// only the header, or an empty string when toEmailBody is false.
        /// </summary>
        private static string GetErrorCodeAsString(ErrorCode errorCode, bool toEmailBody)
        {
            StringBuilder codeText = new StringBuilder();

            if (toEmailBody)
            {
                codeText.AppendLine("Error:");
                codeText.AppendLine(string.Empty);
            }

            if (errorCode != null)
            {
                string errorCodeText = "Code: " + errorCode.ErrorNumber;

                if (toEmailBody)
                    errorCodeText = errorCodeText.Insert(0, "\t");

                codeText.AppendLine(errorCodeText);

                // The description line is left out when the description is empty.
                if (!string.IsNullOrEmpty(errorCode.Description))
                {
                    string errorCodeDescriptionText = "Description: " + errorCode.Description;

                    if (toEmailBody)
                        errorCodeDescriptionText = errorCodeDescriptionText.Insert(0, "\t");

                    codeText.AppendLine(errorCodeDescriptionText);
                }
            }

            return codeText.ToString();
        }

        /// <summary>
        /// Writes one line per entry, version first and then name, separated by tabs; this is the
        /// same layout as VersionInfo.ToString.
        /// </summary>
        private static string GetVersionInfosAsString(List<VersionInfo> versionInfos)
        {
            StringBuilder versionInfosText = new StringBuilder();

            versionInfosText.AppendLine("Assembly versions:");
            versionInfosText.AppendLine(string.Empty);

            foreach (VersionInfo verInfo in versionInfos)
            {
                versionInfosText.AppendLine("\t" + verInfo.AssemblyVersionStringPresentation + "\t" + verInfo.AssemblyName);
            }

            return versionInfosText.ToString();
        }

        /// <summary>
        /// Only OK sends the report; Cancel or closing the box does nothing.
        /// </summary>
        private static void PromptToSendErrorReport(string methodName, Exception exc, ErrorCode errorCode)
        {
            string caption = "Send error report";
            string prompt = "Would you like to send prefilled error report via default email client?";

            MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
            MessageBoxIcon icon = MessageBoxIcon.Question;

            DialogResult userSelection = MessageBox.Show(prompt, caption, buttons, icon);

            if (userSelection == DialogResult.OK)
            {
                SendErrorReport(methodName, exc, errorCode);
            }
        }

        /// <summary>
        /// The subject puts the method name in brackets. Body sections follow a fixed order:
        /// versions, error code, exception. A section is skipped when its source is missing, so a
        /// report with neither code nor exception holds at most the version list.
        /// </summary>
        private static void SendErrorReport(string methodName, Exception exc, ErrorCode errorCode)
        {
            List<string> sendTo = new List<string>();
            sendTo.Add("error.reports@mail.example");

            string emailSubject = "[" + methodName + "] error report";

            StringBuilder emailBody = new StringBuilder();

            // The version section is added only when the list is non-empty.
            AssemblyUtils asmUtils = new AssemblyUtils();
            if (asmUtils != null && asmUtils.VersionInfos != null && asmUtils.VersionInfos.Count > 0)
                emailBody.AppendLine(GetVersionInfosAsString(asmUtils.VersionInfos));

            if (errorCode != null)
            {
                emailBody.AppendLine(string.Empty);
                emailBody.AppendLine(GetErrorCodeAsString(errorCode, true));
            }

            if (exc != null)
            {
                emailBody.AppendLine(string.Empty);
                emailBody.AppendLine(GetExceptionAsString(exc));
            }

            // No cc list and no log file path are passed; the report goes to the single recipient
            // added above.
            Email.SendMail(sendTo, /*cc*/null, emailSubject, emailBody.ToString(), /*logFilePath*/ null);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Any value outside the three cases keeps an empty caption and no icon, but the message is
        /// still shown.
        /// </summary>
        public static void Report(string message, MessageType type)
        {
            string caption = string.Empty;
            MessageBoxIcon icon = MessageBoxIcon.None;
            MessageBoxButtons buttons = MessageBoxButtons.OK;

            switch (type)
            {
                case MessageType.Info:
                    caption = "Info";
                    icon = MessageBoxIcon.Asterisk;
                    break;
                case MessageType.Warning:
                    caption = "Warning";
                    icon = MessageBoxIcon.Exclamation;
                    break;
                case MessageType.Error:
                    caption = "Error";
                    icon = MessageBoxIcon.Hand;
                    break;
                default:
                    break;
            }

            MessageBox.Show(message, caption, buttons, icon);
        }

        /// <summary>
        /// Always shown as an error. The exception text is appended only when exc is not null.
        /// </summary>
        public static void Report(string message, Exception exc)
        {
            StringBuilder text = new StringBuilder();

            text.AppendLine(message);

            if (exc != null)
            {
                text.AppendLine(string.Empty);
                text.AppendLine(GetExceptionAsString(exc));
            }

            MessageBox.Show(text.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// The error box is shown first and the send prompt comes after it is dismissed. When no
        /// entry matches methodName, the text names the method instead of a code, and a report sent
        /// then has no error-code section.
        /// </summary>
        public static void Report(string methodName, Exception exc, Hashtable errorCodes, bool promptToSendErrorReport)
        {
            ErrorCode errorCode = GetErrorCode(methodName, errorCodes);

            string errorText = string.Empty;

            if (errorCode != null)
            {
                errorText = GetErrorCodeAsString(errorCode, false);
            }
            else
            {
                //exception was thrown from some other module, but this module is still used for reporting
                errorText = "Error code not available! Exception was thrown by " + methodName + " method.";
            }

            MessageBox.Show(errorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            if (promptToSendErrorReport)
            {
                PromptToSendErrorReport(methodName, exc, errorCode);
            }
        }

        #endregion
    }
}
