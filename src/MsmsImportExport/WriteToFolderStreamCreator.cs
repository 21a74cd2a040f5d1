using System;
using System.Globalization;
using System.IO;

#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// Creates each exported file in one folder.
    /// </summary>
    public class WriteToFolderStreamCreator : IExportStreamCreator
    {
        private readonly DirectoryInfo directory;

        public WriteToFolderStreamCreator(DirectoryInfo directory)
        {
            this.directory = directory;
        }

        /// <summary>
        /// A file of that name in the folder is overwritten. A file that can't be created throws
        /// MS2FileCreationException with the I/O error as its inner exception.
        /// </summary>
        public Stream CreateExportStream(string fileName)
        {
            var path = Path.Combine(directory.FullName, fileName);
            try
            {
                return new FileStream(path, FileMode.Create, FileAccess.Write);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new MS2FileCreationException(string.Format(CultureInfo.CurrentCulture, "Could not create file '{0}'", path), e);
            }
        }
    }
}
