/*
 * Checks that the source file and target folder exist, chooses a splitting strategy by the
 * optional fourth argument, and times one call to its FileCut. The arguments are source path,
 * target folder, a number whose meaning depends on the strategy, and an optional kind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TxtFileCutApart
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("缺少参数。");
            }
            else if (!File.Exists(args[0]))
            {
                Console.WriteLine("分割文件不存在");
            }
            else if (!Directory.Exists(args[1]))
            {
                Console.WriteLine("分割目录不存在");
            }
            else
            {
                // Convert.ToInt64 throws on non-numeric text, and the value goes unchanged to
                // whichever strategy is chosen.
                long size = Convert.ToInt64(args[2]);
                List<string> _kind = new List<string>() { "size", "count", "row" };
                Dictionary<string, TxtFileCutApart> _txtFileCutApartList = new Dictionary<string, TxtFileCutApart>()
                {
                    {"size", new TxtFileCutApartFileSize()},
                    {"count", new TxtFileCutApartFileCount()},
                    {"row", new TxtFileCutApartRows()}
                };
                // Defaults to "size"; an unknown kind, or a fifth argument, keeps the default
                // without any message.
                string kind = _kind[0];
                if (args.Length == 4 && _kind.Contains(args[3]))
                {
                    kind = args[3];
                }
                Console.WriteLine("开始分割，请稍候……");
                Stopwatch stopWatch = new Stopwatch();
                TxtFileCutApart txtFileCutApart = _txtFileCutApartList[kind];
                stopWatch.Start();
                txtFileCutApart.FileCut(args[0], args[1], size);
                stopWatch.Stop();
                // Integer division truncates, so a run of 1999 ms prints 1s.
                Console.WriteLine($"完成,耗时:{stopWatch.ElapsedMilliseconds / 1000}s");
            }
        }
    }
}
