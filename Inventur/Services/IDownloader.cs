/*
 * Platform service that downloads a URL into a target file and returns a bool result.
 */
using System.Threading.Tasks;

namespace Inventur.Services
{
    public interface IDownloader
    {
        Task<bool> DownloadFile(string url, string targetFile);
    }
}
