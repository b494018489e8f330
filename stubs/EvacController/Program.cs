/*
 * STAND-IN for the EVAC controller (see EvacController.cs).
 * Usage: EvacController.exe [address] [port]   (defaults 127.0.0.1 and 1800)
 * Console lines: "emergency <device> <mode>" and "offline <device>" send those reports.
 */
using System;
using System.Net;
using System.Threading;

namespace EvacControllerStub
{
    /// <summary>
    /// Starts the controller before reading the console, so reports go out over a live controller;
    /// bad or out-of-range numbers print a hint and the loop continues.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            var address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            int port = args.Length > 1 ? int.Parse(args[1]) : 1800;
            var controller = new EvacController(address, port);
            controller.Start();
            Console.WriteLine("EVAC controller stand-in on {0}:{1}", address, port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (w.Length == 3 && w[0] == "emergency")
                        controller.SendEmergency(byte.Parse(w[1]), byte.Parse(w[2]));
                    else if (w.Length == 2 && w[0] == "offline")
                        controller.SendOffline(byte.Parse(w[1]));
                    else
                        Console.WriteLine("commands: emergency <device> <mode>, offline <device>");
                }
                catch (FormatException)
                {
                    Console.WriteLine("device and mode are numbers");
                }
                catch (OverflowException)
                {
                    Console.WriteLine("device and mode are 0-255");
                }
            }
            Thread.Sleep(Timeout.Infinite); // no console: keep serving
        }
    }
}
