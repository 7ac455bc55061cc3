/*
 * Turns a Document's name and output folder into a file path that can be written: the name is
 * stripped of invalid characters, the folder is created when needed, and an existing file is
 * either deleted or avoided with a numbered name. CreateOutputFilePath drives this and uses the
 * private helpers for the folder check, lock detection and renaming.
 */
using System;
using System.IO;
using DocumentHelper;

namespace jalvoTra.DocumentGenerator
{
    public static class DocumentFileHelper
    {
        /// <summary>
        /// Public and mutable, so a change here alters what every later RemoveInvalidCharacters
        /// call strips.
        /// </summary>
        public static string invalidCharacters = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

        /// <summary>
        /// Removes each invalid character wherever it occurs, e.g. "Note: 12/3" becomes "Note 123";
        /// a null name throws.
        /// </summary>
        public static string RemoveInvalidCharacters(string FileName)
        {
            string InvalidChars = invalidCharacters;

            for (int i = 0; i < InvalidChars.Length; i++)
            {
                char c = InvalidChars[i];
                FileName = FileName.Replace(c.ToString(), "");
            }

            return FileName;
        }

        public static string CreateOutputFilePath(Document document, DocumentFormatExt format)
        {
            string extension = format.ToString();
            string outputFilePath = string.Empty;
            string outputFileName = document.FileName;

            // A blank name falls back to a new GUID, so a file name always exists.
            if (string.IsNullOrWhiteSpace(outputFileName))
                outputFileName = Guid.NewGuid().ToString();

            outputFileName = RemoveInvalidCharacters(outputFileName);

            // The folder is created here if missing; when it is blank or cannot be created, the
            // file goes beside the executable.
            if (IsValidPath(document.OutputFolderPath))
            {
                //Make sure there is a "\" in the end of the path
                if (!document.OutputFolderPath.EndsWith(@"\"))
                    document.OutputFolderPath = document.OutputFolderPath + @"\";

                outputFilePath = string.Format(document.OutputFolderPath + "{0}.{1}", outputFileName, extension);
            }
            else
            {
                string exePath = DocumentCommon.GetMainDir();

                outputFilePath = Path.Combine(exePath, outputFileName + "." + extension);
            }

            // With TempFileDelete, an existing file is deleted and its name reused unless another
            // handle holds it open; without it, a free numbered name is always chosen.
            if (document.TempFileDelete)
            {
                if (File.Exists(outputFilePath))
                {
                    if (!IsFileLocked(outputFilePath))
                        File.Delete(outputFilePath);
                    else
                    {
                        outputFilePath = RenameFileName(outputFilePath);
                    }
                }
            }
            else
            {
                outputFilePath = RenameFileName(outputFilePath);
            }

            return outputFilePath;
        }

        /// <summary>
        /// Leaves a free path unchanged; otherwise tries "Note(1).pdf", "Note(2).pdf" and so on in
        /// the same folder until one does not exist.
        /// </summary>
        private static string RenameFileName(string fullPath)
        {
            string path = Path.GetDirectoryName(fullPath);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fullPath);
            string extension = Path.GetExtension(fullPath);
            int cnt = 1;
            while(File.Exists(fullPath))
            {
                fullPath = string.Format(path + "\\{0}({1})" + extension, fileNameWithoutExtension, cnt);
                cnt++;
            }
            return fullPath;
        }

        /// <summary>
        /// Creates the directory as a side effect; any failure while creating it yields false.
        /// </summary>
        private static bool IsValidPath(string outputFilePath)
        {
            if (string.IsNullOrWhiteSpace(outputFilePath))
                return false;

            bool dirExists = true;
            if (!Directory.Exists(outputFilePath))
            {
                try
                {
                    Directory.CreateDirectory(outputFilePath);
                }
                catch
                {
                    dirExists = false;
                }
            }

            return dirExists;
        }

        /// <summary>
        /// Opening for read/write with no sharing fails with IOException when another handle is
        /// open, which counts as locked; other exceptions, such as access denial, reach the caller.
        /// </summary>
        private static bool IsFileLocked(string sfile)
        {
            if (!File.Exists(sfile))
                return false;

            FileInfo file = new FileInfo(sfile);
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }
    }
}
