/*
 * Writes log lines to a single ASCII file and rolls it over once it passes a size limit. Recreate
 * both opens the file and performs the rollover. It moves an existing file into a per-day folder
 * under the backup path, then creates a fresh file at the same path. WriteLine checks the stream
 * position after each line and calls Recreate once it passes MaxSize. Idle flushes only when
 * something was written since the last flush.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace Logging
{
    public class FileChannel : LogChannel
    {
        /// <summary>
        /// Null before the first open and after Close; WriteLine reopens the file when it finds it
        /// null.
        /// </summary>
        StreamWriter sw;
        string PathFile;
        string BackupPath;
        long MaxSize;
        bool dirty_;

		public FileChannel(string path_file, long max_size, string backup_path)
        {
            PathFile = path_file;
            BackupPath = backup_path;
            MaxSize = max_size;
            Recreate();
		}
		void Recreate()
        {
            bool to_recreate = false;
            // A live writer means a rollover, so the end of the old file is marked before it is
            // closed and the new file can point back to it.
            if( sw != null) {
                sw.WriteLine("-- Max size reached, to be continued --");
                Close();
                to_recreate = true;
            }
            String backup_fname = "";

            // On Windows, file can be renamed even when someone is still watching/reading it.
            // So, we need just rename it somehow
            if (File.Exists( PathFile)) {
                string mydate = String.Format("{0:yyyyMMdd}", DateTime.Now);
                string curr_bkp_dir = Path.Combine( BackupPath, mydate);
                Directory.CreateDirectory(curr_bkp_dir);

                // With PathFile qm.log at 14:30:05 the backup becomes
                // BackupPath/yyyyMMdd/qm.143005.log, with the day folder named by the yyyyMMdd
                // format.
                backup_fname = Path.Combine(curr_bkp_dir, Path.GetFileNameWithoutExtension(PathFile) );
                backup_fname += String.Format(".{0:HHmmss}{1}", DateTime.Now, Path.GetExtension(PathFile));
                // Up to 30 attempts 100 ms apart, about three seconds in all, retrying after each
                // IOException from the move.
                for(int tries=0; tries<30; ++tries) {
                    try {
                        File.Move(PathFile,backup_fname);
                    } catch ( IOException ) {
                        Thread.Sleep(100);
                        continue;
                    }
                    break;
                }
            }
            FileStream? fs = null;
            for(int tries=0; tries<30; ++tries) {
                try {
                    fs = new FileStream(PathFile, FileMode.Create, FileAccess.Write);
                    if( fs != null)
                        break;
                } catch ( IOException) {
                    Thread.Sleep(100);
                }
            }
            if( fs == null)
                throw new Exception("Can not create log file '" + PathFile + "'");
            // An ASCII encoding means any character outside that range is written as a replacement
            // character, not as its original bytes.
            sw = new StreamWriter( fs, Encoding.ASCII);
            if( to_recreate && backup_fname.Length > 0) {
                sw.WriteLine("-- Continues file '{0}' --", backup_fname);
            }
            dirty_ = true;
		}
		public void WriteLine(string s)
        {
			if (sw == null) Recreate();
			if(sw != null) {
                dirty_ = true;
		    	sw.WriteLine(s);
                if (sw.BaseStream.Position > MaxSize) {
	                Recreate();
                }
            }
		}
		public void Close()
        {
			if (sw != null) {
                sw.Flush();
                sw.Dispose();
				sw = null;
            }
		}
        public void Idle()
        {
            if (sw!=null && dirty_) {
                sw.Flush();
                dirty_ = false;
            }
        }
    }
}
