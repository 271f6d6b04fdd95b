/*
 * Drives code that opens modal dialogs or mail drafts during tests. DialogAnswerer polls on a
 * Windows Forms timer for the newest modal form and closes it with the next queued answer. Drafts
 * puts the nearest stubs folder first on PATH, sets MAIL_DRAFTS to a fresh folder, and then polls
 * that folder for a written draft.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TigerSwLoadUtils.Tests
{
    /// <summary>
    /// Answers the modal dialogs that the code under test opens on this thread, one answer a
    /// dialog, and records each dialog's caption.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly Queue<DialogResult> _answers;
        /// <summary>
        /// A Windows Forms timer ticks on this thread's message loop, which a modal dialog's own
        /// loop keeps running, so answers arrive while ShowDialog blocks.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        public DialogAnswerer(params DialogResult[] answers)
        {
            _answers = new Queue<DialogResult>(answers);
            Captions = new List<string>();
            _timer.Interval = 100;
            _timer.Tick += delegate
            {
                // LastOrDefault takes the most recently opened modal form, so with nested dialogs
                // the innermost is answered first.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal);

                if (dialog != null)
                {
                    Captions.Add(dialog.Text);

                    if (BeforeAnswer != null)
                    {
                        BeforeAnswer();
                    }

                    // Setting DialogResult on a modal form closes it; once the queue is empty,
                    // every further dialog gets Cancel.
                    dialog.DialogResult = _answers.Count > 0 ? _answers.Dequeue() : DialogResult.Cancel;
                }
            };
            _timer.Start();
        }

        public List<string> Captions { get; private set; }

        public Action BeforeAnswer { get; set; }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    /// <summary>
    /// Points the email stand-in in stubs/ at a new folder and waits there for the draft it keeps.
    /// </summary>
    internal sealed class Drafts
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "drafts_" + Guid.NewGuid().ToString("N"));

        public Drafts()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }

            // Both variables change for the whole process, and prepending puts a program in stubs
            // ahead of one with the same name elsewhere on PATH.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(dir.FullName, "stubs") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("MAIL_DRAFTS", _folder);
        }

        public string WaitForDraft()
        {
            for (int i = 0; i < 100; i++)
            {
                if (Directory.Exists(_folder) && Directory.GetFiles(_folder).Length > 0)
                {
                    // The extra pause gives the writer time to finish the file; Single throws if
                    // the folder holds more than one file.
                    Thread.Sleep(100);
                    return File.ReadAllText(Directory.GetFiles(_folder).Single());
                }

                Thread.Sleep(100);
            }

            return null;
        }

        public bool HasNoDraft()
        {
            // After a fixed half second, this only checks that the folder was never created.
            Thread.Sleep(500);
            return !Directory.Exists(_folder);
        }
    }
}
