/*
 * Platform file access: the root path lookup and deleting a file by name.
 */
namespace Inventur.Services
{
    public interface IFileService
    {
        string GetRootPath();
        void DeleteFile(string filename);
    }
}
