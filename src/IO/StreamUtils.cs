/*
 * Opens file streams, retrying while another process holds the file.
 */
using System.IO;
using System.Threading;

namespace TigerSwLoadUtils.IO
{
    public static class StreamUtils
    {
        /// <summary>
        /// Opens the file, retrying after delayMs while it is locked; the last IOException is
        /// thrown when the retries run out.
        /// </summary>
        public static FileStream GetFileStream(string path, FileMode mode, FileAccess access, FileShare share, int retries, int delayMs)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(path, mode, access, share);
                }
                catch (IOException)
                {
                    if (attempt >= retries)
                    {
                        throw;
                    }

                    Thread.Sleep(delayMs);
                }
            }
        }
    }
}
