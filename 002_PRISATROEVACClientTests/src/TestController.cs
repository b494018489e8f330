using System;
using System.Net;
using EvacControllerStub;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace PRISATRO.EVAC.Client.Tests
{
    /// <summary>
    /// Starts the controller stand-in for the whole run. The address comes from the environment
    /// variable EVAC_CONTROLLER_ADDRESS and points at this machine by default.
    /// </summary>
    [TestClass]
    public class TestController
    {
        public const int Port = 1800;

        public static string Address { get; } =
            Environment.GetEnvironmentVariable("EVAC_CONTROLLER_ADDRESS") ?? "127.0.0.1";

        public static EvacController Controller { get; private set; }

        [AssemblyInitialize]
        public static void Start(TestContext context)
        {
            Controller = new EvacController(IPAddress.Parse(Address), Port);
            Controller.Start();
        }

        [AssemblyCleanup]
        public static void Stop()
        {
            Controller.Stop();
        }
    }
}
