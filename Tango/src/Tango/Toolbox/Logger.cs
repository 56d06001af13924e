using System.Diagnostics;

namespace Tango.Toolbox
{
    /// <summary>
    /// Writes the drivers' and messages' trace lines to the debug trace.
    /// </summary>
    public static class Logger
    {
        public static void Trace(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
