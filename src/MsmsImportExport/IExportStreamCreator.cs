using System.IO;

namespace MsmsImportExport
{
    /// <summary>
    /// Creates the stream that an exported file is written to.
    /// </summary>
    public interface IExportStreamCreator
    {
        Stream CreateExportStream(string fileName);
    }
}
