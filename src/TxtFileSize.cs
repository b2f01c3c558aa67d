/*
 * Splits a file into parts of a given number of megabytes, copying bytes through a 1 MB buffer
 * into name_1.ext, name_2.ext and so on in the target folder. One reader is shared across all
 * parts. Each part gets a fresh writer, closed once the part reaches the limit, and the outer loop
 * repeats until the whole source has been read.
 */
using System.IO;

namespace TxtFileCutApart
{
    /// <summary>
    /// 按大小分割
    /// </summary>
    public class TxtFileCutApartFileSize : TxtFileCutApart
    {
        public override void FileCut(string sourcePath, string targetFolder, long fileSize)
        {
            if (fileSize <= 0)
            {
                return;
            }
            FileInfo fileInfo = new FileInfo(sourcePath);
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(fileInfo.Name);
            FileStream inStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader binaryReader = new BinaryReader(inStream);

            int chunkSize = 1048576; // 2^20 = 1MB

            // fileSize counts megabytes: an argument of 5 gives a limit of 5 × 1048576 = 5242880
            // bytes.
            var maxSize = fileSize * chunkSize;
            byte[] buffer = new byte[chunkSize];
            int bytesRead = 0;
            int targetFileCnt = 1; // 目标文件序号
            long sourceFileSize = fileInfo.Length; // 源文件大小
            long readSize = 0L; // 已读取的大小

            // 读取源文件分割成小文件
            while (readSize < sourceFileSize)
            {
                string targetFilePath = Path.Combine(targetFolder, $"{nameWithoutExtension}_{targetFileCnt}{fileInfo.Extension}");
                // FileMode.CreateNew throws if a part with this name already exists.
                FileStream outStream = new FileStream(targetFilePath, FileMode.CreateNew, FileAccess.Write);
                BinaryWriter binaryWriter = new BinaryWriter(outStream);

                // 处理单个目标文件
                long fileSizeHasRead = 0L;
                // Each read asks for a full buffer, so a part is closed only after the read that
                // reaches the limit; since the limit is a whole number of buffers, a part ends
                // exactly at it unless a read returns fewer bytes than asked.
                while ((bytesRead = binaryReader.Read(buffer, 0, buffer.Length)) > 0)
                {
                    binaryWriter.Write(buffer, 0, bytesRead);
                    readSize += bytesRead;
                    fileSizeHasRead += bytesRead;
                    //当大小达到设定值时停止写入
                    if (fileSizeHasRead >= maxSize)
                    {
                        binaryWriter?.Close();
                        binaryWriter?.Dispose();
                        outStream?.Close();
                        outStream?.Dispose();
                        break;
                    }
                }
                binaryWriter?.Close();
                binaryWriter?.Dispose();
                outStream?.Close();
                outStream?.Dispose();
                targetFileCnt++; // 递增输出文件的编号
            }
            binaryReader?.Close();
            binaryReader?.Dispose();
            inStream?.Close();
            inStream.Dispose();
        }
    }
}
