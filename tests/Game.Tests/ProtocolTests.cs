/*
 * Checks the serializer and the client's framed socket transport. Messages are encoded and read
 * back, including decoding a shortened buffer. A ClientNetwork connects to a loopback listener,
 * and Open registers two handlers that record each frame's command and payload into a shared list.
 * Step pumps the client's receive enumerator until a condition holds, so the tests can feed bytes
 * from the server socket and watch what the handlers record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtocolBuffer;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void NestedMessageWithStringsReadsBack()
    {
        // Covers negative ints, a string with non-ASCII text, a nested message, and a uint above
        // int.MaxValue (4000000000).
        var sent = new ProtoLogin.GirlBinaryData { GirlId = 1002, Girl_Feeling = -300, Girl_Progress = -1, Girl_Path = "约会_a" };
        sent.TaskData.worknum = 7;
        sent.TaskData.starttime = 4000000000;
        var read = new ProtoLogin.GirlBinaryData();
        Serializer.Deserialize(read, Serializer.Serialize(sent));
        Assert.Equal("1002 -300 -1 约会_a 7 4000000000",
            $"{read.GirlId} {read.Girl_Feeling} {read.Girl_Progress} {read.Girl_Path} {read.TaskData.worknum} {read.TaskData.starttime}");
    }

    [Fact]
    public void ReplyWithListDecodesAndStopsShort()
    {
        byte[] bytes = { 1, 0, (byte)'T', 0, 0, 9, 0, 0, 0, 0xFF, 1, 0, 5, 0, 0, 0, 0xFE, 0xFF, 0xFF, 0xFF, 42 };
        var mail = new ProtoMail.Mail_Data();
        Serializer.Deserialize(mail, bytes);
        Assert.Equal("T  9 -1 5 -2", $"{mail.title} {mail.content} {mail.time} {mail.read} {mail.itemlist[0].id} {mail.itemlist[0].count}");
        mail = new ProtoMail.Mail_Data();
        // Cut short at 18 bytes, the read stops without throwing and the item's count keeps its
        // default of 0.
        Serializer.Deserialize(mail, bytes[..18]);
        Assert.Equal(0, mail.itemlist[0].count);
    }

    /// <summary>
    /// Port 0 lets the system pick a free port, read back from LocalEndpoint.
    /// </summary>
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly ClientNetwork client = new ClientNetwork(16, 16);
    private readonly List<string> got = new List<string>();
    private Socket server;
    private IEnumerator recv;

    private void Open()
    {
        listener.Start();
        string result = null;
        // The connect callback must have reported success before Connect returns, because the
        // result is checked right away.
        client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, r => result = r);
        Assert.Equal("success", result);
        server = listener.AcceptSocket();
        recv = client.Recv();
        // Handlers record "main,sub:" followed by the payload length for (2,2) and the first
        // payload byte for (3,6).
        client.RegisterCmd(b => got.Add("2,2:" + b.Length), 2, 2);
        client.RegisterCmd(b => got.Add("3,6:" + b[0]), 3, 6);
    }

    /// <summary>
    /// Advances the receive enumerator up to 200 times, 5 ms apart, stopping early once until()
    /// holds. Returns false when the enumerator has ended, meaning the connection is gone.
    /// </summary>
    private bool Step(Func<bool> until)
    {
        bool running = true;
        for (int i = 0; i < 200 && running && !until(); i++, Thread.Sleep(5))
            running = recv.MoveNext();
        return running;
    }

    [Fact]
    public void FramesAreSplitAndJoinedAndDropIsReported()
    {
        Open();
        bool lost = false;
        client.LostConnectFun += () => lost = true;
        client.Send(new ProtoLogin.CTS_PlayerSetName { name = "ab" }, 2, 9);
        var frame = new byte[8];
        server.Receive(frame);
        // The frame's length field is 6, covering the two command bytes plus the two-byte body.
        Assert.Equal(new byte[] { 6, 0, 2, 9, 2, 0, (byte)'a', (byte)'b' }, frame);
        server.Send(new byte[] { 2, 0, 2, 2, 3, 0, 3, 6, 8, 2, 0, 9, 9, 3, 0, 3 });
        // Frames that arrive together in one send are each passed on, and an incomplete trailing
        // frame waits for the bytes that follow.
        Step(() => got.Count == 2);
        server.Send(new byte[] { 6 });
        // Runs all 200 passes; a frame still missing bytes must produce nothing.
        Step(() => false);
        server.Send(new byte[] { 1 });
        Step(() => got.Count == 3);
        Assert.Equal(new[] { "2,2:0", "3,6:8", "3,6:1" }, got);
        server.Close();
        // When the server closes, the enumerator ends and LostConnectFun is raised.
        Assert.False(Step(() => false));
        Assert.True(lost);
    }

    [Fact]
    public void ThrowingHandlerDoesNotStopNextFrame()
    {
        Open();
        // Registered for the same command as the recording handler from Open.
        client.RegisterCmd(b => throw new InvalidOperationException("bad"), 2, 2);
        server.Send(new byte[] { 2, 0, 2, 2, 3, 0, 3, 6, 8 });
        Step(() => got.Count == 1);
        // Even though the (2,2) handler throws, the (3,6) frame that follows is still handled.
        Assert.Equal("3,6:8", got[0]);
    }
}
