/*
 * Switches a window's cursor between an animated .ani cursor, read once from a pack URI resource
 * when the static class first initializes, and the standard arrow.
 */
using System;
using System.Windows;
using System.IO;
using System.Windows.Input;
using System.Resources;

namespace RnB
{
    public static class RnbCursor
    {
        public static void WaitOn(Window win)
        {
            win.Cursor = waitEuro;
        }

        public static void WaitOff(Window win)
        {
            win.Cursor = Cursors.Arrow;
        }

        private static Cursor waitEuro = new Cursor(Application.GetResourceStream(new System.Uri(@"pack://application:,,,/Resources/cursor3.ani")).Stream);
    }
}
