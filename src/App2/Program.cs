using System;

namespace App2
{
    internal static class Bootstrap
    {
        [STAThread]
        private static void Main()
        {
            // Logging is set up before anything else runs, so startup failures can be recorded.
            LogSetup.Initialize();
            InstanceHolder19.Invoke();
            // A nonzero 32-bit value at this offset is passed as true.
            SingletonHolder104.Invoke(BinaryResource.GetInt32(5896) != 0);
            InstanceHolder137.Invoke(InstanceHolder73.Invoke());
        }
    }
}
