/*
 * Keeps one process-wide temporary directory and a list of temporary files to delete. The static
 * constructor creates a new randomly named directory under the system temp path, retrying until
 * the name is not taken. Add registers a file once and Delete removes the registered files.
 * GetTempFileName only builds a path inside the directory, without creating or registering the
 * file.
 */
using System;
using System.IO;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace IxsaRen.ReportIntegration.DexAssembly.Utility
{
    class TempFiles : IDisposable
    {
        static TempFiles()
        {
        string tempPath = null;
        bool exists = false;
        do
        {
            tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
                exists = true;
            }
        }
        while (!exists);
            currentTempFiles = new TempFiles() { fileCollection = new TempFileCollection(), fileList = new List<string>(), tempDirectory = tempPath };
        }

        private static TempFiles currentTempFiles;
        private List<string> fileList;
        private TempFileCollection fileCollection;
        private string tempDirectory;

        ~TempFiles()
        {
            Dispose(true);
        }

        public static void Add(string tempFileName)
        {
            if (!currentTempFiles.fileList.Contains(tempFileName))
            {
                currentTempFiles.fileList.Add(tempFileName);
                // The false flag tells TempFileCollection not to keep the file, so Delete removes
                // it.
                currentTempFiles.fileCollection.AddFile(tempFileName, false);
            }
        }

        public static void Delete()
        {
            currentTempFiles.fileList.Clear();
            currentTempFiles.fileCollection.Delete();
        }

        public static string GetTempFileName(string fileName)
        {
            // Callers must Add the returned path themselves for Delete to remove the file.
            return Path.Combine(currentTempFiles.tempDirectory, fileName);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!String.IsNullOrEmpty(tempDirectory) && Directory.Exists(tempDirectory))
                {
                    // This non-recursive delete succeeds only on an empty directory, so files have
                    // to be deleted before disposal.
                    Directory.Delete(tempDirectory);
                }
                tempDirectory = null;
            }
        }
    }
}
