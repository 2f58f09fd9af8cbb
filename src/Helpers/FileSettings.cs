/*
 * Saves uploaded files under wwwroot/Files/folderName with generated names and removes them by
 * name. UploadFile returns the name callers store so that DeleteFile can find the same file later.
 */
namespace landing.PL.Helpers
{
    public static class FileSettings
    {
        public static string UploadFile(IFormFile file, string folderName)
        {
            string folderPath = Path.Combine("wwwroot", "Files", folderName);
            Directory.CreateDirectory(folderPath);
            // Only the extension is kept from the upload, so a.png becomes a new GUID followed by
            // .png.
            string fileName = $"{Guid.NewGuid()}{Path.GetExtension(file.FileName)}";
            using var stream = new FileStream(Path.Combine(folderPath, fileName), FileMode.Create);
            file.CopyTo(stream);
            return fileName;
        }
        public static void DeleteFile(string fileName, string folderName)
        {
            // The path is relative, so it resolves against the working directory. A missing file
            // is skipped, not an error.
            string filePath = Path.Combine("wwwroot", "Files", folderName, fileName);
            if (File.Exists(filePath))
                File.Delete(filePath);
        }
    }
}
