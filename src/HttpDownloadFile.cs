using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;

/// <summary>
/// Downloads one resource file over HTTP into its temp path. StartAsyDownLoad runs on a worker
/// thread and reports there: success with the resource name, or an ErrorStruct (NoFile when the
/// server has no such file, DownError otherwise). The owner moves the reports to the main thread.
/// </summary>
public class HttpDownloadFile
{
    private static readonly HttpClient client = new HttpClient();

    private string m_url;
    private string m_tempPath;
    private string m_resName;
    private DELE_Download_VOID_STRING m_SuccessCallFun;
    private DELE_Download_VOID_ErrorStruct m_FaileCallFun;
    private CancellationTokenSource m_cancel = new CancellationTokenSource();
    private volatile int m_progress;

    public HttpDownloadFile(string url, string tempPath, string resName, DELE_Download_VOID_STRING successCallFun, DELE_Download_VOID_ErrorStruct faileCallFun)
    {
        m_url = url;
        m_tempPath = tempPath;
        m_resName = resName;
        m_SuccessCallFun = successCallFun;
        m_FaileCallFun = faileCallFun;
    }

    public void StartAsyDownLoad()
    {
        ErrorCode error = ErrorCode.DownError;
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_tempPath));
            using (HttpResponseMessage response = client.GetAsync(m_url, HttpCompletionOption.ResponseHeadersRead, m_cancel.Token).Result)
            {
                if (response.StatusCode == HttpStatusCode.NotFound)
                    error = ErrorCode.NoFile;
                response.EnsureSuccessStatusCode();
                long total = response.Content.Headers.ContentLength ?? 0;
                using (Stream input = response.Content.ReadAsStream(m_cancel.Token))
                using (FileStream output = new FileStream(m_tempPath, FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[8192];
                    long done = 0;
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (m_cancel.IsCancellationRequested)
                            return;
                        output.Write(buffer, 0, read);
                        done += read;
                        if (total > 0)
                            m_progress = (int)(done * 100 / total);
                    }
                }
            }
        }
        catch (Exception e)
        {
            if (m_cancel.IsCancellationRequested)
                return;
            LogManager.LogError("download failed: " + m_url + " " + e.Message);
            if (m_FaileCallFun != null)
                m_FaileCallFun(new ErrorStruct(error, m_resName));
            return;
        }
        if (m_cancel.IsCancellationRequested)
            return;
        m_progress = 100;
        if (m_SuccessCallFun != null)
            m_SuccessCallFun(m_resName);
    }

    /// <summary>
    /// Percent downloaded, 0 to 100.
    /// </summary>
    public int GetProgress()
    {
        return m_progress;
    }

    /// <summary>
    /// The downloaded file's name without its ".o" ending.
    /// </summary>
    public string GetDownFileName()
    {
        return Path.GetFileNameWithoutExtension(m_tempPath);
    }

    /// <summary>
    /// Stops the download; no report follows.
    /// </summary>
    public void Close()
    {
        m_cancel.Cancel();
    }
}
