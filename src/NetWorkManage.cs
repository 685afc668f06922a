/*
 * Defines data types for networking: ErrorStruct pairs an error code with a resource name.
 * RequestState bundles an HttpWebRequest, its response and response stream, a 1024-byte read
 * buffer and a StringBuilder for accumulated text, so one request's state can be passed around as
 * a single object.
 */
using System.Net;
using System.Text;
using System.IO;
using UnityEngine;

using Utility;
using LitJson;


public struct ErrorStruct
{
    public ErrorCode m_ErrorCode;
    public string m_resName;
    public ErrorStruct(ErrorCode m_ErrorCode, string m_resName)
    {
        this.m_ErrorCode = m_ErrorCode;
        this.m_resName = m_resName;
    }
}

/// <summary>
/// 请求状态
/// </summary>
public class RequestState
{
    const int m_buffetSize = 1024;
    public StringBuilder m_requestData;
    public byte[] m_bufferRead;
    public HttpWebRequest m_request;
    public HttpWebResponse m_response;
    public Stream m_streamResponse;
    public RequestState()
    {
        // The buffer is allocated once per request state and reused for each read.
        m_bufferRead = new byte[m_buffetSize];
        m_requestData = new StringBuilder(string.Empty);
        m_request = null;
        m_streamResponse = null;
    }
}
