// Stand-in for Spire.Doc, which no registry here serves: the members the program's Word exports
// call, over DocumentFormat.OpenXml. A template is loaded by its content (a Word package, whatever
// its extension), its placeholders are replaced in the body, headers and footers even where Word
// has split them across runs, and the result is saved as a .docx.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc
{
    public enum FileFormat
    {
        Docx
    }

    public class Document
    {
        private MemoryStream stream;
        private WordprocessingDocument document;

        public void LoadFromFile(string fileName)
        {
            stream = new MemoryStream();
            stream.Write(File.ReadAllBytes(fileName));
            document = WordprocessingDocument.Open(stream, true);
        }

        /// <summary>
        /// Replaces every match within a paragraph and returns how many there were.
        /// </summary>
        public int Replace(string matchString, string newValue, bool caseSensitive, bool wholeWord)
        {
            ArgumentNullException.ThrowIfNull(newValue);
            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var part = document.MainDocumentPart;
            var roots = new OpenXmlPartRootElement[] { part.Document }
                .Concat(part.HeaderParts.Select(p => p.Header))
                .Concat(part.FooterParts.Select(p => p.Footer));
            return roots.SelectMany(r => r.Descendants<Paragraph>()).ToList()
                .Sum(p => Replace(p, matchString, newValue, comparison, wholeWord));
        }

        /// <summary>
        /// The paragraph's text is read as one string; a match's characters are taken out of the
        /// runs that hold them and the new value is put in the first of them.
        /// </summary>
        private static int Replace(Paragraph paragraph, string match, string value, StringComparison comparison, bool wholeWord)
        {
            var texts = paragraph.Descendants<Text>().ToList();
            int count = 0;
            for (int from = 0; ; count++)
            {
                string all = string.Concat(texts.Select(t => t.Text));
                int at = all.IndexOf(match, from, comparison);
                while (at >= 0 && wholeWord && !(IsBoundary(all, at - 1) && IsBoundary(all, at + match.Length)))
                    at = all.IndexOf(match, at + 1, comparison);
                if (at < 0) return count;

                int start = 0, end = at + match.Length;
                bool first = true;
                foreach (var text in texts)
                {
                    int length = text.Text.Length;
                    int cutFrom = Math.Max(at, start) - start, cutTo = Math.Min(end, start + length) - start;
                    if (cutFrom < cutTo)
                    {
                        text.Text = text.Text[..cutFrom] + (first ? value : "") + text.Text[cutTo..];
                        text.Space = SpaceProcessingModeValues.Preserve;
                        first = false;
                    }
                    start += length;
                }
                from = at + value.Length;
            }
        }

        private static bool IsBoundary(string text, int index)
        {
            return index < 0 || index >= text.Length || !(char.IsLetterOrDigit(text[index]) || text[index] == '_');
        }

        public void SaveToFile(string fileName, FileFormat fileFormat)
        {
            document.Clone(fileName).Dispose();
        }

        // A template that failed to load leaves nothing, or only the stream, to release.
        public void Close()
        {
            document?.Dispose();
            stream?.Dispose();
        }
    }
}
