/*
 * Splits a text file into parts of at most row lines each, reading line by line and writing
 * name_1.ext, name_2.ext and so on in the target folder. A new writer is opened when none exists
 * yet or when the current part already holds row lines.
 */
using System.IO;

namespace TxtFileCutApart
{
    /// <summary>
    /// 按行分割
    /// </summary>
    public class TxtFileCutApartRows : TxtFileCutApart
    {
        /// <summary>
        /// 按行分割文件
        /// </summary>
        /// <param name="targetFolder">目标文件夹，分割后文件放到这个文件夹下</param>
        /// <param name="row">按每行数分割文件</param>
        public override void FileCut(string sourcePath, string targetFolder, long row)
        {
            if (row <= 0)
            {
                return;
            }

            FileInfo fileInfo = new FileInfo(sourcePath);
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(fileInfo.Name);
            string readLine = "";

            // ReadLine drops each line ending and WriteLine adds the platform newline, so parts
            // use that ending whatever the source had.
            StreamReader streamReader = new StreamReader(sourcePath);
            StreamWriter streamWriter = null;
            long rowsCount = 1; // 行计数
            long targetFileCnt = 1; // 目标文件序号
            // An empty source never enters the loop, so no part file is created.
            while ((readLine = streamReader.ReadLine()) != null)
            {
                if (streamWriter == null || !(rowsCount <= row))
                {
                    streamWriter?.Close();
                    streamWriter?.Dispose();
                    string targetFilePath = Path.Combine(targetFolder, $"{nameWithoutExtension}_{targetFileCnt}{fileInfo.Extension}");
                    streamWriter = new StreamWriter(targetFilePath);
                    rowsCount = 1;
                    targetFileCnt++;
                }
                //当行数达到设定值时停止写入
                if (!(row < rowsCount))
                {
                    streamWriter.WriteLine(readLine);
                    streamWriter.Flush();
                    rowsCount++;
                }
            }
            streamWriter?.Close();
            streamWriter?.Dispose();
            streamReader?.Close();
            streamReader.Dispose();
        }
    }
}
