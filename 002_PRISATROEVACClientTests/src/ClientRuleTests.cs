/*
 * Integration tests that drive an EvacClient against the controller started by TestController, and
 * tests of library helpers that need no network. MSTest makes a new ControllerRuleTests instance
 * for each test method, so each test gets its own client, connected in the constructor and closed
 * in Cleanup. Reports are caught by TaskCompletionSource objects fed from the client's events and
 * awaited through Within, so a missing report fails after five seconds instead of hanging the run.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using PRISATRO.EVAC.Client.Protocol;
using PRISATRO.EVAC.Client.Protocol.ReportDatas;
using PRISATRO.EVAC.Client.Protocol.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace PRISATRO.EVAC.Client.Tests
{
    /// <summary>
    /// Rules of the client that the jobs rest on, checked against the controller stand-in.
    /// </summary>
    [TestClass]
    public class ControllerRuleTests
    {
        readonly EvacClient c = new EvacClient();

        public ControllerRuleTests()
        {
            c.Connect(TestController.Address, TestController.Port);
        }

        [TestCleanup]
        public void Cleanup()
        {
            c.Close();
        }

        /// <summary>
        /// Races the task against a five-second delay; if the delay finishes first AreSame fails
        /// with the message, otherwise the task is already complete and Result returns without
        /// blocking.
        /// </summary>
        static async Task<T> Within<T>(Task<T> task)
        {
            Assert.AreSame(task, await Task.WhenAny(task, Task.Delay(5000)), "no report arrived");
            return task.Result;
        }

        [TestMethod]
        public async Task ReportDeviceState_CarriesHostAfterZoneAndRelayCommands()
        {
            var zoneReport = new TaskCompletionSource<DeviceState>();
            // TrySetResult keeps only the first report; later reports reach the same handler but
            // are ignored instead of throwing.
            c.ReportDeviceState += (s, e) => zoneReport.TrySetResult(e.Data);
            var zones = new bool[20, 16];
            // Row 1, column 2 is set, and the asserts below expect the report to come from device
            // 1.
            zones[1, 2] = true;
            Assert.IsTrue(await c.OpenZone(AudioLines.PTT, zones));
            var state = await Within(zoneReport.Task);
            Assert.AreEqual(1, state.DeviceIndex);
            Assert.AreEqual(DeviceKind.Host, state.Kind);
            Assert.AreEqual(AudioLines.PTT, ((HostState)state.Payload).PlayingAudio);

            // A second source is needed because the first is already complete; the first handler
            // stays subscribed, but its TrySetResult now does nothing.
            var relayReport = new TaskCompletionSource<DeviceState>();
            c.ReportDeviceState += (s, e) => relayReport.TrySetResult(e.Data);
            var relays = new bool[20, 16];
            // Row 1, column 5 is expected back as output 5 in the host's state.
            relays[1, 5] = true;
            Assert.IsTrue(await c.OpenRelayAsync(relays));
            Assert.IsTrue(((HostState)(await Within(relayReport.Task)).Payload).Outputs[5]);
        }

        [TestMethod]
        public async Task ReportEmergency_AutoModeCarriesOutputs()
        {
            var relays = new bool[20, 16];
            // Output 2 of device 3 is opened before the emergency so the Auto report can carry it;
            // output 3 is left closed and must read false.
            relays[3, 2] = true;
            Assert.IsTrue(await c.OpenRelayAsync(relays));
            var report = new TaskCompletionSource<Emergency>();
            c.ReportEmergency += (s, e) => report.TrySetResult(e.Data);
            // The controller object pushes an emergency report for device 3 in Auto mode.
            TestController.Controller.SendEmergency(3, (byte)TriggerMode.Auto);
            var emergency = await Within(report.Task);
            Assert.AreEqual(3, emergency.DeviceIndex);
            Assert.AreEqual(TriggerMode.Auto, emergency.Mode);
            Assert.IsTrue(emergency.Outputs[2]);
            Assert.IsFalse(emergency.Outputs[3]);
        }

        [TestMethod]
        public async Task ReportDeviceOffline_CarriesDevice()
        {
            Assert.IsTrue(await c.GetHostOnlineAsync()); // reports go to the client that spoke last
            var report = new TaskCompletionSource<DeviceOffline>();
            c.ReportDeviceOffline += (s, e) => report.TrySetResult(e.Data);
            TestController.Controller.SendOffline(5);
            Assert.AreEqual(5, (await Within(report.Task)).DeviceIndex);
        }

        [TestMethod]
        public async Task UnansweredRequest_EndsInTimeout()
        {
            int port;
            // Binding to port 0 takes a free port, and disposing the socket releases it, so
            // nothing answers on that port afterwards.
            using (var free = new UdpClient(new IPEndPoint(IPAddress.Parse(TestController.Address), 0)))
            {
                port = ((IPEndPoint)free.Client.LocalEndPoint).Port;
            }
            // TimeoutCount of 1 keeps the wait short; because the request gets no answer, the call
            // must throw exactly TimeoutException and not a subclass.
            var silent = new EvacClient { TimeoutCount = 1 };
            silent.Connect(TestController.Address, port);
            await Assert.ThrowsExactlyAsync<TimeoutException>(() => silent.GetHostOnlineAsync());
        }

        [TestMethod]
        public async Task FailedAnswer_ReturnsFalse()
        {
            // Group index 200 is expected to be refused by the controller, and the client is
            // expected to report the refusal as false, not throw.
            var p = new GroupSettings { GroupIndex = 200, HostZones = new bool[20, 16] };
            Assert.IsFalse(await c.SetGroupSettings(p));
        }

        [TestMethod]
        public async Task SystemSettings_SendEveryVoiceSetting()
        {
            // Each voice field gets a different value, so a field sent in the wrong slot shows up
            // in the read-back.
            var ss = new SystemSettings
            {
                HostCount = 2,
                RemoteMicCount = 2,
                GroupCount = 16,
                PTTVoiceSwitch1 = 7,
                PTTVoiceSwitch2 = 8,
                PushVoiceIndex = 3,
                ReleaseVoiceIndex = 4,
                MicrophoneLine = EnumMicrophoneLine.Mix,
            };
            // Enables all 20 by 16 zones; reading back [19,15] checks that the last bit of the
            // grid survives the round trip.
            for (int h = 0; h < 20; h++)
            {
                for (int z = 0; z < 16; z++)
                {
                    ss.ZoneEnabled[h, z] = true;
                }
            }
            Assert.IsTrue(await c.SetSystemSettingsAsync(ss));

            var r = await c.GetSystemSettingsAsync();
            Assert.AreEqual(7, r.PTTVoiceSwitch1);
            Assert.AreEqual(8, r.PTTVoiceSwitch2);
            Assert.AreEqual(3, r.PushVoiceIndex);
            Assert.AreEqual(4, r.ReleaseVoiceIndex);
            Assert.AreEqual(EnumMicrophoneLine.Mix, r.MicrophoneLine);
            Assert.IsTrue(r.ZoneEnabled[19, 15]);
        }

        [TestMethod]
        public async Task GetEmergencySettings_TakesInputs8To15FromSecondPackage()
        {
            var ss = new EmergencySettings { DeviceIndex = 2 };
            // Input i gets delay i*10 and source index i, for example delay 90 and index 9 for
            // input 9, so each read-back entry shows which input it came from.
            for (int i = 0; i < 16; i++)
            {
                ss.InputLinkedData[i] = new LinkedData
                {
                    Delay = (short)(i * 10),
                    AudioSource = EMGAudioSource.ALERT,
                    Mode = PlayMode.Once,
                    AudioSourceIndex = (byte)i,
                };
            }
            // One zone bit is set on input 9, and the neighbouring bit [4,11] stays clear, so a
            // shifted bit shows up in the asserts.
            ss.InputLinkedData[9].HostZoneArray[4, 12] = true;
            Assert.IsTrue(await c.SetEmergencySettings(ss));

            var r = await c.GetEmergencySettingsAsync(2);
            for (int i = 0; i < 16; i++)
            {
                Assert.AreEqual(i * 10, r.InputLinkedData[i].Delay, $"input {i}");
                Assert.AreEqual(i, r.InputLinkedData[i].AudioSourceIndex);
                Assert.AreEqual(EMGAudioSource.ALERT, r.InputLinkedData[i].AudioSource);
            }
            Assert.IsTrue(r.InputLinkedData[9].HostZoneArray[4, 12]);
            Assert.IsFalse(r.InputLinkedData[9].HostZoneArray[4, 11]);
        }

        [TestMethod]
        public async Task Closedbuzzer_IsAccepted()
        {
            // Only checks that the controller accepts the close-buzzer command.
            Assert.IsTrue(await c.Closedbuzzer());
        }
    }

    /// <summary>
    /// Rules of the library that need no controller.
    /// </summary>
    [TestClass]
    public class LibraryRuleTests
    {
        [TestMethod]
        public void HostState_ShortLineBetween100And160IsOverload()
        {
            // The asserts expect 120 to turn a short line A into Overload and 160 to stay Short,
            // so 160 lies outside the overload range.
            var b = new byte[83];
            b[9] = 0x33; // zones 1 and 2: line A short
            BitConverter.GetBytes((ushort)120).CopyTo(b, 19);
            BitConverter.GetBytes((ushort)160).CopyTo(b, 23);
            var h = new HostState();
            h.Decode(new BinaryReader(new MemoryStream(b)));
            Assert.AreEqual(LineState.Overload, h.Zones[0].LineA);
            Assert.AreEqual(LineState.Short, h.Zones[1].LineA);
            // Byte 9 leaves the line B bits zero, and the assert expects that to read as Normal.
            Assert.AreEqual(LineState.Normal, h.Zones[0].LineB);
        }

        [TestMethod]
        public void EmergencySettingsNew_UnsetSlotsGoOutEmpty()
        {
            // An all-ones buffer of 1 + 8 * 65 bytes is decoded into a separate instance first;
            // the next instance, with only DeviceIndex set, must encode to the same length with
            // every byte after the first one zero.
            byte[] first = Enumerable.Repeat((byte)1, 1 + 8 * 65).ToArray();
            new EmergencySettingsNew().Decode(new BinaryReader(new MemoryStream(first)));

            var other = new EmergencySettingsNew { DeviceIndex = 2 };
            var m = new MemoryStream();
            other.Encode(new BinaryWriter(m));
            byte[] b = m.ToArray();
            Assert.AreEqual(first.Length, b.Length);
            Assert.IsTrue(b.Skip(1).All(x => x == 0), "links of the decoded device went out");
        }

        [TestMethod]
        public void UserLoinInfo_ChecksAdminAgainstSavedPassword()
        {
            // Points the static save path at a unique temporary file, so the test starts with no
            // saved login and never touches the real file; finally puts the path back.
            string original = UserLoinInfo.savePath;
            UserLoinInfo.savePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".data");
            try
            {
                var u = new UserLoinInfo();
                // With no saved file, Admin is checked against the default password.
                Assert.IsTrue(u.CheckUserPwd("Admin", "123456"));
                Assert.IsFalse(u.CheckUserPwd("Admin", "654321"));

                // Saving also stores the server address, which GetServerIP returns.
                u.SaveUserPassword("Admin", "654321", TestController.Address);
                Assert.IsTrue(u.CheckUserPwd("Admin", "654321"));
                Assert.IsFalse(u.CheckUserPwd("Admin", "123456"));
                // Another user name fails even with the saved password.
                Assert.IsFalse(u.CheckUserPwd("Guest", "654321"));
                Assert.AreEqual(TestController.Address, u.GetServerIP());
            }
            finally
            {
                File.Delete(UserLoinInfo.savePath);
                UserLoinInfo.savePath = original;
            }
        }

        [TestMethod]
        public void CipherText_IsUndoneByDoProclaimText()
        {
            // Round trip: the hidden text must differ from the input, and DoProclaimText must give
            // the input back.
            string hidden = UserLoinInfo.CipherText("Admin123");
            Assert.AreNotEqual("Admin123", hidden);
            Assert.AreEqual("Admin123", UserLoinInfo.DoProclaimText(hidden));
        }

        [TestMethod]
        public async Task TimeoutTaskCompletionSource_CancelsAfterDelay()
        {
            var t = new TimeoutTaskCompletionSource<int>();
            // After 50 ms the task is canceled, so awaiting it throws TaskCanceledException.
            t.SetTimeout(TimeSpan.FromMilliseconds(50));
            await Assert.ThrowsExactlyAsync<TaskCanceledException>(() => t.Task);
        }

        [TestMethod]
        public void NetworkHelper_SwapsByteOrder()
        {
            // The asserts expect a full byte reversal for 16, 32 and 64 bits, for example
            // 0x01020304 becomes 0x04030201.
            Assert.AreEqual((short)0x0201, NetworkHelper.h2n((short)0x0102));
            Assert.AreEqual(0x04030201, NetworkHelper.h2n(0x01020304));
            Assert.AreEqual(0x0807060504030201L, NetworkHelper.n2h(0x0102030405060708L));
        }
    }
}
