using System;
using System.IO;

namespace tests
{
    // A fresh working folder as the host program has it: the shipped app/ folder (settings,
    // templates, hwp), the databases made from schema.sql; it becomes the current directory.
    public static class Workdir
    {
        public static string Make()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "schema.sql"))) root = Path.GetDirectoryName(root.TrimEnd('/'));

            // A random name gives every test its own folder.
            string dir = Path.Combine(Path.GetTempPath(), "hf_save_" + Path.GetRandomFileName());
            Copy(Path.Combine(root, "app"), dir);
            example.Databases.Make(dir, Path.Combine(root, "schema.sql"));

            Environment.CurrentDirectory = dir;
            return dir;
        }

        // A run that fails, on a time table without the second semester's start or on a printhml.ini
        // without the fonts, leaves no database open.
        public static void NothingOpen(Action<dravalio.schoolmaster.hf_save_subjyearplan.Form1> job, bool no_fonts)
        {
            string dir = Make();
            // The file keeps only its section header, so no font entries remain.
            if (no_fonts) File.WriteAllText("printhml.ini", "[gyangsic]\n");
            Xunit.Assert.ThrowsAny<Exception>(() =>
            {
                using (dravalio.schoolmaster.hf_save_subjyearplan.Form1 form = new dravalio.schoolmaster.hf_save_subjyearplan.Form1()) job(form);
            });
            // Counted after the using has disposed the form.
            Xunit.Assert.Equal(0, OpenFiles(dir));
        }

        // How many files under dir the process holds open (the databases a job left open).
        public static int OpenFiles(string dir)
        {
            int open = 0;
            // Each entry under /proc/self/fd is a link to a file this process holds open; this
            // works only on Linux.
            foreach (string fd in Directory.GetFiles("/proc/self/fd"))
            {
                Mono.Unix.UnixSymbolicLinkInfo link = new Mono.Unix.UnixSymbolicLinkInfo(fd);
                if (link.HasContents && link.ContentsPath.StartsWith(dir)) open++;
            }
            return open;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string sub in Directory.GetDirectories(from)) Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
        }
    }
}
