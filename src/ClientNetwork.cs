using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading.Tasks;

/// <summary>
/// The TCP link to the game server. Each frame on the wire is
/// [ushort length, little-endian][byte main][byte sub][body], where length counts the bytes after
/// the length field (2 + body length); the body is a ProtocolBuffer message.
/// </summary>
public class ClientNetwork
{
    private const int ConnectTimeoutMilliseconds = 5000;

    public event DELE_VOID_STRING NetworkError;
    /// <summary>
    /// Raised from Recv when the server drops the connection; not on DisConnect or a new Connect.
    /// </summary>
    public event DELE_VOID LostConnectFun;

    private readonly int m_SendBufferSize;
    private readonly int m_RecvBufferSize;
    private readonly Dictionary<int, Action<byte[]>> m_Handlers = new Dictionary<int, Action<byte[]>>();
    private Socket m_Socket;

    public ClientNetwork(int sendBufferSize, int recvBufferSize)
    {
        m_SendBufferSize = sendBufferSize;
        m_RecvBufferSize = recvBufferSize;
    }

    /// <summary>
    /// The handler gets the body of each frame with this main and sub; a later registration of the
    /// same pair replaces the earlier one.
    /// </summary>
    public void RegisterCmd(Action<byte[]> handler, byte main, byte sub)
    {
        m_Handlers[main << 8 | sub] = handler;
    }

    /// <summary>
    /// Closes any previous connection, connects (waiting at most five seconds) and calls back with
    /// "success" or the error text, on the calling thread.
    /// </summary>
    public void Connect(string host, int port, DELE_VOID_STRING callBack)
    {
        DisConnect();
        Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
        string result = "success";
        try
        {
            socket.SendBufferSize = m_SendBufferSize;
            socket.ReceiveBufferSize = m_RecvBufferSize;
            socket.NoDelay = true;
            Task connecting = socket.ConnectAsync(host, port);
            if (!connecting.Wait(ConnectTimeoutMilliseconds))
                result = "连接超时";
        }
        catch (AggregateException e)
        {
            result = e.InnerException.Message;
        }
        catch (Exception e)
        {
            result = e.Message;
        }
        if (result == "success")
            m_Socket = socket;
        else
            socket.Close();
        callBack(result);
    }

    /// <summary>
    /// Coroutine for the current connection: each frame it reads what has arrived without
    /// blocking and hands every whole frame to its handler. It ends when the connection closes
    /// or is replaced.
    /// </summary>
    public IEnumerator Recv()
    {
        Socket socket = m_Socket;
        byte[] buffer = new byte[m_RecvBufferSize];
        int length = 0;
        while (socket != null && socket == m_Socket)
        {
            while (socket == m_Socket && Readable(socket))
            {
                if (length == buffer.Length)
                    Array.Resize(ref buffer, buffer.Length * 2);
                int received = Receive(socket, buffer, length);
                if (received <= 0)
                {
                    m_Socket = null;
                    socket.Close();
                    if (LostConnectFun != null)
                        LostConnectFun();
                    yield break;
                }
                length += received;
                Dispatch(socket, buffer, ref length);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Frames and sends the message; does nothing when not connected. The last argument is unused.
    /// </summary>
    public void Send(ProtocolBuffer.IExtensible msg, byte main, byte sub, bool flag = false)
    {
        Socket socket = m_Socket;
        if (socket == null)
            return;
        byte[] body = ProtocolBuffer.Serializer.Serialize(msg);
        byte[] frame = new byte[body.Length + 4];
        int size = body.Length + 2;
        frame[0] = (byte)size;
        frame[1] = (byte)(size >> 8);
        frame[2] = main;
        frame[3] = sub;
        Buffer.BlockCopy(body, 0, frame, 4, body.Length);
        try
        {
            socket.Send(frame);
        }
        catch (Exception e)
        {
            RaiseNetworkError(e.Message);
        }
    }

    public void DisConnect()
    {
        Socket socket = m_Socket;
        m_Socket = null;
        if (socket != null)
            socket.Close();
    }

    private bool Readable(Socket socket)
    {
        try
        {
            return socket.Poll(0, SelectMode.SelectRead);
        }
        catch (Exception)
        {
            return true;
        }
    }

    /// <summary>
    /// Reads into the free end of the buffer; 0 when the connection has ended.
    /// </summary>
    private int Receive(Socket socket, byte[] buffer, int offset)
    {
        try
        {
            return socket.Receive(buffer, offset, buffer.Length - offset, SocketFlags.None);
        }
        catch (Exception e)
        {
            RaiseNetworkError(e.Message);
            return 0;
        }
    }

    /// <summary>
    /// Hands each whole frame at the start of the buffer to its handler, then moves the rest to
    /// the front. A handler's exception is logged and the next frame goes on; unknown ids are
    /// skipped. Stops when a handler has replaced or closed the connection.
    /// </summary>
    private void Dispatch(Socket socket, byte[] buffer, ref int length)
    {
        int offset = 0;
        while (length - offset >= 2 && socket == m_Socket)
        {
            int size = buffer[offset] | buffer[offset + 1] << 8;
            if (length - offset - 2 < size)
                break;
            Action<byte[]> handler;
            if (size >= 2 && m_Handlers.TryGetValue(buffer[offset + 2] << 8 | buffer[offset + 3], out handler))
            {
                byte[] body = new byte[size - 2];
                Buffer.BlockCopy(buffer, offset + 4, body, 0, body.Length);
                try
                {
                    handler(body);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogErrorFormat("handler ({0},{1}): {2}", buffer[offset + 2], buffer[offset + 3], e);
                }
            }
            offset += 2 + size;
        }
        Buffer.BlockCopy(buffer, offset, buffer, 0, length - offset);
        length -= offset;
    }

    private void RaiseNetworkError(string message)
    {
        if (NetworkError != null)
            NetworkError(message);
    }
}
