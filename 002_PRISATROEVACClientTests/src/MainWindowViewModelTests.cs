/*
 * Checks that MainWindowViewModel.CheckOnline follows the controller: HostState turns true while
 * it runs, HostOffLineEvent fires with HostState false after it stops, and HostState turns true
 * again after a restart on the same port. The test starts its own controller on a free port and
 * points the shared EvacClient.Default at it with TimeoutCount 1, so a stopped controller is
 * noticed quickly.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using EvacControllerStub;
using PRISATRO.EVAC.ViewModels;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace PRISATRO.EVAC.Client.Tests
{
    [TestClass]
    public class MainWindowViewModelTests
    {
        [TestMethod]
        public async Task CheckOnline_FollowsTheController()
        {
            var address = IPAddress.Parse(TestController.Address);
            int port;
            // Port 0 picks a free port, released again when the socket is disposed.
            using (var free = new UdpClient(new IPEndPoint(address, 0)))
            {
                port = ((IPEndPoint)free.Client.LocalEndPoint).Port;
            }
            // A controller of its own, so that stopping it leaves the others' running.
            var controller = new EvacController(address, port);
            controller.Start();
            EvacClient.Default.Connect(TestController.Address, port);
            EvacClient.Default.TimeoutCount = 1;
            var vm = new MainWindowViewModel();
            var offline = new TaskCompletionSource<bool>();
            // A failing handler must not end the loop.
            vm.HostOffLineEvent += () => { offline.TrySetResult(vm.HostState); throw new InvalidOperationException(); };

            vm.CheckOnline();
            await WaitOnline(vm);

            controller.Stop();
            // Gives the loop up to 15 seconds to notice; the handler records HostState when it is
            // raised, which must be false because CheckOnline clears it first.
            Assert.AreSame(offline.Task, await Task.WhenAny(offline.Task, Task.Delay(15000)), "no HostOffLineEvent");
            Assert.IsFalse(offline.Task.Result);

            // A new controller on the same port; the loop must still be running after the handler
            // threw, and must set HostState again.
            controller = new EvacController(address, port);
            controller.Start();
            await WaitOnline(vm);
            controller.Stop();
        }

        /// <summary>
        /// Polls every 50 ms for at most 10 seconds, then asserts, so a host that never comes
        /// online fails the test instead of looping forever.
        /// </summary>
        private static async Task WaitOnline(MainWindowViewModel vm)
        {
            var wait = Stopwatch.StartNew();
            while (!vm.HostState && wait.Elapsed < TimeSpan.FromSeconds(10))
            {
                await Task.Delay(50);
            }
            Assert.IsTrue(vm.HostState);
        }
    }
}
