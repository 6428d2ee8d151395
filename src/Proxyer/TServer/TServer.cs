/*
 * Runs a loopback listener that relays each accepted connection through an upstream HTTP or SOCKS5
 * proxy described by a shared ProxyInfo. Each TSession follows a fixed chain. It reads 'ip:port'
 * from the client and answers with one byte, then checks the client's first data for an HTTP Host
 * or TLS server name. Next it connects to the proxy, asks for a tunnel to that name or the IP,
 * forwards the buffered first data and relays both ways. Waits are polled every 50 ms with a time
 * limit for each step. Any failure calls Close, which raises OnClosed so that TServer drops the
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace PxyTester.Proxyer.TServer
{
    class TServer
    {
        /// <summary>
        /// Set only once a listener has started, so it stays 0 if Start fails.
        /// </summary>
        public int TPort { get; private set; }

        /// <summary>
        /// Every session keeps this same instance, so field changes are seen by any session that
        /// reads them later.
        /// </summary>
        public ProxyInfo ProxyInfo = new ProxyInfo();
        
        /// <summary>
        /// Live sessions keyed by UniqueID; every access locks the dictionary itself, because
        /// accepting, closing and CloseAll run on different threads.
        /// </summary>
        readonly Dictionary<int, TSession> m_dic_session = new Dictionary<int, TSession>();

        public TServer()
        {
            
        }

        /// <summary>
        /// 从1000端口开始测试
        /// </summary>
        public bool Start()
        {
            // Tries loopback ports from 1000 upward, moving on when a bind fails; after 1100 also
            // fails (101 attempts) it gives up and returns false.
            int port = 1000;

            while (true)
            {
                try
                {
                    var tcpListener = new TcpListener(IPAddress.Parse("127.0.0.1"), port);
                    tcpListener.Start();

                    // The accept loop runs on a background thread, so it does not keep the process
                    // alive.
                    new Thread(new ParameterizedThreadStart(LoopAccept))
                    {
                        IsBackground = true
                    }.Start(tcpListener);
                    // TPort is written only after the listener and its thread are running, so read
                    // it after Start returns true.
                    TPort = port;
                    return true;
                }
                catch (Exception)
                {
                    port++;
                    if (port - 1000 > 100)
                    {
                        return false;
                    }
                }
            }

            
        }

        /// <summary>
        /// 关闭所有连接
        /// </summary>
        public void CloseAll()
        {
            // Sessions are copied under the lock and closed after it is released. Each Close
            // raises OnClosed, which removes the session from the dictionary, and doing that while
            // Values is being enumerated would throw.
            TSession[] sessions;
            lock (m_dic_session)
            {
                sessions = m_dic_session.Values.ToArray();
            }

            foreach (var v in sessions)
            {
                try
                {
                    v.Close();
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// 循环接受
        /// </summary>
        /// <param name="obj"></param>
        private void LoopAccept(object obj)
        {
            var tcpListener = (TcpListener)obj;

            while (true)
            {
                // AcceptSocket blocks until a client connects; an exception from it is not caught,
                // so it ends this thread.
                Socket s = tcpListener.AcceptSocket();

                // Each session gets the server's current ProxyInfo object itself, not a copy.
                var t = new TSession(ProxyInfo, s);

                lock (m_dic_session)
                {
                    // IDs come from a rising counter, so a clash would need the counter to wrap.
                    // If one happens, the older session is taken out first, so its OnClosed finds
                    // no entry and the new one is added.
                    if (m_dic_session.TryGetValue(t.UniqueID, out TSession oldSession))
                    {
                        m_dic_session.Remove(t.UniqueID);
                        oldSession.Close();
                    }

                    m_dic_session.Add(t.UniqueID, t);
                }

                // The handler is attached after the session is in the table and before Start, so a
                // session that fails at once still removes itself.
                t.OnClosed += Tsession_OnClosed;
                t.Start();
            }
        }

        /// <summary>
        /// 连接关闭处理
        /// </summary>
        /// <param name="tSession"></param>
        private void Tsession_OnClosed(TSession tSession)
        {
            lock (m_dic_session)
            {
                // Removal is by ID, so when Close runs again the key is already gone and nothing
                // happens.
                if (m_dic_session.ContainsKey(tSession.UniqueID))
                {
                    m_dic_session.Remove(tSession.UniqueID);
                }
            }
        }
    }




    class TSession
    {
        /// <summary>
        /// Taken from a static counter that is incremented atomically, so the first session gets 2.
        /// </summary>
        public readonly int UniqueID;

        Socket m_socket_client;
        Socket m_socket_remote;

        ProxyInfo m_ProxyInfo;  //代理信息

        IPAddress m_targetip;   //目标地址
        int m_targetport;       //目标端口
        string m_targetdomain=string.Empty;//目标域名
        /// <summary>
        /// Holds the client's first data from step 2; transfer_start sends it through the tunnel so
        /// the sniffed request or ClientHello still reaches the target.
        /// </summary>
        byte[] m_buffercache_fromclient = new byte[0];//从客户端收到的数据-如果是http，需要把此数据传递给代理服务器

        SocketAsyncEventArgs m_eventArgs_clientsocket;
        SocketAsyncEventArgs m_eventArgs_remotesocket;

        static int s_UniqueID = 1;

        public TSession(ProxyInfo pxyInfo, Socket socket_client)
        {
            UniqueID = Interlocked.Increment(ref s_UniqueID);
            m_ProxyInfo = pxyInfo;
            m_socket_client = socket_client;
        }

        public delegate void EventOnClosedHandler(TSession tSession);
        public event EventOnClosedHandler OnClosed;

        /// <summary>
        /// Only begins step 1; each later step is chained from completion callbacks or polling
        /// tasks, so Start returns before the session connects.
        /// </summary>
        public void Start()
        {
            step1_recv_target_ipport();

        }

        //关闭退出
        public void Close()
        {
            // Each resource is closed and set to null in turn, and every step and callback checks
            // those nulls to stop working after a close. Close may run more than once, and each
            // call raises OnClosed.
            if (m_socket_client != null)
            {
                try 
                { 
                    m_socket_client.Close(); 
                } 
                catch 
                { 
                } 
                m_socket_client = null;
            }
            if (m_socket_remote != null)
            {
                try 
                { 
                    m_socket_remote.Close(); 
                } 
                catch 
                { 
                } 
                m_socket_remote = null;
            }

            if (m_eventArgs_clientsocket != null)
            {
                try
                {
                    m_eventArgs_clientsocket.Dispose();
                }
                catch
                {
                }
                m_eventArgs_clientsocket = null;
            }

            if (m_eventArgs_remotesocket != null)
            {
                try
                {
                    m_eventArgs_remotesocket.Dispose();
                }
                catch
                {
                }
                m_eventArgs_remotesocket = null;
            }
            // OnClosed fires last, after every resource has been released.
            OnClosed?.Invoke(this);
        }

        //步骤1： 从客户端接收目标地址
        void step1_recv_target_ipport()
        {
            if (m_socket_client == null)
            {
                return;
            }

            // One receive of up to 255 bytes must hold the whole 'ip:port' text.
            var eventArgs_recv_targetipport = new SocketAsyncEventArgs();
            eventArgs_recv_targetipport.SetBuffer(new byte[255], 0, 255);
            eventArgs_recv_targetipport.Completed += step1_recv_target_ipport_RecvEventArgs_Completed;

            try
            {
                // ReceiveAsync returns false when it finished synchronously; Completed is then not
                // raised, so the handler is called directly. Every async call in this class
                // follows the same pattern.
                if (!m_socket_client.ReceiveAsync(eventArgs_recv_targetipport))
                {
                    step1_recv_target_ipport_RecvEventArgs_Completed(m_socket_client, eventArgs_recv_targetipport);
                }
            }
            catch
            {
                Close();
            }
        }

        //步骤1： 从客户端接收目标地址  回调处理
        void step1_recv_target_ipport_RecvEventArgs_Completed(object sender, SocketAsyncEventArgs e)
        {
            if ((e.SocketError == SocketError.Success) && (e.BytesTransferred > 0) && (m_socket_client != null))
            {
                try
                {
                    var data = Encoding.Default.GetString(e.Buffer, 0, e.BytesTransferred).Split(':');
                    m_targetip = IPAddress.Parse(data[0]);
                    m_targetport = ushort.Parse(data[1]);
                    // A single byte 1 tells the client the target was accepted, before it sends
                    // its own data.
                    byte[] buf = new byte[1] { 1 };
                    m_socket_client.Send(buf);
                    step2_recv_target_domain();
                }
                catch
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
            // These args served only step 1, so they are disposed whatever the outcome.
            e.Dispose();
        }


        //步骤2：接收客户端目标域名 - 必须500毫秒内收到，否则ssl模式可能会出现没有域名问题
        unsafe void step2_recv_target_domain()
        {
            // Polls the client every 50 ms, for up to 500 ms, for its first data, and closes the
            // session if none arrives. The uint cast keeps the elapsed time right across the
            // TickCount wrap.
            uint startTicks = (uint)Environment.TickCount;
            Action fn_check = null;
            fn_check = () =>
            {
                if (m_socket_client == null || (uint)(Environment.TickCount - startTicks) > 500)
                {
                    Close();
                    return;
                }

                try
                {
                    if (m_socket_client.Available > 0)
                    {
                        // Takes whatever has arrived in one read, and only this first chunk is
                        // examined; a request split across packets may yield no name.
                        m_buffercache_fromclient = new byte[m_socket_client.Available];

                        int count = m_socket_client.Receive(m_buffercache_fromclient);
                        if (count != m_buffercache_fromclient.Length)
                        {
                            Array.Resize(ref m_buffercache_fromclient, count);
                        }

                        {
                            // Pinning lets the pointer-based parsers read the array in place.
                            fixed (byte* pT = &m_buffercache_fromclient[0])
                            {
                                string host;
                                bool islikeHttp, islikeHttps;

                                //尝试从http协议拿到 域名
                                if (Httpdomain.IsHttp(pT, m_buffercache_fromclient.Length, out host, out islikeHttp))
                                {
                                    m_targetdomain = host.Split(':')[0]; //Host 可能帶端口，只取域名
                                }
                                //尝试从https协议拿到 域名
                                else if (Httpdomain.IsHttps(pT, m_buffercache_fromclient.Length, out host, out islikeHttps))
                                {
                                    m_targetdomain = host;
                                }                               
                            }
                        }
                        // Runs whether or not a name was found; with m_targetdomain empty, the
                        // proxy is asked for the IP from step 1.
                        step3_connect_pxyserver();
                    }
                    else
                    {
                        // Runs the same closure again after 50 ms on a thread-pool task, so about
                        // 10 polls fit in the 500 ms limit.
                        Task.Delay(50).ContinueWith(t => {
                            fn_check();
                        });
                    }
                }
                catch
                {
                    Close();
                }
                
            };

            fn_check();

        }


        //步骤3：开始连接代理服务器
        void step3_connect_pxyserver()
        {
            try
            {
                lock (this)
                {
                    // A session closed while polling has a null client socket and stops here.
                    if (m_socket_client == null)
                    {
                        return;
                    }

                    // The socket is IPv4 TCP, so the proxy address in ProxyInfo must be IPv4.
                    m_socket_remote = new System.Net.Sockets.Socket(
                            System.Net.Sockets.AddressFamily.InterNetwork,
                            System.Net.Sockets.SocketType.Stream,
                            System.Net.Sockets.ProtocolType.Tcp);

                    SocketAsyncEventArgs eventArgs = new SocketAsyncEventArgs();
                    eventArgs.RemoteEndPoint = new IPEndPoint(m_ProxyInfo.ProxySvrIP, m_ProxyInfo.ProxySvrPort);
                    eventArgs.Completed += step3_connect_pxyserver_EventArgs_Completed;

                    if (!m_socket_remote.ConnectAsync(eventArgs))
                    {
                        step3_connect_pxyserver_EventArgs_Completed(m_socket_remote, eventArgs);
                    }
                }
            }
            catch
            {
                Close();
            }

        }

        //步骤3：开始代理服务器连接返回
        void step3_connect_pxyserver_EventArgs_Completed(object sender, SocketAsyncEventArgs e)
        {
            try
            {
                // After a successful connect, the proxy type picks the handshake: an HTTP CONNECT
                // request or SOCKS5 negotiation.
                if ((m_socket_remote != null) && (e.SocketError == SocketError.Success))
                {
                    //HTTP代理模式
                    if (m_ProxyInfo.IsHttpProxy)
                    {
                        step4_http();
                    }
                    //SOCKS5代理模式
                    else
                    {
                        step5_socks5();
                    }
                }
                else
                {
                    Close();
                }
            }
            catch
            {
                Close();
            }
            e.Dispose();
        }


        //步骤4：如果是http代理， 那么需要发送 connect 给http proxy
        void step4_http()
        {
            try
            {
                if (m_socket_remote != null)
                {
                    //Http代理，只支持 Connect 连接方式，因此发送一个
                    //Connect www.yahoo.com.hk:80 Http/1.1        

                    var target = m_targetip.ToString();
                    // A sniffed domain takes priority over the IP so that the proxy resolves the
                    // name itself, e.g. 'a.cn' with port 443 gives 'CONNECT a.cn:443 HTTP/1.1'.
                    if (m_targetdomain != string.Empty)
                    {
                        target = m_targetdomain;
                    }

                    var strconnect = string.Format("CONNECT {0}:{1} HTTP/1.1\r\nHost: {2}:{3}\r\nProxy-Connection: keep-alive", target, this.m_targetport, target, m_targetport);
                    if (this.m_ProxyInfo.UseUsrPass)
                    {
                        var loginInofo = m_ProxyInfo.User + ":" + m_ProxyInfo.Pass;
                        // Credentials go as Basic auth: 'user:pass' encoded as UTF-8, then Base64.
                        strconnect += ("\r\nProxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(loginInofo)));
                    }
                    // The blank line ends the header block, which the proxy needs before it
                    // answers.
                    strconnect += "\r\n\r\n";

                    var buffer = Encoding.UTF8.GetBytes(strconnect);
                    // Sent synchronously; the reply is then polled for.
                    m_socket_remote.Send(buffer);

                    step4_http_connect_waitfor_response();
                    return;
                }
            }
            catch
            {

            }

            // Reached when the remote socket is already null, or when building or sending the
            // request threw.
            Close();
        }


        //步骤4：等待 connect 有返回 - 轮询
        void step4_http_connect_waitfor_response()
        {
            uint startTicks = (uint)Environment.TickCount;
            Action fn_waitfor = null;
            fn_waitfor = () =>
            {
                // The proxy has 3000 ms to reply, checked every 50 ms.
                if (m_socket_remote == null || (uint)(Environment.TickCount - startTicks) > 3000)
                {
                    Close();
                    return;
                }

                try
                {
                    if (m_socket_remote.Available > 0)
                    {
                        //http proxy返回                        
                        var buffer = new byte[1500];
                        var n = m_socket_remote.Receive(buffer);
                        var str = Encoding.Default.GetString(buffer, 0, n);
                        // Only the start of the status line is checked; a reply such as 'HTTP/1.1
                        // 200 Connection established' passes, and any other status closes the
                        // session.
                        if (!str.StartsWith("HTTP/1.1 200 ") && !str.StartsWith("HTTP/1.0 200 "))
                        {
                            Close();
                            return;
                        }

                        // The tunnel is open, so buffered client data is forwarded and relaying
                        // starts.
                        transfer_start();
                    }
                    else
                    {
                        Task.Delay(50).ContinueWith(t => {
                            fn_waitfor();
                        });
                    }
                }
                catch
                {
                    Close();
                }
                
            };
            fn_waitfor();
        }


        //步骤5：socks5的握手
        void step5_socks5()
        {
            try
            {
                byte[] buf;
                // Greeting is version 5, one method, and that method is 2 (username/password) or 0
                // (none).
                if (m_ProxyInfo.UseUsrPass)      //UserPass  |  无验证
                {
                    buf = new byte[3] { 5, 1, 2 };
                }
                else
                {
                    buf = new byte[3] { 5, 1, 0 };
                }
                m_socket_remote.Send(buf);
            }
            catch
            {
                Close();
            }

            // The proxy's method choice is polled for up to 2000 ms.
            uint startTicks = (uint)Environment.TickCount;
            Action fn_waitfor = null;
            fn_waitfor = () =>
            {
                try
                {
                    if ((uint)(Environment.TickCount - startTicks) >= 2000)
                    {
                        Close();
                        return;
                    }

                    if (m_socket_remote.Available > 0)
                    {
                        //socket5 代理服务器返回
                        //5 0		： 无验证
                        //5 2       ： UserPass验证
                        var buffer = new byte[255];
                        if (m_socket_remote.Receive(buffer) < 2)
                        {
                            Close();
                            return;
                        }
                        // Either 0 or 2 is followed, whichever was offered; any other value, such
                        // as 0xFF for no acceptable method, closes the session.
                        if (buffer[1] == 0) //无验证
                        {
                            step5_socks5_connect_target();
                        }
                        else if (buffer[1] == 2)        //UserPass验证
                        {
                            step5_socks5_sendUserPass();
                        }
                        else
                        {
                            Close();
                            return;
                        }
                    }
                    else
                    {
                        Task.Delay(50).ContinueWith(t => {
                            fn_waitfor();
                        });
                    }
                }
                catch
                {
                    Close();
                }

            };
            fn_waitfor();


            //{5,1,2}
            //{5,0}
            //{1, 4, "test"[tetsarry], 4, "1234"[tetsarry]}
            //{1,0}
        }

        //步骤5： 发送  UserPass
        void step5_socks5_sendUserPass()
        {
            try
            {

                //1、构造发送
                var userNameArry = Encoding.UTF8.GetBytes(m_ProxyInfo.User);
                var pwdArry = Encoding.UTF8.GetBytes(m_ProxyInfo.Pass);
                // Layout is version 1, name length, name bytes, password length, password bytes,
                // e.g. 'test' and '1234' give 11 bytes: 1, 4, 'test', 4, '1234'.
                var luNameLength = (byte)userNameArry.Length;
                var luPwdLength = (byte)pwdArry.Length;
                var arrysend = new byte[3 + luNameLength + luPwdLength];
                var index = 0;
                arrysend[index++] = 1;
                arrysend[index++] = luNameLength;
                Buffer.BlockCopy(userNameArry, 0, arrysend, index, luNameLength);
                index += luNameLength;

                arrysend[index++] = luPwdLength;
                Buffer.BlockCopy(pwdArry, 0, arrysend, index, luPwdLength);
                index += luPwdLength;

                m_socket_remote.Send(arrysend);

                //2、构造接收
                uint startTicks = (uint)Environment.TickCount;
                Action fn_WaitFor = null;
                fn_WaitFor = () =>
                {
                    try
                    {
                        if ((uint)(Environment.TickCount - startTicks) > 2000)
                        {
                            Close();
                            return;
                        }

                        if (m_socket_remote.Available == 0)
                        {
                            Task.Delay(50).ContinueWith(t => {
                                fn_WaitFor();
                            });
                            return;
                        }

                        var buffer = new byte[m_socket_remote.Available];
                        // Reads everything available and needs status 0 in the second byte, which
                        // means the credentials were accepted.
                        if (m_socket_remote.Receive(buffer) < 2 || buffer[1] != 0)
                        {
                            Close();
                            return;
                        }

                        step5_socks5_connect_target();
                    }
                    catch
                    {
                        Close();
                    }
                };
                fn_WaitFor();
            }
            catch
            {
                Close();
                return;
            }

        }


        //步骤5： 连接目标  Request
        void step5_socks5_connect_target()
        {
            try
            {
                #region 构造查询，请求连接目标
                byte[] arryWriteTarget;
                // An empty domain means step 2 found no name, so address type 1 carries the IPv4
                // address from step 1; otherwise type 3 carries the name.
                if (m_targetdomain == string.Empty)
                {
                    //地址类型为IP地址
                    //起始 5 1 0 1
                    //其后：4 bytes是IP地址(IPv4)，然后2 bytes是端口号。
                    arryWriteTarget = new byte[10];
                    arryWriteTarget[0] = 5;
                    arryWriteTarget[1] = 1;
                    arryWriteTarget[2] = 0;
                    arryWriteTarget[3] = 1;

                    arryWriteTarget[7] = (byte)(m_targetip.Address >> 24);
                    arryWriteTarget[6] = (byte)(m_targetip.Address >> 16);
                    arryWriteTarget[5] = (byte)(m_targetip.Address >> 8);
                    arryWriteTarget[4] = (byte)(m_targetip.Address);
                    // The port is written high byte first, e.g. 443 gives 1 then 187.
                    arryWriteTarget[8] = (byte)(m_targetport >> 8);
                    arryWriteTarget[9] = (byte)(m_targetport); //按照高字节在前的顺序就是网路字节序
                }
                else
                {
                    //如果是域名
                    //5 1 0 3       后面是域名的长度(1字节)+域名bytes+2字节端口。
                    var targetdomaincharArry = Encoding.Default.GetBytes(m_targetdomain);
                    // Size is 4 header bytes, 1 length byte, the name and 2 port bytes, e.g.
                    // 'a.cn' gives 7 + 4 = 11.
                    arryWriteTarget = new byte[7 + targetdomaincharArry.Length];
                    arryWriteTarget[0] = 5;
                    arryWriteTarget[1] = 1;
                    arryWriteTarget[2] = 0;
                    arryWriteTarget[3] = 3;
                    arryWriteTarget[4] = (byte)(targetdomaincharArry.Length);
                    Buffer.BlockCopy(targetdomaincharArry, 0, arryWriteTarget, 5, targetdomaincharArry.Length);
                    arryWriteTarget[5 + targetdomaincharArry.Length] = (byte)(m_targetport >> 8);
                    arryWriteTarget[5 + targetdomaincharArry.Length + 1] = (byte)(m_targetport);
                }

                // Sent synchronously; the reply is then polled for 3000 ms, as in the earlier
                // steps.
                m_socket_remote.Send(arryWriteTarget);
                #endregion

                #region 接收代理返回
                uint startTicks = (uint)Environment.TickCount;
                Action fn_WaitFor = null;
                fn_WaitFor = () =>
                {
                    try
                    {
                        if ((uint)(Environment.TickCount - startTicks) >= 3000)
                        {
                            Close();
                            return;
                        }

                        if (m_socket_remote.Available == 0)
                        {
                            Task.Delay(50).ContinueWith(t => {
                                fn_WaitFor();
                            });
                            return;
                        }


                        //2、构造接收
                        var arrywait = new byte[m_socket_remote.Available];
                        // The second reply byte is the status, and 0 means the proxy reached the
                        // target; anything else that arrived in this read, such as the bound
                        // address, is discarded.
                        if (m_socket_remote.Receive(arrywait) < 2 || arrywait[1] != 0)
                        {
                            Close();
                            return;
                        }

                        transfer_start();
                    }
                    catch
                    {
                        Close();
                    }
                };
                fn_WaitFor();
                #endregion
            }
            catch
            {
                Close();
                return;
            }

        }

        //开启双向透明传输
        void transfer_start()
        {
            try
            {
                // The client's first data from step 2 goes out before relaying, so the target
                // receives the original request or ClientHello first.
                if (m_buffercache_fromclient.Length > 0)
                {
                    m_socket_remote.Send(m_buffercache_fromclient);
                }

                // Each direction has one receive args object that is reused for every receive on
                // its socket.
                m_eventArgs_clientsocket = new SocketAsyncEventArgs();
                m_eventArgs_clientsocket.SetBuffer(new byte[8192], 0, 8192);
                m_eventArgs_clientsocket.Completed += transfer_clientsocket_Recv_Completed;
                if (!m_socket_client.ReceiveAsync(m_eventArgs_clientsocket))
                {
                    transfer_clientsocket_Recv_Completed(m_socket_client, m_eventArgs_clientsocket);
                }

                m_eventArgs_remotesocket = new SocketAsyncEventArgs();
                m_eventArgs_remotesocket.SetBuffer(new byte[8192], 0, 8192);
                m_eventArgs_remotesocket.Completed += transfer_remotesocket_EventArgs_Completed;
                // The remote receive is posted right after the client one, so both directions
                // start at once.
                if (!m_socket_remote.ReceiveAsync(m_eventArgs_remotesocket))
                {
                    transfer_remotesocket_EventArgs_Completed(m_socket_remote, m_eventArgs_remotesocket);
                }
            }
            catch
            {
                Close();
                return;
            }
        }

        //客户端发来数据
        void transfer_clientsocket_Recv_Completed(object sender, SocketAsyncEventArgs e)
        {
            // Zero bytes means the client closed its side; that, a socket error, or an already
            // closed session ends the whole session.
            if ((m_socket_client == null) || (m_socket_remote == null) || (e.SocketError != SocketError.Success) || (0 == e.BytesTransferred))
            {
                Close();
                return;
            }

            try
            {
                //重新new一个是因为可能出现 阻塞情况，会导致本对象无法二次使用
                byte[] transfer = new byte[e.BytesTransferred];
                Buffer.BlockCopy(e.Buffer, 0, transfer, 0, transfer.Length);


                // Each chunk is sent with its own args object, which is disposed in the send
                // completion handler.
                var eventArgs_Send = new SocketAsyncEventArgs();
                eventArgs_Send.SetBuffer(transfer, 0, transfer.Length);
                eventArgs_Send.Completed += transfer_remotesocket_Send_Completed;

                if (!m_socket_remote.SendAsync(eventArgs_Send))
                {
                    transfer_remotesocket_Send_Completed(m_socket_remote, eventArgs_Send);
                }
            }
            catch
            {
                Close();
            }

        }

        //发送成功，开始接收
        void transfer_remotesocket_Send_Completed(object sender, SocketAsyncEventArgs e)
        {
            // The next client receive is posted only after the remote send completes, so at most
            // one chunk per direction is in flight and a slow remote slows reading from the
            // client.
            if ((m_socket_client == null) || (m_socket_remote == null) || (e.SocketError != SocketError.Success))
            {
                Close();
            }
            else
            {
                try
                {
                    if (!m_socket_client.ReceiveAsync(m_eventArgs_clientsocket))
                    {
                        transfer_clientsocket_Recv_Completed(m_socket_client, m_eventArgs_clientsocket);
                    }
                }
                catch
                {
                    Close();
                }
            }
            e.Dispose();
        }


        //远端发来数据
        void transfer_remotesocket_EventArgs_Completed(object sender, SocketAsyncEventArgs e)
        {
            // Mirrors the client path: data from the proxy is copied and sent to the client, and
            // the next remote receive waits for that send to finish.
            if ((m_socket_client == null) || (m_socket_remote == null) || (e.SocketError != SocketError.Success) || (0 == e.BytesTransferred))
            {
                Close();
                return;
            }

            try
            {
                //重新new一个是因为可能出现 阻塞情况，会导致本对象无法二次使用
                byte[] transfer = new byte[e.BytesTransferred];
                Buffer.BlockCopy(e.Buffer, 0, transfer, 0, transfer.Length);


                var eventArgs_Send = new SocketAsyncEventArgs();
                eventArgs_Send.SetBuffer(transfer, 0, transfer.Length);
                eventArgs_Send.Completed += transfer_clientsocket_Send_Completed;

                if (!m_socket_client.SendAsync(eventArgs_Send))
                {
                    transfer_clientsocket_Send_Completed(m_socket_remote, eventArgs_Send);
                }
            }
            catch
            {
                Close();
            }

        }

        //发送成功，开始接收
        void transfer_clientsocket_Send_Completed(object sender, SocketAsyncEventArgs e)
        {
            if ((m_socket_client == null) || (m_socket_remote == null) || (e.SocketError != SocketError.Success))
            {
                Close();
            }
            else
            {
                try
                {
                    // Reuses the remote receive args from transfer_start for the next read from
                    // the proxy.
                    if (!m_socket_remote.ReceiveAsync(m_eventArgs_remotesocket))
                    {
                        transfer_remotesocket_EventArgs_Completed(m_socket_remote, m_eventArgs_remotesocket);
                    }
                }
                catch
                {
                    Close();
                }
            }
            e.Dispose();
        }


    }
}
