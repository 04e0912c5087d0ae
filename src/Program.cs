using System;
using System.Windows.Forms;

namespace Snake_game
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The Snake_game form runs on this thread's message loop until it closes.
            Application.Run(new Snake_game());
        }
    }
}
