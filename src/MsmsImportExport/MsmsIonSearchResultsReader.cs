using System;
using System.Collections.Generic;
using System.IO;

namespace MsmsImportExport
{
    /// <summary>
    /// Reads records from a text stream.
    /// </summary>
    internal abstract class MsmsIonSearchResultsReader : IDisposable
    {
        /// <summary>
        /// The reader owns this stream. Disposing the reader disposes the stream, so callers must
        /// not use or dispose it afterwards.
        /// </summary>
        private readonly Stream stream;
  
        /// <summary>
        /// Create a reader from a text stream.
        /// </summary>
        /// <param name="stream">Text stream</param>
        protected MsmsIonSearchResultsReader(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Read an enumerable collection of TitledPeptideSearchHit from the text stream.
        /// </summary>
        /// <returns>An enumerable collection of TitledPeptideSearchHit</returns>
        public abstract IEnumerable<TitledPeptideSearchHit> ReadHits();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Subclasses holding further resources override this and call the base to release the
        /// stream.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                stream.Dispose();
            }
        }
    }
}
