// Stand-in for the shell opening a document in the Hangul word processor
// (System.Diagnostics.Process.Start(string)); Mono's shell-open fails here. Like the shell it
// fails for a missing file; else it prints one line naming the document. Compiled only off Windows.
using System;
using System.IO;

namespace System.Diagnostics
{
    public class Process
    {
        public static Process Start(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new System.ComponentModel.Win32Exception(2, "The system cannot find the file specified: " + fileName);
            }
            Console.WriteLine("Opened in the word processor: " + fileName);
            return null;
        }
    }
}
