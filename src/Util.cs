/*
 * Static helpers for input pattern checks, MD5 hex digests, Unix time conversion, request signing,
 * platform naming, list shuffling and building a share image. The two sign builders combine the
 * server time from ServerTime with md5 or md5_16 and the static token fields. The other helpers
 * stand alone.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.IO;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
public class Util
{
    static string BReg = "^1\\d{10}$";
    static string BReg2 = "^\\d{8,}$";
    static string BReg3 = "^[0-9a-zA-Z]+$";//允许字母和数字
    static string CReg = "^[A-Za-z0-9]{6,12}$";
    static string token = "YOUR_SIGN_TOKEN";
    static string hash = "2fi6t5jz9odyusl8g7vkwx3cemhbnp0aqr41";
    static string token2 = "YOUR_GAME_SIGN_TOKEN";
    public Util()
    {

    }

    public static string GetGUID
    {
        get { 
            // PlayerPrefs.GetInt returns 0 when no "account" key is stored, so the id is then
            // m_Mac followed by "0".
            string path = ManagerScript.Instance.m_Mac + PlayerPrefs.GetInt("account");
            return path;
        }
    }


    //密码(字母和数字)
    public static bool PassWordRegex(string regStr)
    {
        // CReg accepts 6 to 12 ASCII letters or digits and nothing else.
        Regex reg = new Regex(CReg);
        return reg.IsMatch(regStr);
    }

    //只包含数字
    public static bool PhoneRegex(string regStr)
    {
        // Accepts eight or more digits, and any other character fails.
        Regex reg = new Regex(BReg2);
        return reg.IsMatch(regStr);
    }
    //只包含字母和数字
    public static bool LetterAndNumber(string regStr)
    {
        Regex reg = new Regex(BReg3);
        return reg.IsMatch(regStr);
    }

    public static string md5(string source)
    {
        MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();   //实例化一个md5对像
        byte[] encryptdata = md5CSP.ComputeHash(Encoding.UTF8.GetBytes(source)); // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择  
        md5CSP.Clear();   //释放资源
        string destination = string.Empty;
        for (int i = 0; i < encryptdata.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, so 0x0A gives "0a" and the 16 hash bytes
            // give 32 characters.
            destination += Convert.ToString(encryptdata[i], 16).PadLeft(2, '0');// 把加密后的字符串转换回来，这里要注意转换后的字节数和原来的字节数的换算
        }
        destination = destination.PadLeft(32, '0');
        return destination;//返回加密后的字符串
    }

    public static string md5_16(string source)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

        // Takes 8 of the 16 hash bytes, starting at byte 4, so the lowercased result is 16 hex
        // characters. The input bytes come from Encoding.Default, not UTF-8 as in md5.
        string str = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(source)), 4, 8);
        str = str.Replace("-", "");
        return str.ToLower();

    }

    public static long GetTimeStamp()
    {
          return ServerTime.GetServTimeStamp();
    }

    // DateTime时间格式转换为Unix时间戳格式  
    public static long TimeToStamp(DateTime dt)
    {
        DateTime dt1 = new DateTime(1970, 1, 1);
        // Convert.ToInt64 rounds to the nearest second, so 1970-01-02 gives 86400. No time zone
        // conversion is made, so dt is taken as it is.
        long timeStamp = Convert.ToInt64((dt - dt1).TotalSeconds);
        return timeStamp;
    }

    //  时间戳转DateTime  
    public static DateTime StampToTime(double unixTimeStamp)
    {
        // The epoch is moved to local time first, so the result is in the device's zone.
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        dt = dt.AddSeconds(unixTimeStamp);
        return dt;
    }
    public static DateTime StampToTime_China(double unixTimeStamp)
    {
        DateTime dt = new DateTime(1970, 1, 1);
        dt = dt.AddSeconds(unixTimeStamp);
        // Adds a fixed 8 hours, so 0 gives 1970-01-01 08:00 whatever the device zone.
        dt = dt.AddHours(8);
        return dt;
    }




    public static string CreatSign()
    {
        string Time = (GetTimeStamp()).ToString() + GameMain.m_RoleData.Uid.ToString();  
        // The result is the 32-character digest of the token plus the text, followed by the text
        // itself: the server timestamp digits and then the role's Uid.
        return md5(Util.token + Time) + Time;
    }

    //排行榜生成Sign
    public static string CreatGameSign()
    {
        // This format always yields 14 digits, one for each pass of the loop below.
        string Time = ServerTime.GetDateTimeNow().ToString("yyyyMMddHHmmss");
        string hashcopy = Util.hash;
        System.Random ra = new System.Random();
        int index = ra.Next(0, 36);
        hashcopy = hashcopy.StringSubEnd(index);
        char begin = hashcopy[0];
        string sBegin = begin + "";
        for (int i = 0; i < 14; ++i)
        {
            // Each time digit d gives a step of 10 - d, from 1 to 10. The first character after
            // the step is appended, so sBegin ends with 15 characters, split 9 and 6 below.
            hashcopy = hashcopy.StringSubEnd(10 - int.Parse(Time[i] + ""));
            sBegin = sBegin + hashcopy.Substring(0, 1) + "";
        }
        string sLeft = sBegin.Substring(0, 9);
        string sRight = sBegin.Substring(9);

        System.Random ra2 = new System.Random();
        int index2 = ra2.Next(0, 36);
        string last = hash.Substring(index2, 1);
        sBegin = sBegin + token2 + last + "";
        sBegin = md5_16(sBegin);

        // The result is 9 + 16 + 6 + 1 = 32 characters: the left part, the md5_16 digest of sBegin
        // with token2 and last, the right part, and the random character.
        sBegin = sLeft + sBegin + sRight + last + "";
        return sBegin;
    }

    public static string GetRuntimePlatform()
    {
        // Platforms not listed below, such as Linux, also report "Android".
        string platform = "Android";
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            platform = "Windows";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            platform = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platform = "IOS";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            platform = "OSX";
        }
        return platform;
    }

    /// <summary>
    /// 去除文件后缀
    /// </summary>
    public static string RemoveFileSuffix(string str, string value = ".")
    {
        try
        {
            // With no match, LastIndexOf gives -1 and Remove throws, so the catch returns the
            // input unchanged. "a.b.png" becomes "a.b".
            return str.Remove(str.LastIndexOf(value));
        }
        catch
        {
            return str;
        }
    }
    /// <summary>
    /// 列表乱序
    /// </summary>
    public static void Reshuffle<T>(List<T> mDatas)
    {
        System.Random ran = new System.Random();
        int index = 0;
        T temp;
        int lengh = mDatas.Count;
        for (int i = 0; i < lengh; i++)
        {
            // Each pass picks from the part not yet fixed and swaps the pick into the last open
            // slot, filling the list from the end backward.
            index = ran.Next(0, lengh - i);
            temp = mDatas[index];
            mDatas[index] = mDatas[lengh - 1 - i];
            mDatas[lengh - 1 - i] = temp;
        }
    }
    /// <summary>
    /// 8020 制作分享图片
    /// </summary>
    public static void ShareTextureBlender(Texture scoreT, string fileName, DELE_VOID_STRING callFun)
    {

        string headImageDir = ABConstConfig.GetPersistentPath_FileStream + "ShareTextureBlender/";
        if (!Directory.Exists(headImageDir))
        {
            Directory.CreateDirectory(headImageDir);
        }
        string filePath = headImageDir + "/" + fileName + ".png";
        LogManager.Log("------需要制作的分享图片路径------filePath:" + filePath);
        // An existing file for this name is reused: the callback gets its path at once and nothing
        // is drawn.
        if (File.Exists(filePath))
        {
            LogManager.Log("------需要制作的分享图片路径存在------");
            callFun(filePath);
            return;
        }
        RenderTexture rt = RenderTexture.GetTemporary(1300, 867);
        rt.format = RenderTextureFormat.ARGB32;
        rt.filterMode = FilterMode.Point;
        // All drawing and the call to callFun happen inside this load callback, not in the method
        // body.
        UIResourceLoadMgr.LoadAsset_Texture("logo", (logotexture) =>
         {
             Material blenderGraphics = Resources.Load("ImageBlender") as Material;

             blenderGraphics.SetTexture("_MainTex", scoreT);
             blenderGraphics.SetTexture("_DecalTex", logotexture as Texture);

             blenderGraphics.SetVector("_DecalRect", new Vector4(0.592f, 0, 1f, 0.333f));

             Graphics.Blit(scoreT, rt, blenderGraphics);
             Texture2D t = new Texture2D(rt.width, rt.height, TextureFormat.ARGB32, false);
             t.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);

             byte[] bytes = t.EncodeToPNG();
             FileStream file = File.Open(filePath, FileMode.Create);
             BinaryWriter writer = new BinaryWriter(file);
             writer.Write(bytes);
             file.Close();

             // The temporary and readback textures, the logo and the material are all released,
             // and only the PNG stays for later calls with the same name.
             RenderTexture.ReleaseTemporary(rt);
             rt = null;
             GameObject.DestroyImmediate(t);
             t = null;
             callFun(filePath);

             UIResourceLoadMgr.UnloadAsset_Texture("logo");
             Resources.UnloadAsset(blenderGraphics);
             blenderGraphics = null;
         }, null);

    }
}
