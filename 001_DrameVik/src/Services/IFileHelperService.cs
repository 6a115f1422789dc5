/*
 * Declares local path lookup for a file in a directory, or for a single directory or an array of
 * directory names.
 */
namespace DrameVik.Services
{
    public interface IFileHelperService
    {
        string GetLocalFilePath(string filename, string directoryName);
        string GetLocalDirectoryPath(string directoryName);
        string GetLocalDirectoryPath(string[] directoryName);
    }
}
