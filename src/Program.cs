/*
 * Starts the application: prints a one-off isOnWire check, builds the shared component library
 * with the basic part factory registered, then runs the main form until it closes.
 */
using System;
using System.Windows.Forms;
using SLoS.EComponents;
using SLoS.ComponentContainer;

namespace SLoS
{
    static class Program
    {

        public static componentLibrary cLib = null;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            wire testw = new wire(new primitivePoint(9, 9), new primitivePoint(27, 9));
            // Prints True, because (18,9) lies strictly between (9,9) and (27,9).
            System.Console.WriteLine(testw.isOnWire(new primitivePoint(18, 9)));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            cLib = new componentLibrary();
            cLib.addComponent(new basicComponentFactory());
            Application.Run(new mainForm());
        }
    }
}
