/*
 * Produces expected-output files by running a program on each input file and saving what it prints
 * into a destination folder. Each saved file takes the input's file name with the input suffix
 * replaced by the output suffix. Inputs that cannot be opened are skipped without any report, and
 * so are output files that cannot be created.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AppRunner
{
    class OutputMaker
    {
        String outputSufix;
        String inputSufix;

        public OutputMaker(String outputSufix, String inputSufix)
        {
            this.inputSufix = inputSufix;
            this.outputSufix = outputSufix;
        }

        public void RunAppAndSaveOut(String appName, String destinationFolder, List<String> inputs)
        {
            AppRunner runner = new AppRunner(appName);
            StreamReader capturedOutput;

            foreach (String input in inputs)
            {
                // Example: input "/d/case1.in" with input suffix ".in", output suffix ".out" and
                // destination "/out" gives "/out/case1.out".
                String outputFileName = destinationFolder + Path.DirectorySeparatorChar + GetLastPartWithoutSufix(inputSufix, input) + outputSufix;
                if (runner.RunApp(input, out capturedOutput))
                {
                    MoveToFile(outputFileName, capturedOutput);
                    capturedOutput.Close();
                }
            }
        }

        String GetLastPartWithoutSufix(String sufix, String source)
        {
            // If no separator is found, the index ends at -1, so the substring starts at 0 and the
            // whole name is used.
            int startLastFileName = source.Length - 1;
            for(; startLastFileName >= 0; startLastFileName--)
            {
                if (source[startLastFileName] == Path.DirectorySeparatorChar)
                    break;
            }

            if (source.EndsWith(sufix))
            {
                // For "/d/case1.in" (length 11, last separator at 2, suffix length 3), the length
                // is 11-3-2-1=5, which gives "case1".
                return source.Substring(startLastFileName + 1, source.Length - sufix.Length - startLastFileName - 1);
            }
            // A name without the suffix keeps its full file name, and the output suffix is then
            // appended to it.
            return source.Substring(startLastFileName + 1, source.Length - startLastFileName - 1);
        }
        void MoveToFile(String fileName, StreamReader input)
        {
            StreamWriter output;
            try
            {
                // This constructor overwrites any existing file with the same name.
                output = new StreamWriter(fileName);
            }
            catch (IOException)
            {
                return;
            }
            String line;

            // Copying with WriteLine rewrites line endings as the platform newline and ends the
            // last line with a newline too.
            while ((line = input.ReadLine()) != null)
            {
                output.WriteLine(line);
            }
            output.Close();
        }
    }
}
