using System;

namespace CustomRecodex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
        }
    }
}
