using System;
using System.IO;

namespace BrideVan.Components.Serialization
{
    /// <summary>
    /// A write-only file stream that keeps its file under a maximum length: a write that would
    /// pass it first moves the file's content to the backup "file.1", shifting older backups to
    /// "file.2" and on, up to MaxFileCount backups, and starts the file again empty.
    /// </summary>
    public class FileStreamWithBackup : FileStream
    {
        private readonly long maxFileLength;
        private readonly int maxFileCount;

        /// <summary>
        /// Opens the file for writing, shared for reading. FileMode.Append opens or creates it and
        /// writes at its end.
        /// </summary>
        /// <param name="path">File to write</param>
        /// <param name="maxFileLength">Largest length of the file, in bytes</param>
        /// <param name="maxFileCount">Number of backups kept</param>
        /// <param name="mode">How to open the file</param>
        public FileStreamWithBackup(string path, long maxFileLength, int maxFileCount, FileMode mode)
            : base(path, mode == FileMode.Append ? FileMode.OpenOrCreate : mode, FileAccess.Write, FileShare.Read)
        {
            // Append is done by hand: a stream opened in Append mode cannot be emptied on roll over.
            if (mode == FileMode.Append)
                this.Seek(0, SeekOrigin.End);

            this.maxFileLength = maxFileLength;
            this.maxFileCount = maxFileCount;
        }

        /// <summary>
        /// True (the default): a write that passes the maximum length fills the file and goes on
        /// in the next one. False: the whole write goes to the next file.
        /// </summary>
        public bool CanSplitData { get; set; } = true;

        /// <summary>
        /// Writes the bytes, rolling the file over to a backup whenever it would pass the maximum
        /// length. A write longer than a whole file that may not be split goes to an empty file.
        /// </summary>
        public override void Write(byte[] array, int offset, int count)
        {
            while (this.Position + count > this.maxFileLength)
            {
                long room = Math.Max(0, this.maxFileLength - this.Position);

                if (this.CanSplitData && room > 0)
                {
                    base.Write(array, offset, (int)room);
                    offset += (int)room;
                    count -= (int)room;
                }
                else if (this.Position == 0)
                {
                    break;
                }

                this.RollOver();
            }

            base.Write(array, offset, count);
        }

        /// <summary>
        /// Shifts the backups up by one, dropping the oldest, copies the file to "file.1" and
        /// empties it.
        /// </summary>
        private void RollOver()
        {
            this.Flush();

            if (this.maxFileCount > 0)
            {
                File.Delete(this.BackupPath(this.maxFileCount));

                for (int i = this.maxFileCount - 1; i >= 1; i--)
                {
                    if (File.Exists(this.BackupPath(i)))
                        File.Move(this.BackupPath(i), this.BackupPath(i + 1));
                }

                using (FileStream source = new FileStream(this.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (FileStream backup = new FileStream(this.BackupPath(1), FileMode.CreateNew, FileAccess.Write))
                {
                    source.CopyTo(backup);
                }
            }

            this.SetLength(0);
            this.Seek(0, SeekOrigin.Begin);
        }

        private string BackupPath(int number)
        {
            return this.Name + "." + number;
        }
    }
}
