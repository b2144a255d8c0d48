/*
 * Copies the files that sit directly inside srcDir\folderName into trgDir\folderName, creating the
 * target folder when needed and overwriting files already there. Subfolders are not copied. It
 * returns false without copying when srcDir or its named subfolder does not exist.
 */
using System.IO;

namespace com.mivenia.framework.common.files
{
    public static class CopyHelper
    {
        public static bool CopyFolderFlat(this string srcDir, string trgDir, string folderName)
        {
            if(string.IsNullOrEmpty(srcDir)||!Directory.Exists(srcDir)) return false;
            string partSrcDir = Path.Combine(srcDir, folderName);
            if (string.IsNullOrEmpty(partSrcDir) || !Directory.Exists(partSrcDir)) return false;
            string partTrgDir = Path.Combine(trgDir, folderName);
            if (!Directory.Exists(partTrgDir))   Directory.CreateDirectory(partTrgDir);

            foreach (string file in Directory.GetFiles(partSrcDir))
            {

                string result = file.Replace(partSrcDir, partTrgDir);

                File.Copy(file, result, true);
            }
            return true;
        }
    }
}
