// Stand-in for the application that the updater starts after an update (PriveNia.Win.exe).
using System;

namespace PriveNia.Win
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("PriveNia.Win started in " + Environment.CurrentDirectory);
        }
    }
}
