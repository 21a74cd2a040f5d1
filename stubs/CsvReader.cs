// Stand-in for the host application's Nonlinear.Detroit.CsvParse reader: only the members this
// plug-in calls. The parsing is handed on to CsvHelper.
using System;
using System.Globalization;
using System.IO;
using CsvHelper.Configuration;

namespace Nonlinear.Detroit.CsvParse
{
    /// <summary>
    /// Reads delimited records one at a time, with fields looked up by index.
    /// </summary>
    public class CsvReader : IDisposable
    {
        private readonly CsvHelper.CsvReader reader;

        public CsvReader(TextReader textReader, bool hasHeaders, char delimiter)
        {
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = delimiter.ToString(),
                HasHeaderRecord = hasHeaders,
            };
            reader = new CsvHelper.CsvReader(textReader, configuration);
            if (hasHeaders && reader.Read())
            {
                reader.ReadHeader();
            }
        }

        /// <summary>
        /// The index of the record last read: 0 for the first record after the header.
        /// </summary>
        public long CurrentRecordIndex { get; private set; } = -1;

        /// <summary>
        /// The index of the header's column of that name, or -1 when the header lacks it.
        /// </summary>
        public int GetFieldIndex(string header)
        {
            return reader.HeaderRecord == null ? -1 : reader.GetFieldIndex(header, 0, true);
        }

        public bool ReadNextRecord()
        {
            if (!reader.Read())
            {
                return false;
            }
            CurrentRecordIndex++;
            return true;
        }

        public string this[int field] => reader.GetField(field);

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
