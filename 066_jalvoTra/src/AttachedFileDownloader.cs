/*
 * Copies every file attached to one record of a table into the temp folder and removes them again
 * on Dispose. The constructor does all the downloading, so Filenames is filled as soon as the
 * object exists. Each file gets its own new GUID-named directory, so two attachments with the same
 * file name land in separate directories. Use it in a using block so the files and their
 * directories are deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace jalvoTra
{
    /// <summary>
    /// Henter alle filer der er vedhæftet et record i en tabel til temp mappen, og sletter filerne når der kaldes Dispose
    /// </summary>
    public class AttachedFileDownloader : IDisposable
    {
        private string _tableName;
        private int _recordID;

        public IEnumerable<string> Filenames
        {
            get { return _filenames;}
        }
        private List<string> _dirnames = new List<string>();

        private List<string> _filenames = new List<string>();

        public AttachedFileDownloader(string tableName, int recordID)
        {
            _tableName = tableName;
            _recordID = recordID;

            DownloadAllFiles(tableName, recordID);
        }

        private void DownloadAllFiles(string tableName, int recordID)
        {
            // Grouping by file name and name bytes gives one row per distinct file, and MAX(ID)
            // picks the highest ID of each group, so a file attached several times is downloaded
            // once; only rows of the logged-in WLOperatorID are read.
            string SQLquery = @"  SELECT MAX(ID) as ID, FileName
		                      FROM jalvoTraAttachedFiles
		                     WHERE TableName = @TableName
		                       AND RecordId = @RecordID
		                       AND WLOperatorID = @WLO
	                      GROUP BY FileName, FileNameBytes";

            DataTable queryResults = MDIMain.GetDataTable(SQLquery, "@TableName", "@RecordID", "@WLO", tableName, recordID, Helper.loginResult.System.WLOperatorId);

            foreach (DataRow row in queryResults.Rows)
            {
                string tempdir = GetNewTempDir();
                _dirnames.Add(tempdir);

                string tempFile = Path.Combine(tempdir, row["FileName"].ToString());

                // The path returned by Helper.DownloadFile, not the one requested, is stored and
                // later deleted.
                tempFile = Helper.DownloadFile((int)row["id"], null, tempFile, "jalvoTraAttachedFiles");
                _filenames.Add(tempFile);
            }
        }

        private static string GetNewTempDir()
        {
            string newDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(newDir);
            return newDir;
        }

        public void Dispose()
        {
            // Files go first because Directory.Delete without the recursive flag only removes an
            // empty directory.
            foreach (string file in _filenames)
            {
                File.Delete(file);
            }

            foreach (string file in _dirnames)
            {
                Directory.Delete(file);
            }
        }
    }
}
