/*
 * Entry point on an STA thread: runs setup calls in order, passing true when the Int32 at
 * BinaryResource offset 5896 is nonzero, then runs the created form.
 */
using System;

namespace App2
{
    internal static class Bootstrap
    {
        [STAThread]
        private static void Main()
        {
            LogSetup.Initialize();
            EnableVisualStyles.Invoke();
            SetCompatibleTextRendering.Invoke(BinaryResource.GetInt32(5896) != 0);
            RunMainForm.Invoke(CreateMainForm.Invoke());
        }
    }
}
