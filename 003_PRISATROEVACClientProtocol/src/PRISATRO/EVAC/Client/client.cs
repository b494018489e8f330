/*
 * Sends encoded request packages to a remote host over one connected UdpClient and matches each
 * reply to its request by a short package id. A call goes from a public method through
 * InvokeRequestResponse and MakeSend, which parks a TaskCompletionSource in msg_dic under a fresh
 * id, to TrySend, which encodes and sends the package. TrySend resends every second until the
 * receive loop removes the id or the retry limit fails the task with a TimeoutException.
 * ReceiveForever, started by Connect, reads each datagram's header, completes the pending task
 * with the raw bytes, and the waiting method decodes those bytes into the response type. Datagrams
 * with id 0 that match no pending request are decoded as reports and raised as events.
 */
using PRISATRO.EVAC.Client.Protocol;
using PRISATRO.EVAC.Client.Protocol.ReportDatas;
using PRISATRO.EVAC.Client.Protocol.Settings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
namespace PRISATRO.EVAC.Client
{
    /// <summary>
    /// Holds one UdpClient, the pending-request table and the id counter, which every request
    /// method shares, so requests only work between Connect and Close.
    /// </summary>
    public class EvacClient
    {
        /// <summary>
        /// Created when the type is first used; instances made with new get their own socket, id
        /// counter and pending table.
        /// </summary>
        public static EvacClient Default { get; private set; } = new EvacClient();
        private UdpClient c = new UdpClient();
        /// <summary>
        /// Raw replies as hex text, keyed by package id. The receive loop only overwrites ids
        /// already present, and only Invoke_RequestResponse adds them, so replies to other requests
        /// never appear here. Nothing in this class removes entries.
        /// </summary>
        public ConcurrentDictionary<int, string> GroupResult { get; set; } = new ConcurrentDictionary<int, string>();
        public log4net.ILog logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        //超时次数
        public uint TimeoutCount { get; set; } = 5;

        /// <summary>
        /// Set by the receive loop itself and cleared when it exits, so Connect can start a new
        /// loop after the old one has ended.
        /// </summary>
        private bool _receive_forever_open;
        /// <summary>
        /// Starts at 0, so the first request gets id 1. Id 0 is left for unsolicited reports in the
        /// receive loop.
        /// </summary>
        private short msg_id;
        /// <summary>
        /// Static, so the value is shared by every EvacClient instance. It defaults to 2 until
        /// SetSystemType or the setter changes it.
        /// </summary>
        static int _systemType = 2;
        public static int SystemType
        {
            get { return _systemType; }
            set { _systemType = value; }
        }


        /// <summary>
        /// Pending requests keyed by package id. MakeSend adds an entry, and the receive loop or
        /// the final retry timeout removes it; whichever removes it first decides how the task
        /// ends.
        /// </summary>
        private ConcurrentDictionary<short, TaskCompletionSource<byte[]>> msg_dic
            = new ConcurrentDictionary<short, TaskCompletionSource<byte[]>>();

        /// <summary>
        /// All three events are raised on the receive loop's thread, so a slow handler delays the
        /// handling of later datagrams.
        /// </summary>
        public event EventHandler<ReportEventArgs<Emergency>> ReportEmergency;
        public event EventHandler<ReportEventArgs<DeviceState>> ReportDeviceState;
        public event EventHandler<ReportEventArgs<DeviceOffline>> ReportDeviceOffline;
        public void Connect(string host, int port)
        {

            // Fixes the default remote endpoint, which is why TrySend can call Send without an
            // address.
            c.Connect(host, port);
            if (!_receive_forever_open)
            {
                Task.Factory.StartNew(() =>
                {
                    ReceiveForever();
                });
            }
        }

        /// <summary>
        /// Copies a static value from QueryHostOnline into the shared SystemType; it does not send
        /// anything itself.
        /// </summary>
        public static void SetSystemType() {
            SystemType = QueryHostOnline.SysTemType;
        }

        /// <summary>
        /// Disposing the socket makes the receive loop leave on ObjectDisposedException.
        /// </summary>
        public void Close()
        {
            c.Close();
        }

