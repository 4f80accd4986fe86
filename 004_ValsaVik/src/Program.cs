using System;
using System.IO.Pipes;
using System.Text;
using System.Windows.Forms;
using ValsaVik.Common.Helpers;

namespace ValsaVik
{
    /// <summary>
    /// The program's start: one instance only, then the sign-in (or Classic mode) and the main
    /// window.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The licence's validation key. No key is kept in the source, so no licence validates.
        /// </summary>
        internal static readonly string ValidationKey = string.Empty;

        [STAThread]
        private static void Main()
        {
            // A running instance listens on the pipe (MainInterface_Load); reaching it makes that
            // instance show its window, and this one leaves.
            if (IsAlreadyRunning())
                return;

            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            EventCloudHelper.SignIn(true);
            Application.Run(new MainInterface());
        }

        private static bool IsAlreadyRunning()
        {
            try
            {
                using (var client = new NamedPipeClientStream(".", "valsavik_pipe", PipeDirection.In))
                {
                    client.Connect(500);
                    return true;
                }
            }
            catch
            {
                // No server within the timeout, or no named pipes here: this is the first instance.
                return false;
            }
        }
    }
}
