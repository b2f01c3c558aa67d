/*
 * Runs the splitter end to end by invoking the assembly's entry point with argument arrays and
 * checking the files it writes into a fresh temporary folder. Prepare creates the source and an
 * empty target, Run captures console output, and Pieces checks the piece count and builds the
 * expected piece names. The tests cover size mode as the default, count and row modes, error
 * messages, and N of zero.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TxtFileCutApart.Tests
{
    public class ProgramTests
    {
        // 按 Program.Main 的方式运行，返回控制台输出
        static string Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(output);
            try
            {
                // The argument array is wrapped in an object[] so reflection passes it as Main's
                // single string[] parameter.
                typeof(TxtFileCutApartRows).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                // Restored in finally so a throwing Main does not leave later tests writing into
                // this StringWriter.
                Console.SetOut(original);
            }
            return output.ToString();
        }

        // 新的临时目录，内含源文件 a.txt 和空的目标目录 out
        static (string source, string target) Prepare(byte[] content)
        {
            // A random name gives each call its own folder, so no test sees another's pieces.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string target = Path.Combine(folder, "out");
            Directory.CreateDirectory(target);
            string source = Path.Combine(folder, "a.txt");
            File.WriteAllBytes(source, content);
            return (source, target);
        }

        static string[] Pieces(string target, int count)
        {
            Assert.Equal(count, Directory.GetFiles(target).Length);
            // Expected names are the source's base name plus a 1-based suffix, for example a_1.txt
            // and a_2.txt.
            return Enumerable.Range(1, count).Select(i => Path.Combine(target, $"a_{i}.txt")).ToArray();
        }

        [Fact]
        public void SizeModeIsDefaultAndCutsWholeMegabytes()
        {
            // With N=1 this 1049576-byte source should split into one full 1048576-byte piece and
            // a 1000-byte remainder.
            byte[] content = new byte[1048576 + 1000];
            new Random(1).NextBytes(content);
            var (source, target) = Prepare(content);

            Run(source, target, "1");

            string[] pieces = Pieces(target, 2);
            Assert.Equal(1048576, new FileInfo(pieces[0]).Length);
            Assert.Equal(content, pieces.SelectMany(File.ReadAllBytes).ToArray());
        }

        [Fact]
        public void CountModeWritesAsManyPiecesAsAsked()
        {
            byte[] content = Enumerable.Range(1, 10).SelectMany(i => System.Text.Encoding.UTF8.GetBytes($"line {i}\n")).ToArray();
            var (source, target) = Prepare(content);

            Run(source, target, "3", "count");

            string[] pieces = Pieces(target, 3);
            Assert.Equal(content, pieces.SelectMany(File.ReadAllBytes).ToArray());
        }

        [Fact]
        public void RowModeWritesNLinesAPiece()
        {
            string[] lines = { "1", "2", "3", "4", "5" };
            var (source, target) = Prepare(System.Text.Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n"));

            Run(source, target, "2", "row");

            string[][] pieces = Pieces(target, 3).Select(File.ReadAllLines).ToArray();
            // Five lines at two per piece give pieces of 2, 2 and 1 lines.
            Assert.Equal(new[] { 2, 2, 1 }, pieces.Select(p => p.Length));
            Assert.Equal(lines, pieces.SelectMany(p => p));
        }

        [Fact]
        public void MainReportsMissingArgumentsFileAndFolder()
        {
            var (source, target) = Prepare(new byte[] { 65 });

            Assert.Contains("缺少参数。", Run(source, target));
            Assert.Contains("分割文件不存在", Run(source + ".none", target, "1"));
            Assert.Contains("分割目录不存在", Run(source, Path.Combine(target, "none"), "1"));
            // None of the three failing runs may leave a piece behind.
            Assert.Empty(Directory.GetFiles(target));
        }

        [Fact]
        public void NoPiecesWhenNIsNotPositive()
        {
            foreach (string kind in new[] { "size", "count", "row" })
            {
                // Each mode gets a new folder, so an earlier mode's output cannot affect this
                // check.
                var (source, target) = Prepare(new byte[] { 65, 10 });

                Run(source, target, "0", kind);

                Assert.Empty(Directory.GetFiles(target));
            }
        }
    }
}