        /// <summary>
        /// Turns ToHexString output such as "0A FF " into "0AFF", so that every byte takes exactly
        /// two characters.
        /// </summary>
        private string RemoveBlank(string arr)
        {
            return arr.Replace(" ", "");
        }
        /// <summary>
        /// The file path is relative to the process's current directory, and each line is stamped
        /// with local time.
        /// </summary>
        private void AppendLog(string log)
        {
            File.AppendAllText("Debug_information.txt",
                   DateTime.Now.ToString() + ": " + log + Environment.NewLine, Encoding.UTF8);
        }
        /// <summary>
        /// Runs on a task started by Connect and loops until the socket is disposed. Each datagram
        /// is routed either to a waiting request or to UnpickReport.
        /// </summary>
        private void ReceiveForever()
        {
            _receive_forever_open = true;

            while (true)
            {
                try
                {
                    var ta = c.ReceiveAsync();
                    UdpReceiveResult p;

                    // Blocks this thread until a datagram arrives. A failed receive surfaces as an
                    // AggregateException, which is caught below, and the loop continues.
                    p = ta.Result;


                    logger.Info("Recv    : " + ToHexString(p.Buffer));

                    // With two characters per byte, index 12 is byte 6, the command byte. A
                    // datagram shorter than 7 bytes makes Substring throw, and the general catch
                    // below then drops it.
                    string b = RemoveBlank(ToHexString(p.Buffer));
                    string command = b.Substring(12, 2);
                    // Length 24 means a 12-byte datagram, so only 12-byte datagrams whose byte 6
                    // is 0x0E are appended to the debug file.
                    if (b.Length == 24 && command == "0E")
                    {
                        AppendLog(ToHexString(p.Buffer));
                    }
                    using (MemoryStream m = new MemoryStream(p.Buffer))
                    {
                        using (BinaryReader br = new BinaryReader(m))
                        {
                            // Only the header is decoded here, to learn the id; the caller decodes
                            // the whole buffer again into its own response type.
                            Package package = new Package();
                            package.DecodeHeader(br);

                            if (GroupResult.ContainsKey(package.Id))
                            {
                                GroupResult[package.Id] = ToHexString(p.Buffer);

                            }

                            TaskCompletionSource<byte[]> tcs;
                            // TryRemove means only the first reply for an id completes the task.
                            // Later duplicates find no entry and are ignored unless their id is 0.
                            if (msg_dic.TryRemove(package.Id, out tcs))
                            {

                                Console.WriteLine();
                                Console.WriteLine("****** TrySetResult PackageID : {0} ******", package.Id);
                                Console.WriteLine(ToHexString(p.Buffer));

                                // A TaskCompletionSource made with default options may run the
                                // awaiting caller's continuation inline on this thread, so
                                // receiving can pause until that code yields.
                                tcs.TrySetResult(p.Buffer);
                            }
                            else if (package.Id == 0)
                            {
                                Console.WriteLine();
                                Console.WriteLine("****** UnpickReport PackageID : {0} ******", package.Id);
                                Console.WriteLine(ToHexString(p.Buffer));

                                UnpickReport(p.Buffer);
                            }
                        }
                    }
                }
                catch (AggregateException ex)
                {
                    Console.WriteLine(ex.Message);
                }
                catch(ObjectDisposedException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            _receive_forever_open = false;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits followed by a space, trailing space included;
        /// for example {0x0A, 0xFF} gives "0A FF ". A null array gives an empty string.
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            string returnStr = string.Empty;
            if (bytes != null)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    sb.Append(bytes[i].ToString("X2") + " ");
                }
                returnStr = sb.ToString();
            }
            return returnStr;
        }

