using System;
using System.Windows.Forms;
using dravalio.schoolmaster.hf_save_subjyearplan;

namespace example
{
    // How a host program uses the library: in its working folder (a copy of app/), it makes the
    // databases from the schema and the sample rows, creates Form1, shows it and calls one job.
    // Usage: example.exe <schema.sql> <sample.sql>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Databases.Make(".", args[0]);
            Databases.Make(".", args[1]);

            using (Form1 form = new Form1())
            {
                form.Show();
                form.save_jujae_tonghap_jindo34(0, bigo_joung.b_chasi, true, true);
            }
        }
    }
}
