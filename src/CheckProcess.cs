/*
 * Reports whether any running process has a name containing the given text, checking each process
 * that GetProcesses returns.
 */
using System.Diagnostics;

namespace K2000DFB
{
    class CheckProcess
    {
        public bool IsProcessOpen(string name)
        {
            foreach (Process process in Process.GetProcesses())
            {
                // This is a case-sensitive substring match, so "note" matches a process named
                // "notepad", and the first match returns true.
                if (process.ProcessName.Contains(name))
                {
                    return true;
                }
            }

            return false;
        }

    }
}
