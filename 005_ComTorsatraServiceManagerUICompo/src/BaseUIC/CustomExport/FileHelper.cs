using System.IO;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// Checks a file before it is overwritten.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Null when the file can be opened for writing; otherwise the reason, for instance that another
        /// program holds it open.
        /// </summary>
        public static string GetFileOpenErrorMessage(string fileName)
        {
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return null;
                }
            }
            catch (IOException e)
            {
                return $"The file {fileName} cannot be written: {e.Message}";
            }
            catch (System.UnauthorizedAccessException e)
            {
                return $"The file {fileName} cannot be written: {e.Message}";
            }
        }
    }
}
