/*
 * Splits a file into a requested number of byte-for-byte parts, each about the total length
 * divided by that number, named name_1.ext, name_2.ext and so on in the target folder. One reader
 * is shared across all parts. Each part opens its own writer, copies through a 1 MB buffer, and is
 * closed once its quota is reached.
 */
using System;
using System.IO;

namespace TxtFileCutApart
{
    public class TxtFileCutApartFileCount : TxtFileCutApart
    {
        public override void FileCut(string sourcePath, string targetFolder, long fileCount)
        {
            if (fileCount <= 0)
            {
                return;
            }

            FileInfo fileInfo = new FileInfo(sourcePath);
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(fileInfo.Name);
            long totalSize = fileInfo.Length; //原始文件大小
            FileStream inStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader binaryReader = new BinaryReader(inStream);

            int bufferSize = 1048576; // 2^20 = 1MB
            // Rounding up keeps the part count at or below fileCount: 10 bytes into 3 parts gives
            // a quota of 4, so parts of 4, 4 and 2 bytes.
            long currentPartSize = Convert.ToInt64(Math.Ceiling(totalSize / Convert.ToDouble(fileCount)));  //大致按总大小/fileCount确定当前处理的分片大小

            byte[] buffer = new byte[bufferSize];
            int bytesRead = 0;
            int currentPartIndex = 1; //存储文件名需要
            
            long currentReadSize = 0L; // 已读取的总大小

            // 读取源文件分割
            while (currentReadSize < totalSize) //表示还有数据要处理
            {
                //处理第i个分片文件
                string targetFilePath = Path.Combine(targetFolder, $"{nameWithoutExtension}_{currentPartIndex}{fileInfo.Extension}");
                // FileMode.CreateNew throws if a part with this name already exists in the target
                // folder.
                FileStream outStream = new FileStream(targetFilePath, FileMode.CreateNew, FileAccess.Write);
                BinaryWriter binaryWriter = new BinaryWriter(outStream);

                long fileSizeHasRead = 0L; //当前分片已读取的大小
                // The count asked for is the smaller of the buffer length and what is left of this
                // part's quota, so no part holds more than currentPartSize bytes.
                while ((bytesRead = binaryReader.Read(buffer, 0, (int)Math.Min(buffer.Length, currentPartSize - fileSizeHasRead))) > 0)
                {
                    binaryWriter.Write(buffer, 0, bytesRead);
                    // currentReadSize drives the outer loop, which ends once every source byte has
                    // been written to some part.
                    currentReadSize += bytesRead;
                    fileSizeHasRead += bytesRead;

                    //当大小达到设定值时停止写入下一个分片文件,开始处理下一个分片文件
                    if (fileSizeHasRead >= currentPartSize)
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
                currentPartIndex++; //递增输出文件的编号
            }
            binaryReader?.Close();
            binaryReader?.Dispose();
            inStream?.Close();
            inStream.Dispose();
        }
    }
}
