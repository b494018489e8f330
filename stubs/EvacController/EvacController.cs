/*
 * STAND-IN for the EVAC controller, a device that listens on UDP port 1800. It lets the client and
 * its tests run without the hardware. It is written byte by byte from the wire format that the
 * client's codecs encode and decode, and does not use the protocol library, so the tests check
 * the library against an independent peer. State is kept in memory and every answer is built from
 * it: settings that are set are returned by get, zone, group, relay and music commands change the
 * host state, the clock is stored, logs are kept, and firmware is accepted only when its CRC-32
 * fits. A request it cannot apply gets a Failed answer.
 *
 * Packet: 55 AA, id (Int16), length of the whole packet (Int16), then the body; little-endian.
 * A reply echoes the request id; reports use id 0 and go to the last client that spoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EvacControllerStub
{
    public class EvacController
    {
        public const string Version = "EVAC stand-in 1.0";
        const int HostTotal = 21, ZoneTotal = 16, GroupTotal = 19;
        const byte Failed = 1;

        readonly object gate = new object();
        readonly UdpClient udp;
        IPEndPoint lastClient;
        volatile bool stopped;

        // System settings block as the client encodes it (143 bytes), then the four counts
        // (prompt, evac, alert voices, music) that only replies carry.
        readonly byte[] system = new byte[143];
        readonly byte[] voiceCounts = { 2, 2, 2, 4 };
        readonly Link[,] emergency = new Link[HostTotal, 16];
        readonly bool[][,] groups = new bool[GroupTotal][,];
        byte[] ipSettings = new byte[14];
        byte[] mac = { 0x02, 0x00, 0x5E, 0x10, 0x07, 0x08 };

        readonly bool[,] openZones = new bool[HostTotal, ZoneTotal];
        readonly byte[] zoneSource = new byte[HostTotal];
        readonly bool[] music = new bool[HostTotal];
        readonly bool[,] relays = new bool[HostTotal, 16];
        readonly bool[] offline = new bool[96];
        readonly bool[] emergencyOn = new bool[HostTotal];
        readonly bool[] fault = new bool[HostTotal];
        TimeSpan clockOffset;
        readonly List<byte[]> logs = new List<byte[]>();
        readonly Dictionary<byte, uint> firmwareCrc = new Dictionary<byte, uint>();
        byte[][] segments;

        class Link
        {
            public bool[,] Outputs = new bool[20, 16], Zones = new bool[20, 16];
            public short Delay;
            public byte Source = 2, Mode = 1, SourceIndex;
        }

        public EvacController(IPAddress address, int port)
        {
            udp = new UdpClient(new IPEndPoint(address, port));
            system[0] = 2;          // hosts
            system[1] = 2;          // remote microphones
            system[3] = 16;         // groups
            for (int i = 4; i < 44; i++) system[i] = 0xFF;              // every zone enabled
            for (int i = 0; i < 44; i++) system[64 + i] = (byte)(i + 1); // audio priority
            system[114] = 1;        // microphone line: microphone
            system[115] = 15;       // impedance
            for (int h = 0; h < HostTotal; h++)
                for (int k = 0; k < 16; k++) emergency[h, k] = new Link();
            for (int g = 0; g < GroupTotal; g++) groups[g] = new bool[20, 16];
            var ip = address.GetAddressBytes();
            ip.CopyTo(ipSettings, 0);
            BitConverter.GetBytes((ushort)port).CopyTo(ipSettings, 4);
            new byte[] { 255, 255, 255, 0, ip[0], ip[1], ip[2], 1 }.CopyTo(ipSettings, 6);
            firmwareCrc[1] = Crc32(Encoding.ASCII.GetBytes(Version + " microphone"));
            firmwareCrc[2] = Crc32(Encoding.ASCII.GetBytes(Version + " host"));
            AddLog(0, 1);           // the master host came online
        }

        public void Start()
        {
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            stopped = true;
            udp.Close();
        }

        /// <summary>Emergency report; mode 0 Auto, 1 Manual, 2 FireAlarm, 3 SystemFault, 4 Reset, 5 FaultReset.</summary>
        public void SendEmergency(byte device, byte mode)
        {
            var body = new List<byte> { 0x00, device, mode };
            lock (gate)
            {
                if (device < HostTotal)
                {
                    if (mode <= 2) { emergencyOn[device] = true; AddLog(device, 3); }
                    else if (mode == 3) fault[device] = true;
                    else if (mode == 4) emergencyOn[device] = false;
                    else if (mode == 5) fault[device] = false;
                }
                if (mode == 0)
                {
                    body.AddRange(new byte[4]); // inputs: none triggered
                    body.AddRange(RelayBytes(device));
                }
            }
            Report(body.ToArray());
        }

        public void SendOffline(byte device)
        {
            lock (gate)
            {
                if (device < offline.Length) offline[device] = true;
                AddLog(device, 2);
            }
            Report(new byte[] { 0x0B, 1, device });
        }

        void Report(byte[] body)
        {
            IPEndPoint client;
            lock (gate) client = lastClient;
            if (client != null) Send(client, 0, body);
        }

        void Serve()
        {
            while (!stopped)
            {
                IPEndPoint from = null;
                byte[] p;
                try
                {
                    p = udp.Receive(ref from);
                }
                catch (SocketException) when (!stopped)
                {
                    continue; // a client that went away (ICMP unreachable) must not stop the loop
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (p.Length < 7 || p[0] != 0x55 || p[1] != 0xAA) continue;
                var affected = new List<int>();
                byte[] answer;
                lock (gate)
                {
                    lastClient = from;
                    try
                    {
                        answer = Answer(p.Skip(6).ToArray(), affected);
                    }
                    catch (ArgumentException)
                    {
                        answer = null;
                    }
                    catch (IndexOutOfRangeException)
                    {
                        answer = null;
                    }
                }
                Send(from, BitConverter.ToInt16(p, 2), answer ?? Result(p[6], false));
                foreach (var h in affected)
                {
                    byte[] state;
                    lock (gate) state = HostBytes(h);
                    Send(from, 0, new byte[] { 0x20, (byte)h }.Concat(state).ToArray());
                }
            }
        }

        void Send(IPEndPoint to, short id, byte[] body)
        {
            var p = new byte[6 + body.Length];
            p[0] = 0x55;
            p[1] = 0xAA;
            BitConverter.GetBytes(id).CopyTo(p, 2);
            BitConverter.GetBytes((short)p.Length).CopyTo(p, 4);
            body.CopyTo(p, 6);
            try
            {
                udp.Send(p, p.Length, to);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        static byte[] Result(byte command, bool success)
        {
            return new byte[] { command, 0xAA, success ? (byte)0 : Failed };
        }

        /// <summary>Returns the reply body, or null when the request can't be applied.</summary>
        byte[] Answer(byte[] b, List<int> affected)
        {
            byte cmd = b[0];
            switch (cmd)
            {
                case 0x21: return Settings(b);
                case 0x22: return Result(cmd, ZoneControl(b, affected));
                case 0x04: return Result(cmd, Music(b, affected));
                case 0x23: return Logs(b);
                case 0x06: return Result(cmd, Relay(b, affected));
                case 0x07: return new byte[] { cmd, 2 };                 // online, system type 2
                case 0x08: return Firmware(b);
                case 0x09: return Result(cmd, SetClock(b));
                case 0x0A: return DeviceState(b[2]);
                case 0x0C:
                    var text = Encoding.ASCII.GetBytes(Version);
                    return new byte[] { cmd, 0, (byte)text.Length }.Concat(text).ToArray();
                case 0x0D: return Result(cmd, true);                     // buzzer off
                default: return null;
            }
        }

        byte[] Settings(byte[] b)
        {
            byte action = b[1], kind = b[2];
            var data = b.Skip(3).ToArray();
            if (action == 0)
                return Result(b[0], Configure(kind, data));
            if (action != 1) return null;
            var reply = new List<byte> { b[0], 2, kind };
            switch (kind)
            {
                case 1:
                    reply.AddRange(system);
                    reply.AddRange(voiceCounts);
                    break;
                case 2:
                    byte device = b[3], package = b[4];
                    if (device >= HostTotal || package > 1) return null;
                    reply.Add(package);
                    reply.Add(device);
                    for (int slot = package * 8 + 7; slot >= package * 8; slot--)
                    {
                        var l = emergency[device, slot];
                        reply.AddRange(GridBytes(l.Outputs));
                        reply.AddRange(GridBytes(l.Zones));
                        reply.AddRange(BitConverter.GetBytes(l.Delay));
                        reply.AddRange(new[] { l.Source, l.Mode, l.SourceIndex });
                    }
                    break;
                case 3:
                    reply.AddRange(ipSettings);
                    break;
                case 4:
                    if (b[3] >= GroupTotal) return null;
                    reply.Add(b[3]);
                    reply.AddRange(GridBytes(groups[b[3]]));
                    break;
                case 5:
                    reply.AddRange(mac);
                    break;
                default:
                    return null;
            }
            return reply.ToArray();
        }

        bool Configure(byte kind, byte[] data)
        {
            switch (kind)
            {
                case 1:
                    if (data.Length != system.Length) return false;
                    data.CopyTo(system, 0);
                    return true;
                case 2:
                    return ConfigureEmergency(data);
                case 3:
                    if (data.Length != 14) return false;
                    ipSettings = data;
                    return true;
                case 4:
                    var grid = Grid(data, 1, data.Length - 1);
                    if (data[0] >= GroupTotal || grid == null) return false;
                    groups[data[0]] = grid;
                    return true;
                case 5:
                    if (data.Length != 6) return false;
                    mac = data;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Package index, device index, then eight records from the package's highest input down:
        /// output grid, zone grid (20 or 40 bytes each), delay (Int16), source, mode, source index.
        /// </summary>
        bool ConfigureEmergency(byte[] data)
        {
            byte package = data[0], device = data[1];
            int record = (data.Length - 2) / 8, gridLength = (record - 5) / 2;
            if (package > 1 || device >= HostTotal || (data.Length - 2) % 8 != 0 || (record - 5) % 2 != 0)
                return false;
            var links = new Link[8];
            for (int k = 0; k < 8; k++)
            {
                int at = 2 + k * record;
                var l = new Link
                {
                    Outputs = Grid(data, at, gridLength),
                    Zones = Grid(data, at + gridLength, gridLength),
                    Delay = BitConverter.ToInt16(data, at + 2 * gridLength),
                    Source = data[at + 2 * gridLength + 2],
                    Mode = data[at + 2 * gridLength + 3],
                    SourceIndex = data[at + 2 * gridLength + 4],
                };
                if (l.Outputs == null) return false;
                links[k] = l;
            }
            for (int k = 0; k < 8; k++) emergency[device, package * 8 + 7 - k] = links[k];
            return true;
        }

        /// <summary>Mode 1 opens and 2 closes the zones of a grid, 3 opens and 4 closes a group.</summary>
        bool ZoneControl(byte[] b, List<int> affected)
        {
            byte mode = b[2], source = b[3];
            bool[,] grid;
            if (mode == 1 || mode == 2) grid = Grid(b, 4, b.Length - 4);
            else if (mode == 3 || mode == 4) grid = b[4] < GroupTotal ? groups[b[4]] : null;
            else return false;
            if (grid == null) return false;
            bool open = mode == 1 || mode == 3;
            for (int h = 0; h < 20; h++)
            {
                for (int z = 0; z < ZoneTotal; z++)
                {
                    if (!grid[h, z]) continue;
                    openZones[h, z] = open;
                    if (open) zoneSource[h] = source;
                    if (!affected.Contains(h)) affected.Add(h);
                }
            }
            return true;
        }

        bool Music(byte[] b, List<int> affected)
        {
            var grid = Grid(b, 4, b.Length - 4);
            if (grid == null) return false;
            for (int h = 0; h < 20; h++)
            {
                music[h] = Enumerable.Range(0, ZoneTotal).Any(z => grid[h, z]);
                if (music[h]) affected.Add(h);
            }
            return true;
        }

        bool Relay(byte[] b, List<int> affected)
        {
            byte action = b[2];
            var grid = Grid(b, 3, b.Length - 3);
            if (grid == null || (action != 1 && action != 2)) return false;
            for (int h = 0; h < 20; h++)
            {
                for (int r = 0; r < 16; r++)
                {
                    if (!grid[h, r]) continue;
                    relays[h, r] = action == 1;
                    if (!affected.Contains(h)) affected.Add(h);
                }
            }
            return true;
        }

        /// <summary>Action 0 total, 1 entries from a start index, 3 delete; replies use action 2.</summary>
        byte[] Logs(byte[] b)
        {
            switch (b[1])
            {
                case 0:
                    return new byte[] { b[0], 2, 0 }.Concat(BitConverter.GetBytes((short)logs.Count)).ToArray();
                case 1:
                    int start = BitConverter.ToInt16(b, 2), count = BitConverter.ToInt16(b, 4);
                    if (start < 0 || count < 0) return null;
                    var page = logs.Skip(start).Take(Math.Min(count, 255)).ToList();
                    var reply = new List<byte> { b[0], 2, 1 };
                    reply.AddRange(BitConverter.GetBytes((short)start));
                    reply.Add((byte)page.Count);
                    page.ForEach(reply.AddRange);
                    return reply.ToArray();
                case 3:
                    logs.Clear();
                    return Result(b[0], true);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Direction, action (1 get CRC, 2 upload a 256-byte segment, 3 update) and firmware kind
        /// (1 microphone, 2 host).
        /// </summary>
        byte[] Firmware(byte[] b)
        {
            byte action = b[2], kind = b[3];
            if (kind != 1 && kind != 2) return null;
            switch (action)
            {
                case 1:
                    return new byte[] { b[0], 2, action, kind }.Concat(BitConverter.GetBytes(firmwareCrc[kind])).ToArray();
                case 2:
                    int total = BitConverter.ToUInt16(b, 4), index = BitConverter.ToUInt16(b, 6);
                    if (index >= total || b.Length != 8 + 256) return null;
                    if (index == 0 || segments == null || segments.Length != total) segments = new byte[total][];
                    segments[index] = b.Skip(8).ToArray();
                    return Result(b[0], true);
                case 3:
                    uint crc = BitConverter.ToUInt32(b, 4);
                    bool fits = segments != null && segments.All(s => s != null) && ImageFits(crc);
                    if (fits) firmwareCrc[kind] = crc;
                    segments = null;
                    return Result(b[0], fits);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The last segment is padded to 256 bytes, so the image fits when the CRC of its first n
        /// bytes, for some n within the last segment, is the one sent.
        /// </summary>
        bool ImageFits(uint sent)
        {
            var image = segments.SelectMany(s => s).ToArray();
            int shortest = image.Length - 255;
            uint crc = 0xFFFFFFFF;
            for (int n = 1; n <= image.Length; n++)
            {
                crc = Crc32Step(crc, image[n - 1]);
                if (n >= shortest && ~crc == sent) return true;
            }
            return false;
        }

        static uint Crc32Step(uint crc, byte value)
        {
            crc ^= value;
            for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            return crc;
        }

        static uint Crc32(byte[] data)
        {
            return ~data.Aggregate(0xFFFFFFFF, Crc32Step);
        }

        /// <summary>Year from 2000, month, day, day of week, hour, minute, second.</summary>
        bool SetClock(byte[] b)
        {
            try
            {
                var set = new DateTime(2000 + b[2], b[3], b[4], b[6], b[7], b[8]);
                clockOffset = set - DateTime.Now;
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>Hosts 0-20 answer with the 83-byte host state, microphones 32-95 with one byte.</summary>
        byte[] DeviceState(byte device)
        {
            if (device < HostTotal)
                return new byte[] { 0x0A, device }.Concat(HostBytes(device)).ToArray();
            if (device >= 32 && device < 96)
            {
                int count = device < 64 ? system[1] : system[2];
                bool online = (device - 32) % 32 < count && !offline[device];
                return new byte[] { 0x0A, device, (byte)((online ? 0x01 : 0) | 0x10) };
            }
            return null;
        }

        /// <summary>
        /// Flags (AC, DC, online, PTT, SD card normal, no fault), outputs (DC on, status,
        /// emergency), 16 inputs of 2 bits, 16 relays, amplifiers, 16 zones of two 2-bit lines,
        /// playing and background audio, then 16 impedance pairs.
        /// </summary>
        byte[] HostBytes(int h)
        {
            var s = new byte[83];
            bool configured = h < 20;
            bool online = h < system[0] && !offline[h];
            bool dc = configured && system[123 + h] != 0;
            s[0] = (byte)(0x01 | (dc ? 0x02 : 0) | (online ? 0x04 : 0) | 0x08 | 0x30 | (fault[h] ? 0 : 0x40));
            s[1] = (byte)((fault[h] ? 0x02 : 0) | (emergencyOn[h] ? 0x04 : 0));
            RelayBytes(h).CopyTo(s, 6);
            bool spare = configured && system[44 + h] != 0;
            s[8] = (byte)(0x01 | (spare ? 0x06 : 0));
            bool anyOpen = Enumerable.Range(0, ZoneTotal).Any(z => openZones[h, z]);
            s[17] = anyOpen ? zoneSource[h] : music[h] ? (byte)11 : (byte)0;
            s[18] = music[h] ? (byte)11 : (byte)0;
            return s;
        }

        byte[] RelayBytes(int h)
        {
            var r = new byte[2];
            for (int k = 0; k < 16; k++)
                if (relays[h, k]) r[k / 8] |= (byte)(1 << (k % 8));
            return r;
        }

        /// <summary>Time (seconds from 1970 on this clock), zones, inputs, outputs, device, kind.</summary>
        void AddLog(byte device, byte kind)
        {
            var entry = new byte[20];
            var now = DateTime.Now + clockOffset;
            BitConverter.GetBytes((int)(now - new DateTime(1970, 1, 1)).TotalSeconds).CopyTo(entry, 0);
            if (device < HostTotal) RelayBytes(device).CopyTo(entry, 16);
            entry[18] = device;
            entry[19] = kind;
            logs.Add(entry);
        }

        /// <summary>A [20,16] grid from 20 rows of 1 or 2 bytes, bit 0 first; null for other sizes.</summary>
        static bool[,] Grid(byte[] data, int at, int length)
        {
            if (length != 20 && length != 40) return null;
            int rowBytes = length / 20;
            var grid = new bool[20, 16];
            for (int r = 0; r < 20; r++)
                for (int c = 0; c < rowBytes * 8; c++)
                    grid[r, c] = (data[at + r * rowBytes + c / 8] >> (c % 8) & 1) != 0;
            return grid;
        }

        static byte[] GridBytes(bool[,] grid)
        {
            var bytes = new byte[40];
            for (int r = 0; r < 20; r++)
                for (int c = 0; c < 16; c++)
                    if (grid[r, c]) bytes[r * 2 + c / 8] |= (byte)(1 << (c % 8));
            return bytes;
        }
    }
}
