/*
 * Static helpers that turn six hex digits into a Unity Color and give the current Unix time in
 * whole seconds.
 */
using UnityEngine;
using System;

public class Help
{
	//颜色转换
	public static Color ParseColor(string text, int offset = 0, float alpha = 1f)
	{
		// Reads RRGGBB from offset; for example "FF8000" gives r=255, g=128, b=0, so the color is
		// about (1, 0.502, 0). The text needs offset+6 characters.
		int r = HexToDecimal(text[offset    ]) << 4 | HexToDecimal(text[offset + 1]);
		int g = HexToDecimal(text[offset + 2]) << 4 | HexToDecimal(text[offset + 3]);
		int b = HexToDecimal(text[offset + 4]) << 4 | HexToDecimal(text[offset + 5]);
		
		float f = 1f / 255f;
		return new Color(f * r, f * g, f * b, alpha);
	}
	
	public static int HexToDecimal(char ch)
	{
		switch (ch)
		{
		case '0': return 0x0;
		case '1': return 0x1;
		case '2': return 0x2;
		case '3': return 0x3;
		case '4': return 0x4;
		case '5': return 0x5;
		case '6': return 0x6;
		case '7': return 0x7;
		case '8': return 0x8;
		case '9': return 0x9;
		case 'A':
		case 'a': return 0xA;
		case 'B':
		case 'b': return 0xB;
		case 'C':
		case 'c': return 0xC;
		case 'D':
		case 'd': return 0xD;
		case 'E':
		case 'e': return 0xE;
		case 'F':
		case 'f': return 0XF;
		}
		// Any character that is not a hex digit reads as 15.
		return 0xF;
	}
	
	/// <summary>
	/// 获取以秒为单位的时间戳
	/// </summary>
	public static int GetNowTime()
	{
        DateTime startTime = new DateTime(1970, 1, 1);
        // Ticks are 100 ns, so dividing the ticks since 1970 by 10,000,000 gives whole seconds.
        int timestamp = (int)((DateTime.UtcNow.Ticks - startTime.Ticks) / 10000000);  //除10000为以毫秒为单位的时间戳	 除10000000以秒为单位
		return timestamp;
	}
}
