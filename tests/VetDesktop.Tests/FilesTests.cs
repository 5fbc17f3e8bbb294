/*
 * Uploads two files under one label and one under another. It then expects the first label's list
 * to hold just its two files, in upload order and with the stored names the upload returned. The
 * first file's link, built from fileWebPage, Path and Name, must serve the uploaded bytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Refit;
using VetDesktop.api;
using Xunit;

namespace VetDesktop.Tests
{
    public class FilesTests
    {
        [Fact]
        public void UploadedFilesAreListedByLabelAndServedAtTheirLinks()
        {
            TestServer.SignIn();
            string token = VetService.Session.Token;
            byte[] analysis = Encoding.UTF8.GetBytes("Общий анализ крови");
            var parts = new List<ByteArrayPart>
            {
                new ByteArrayPart(analysis, "анализ крови.txt", null),
                new ByteArrayPart(new byte[] { 1, 2, 3 }, "snimok.png", null)
            };

            var uploaded = VetService.Instance.UploadFiles(parts, "client_1", token).Result;
            // A file under a second label, which must not show up in the first label's list.
            VetService.Instance.UploadFiles(new List<ByteArrayPart> { new ByteArrayPart(new byte[] { 9 }, "other.txt", null) }, "client_2", token).Wait();
            var listed = VetService.Instance.FileListByLabel("client_1", token).Result;

            Assert.Equal(new[] { "анализ крови.txt", "snimok.png" }, listed.Select(f => f.Filename));
            Assert.Equal(uploaded.Select(f => f.Name), listed.Select(f => f.Name));
            string link = VetService.fileWebPage + listed[0].Path + listed[0].Name;
            Assert.Equal(analysis, new HttpClient().GetByteArrayAsync(link).Result);
        }
    }
}
