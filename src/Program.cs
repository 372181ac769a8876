using System;
using System.Net;
using System.IO;
using System.Diagnostics;

namespace Updater
{

    class Program
    {
        static void Main(string[] args)
        {
            var processes = Process.GetProcessesByName("BeldeBex.v2.Win"); foreach (var process in processes) { process.Kill(); }
            Console.WriteLine(" /$$$$$$$  /$$                                     /$$$$$$$$ /$$   /$$ /$$    /$$\r\n| $$__  $$|__/                                    | $$_____/| $$  / $$| $$   | $$\r\n| $$  \\ $$ /$$ /$$$$$$$   /$$$$$$   /$$$$$$       | $$      |  $$/ $$/| $$   | $$\r\n| $$$$$$$ | $$| $$__  $$ /$$__  $$ /$$__  $$      | $$$$$    \\  $$$$/ |  $$ / $$/\r\n| $$__  $$| $$| $$  \\ $$| $$  \\ $$| $$  \\ $$      | $$__/     >$$  $$  \\  $$ $$/ \r\n| $$  \\ $$| $$| $$  | $$| $$  | $$| $$  | $$      | $$       /$$/\\  $$  \\  $$$/  \r\n| $$$$$$$/| $$| $$  | $$|  $$$$$$$|  $$$$$$/      | $$$$$$$$| $$  \\ $$   \\  $/   \r\n|_______/ |__/|__/  |__/ \\____  $$ \\______/       |________/|__/  |__/    \\_/    \r\n                         /$$  \\ $$                                               \r\n                        |  $$$$$$/                                               \r\n                         \\______/                                                ");
            System.Threading.Thread.Sleep(1000);
            string sourceDll = args.Length > 0 ? args[0] : @"https://updates.example/releases/master/";
            Console.WriteLine("Bat dau thuc hien tai file tu: " + sourceDll);
            Console.WriteLine("-------------------------------");
            var files = new[]{"PriveNia.Win.exe.config","MELNERAUtilities.dll", "PriveNia.Win.exe", "BeldeBex.Module.dll", "PriveNia.Module.Win.dll", "Model.xafml", "ModelAssembly.dll", "ModulesVersionInfo"};
            foreach (string fileName in files)
            {
                
                string thisExeDir = Environment.CurrentDirectory;
                string exeDir = thisExeDir + String.Format(@"\{0}", fileName);
                if (File.Exists(exeDir))
                {
                    File.Delete(exeDir);
                }


                string urlSource = sourceDll + fileName;
                try
                {
                    Console.WriteLine("Bat dau tai file " + fileName);
                    Uri uri = new Uri(urlSource);
                    WebClient myWebClient = new WebClient();
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    myWebClient.Headers.Add("User-Agent", "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/46.0.2490.33 Safari/537.36");
                    myWebClient.DownloadFile(uri, thisExeDir + String.Format(@"\{0}", fileName));
                    Console.WriteLine("Hoan thanh tai file: " + fileName);
                    Console.WriteLine("-------------------------------");
                }
                catch (Exception e)
                {
                    Console.WriteLine("Phat sinh loi: " + e);
                    Console.WriteLine(e);
                    Console.ReadKey();
                }
            }

            System.Threading.Thread.Sleep(3000);

            Process.Start("PriveNia.Win.exe");

        }
    }
}