        /// <summary>
        /// Decodes the whole datagram as a ReportPackage and raises the event that matches its
        /// command. An event with no subscribers is skipped.
        /// </summary>
        private void UnpickReport(byte[] buffer)
        {
            var data = new ReportPackage();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    data.Decode(br);
                }
            }
            // The as casts give null Data when the decoded payload is not the expected type, so
            // handlers can receive a null Data.
            switch (data.Command)
            {
                case SystemCommand.ReportEmergency:
                    Console.WriteLine("********Emergency*************");
                    var emer = new ReportEventArgs<Emergency>();
                    emer.Data = data.Data as Emergency;
                    ReportEmergency?.Invoke(this ,emer);
                    break;
                case SystemCommand.Zone16ReportDevice:
                    Console.WriteLine("********Device*************");
                    var dev = new ReportEventArgs<DeviceState>();
                    dev.Data = data.Data as DeviceState;
                    ReportDeviceState?.Invoke(this,dev);
                    break;
                case SystemCommand.ReportDeviceOffline:
                    Console.WriteLine("********Offline*************");
                    var off = new ReportEventArgs<DeviceOffline>();
                    off.Data = data.Data as DeviceOffline;
                    ReportDeviceOffline?.Invoke(this,off);
                    break;
            
                // Unknown commands throw, and the receive loop catches and prints the exception.
                default:
                    throw new NotSupportedException();
            }

        }

        /// <summary>
        /// Like the other Set methods, this returns true only when the reply says Success. A
        /// timeout or a decode failure propagates as an exception rather than false.
        /// </summary>
        public async Task<bool> SetSystemSettingsAsync(SystemSettings settings)
        {
            var req = new ConfigGlobalSettings();
            req.Kind = SettingsKind.System;
            req.Payload = settings;
            var rsp = await InvokeRequestResponse<ConfigGlobalSettings, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }

        /// <summary>
        /// Sends the same request twice, with PackageIndex 0 and then 1 on the caller's settings
        /// object, so that object is left with PackageIndex changed. The second send is skipped if
        /// the first one fails.
        /// </summary>
        public async Task<bool> SetEmergencySettings(EmergencySettings settings)
        {
            var req = new ConfigGlobalSettings();
            req.Kind = SettingsKind.Emergency;
            settings.PackageIndex = 0;
            req.Payload = settings;            
            var rsp = await InvokeRequestResponse<ConfigGlobalSettings, CommonResponse>(req);
            if (rsp.Result != ResponseResult.Success)
            {
                return false;
            }
            settings.PackageIndex = 1;
            req.Payload = settings;
            var crp = await InvokeRequestResponse<ConfigGlobalSettings, CommonResponse>(req);
            return crp.Result == ResponseResult.Success;
        }

        public async Task<bool> SetIPAddressSettings(IPAddressSettings settings)
        {
            var req = new ConfigGlobalSettings();
            req.Kind = SettingsKind.IPAddress;
            req.Payload = settings;
            var rsp = await InvokeRequestResponse<ConfigGlobalSettings, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }
        /// <summary>
        /// Goes through Invoke_RequestResponse, so the raw reply hex is also stored in GroupResult
        /// under this request's id.
        /// </summary>
        public async Task<bool> SetGroupSettings(GroupSettings settings)
        {
            var req = new ConfigGlobalSettings();
            req.Kind = SettingsKind.Group;
            req.Payload = settings;
            var rsp = await Invoke_RequestResponse<ConfigGlobalSettings, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }
        public async Task<bool> SetMacSettings(MacSettings settings)
        {
            var req = new ConfigGlobalSettings();
            req.Kind = SettingsKind.MAC;
            req.Payload = settings;
            var rsp = await InvokeRequestResponse<ConfigGlobalSettings, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }

        /// <summary>
        /// The Get methods use as, so they return null when the reply's payload is a different
        /// settings type.
        /// </summary>
        public async Task<SystemSettings> GetSystemSettingsAsync()
        {
            var req = new GetGlobalSettings();
            req.Kind = SettingsKind.System;
            var rsp = await InvokeRequestResponse<GetGlobalSettings, GetGlobalSettings>(req);
            return rsp.Payload as SystemSettings;
        }
        /// <param name="deviceIndex">设备号 0 - 15</param>
        public async Task<EmergencySettings> GetEmergencySettingsAsync(byte deviceIndex)
        {
            // Two requests are made for the same device, with GroupIndex 0 and then 1.
            var req = new GetGlobalSettings();
            req.Kind = SettingsKind.Emergency;
            req.DeviceIndex = deviceIndex;
            req.GroupIndex = 0;
            var rsp = await InvokeRequestResponse<GetGlobalSettings, GetGlobalSettings>(req);
            req = new GetGlobalSettings();
            req.Kind = SettingsKind.Emergency;
            req.DeviceIndex = deviceIndex;
            req.GroupIndex = 1;
            
            var rsp2 = await InvokeRequestResponse<GetGlobalSettings, GetGlobalSettings>(req);

            EmergencySettings rsp3 = rsp.Payload as EmergencySettings;
            EmergencySettings rsp4 = rsp2.Payload as EmergencySettings;
            // Merges the two replies: InputLinkedData entries 0–7 come from the first reply and
            // entries 8–15 from the second, and the first reply's object is returned.
            for (int i = 8; i < 16; i++)
            {
                rsp3.InputLinkedData[i] = rsp4.InputLinkedData[i];
            }

            return rsp3;

        }
        public async Task<IPAddressSettings> GetIPAddressSettingsAsync()
        {
            var req = new GetGlobalSettings();
            req.Kind = SettingsKind.IPAddress;
            var rsp = await InvokeRequestResponse<GetGlobalSettings, GetGlobalSettings>(req);
            return rsp.Payload as IPAddressSettings;
        }
        public async Task<GroupSettings> GetGroupSettingsAsync(byte groupIndex)
        {
            var req = new GetGlobalSettings();
            req.Kind = SettingsKind.Group;
            // The group index travels in the request, and the reply's payload is returned as
            // GroupSettings.
            req.GroupIndex = groupIndex;
            var rsp = await InvokeRequestResponse<GetGlobalSettings, GetGlobalSettings>(req);
            return rsp.Payload as GroupSettings;
        }

        public async Task<MacSettings> GetMacSettingsAsync()
        {
            var req = new GetGlobalSettings();
            req.Kind = SettingsKind.MAC;
            var rsp = await InvokeRequestResponse<GetGlobalSettings, GetGlobalSettings>(req);
            return rsp.Payload as MacSettings;
        }


        /// <summary>
        /// Sends the play mode, music index and zone matrix, and returns true only for a Success
        /// reply.
        /// </summary>
        public async Task<bool> PlayMusicAsync(PlayMode mode, byte musicIndex, bool[,] array)
        {
            MusicInfo req = new MusicInfo();
            req.PlayMode = mode;
            req.MusicIndex = musicIndex;
            req.HostZones = array;
            var rsp = await InvokeRequestResponse<MusicInfo, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }

        /// <summary>
        /// OpenZone and CloseZone both send ZoneInfo and differ only in Mode and in whether a
        /// Source is set.
        /// </summary>
        public async Task<bool> OpenZone(AudioLines source, bool[,] array)
        {
            ZoneInfo req = new ZoneInfo();
            req.Mode = ZoneControlMode.OpenZone;
            req.Source = source;
            req.HostZones = array;
            var rsp = await InvokeRequestResponse<ZoneInfo, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }

        public async Task<bool> CloseZone(bool[,] array)
        {
            ZoneInfo req = new ZoneInfo();
            req.Mode = ZoneControlMode.CloseZone;
            req.HostZones = array;
            var rsp = await InvokeRequestResponse<ZoneInfo, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;

        }

        /// <summary>
        /// Sends a Buzzer request with no fields set; the request type alone carries the command.
        /// </summary>
        public async Task<bool> Closedbuzzer()
        {
            Buzzer req = new Buzzer();
            var rsp = await InvokeRequestResponse<Buzzer, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }

        /// <summary>
        /// Works like OpenZone, but addresses one group by its index instead of a zone matrix.
        /// </summary>
        public async Task<bool> OpenGroup(AudioLines source, byte groupIndex)
        {
            ZoneInfo req = new ZoneInfo();
            req.Mode = ZoneControlMode.OpenGroup;
            req.Source = source;
            req.GroupIndex = groupIndex;
            var rsp = await InvokeRequestResponse<ZoneInfo, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }

        public async Task<bool> CloseGroup(byte groupIndex)
        {
            ZoneInfo req = new ZoneInfo();
            req.Mode = ZoneControlMode.CloseGroup;
            req.GroupIndex = groupIndex;
            var rsp = await InvokeRequestResponse<ZoneInfo, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }

        /// <summary>
        /// The reply is decoded as a SystemLog, and its Total is returned.
        /// </summary>
        public async Task<int> GetLogTotal()
        {
            SystemLog req = new SystemLog();
            req.Action = SystemLogAction.GetTotal;
            var rsp = await InvokeRequestResponse<SystemLog, SystemLog>(req);
            return rsp.Total;
        }
        private static void CallWithTimeout(Action action, int timeoutMilliseconds)
        {
            Thread threadToKill = null;
            Action wrappedAction = () =>
            {
                threadToKill = Thread.CurrentThread;
                action.Invoke();
            };
            IAsyncResult result = wrappedAction.BeginInvoke(null, null);
            if (result.AsyncWaitHandle.WaitOne(timeoutMilliseconds))
            {
                wrappedAction.EndInvoke(result);
            }
            else
            {
                threadToKill.Abort();
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// Asks for count entries beginning at start and returns the Logs list decoded from the
        /// SystemLog reply.
        /// </summary>
        public async Task<List<LogEntry>> GetLogs(short start, short count)
        {
            SystemLog req = new SystemLog();
            req.Action = SystemLogAction.GetLog;
            req.Start = start;
            req.Count = count;
            var rsp = await InvokeRequestResponse<SystemLog, SystemLog>(req);
            return rsp.Logs;
        }

        public async Task<bool> DeleteLog()
        {
            // Unlike the other log calls, this one decodes its reply as a CommonResponse.
            SystemLog req = new SystemLog();
            req.Action = SystemLogAction.Delete;
            var rsp = await InvokeRequestResponse<SystemLog, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }
        /// <param name="array">设备号 10- 15 OutPut.Relay0 - OutPut.Relay5</param>
        public async Task<bool> OpenRelayAsync(bool[,] array)
        {
            // OpenRelayAsync and CloseRelayAsync send the same RelayInfo request and differ only
            // in Action.
            RelayInfo req = new RelayInfo();
            req.Action = RelayAction.Open;
            req.HostRelays = array;
            var rsp = await InvokeRequestResponse<RelayInfo, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }
        /// <param name="array">设备号 10- 15 OutPut.Relay0 - OutPut.Relay5</param>
        public async Task<bool> CloseRelayAsync(bool[,] array)
        {
            RelayInfo req = new RelayInfo();
            req.Action = RelayAction.Close;
            req.HostRelays = array;
            var rsp = await InvokeRequestResponse<RelayInfo, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }
        public async Task<bool> GetHostOnlineAsync()
        {
            QueryHostOnline req = new QueryHostOnline();
            var rsp = await InvokeRequestResponse<QueryHostOnline, QueryHostOnline>(req);
            return rsp.IsOnline;
        }
        /// <summary>
        /// Sends a Get request for the chosen firmware kind and returns the CRC bytes from the
        /// SystemUpdate reply.
        /// </summary>
        public async Task<byte[]> GetFirmwareCrcAsync(FirmwareKind kind)
        {
            SystemUpdate req = new SystemUpdate();
            req.Direction = SystemUpdateDirection.Request;
            req.Action = SystemUpdateAction.Get;
            req.Firmware = kind;
            var rsp = await InvokeRequestResponse<SystemUpdate, SystemUpdate>(req);
            return rsp.CRC;
        }
        public async Task<bool> UpdateFirmwareAsync(FirmwareKind kind, byte[] data)
        {

            // The CRC covers the whole image and is sent only after every segment has been
            // accepted.
            var crc = crchelper.calc(data);
            // Ceiling division into 256-byte segments: 1000 bytes gives 3 plus 1 for the 232 left
            // over, so 4 segments. An empty image gives 0 segments and only the final update
            // request.
            var total = data.Length / 256;
            if (data.Length % 256 != 0)
            {
                total++;
            }
            for (var i = 0; i < total; i++)
            {
                var segment = new SystemUpdate();
                segment.Direction = SystemUpdateDirection.OneWay;
                segment.Action = SystemUpdateAction.Upload;
                segment.Firmware = kind;
                segment.SegmentTotal = (ushort)total;
                segment.SegmentCount = (ushort)i;
                var offset = i * 256;
                // Only the last segment can be short; with 1000 bytes, segment 3 copies 1000 - 768
                // = 232 bytes.
                var length = i == total - 1 ? data.Length - offset : 256;
                Array.Copy(data, offset, segment.Data, 0, length);
                // Segments go one at a time, and each waits for its reply, including retries,
                // before the next one is sent.
                var segmentRsp = await InvokeRequestResponse<SystemUpdate, CommonResponse>(segment);
                // Only an explicit Failed aborts the upload; any other non-Success result lets the
                // upload continue.
                if (segmentRsp.Result == ResponseResult.Failed)
                {
                    return false;
                }
            }
            var req = new SystemUpdate();
            req.Direction = SystemUpdateDirection.OneWay;
            req.Action = SystemUpdateAction.Update;
            req.Firmware = kind;
            // BitConverter writes the CRC in the machine's byte order, which is little-endian on
            // common hardware.
            BitConverter.GetBytes(crc).CopyTo(req.CRC, 0);
            var rsp = await InvokeRequestResponse<SystemUpdate, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }
        public async Task<bool> SystemTimingAsync(DateTime date)
        {
            var req = new SystemTiming();
            // Only the year's offset from 2000 fits the byte; the cast keeps just the low 8 bits.
            req.Year = (byte)(date.Year - 2000);
            req.Month = (byte)date.Month;
            req.Day = (byte)date.Day;
            // DayOfWeek numbers Sunday as 0, and this maps it to 7, so the device gets Monday = 1
            // through Sunday = 7.
            if (date.DayOfWeek == DayOfWeek.Sunday)
            {
                req.DayOfWeek = 7;
            }
            else
            {
                req.DayOfWeek = (byte)date.DayOfWeek;
            }
            req.Hour = (byte)date.Hour;
            req.Minute = (byte)date.Minute;
            req.Second = (byte)date.Second;
            var rsp = await InvokeRequestResponse<SystemTiming, CommonResponse>(req);
            return rsp.Result == ResponseResult.Success;
        }
        public async Task<DeviceState> GetDeviceStateAsync(byte deviceIndex)
        {
            var req = new RequestDeviceState();
            req.DeviceIndex = deviceIndex;
            // The request and reply are different types here, and the reply's DeviceState payload
            // is returned.
            var rsp = await InvokeRequestResponse<RequestDeviceState, ResponseDeviceState>(req);
            return rsp.Payload;
        }

        public async Task<string> GetVersionAsync()
        {
            var req = new SystemVersion();
            var rsp = await InvokeRequestResponse<SystemVersion, SystemVersion>(req);
            return rsp.Version;
        }
        /// <summary>
        /// Sends data under a fresh id, waits for the matching raw reply and decodes the whole
        /// datagram into a new TResponse. A retry timeout surfaces from the await as a
        /// TimeoutException.
        /// </summary>
        public async Task<TResponse> InvokeRequestResponse<TRequest, TResponse>
            (TRequest data)
            where TRequest : ICodec
            where TResponse : class, ICodec, new()
        {
            var p = new Package();
            p.Id = GetMsgId();
            p.Data = data;
            using (MemoryStream m = new MemoryStream(await MakeSend(p)))
            {
                using (BinaryReader br = new BinaryReader(m))
                {
                    // Data is filled in beforehand so that Package.Decode has an object of the
                    // right type to decode the body into.
                    Package p1 = new Package { Data = new TResponse() };
                    p1.Decode(br);
                    return p1.Data as TResponse;
                }
            }
        }


        /// <summary>
        /// Works the same as InvokeRequestResponse, but first records the id in GroupResult so that
        /// the reply's hex text is kept.
        /// </summary>
        public async Task<TResponse> Invoke_RequestResponse<TRequest, TResponse>
            (TRequest data)
            where TRequest : ICodec
            where TResponse : class, ICodec, new()
        {
            var p = new Package();
            p.Id = GetMsgId();
            p.Data = data;
            // The id is recorded before sending so the receive loop can store the raw reply under
            // it. An id used before, for example after msg_id wraps around, starts empty again.
            GroupResult[p.Id] = "";
            using (MemoryStream m = new MemoryStream(await MakeSend(p)))
            {
                using (BinaryReader br = new BinaryReader(m))
                {
                    Package p1 = new Package { Data = new TResponse() };
                    p1.Decode(br);
                    return p1.Data as TResponse;
                }
            }
        }

        /// <summary>
        /// Registers the completion source before the first send, so that a fast reply cannot
        /// arrive before its id is in msg_dic.
        /// </summary>
        private Task<byte[]> MakeSend(Package p)
        {
            var tcs = new TaskCompletionSource<byte[]>();
            msg_dic.TryAdd(p.Id, tcs);
            TrySend(p);
            return tcs.Task;
        }

        /// <summary>
        /// Encodes and sends p once, then arms a one-second timer that resends the same package,
        /// with the same id, while it is still pending.
        /// </summary>
        void TrySend(Package p)
        {
            p.ResendCount++;
            var source = new CancellationTokenSource();
            // Runs when the timer fires. If the id is gone, a reply has already arrived, and
            // nothing more happens.
            source.Token.Register(() =>
            {
                if (msg_dic.ContainsKey(p.Id))
                {
                    logger.Info("网络超时，数据发送失败");
                    if (p.ResendCount > TimeoutCount)
                    {
                        TaskCompletionSource<byte[]> tcs;
                        // A reply may have removed the id since the check above; then tcs is null
                        // and the task has its result.
                        msg_dic.TryRemove(p.Id, out tcs);
                        tcs?.TrySetException(new System.TimeoutException());
                        return;
                    }
                    // Recursion with the same Package object keeps one id across retries, so a
                    // reply to any copy completes the request.
                    TrySend(p);
                }
            });

            using (MemoryStream m = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(m))
                {
                    p.Encode(bw);
                    // The complete encoded package. Bytes 4–5 are then overwritten with its total
                    // length as a short in machine byte order; a 20-byte package gets 0x14, 0x00
                    // on a little-endian host.
                    var buffer = m.ToArray();
                    // 设置长度字段
                    Array.Copy(BitConverter.GetBytes((short)(buffer.Length)), 0, buffer, 4, 2);
                    logger.Info("TrySend : " + ToHexString(buffer));
                    c.Send(buffer, buffer.Length);
                }
            }
            // The timer starts only after the send, so each attempt gets a full second before the
            // callback checks for a reply.
            source.CancelAfter(TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// A plain increment on a short, so after 32767 it continues at -32768 in the default
        /// unchecked context.
        /// </summary>
        private short GetMsgId()
        {
            msg_id++;
            return msg_id;

        }
    }
    /// <summary>
    /// Thin wrappers over IPAddress byte-order conversion. On a little-endian host they reverse the
    /// bytes, and on a big-endian host they return the value unchanged.
    /// </summary>
    public static class NetworkHelper
    {
     
        /// <summary>
        /// For example, on a little-endian host n2h((short)0x0102) returns 0x0201; the same
        /// reversal applies to the int and long overloads.
        /// </summary>
        public static long n2h(long network)
        {
            return IPAddress.NetworkToHostOrder(network);
        }
        public static int n2h(int network)
        {
            return IPAddress.NetworkToHostOrder(network);
        }

        public static short n2h(short network)
        {
            return IPAddress.NetworkToHostOrder(network);
        }

        /// <summary>
        /// h2n is the reverse of n2h, converting host order to network (big-endian) order.
        /// </summary>
        public static int h2n(int host)
        {
            return IPAddress.HostToNetworkOrder(host);
        }
        public static long h2n(long host)
        {
            return IPAddress.HostToNetworkOrder(host);
        }

        public static short h2n(short host)
        {
            return IPAddress.HostToNetworkOrder(host);
        }


    }
}
