// Stand-in for the Windows program explorer.exe, which Main.cs ("Печать") starts with the path of
// the printed page. It opens nothing: it writes the path it received to the standard output and
// ends with 1 when that file is not there.
using System;
using System.IO;

namespace Explorer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string file = string.Join(" ", args);
            Console.WriteLine(file);
            return File.Exists(file.Replace('\\', Path.DirectorySeparatorChar)) ? 0 : 1;
        }
    }
}
