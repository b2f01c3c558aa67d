/*
 * Common base; each strategy reads the size argument differently.
 */
namespace TxtFileCutApart
{
    public abstract class TxtFileCutApart
    {
        public abstract void FileCut(string sourcePath, string targetFolder, long size);
    }
}
