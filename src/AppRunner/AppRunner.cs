/*
 * Runs an external program as a child process, feeds it a text file line by line on standard
 * input, and captures everything it writes to standard output into memory. The constructor with a
 * name, or SetAppName, builds the start settings that every later run reuses. The parameterless
 * constructor leaves those settings unset, so SetAppName must be called before any run. Output is
 * copied in the background while input is being written, so the child is not left stuck on a full
 * output pipe while the writer is still sending lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace AppRunner
{
    class AppRunner: IAppRunner
    {
        /// <summary>
        /// Shared by every run; each call to RunAppWithArguments overwrites Arguments before
        /// starting a new process.
        /// </summary>
        ProcessStartInfo startInfo;

        public AppRunner(string appName)
        {
            CreateStartInfo(appName);
        }

        public AppRunner()
        {

        }

        public bool RunAppWithArguments(string inputFileName, string arguments, out StreamReader output)
        {
            output = null;

            // An input file that cannot be opened gives false before any process is started, with
            // output left null.
            StreamReader input = TryOpenInput(inputFileName);
            if (input == null)
            {
                return false;
            }
            startInfo.Arguments = arguments;
            Process app = CreateProcess();

            app.Start();
            MemoryStream capturedOutput = new MemoryStream();
            // The copy must start before input is written, because a child that prints while it
            // reads could otherwise fill its output pipe and stall both sides.
            Task capturing = app.StandardOutput.BaseStream.CopyToAsync(capturedOutput);

            SendInputToApp(app, input);
            // Closing standard input signals end-of-file, so a program that reads until end of
            // input can finish and exit.
            app.StandardInput.Close();
            input.Close();
            app.WaitForExit();
            // Exit alone does not guarantee the background copy has drained the pipe, so waiting
            // here makes sure the memory stream holds all output before it is rewound.
            capturing.Wait();
            capturedOutput.Position = 0;
            // Rewinding to 0 lets the returned reader start at the first captured byte; it decodes
            // with the same encoding the child's output stream used.
            output = new StreamReader(capturedOutput, app.StandardOutput.CurrentEncoding);
            app.StandardOutput.Close();
            return true;
        }

        StreamReader TryOpenInput(string name)
        {
            StreamReader input;

            try
            {
                input = new StreamReader(name);
            }
            catch(IOException)
            {
                return null;
            }
            return input;
        }

        void CreateStartInfo(string appName)
        {
            startInfo = new ProcessStartInfo(appName);

            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
        }

        Process CreateProcess()
        {
            return new Process
            {
                StartInfo = startInfo
            };
        }

        void SendInputToApp(Process app, StreamReader input)
        {
            String line;

            try
            {
                // Each line is rewritten with WriteLine, so the child receives the platform
                // newline after every line, including the last.
                while ((line = input.ReadLine()) != null)
                {
                    app.StandardInput.WriteLine(line);
                }
            }
            catch (IOException)
            {
                // the app has exited without reading all of its input
            }
        }

        public void SetAppName(string name)
        {
            CreateStartInfo(name);
        }

        public bool RunApp(string inputFileName, out StreamReader output)
        {
            return RunAppWithArguments(inputFileName, "", out output);
        }
    }

}
