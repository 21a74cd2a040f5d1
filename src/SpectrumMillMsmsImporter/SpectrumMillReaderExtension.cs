/*
 * Declares two MEF exports. One is an importer that lets the user pick Spectrum Mill summary files
 * and returns their hits as export-format dictionaries. The other is an exporter factory that asks
 * for a folder and returns a PKL writer into it. The importer's MsmsExportMethod metadata names
 * the exporter's Identifier, which links the two.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MsmsImportExport;
using Nonlinear.Extensibility;

namespace SpectrumMillMsmsImporter
{
    /// <summary>
    /// Extend LCMS Solution to interact with SpectrumMill msms search results files
    /// </summary>
    public static class SpectrumMillReaderExtension
    {
        [ExportMetadata("MsmsExportMethod", "SpectrumMillPklMsmsExporter")]
        [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod")]
        [ExportMetadata("Identifier", "SpectrumMill")]
        [ExportMetadata("Title", "SpectrumMill (*.tsv & .pkl)")]
        public static IEnumerable<IDictionary<string, object>> ImportSearchResults()
        {
            using (var openDialog = new OpenFileDialog())
            {
                openDialog.Filter = "SpectrumMill tag summary (*.tsv)|*.tsv|All files (*.*)|*.*";
                openDialog.Multiselect = true;
                openDialog.SupportMultiDottedExtensions = true;
                openDialog.Title = "Import search results";
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    var hits = new List<IDictionary<string, object>>();
                    foreach (var fileName in openDialog.FileNames)
                    {
                        var info = new FileInfo(fileName);
                        using (var fileStream = info.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
                        using (var reader = new StreamReader(fileStream))
                        {
                            // The hits are copied into the list while the file is still open;
                            // ReadHits is lazy, so it must be fully enumerated inside these using
                            // blocks.
                            hits.AddRange(from h in SpectrumMillReader.ReadHits(reader)
                                              select h.ToExportFormat());
                        }
                    }
                    return hits;
                }
                // Cancelling the dialog returns null rather than an empty list.
                return null;
            }
        }

        [ExportMetadata("Identifier", "SpectrumMillPklMsmsExporter")]
        [Export("Nonlinear.Rothbury.Lcms.MsmsExportMethod")]
        public static IExtensibilityDataWriter CreateExporter()
        {
            using (var folderDialog = new FolderBrowserDialog())
            {
                folderDialog.ShowNewFolderButton = true;
                folderDialog.Description = "Choose folder for .pkl files.\r\nNOTE .pkl files within the selected folder may be overwritten.";
                if (folderDialog.ShowDialog() != DialogResult.OK)
                {
                    // Unlike the importer, cancelling here throws rather than returning null.
                    throw new InvalidOperationException("Export was canceled.");
                }
                var directory = new DirectoryInfo(folderDialog.SelectedPath);
                // Only the chosen path is kept, so disposing the dialog afterwards does not affect
                // the writer.
                return new PklWriter(new WriteToFolderStreamCreator(directory));
            }
        }
    }
}
