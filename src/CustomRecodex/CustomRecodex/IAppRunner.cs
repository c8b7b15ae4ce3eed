/*
 * Contract for running a named app on an input file, optionally with arguments, yielding output
 * and a success flag.
 */
using System.IO;

namespace AppRunner
{
    interface IAppRunner
    {
        void SetAppName(string name);
        bool RunApp(string inputFileName, out StreamReader output);
        bool RunAppWithArguments(string inputFileName, string arguments, out StreamReader output);
    }
}
