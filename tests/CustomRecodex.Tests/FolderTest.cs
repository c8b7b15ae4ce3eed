/*
 * Gives each test a fresh, randomly named temporary folder, which is created with the test object
 * and deleted with all its contents on Dispose. Write creates any subfolders before writing a
 * file.
 */
using System;
using System.IO;

namespace CustomRecodex.Tests
{
    public abstract class FolderTest : IDisposable
    {
        protected readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        protected string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }
    }
}
