/*
 * Unit tests that drive a live EvacClient against the device at TestController.Address on port
 * 1800, one protocol command per test. Each test either reads a settings block or state value and
 * checks one field, or sends a command and expects a true acknowledgement. The set tests for IP
 * and MAC settings then read the values back and compare them field by field. Tests that call
 * .Result block on the task and unwrap the AggregateException, so the test reports the first inner
 * error rather than the wrapper.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using PRISATRO.EVAC.Client.Protocol;
using PRISATRO.EVAC.Client.Protocol.Settings;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace PRISATRO.EVAC.Client.Tests
{
    [TestClass()]
    public class EvacClientTests
    {
        /// <summary>
        /// Connection owned by this test instance; MSTest builds a fresh instance for each test
        /// method, so every test opens its own connection in the constructor and closes it in
        /// Cleanup.
        /// </summary>
        EvacClient c;
        static readonly string ip = TestController.Address;
        public EvacClientTests()
        {
            // Connect must come before any request; TimeoutCount is set right after connecting and
            // before any test body runs.
            c = new EvacClient();
            c.Connect(ip, 1800);
            c.TimeoutCount = 5;
        }

        /// <summary>
        /// Runs after each test, including failed ones, so the socket opened in the constructor is
        /// released before the next instance connects.
        /// </summary>
        [TestCleanup]
        public void Cleanup()
        {
            c.Close();
        }

        [TestMethod()]
        public async Task GetSystemSettingsAsyncTest()
        {
            try
            {
                var r = await c.GetSystemSettingsAsync();

                // Row 0, column 7 of the zone table must be enabled on the device; the test relies
                // on device configuration, and SetSystemSettingsAsyncTest enables that cell.
                Assert.IsTrue(r.ZoneEnabled[0, 7] == true);

            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void GetEmergencySettingsAsyncTest()
        {
            try
            {
                // Requests device index 1 and checks that the reply echoes the same index,
                // confirming the response is matched to the request.
                var r = c.GetEmergencySettingsAsync(1).Result;

                Assert.IsTrue(r.DeviceIndex == 1);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void GetIPAddressSettingsAsyncTest()
        {
            try
            {
                var r = c.GetIPAddressSettingsAsync().Result;
                // The IP field is converted to an IPAddress and its dotted text is compared with
                // the address used to connect, so the device must report the same address it
                // answered on.
                IPAddress addr = new IPAddress(r.IP);
                Assert.IsTrue(addr.ToString() == ip);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public async Task GetGroupSettingsAsyncTest()
        {
            try
            {
                var g = new GroupSettings[7];
                // Fetches indices 0 to 6 one at a time, awaiting each before the next so only one
                // request is outstanding on the connection.
                for (byte i = 0; i < 7; i++)
                {
                    g[i] = await c.GetGroupSettingsAsync(i);
                }

                Assert.IsTrue(g[0].GroupIndex == 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [TestMethod()]
        public void GetMacSettingsAsyncTest()
        {
            try
            {
                var r = c.GetMacSettingsAsync().Result;

                // Passes if any MAC byte is non-zero; an all-zero address is treated as unset.
                Assert.IsTrue(r.MAC.Any(x => x != 0x00));
            }
            catch (AggregateException aex)
            {
                throw aex;
            }
        }

        [TestMethod()]
        public void PlayMusicAsyncTest()
        {
            try
            {
                // The first index runs 0 to 19 and the second 0 to 7; only cell [0,7] is selected,
                // so a single output is addressed.
                var b = new bool[20, 8];
                b[0, 7] = true;
                var r = c.PlayMusicAsync(PlayMode.Once, 1, b).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void GetLogTotalTest()
        {
            try
            {
                var r = c.GetLogTotal().Result;
                // Fails when the log count is zero, and the message then shows the count returned.
                Assert.IsTrue(r != 0, "日志数量：{0}", r);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void GetLogsTest()
        {
            try
            {
                // Asks for entries starting at 0, at most 10; an empty list still passes, and only
                // a non-empty list has its first entry checked.
                List<LogEntry> logs = c.GetLogs(0, 10).Result;
                if (logs.Count > 0)
                {
                    Assert.IsNotNull(logs[0]);
                }
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;

            }
        }

        [TestMethod()]
        public void DeleteLogTest()
        {
            try
            {
                var r = c.DeleteLog().Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public async Task GetHostOnlineAsyncTest()
        {
            try
            {
                var r = await c.GetHostOnlineAsync();

                Assert.IsTrue(r);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void SystemTimingAsyncTest()
        {
            try
            {
                // Sends the local clock of the test machine; the test only checks the
                // acknowledgement, not the time the device then holds.
                var time = DateTime.Now;
                var r = c.SystemTimingAsync(time).Result;

                Assert.IsTrue(r == true);

            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void GetDeviceStateAsyncTest()
        {
            try
            {
                // Device index 0 is expected to report itself as the master kind.
                var r = c.GetDeviceStateAsync(0).Result;

                Assert.IsTrue(r.Kind == DeviceKind.Master);

            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }
        [TestMethod()]
        public void GetVersionAsyncTest()
        {
            try
            {
                var ver = c.GetVersionAsync().Result;
                Assert.IsFalse(string.IsNullOrWhiteSpace(ver));
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }
        [TestMethod()]
        public void SetSystemSettingsAsyncTest()
        {
            try
            {
                var ss = new SystemSettings();
                // The table is 20 by 16, but the loops fill only columns 0 to 7, so columns 8 to
                // 15 stay false in what is sent.
                ss.ZoneEnabled = new bool[20, 16];
                for (int i = 0; i < 20; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        ss.ZoneEnabled[i, j] = true;
                    }
                }
                ss.HostCount = 2;
                ss.RemoteMicCount = 10;
                // The group count depends on the static SystemType: when it is 2, 16 groups are
                // set, otherwise 6.
                ss.GroupCount = EvacClient.SystemType == 2 ? (byte)16 : (byte)6;
                ss.PromptVoiceSwitch = true;
                ss.PushVoiceIndex = 1;
                ss.ReleaseVoiceIndex = 1;
                ss.MicrophoneLine = EnumMicrophoneLine.Line;
                ss.Impedance = 25;
                var r = c.SetSystemSettingsAsync(ss).Result;

                Assert.IsTrue(r == true);

            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }
        [TestMethod()]
        public void SetEmergencySettingsTest()
        {
            try
            {
                var ss = new EmergencySettings();
                ss.DeviceIndex = 0;
                // Fills every input slot of the emergency settings with an identical LinkedData
                // that selects all 20 by 8 outputs and zones, delay 100, EVC source index 10,
                // repeat-all mode.
                for (int i = 0; i < ss.InputLinkedData.Length; i++)
                {
                    LinkedData ld = new LinkedData();
                    ld.HostOutputArray = new bool[20, 8];
                    ld.HostZoneArray = new bool[20, 8];
                    for (int x = 0; x < 20; x++)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            ld.HostOutputArray[x, j] = true;
                            ld.HostZoneArray[x, j] = true;
                        }
                    }
                    ld.Delay = 100;
                    ld.AudioSource = EMGAudioSource.EVC;
                    ld.Mode = PlayMode.RepeatAll;
                    ld.AudioSourceIndex = 10;

                    ss.InputLinkedData[i] = ld;
                }

                var r = c.SetEmergencySettings(ss).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }
        [TestMethod()]
        public async Task SetIPAddressSettingsTest()
        {
            var p = new IPAddressSettings();
            p.IP = IPAddress.Parse(ip).GetAddressBytes();
            p.Port = 1800;
            p.SubnetMask = new byte[] { 255, 255, 0, 0 };
            p.Gateway = new byte[] { p.IP[0], p.IP[1], 0, 254 };
            Assert.IsTrue(await c.SetIPAddressSettings(p));

            // Reads the settings back on the same connection and compares all four fields, so a
            // write that is acknowledged but not applied still fails.
            var r = await c.GetIPAddressSettingsAsync();
            CollectionAssert.AreEqual(p.IP, r.IP);
            Assert.AreEqual(p.Port, r.Port);
            CollectionAssert.AreEqual(p.SubnetMask, r.SubnetMask);
            CollectionAssert.AreEqual(p.Gateway, r.Gateway);
        }

        [TestMethod()]
        public void SetGroupSettingsTest()
        {
            try
            {
                var p = new GroupSettings();
                p.GroupIndex = 0;
                p.HostZones = new bool[20, 8];
                // Group 0 is set to cells [0,3] and [0,4] only; every other cell is cleared by the
                // new array, which replaces the device's current group 0 membership.
                p.HostZones[0, 3] = true;
                p.HostZones[0, 4] = true;
                var r = c.SetGroupSettings(p).Result;
                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public async Task SetMacSettingsTest()
        {
            var p = new MacSettings();
            // The first byte 0x02 has the locally administered bit set and the multicast bit
            // clear, so this is a valid unicast address outside vendor-assigned ranges.
            p.MAC = new byte[] { 0x02, 0x11, 0x22, 0x33, 0x44, 0x55 };
            Assert.IsTrue(await c.SetMacSettings(p));

            var r = await c.GetMacSettingsAsync();
            CollectionAssert.AreEqual(p.MAC, r.MAC);
        }

        [TestMethod()]
        public void OpenZoneAsyncTest()
        {
            try
            {
                var b = new bool[20, 8];
                b[0, 7] = true;
                var r = c.OpenZone(AudioLines.Fire_Line3, b).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void CloseZoneTest()
        {
            try
            {
                // Every cell is set, so the close command covers all 20 by 8 positions regardless
                // of which ones OpenZoneAsyncTest opened.
                var b = new bool[20, 8];
                for (int i = 0; i < 20; i++)
                {
                    for (int x = 0; x < 8; x++)
                    {
                        b[i, x] = true;
                    }
                }
                var r = c.CloseZone(b).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void OpenGroupTest()
        {
            try
            {
                // Opens group 0 on the Fire_Line3 audio line; CloseGroupTest closes the same group
                // index.
                var r = c.OpenGroup(AudioLines.Fire_Line3, 0).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void CloseGroupTest()
        {
            try
            {
                var r = c.CloseGroup(0).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void OpenRelayAsyncTest()
        {
            try
            {
                var b = new bool[20, 8];
                // Targets cell [1,7], the same cell CloseRelayAsyncTest clears, so running both
                // leaves that relay as it was before.
                b[1, 7] = true;
                var r = c.OpenRelayAsync(b).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void CloseRelayAsyncTest()
        {
            try
            {
                var b = new bool[20, 8];
                b[1, 7] = true;
                var r = c.CloseRelayAsync(b).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void GetFirmwareCrcAsyncTest()
        {
            try
            {
                var crc = c.GetFirmwareCrcAsync(FirmwareKind.Host).Result;
               
                // The CRC is read as four bytes and fails only when all four are zero.
                Assert.IsFalse(crc[0] == 0x00 && crc[1] == 0x00 && crc[2] == 0x00 && crc[3] == 0x00, "CRC32");
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

        [TestMethod()]
        public void UpdateFirmwareAsyncTest()
        {
            try
            {
                var data = new byte[1000];
                // Fills a 1000-byte buffer with a repeating pattern where each value wraps modulo
                // 256; for example i = 37 gives 259, stored as 3.
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = (byte)(i * 7);
                }
                var r = c.UpdateFirmwareAsync(FirmwareKind.Host, data).Result;

                Assert.IsTrue(r == true);
            }
            catch (AggregateException aex)
            {
                throw aex.InnerException;
            }
        }

    }
}
