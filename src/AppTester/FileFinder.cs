/*
 * Finds input files and expected-output files by their suffixes in one or two directories. It
 * pairs them when their file names match once the suffixes are removed. Both lists are filtered
 * and sorted, then every input is compared with every expected file. An input with no match is
 * dropped, and the pairs come out in sorted input order. The same suffix filter also lists input
 * files on their own, without pairing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace AppRunner
{
    struct TestFiles
    {
        public string expectedOutput;
        public string exampleInput;

        public TestFiles(string expectedOutput, string exampleInput)
        {
            this.expectedOutput = expectedOutput;
            this.exampleInput = exampleInput;
        }
        public override string ToString()
        {
            return "Expected: " + expectedOutput + " \nInput: " + exampleInput;
        }
    }
    class FileFinder
    {
        /// <summary>
        /// Suffixes are matched against the whole path string returned by Directory.GetFiles, not
        /// just the file name.
        /// </summary>
        String expectedSufix;
        String inputSufix;

        public FileFinder(String expectedSufix, String inputSufix)
        {
            this.expectedSufix = expectedSufix;
            this.inputSufix = inputSufix;
        }
        
        public List<TestFiles> GetExampleFiles(String directory)
        {
            return GetExampleFiles(directory, directory);
        }

        public List<TestFiles> GetExampleFiles(String dirWithExpecOutputs, String dirWithInputs)
        {
            String[] expecOutputs = Directory.GetFiles(dirWithExpecOutputs);
            String[] allInputs = Directory.GetFiles(dirWithInputs);

            String[] filteredExpected = FilterAndSortFilesWithSufix(expectedSufix, expecOutputs);
            String[] filteredInputs = FilterAndSortFilesWithSufix(inputSufix, allInputs);

            return PairSortedNames(filteredExpected, filteredInputs);
        }

        String[] FilterAndSortFilesWithSufix(String sufix, String[] allFiles)
        {
            List<String> filtered = new List<string>();
            for(int i = 0; i < allFiles.Length; i++)
            {
                if(allFiles[i].EndsWith(sufix))
                    filtered.Add(allFiles[i]);
            }
            filtered.Sort();

            return filtered.ToArray();
        }

        List<TestFiles> PairSortedNames(String[] expectedFiles, String[] inputFiles)
        {
            List<TestFiles> paired = new List<TestFiles>();

            // Every input is tried against every expected file, so an input gets one pair for each
            // expected file whose stripped name matches.
            for(int i = 0; i < inputFiles.Length; i++)
            {
                for(int j = 0;j < expectedFiles.Length; j++)
                {
                    if(CanBePaired(expectedFiles[j], inputFiles[i]))
                    {
                        paired.Add(new TestFiles(expectedFiles[j], inputFiles[i]));
                    }
                }
            }
            return paired;
        }

        bool CanBePaired(String nameOfExpected, String nameOfInput)
        {
            // The start positions point at the separator itself, so the compared span includes
            // that leading separator.
            int expectedStartPos = GetLastSlash(nameOfExpected);
            int inputStartPos = GetLastSlash(nameOfInput);

            // Example with '/' as separator: for "/d/a.in" with suffix ".in", the last slash is at
            // 2 and 7-2-3 gives 2, which covers "/a". This equals the span of "/e/a.out" with
            // suffix ".out", so the two files pair even though their directories differ.
            int expectedMiddleLength = (nameOfExpected.Length - expectedStartPos) - expectedSufix.Length;
            int inputMiddleLength = (nameOfInput.Length - inputStartPos) - inputSufix.Length;

            //compare middle part of both paths (it means path without sufix)
            if (expectedMiddleLength != inputMiddleLength)
                return false;

            // The lengths are already known to be equal, so both bounds end together and the loop
            // compares the stems character by character.
            for(int i = expectedStartPos, j = inputStartPos; (j < nameOfInput.Length - inputSufix.Length) && (i < nameOfExpected.Length - expectedSufix.Length); i++, j++)
            {
                if(nameOfExpected[i] != nameOfInput[j])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns -1 when the path contains no separator.
        /// </summary>
        int GetLastSlash(String path)
        {
            for(int i = path.Length - 1; i >= 0; i--)
            {
                if (path[i] == Path.DirectorySeparatorChar) return i;
            }
            return -1;
        }

        /// <summary>
        /// Only filters and sorts the inputs; no expected files are looked up.
        /// </summary>
        public List<string> GetAllInputFiles(string directory)
        {
            string[] allInputs = Directory.GetFiles(directory);
            return new List<string>(FilterAndSortFilesWithSufix(inputSufix, allInputs));
        }
    }
}
