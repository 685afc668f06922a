/*------------------------------------------------------
 * 描述:下载资源信息类
 * 创建时间:2016.5.26
 * ------------------------------------------------------*/


public class DownLoadDataVo  {

    /// <summary>
    /// A plain holder with no behaviour: all fields are public and set by the caller, and nothing
    /// here checks that the name or callbacks are filled.
    /// </summary>
    public string resName;//下载资源名字
    public bool isShowDownLoad;//下载时，是否显示下载界面

    public DELE_Download_VOID_STRING mSuccessCallFun;//下载资源成功回调
    public DELE_Download_VOID_STRING mFaileCallFun;//下载资源失败回调

    public HttpDownloadFile m_HttpDownloadFile;//将用到的文件下载对象

}
