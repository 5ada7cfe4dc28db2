/*
 * Downloads a URL into a local file, creating the target's directory first and reporting download
 * or URL errors as a false result instead of an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Inventur.Services;

namespace Inventur.Droid.Services
{
    public class AndroidDownloader : IDownloader
    {
        public async Task<bool> DownloadFile(string url, string targetFile)
        {
            bool downloaded = false;

            var targetDir = Path.GetDirectoryName(targetFile);

            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }

            try
            {
                using var webClient = new WebClient();

                await webClient.DownloadFileTaskAsync(new Uri(url), targetFile);
                // This is reached only if the download finished without throwing, so a malformed
                // url or a failed transfer leaves the result false.
                downloaded = true;
            }
            catch (Exception)
            {
            }

            return downloaded;
        }
    }
}
