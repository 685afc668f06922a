/*
 * Defines bullet-screen comment messages tied to a video position, a money update, and a gift
 * request and reply that both have empty bodies. CTS_SendBullet posts one comment at a ushort
 * time. CTS_BulletScreen asks for the comments between two times, with a byte limit.
 * STC_BulletScreen returns both times followed by a counted list of strings.
 */
using ProtocolBuffer;
using System.Collections.Generic;
using UnityEngine;

namespace ProtoMain
{
    public class CTS_SendBullet: IExtensible
    {
        public string video_name;
		public ushort video_time;
		public string content;

        public CTS_SendBullet()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<string>(ref this.video_name);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.video_time);		// <-字段的名字
			ar.DoSomething<string>(ref this.content);		// <-字段的名字
        }
    }

	public class STC_SendBullet: IExtensible
    {

        public STC_SendBullet()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class CTS_BulletScreen: IExtensible
    {
        public string video_name;
		public ushort video_time_before;
		public ushort video_time_after;
		/// <summary>
		/// max_count is a byte, so the largest limit a request can express is 255.
		/// </summary>
		public byte max_count;

        public CTS_BulletScreen()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<string>(ref this.video_name);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.video_time_before);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.video_time_after);		// <-字段的名字
			ar.DoSomething<byte>(ref this.max_count);		// <-字段的名字
        }
    }

	public class STC_BulletScreen: IExtensible
    {
        public ushort video_time_before;
		public ushort video_time_after;

public List<string> bullet_list = new List<string>();
        public STC_BulletScreen()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.video_time_before);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.video_time_after);		// <-字段的名字
		// The count is read only after both time fields. Each string starts as string.Empty, and
		// the archive's value replaces it before it is appended.
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				string data = string.Empty;
				ar.DoSomething<string>(ref data);
				this.bullet_list.Add(data);
			}
        }
    }

	/// <summary>
	/// money is a uint, so this message cannot carry a negative amount.
	/// </summary>
	public class STC_UpdateMoney: IExtensible
    {
        public uint money;

        public STC_UpdateMoney()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<uint>(ref this.money);		// <-字段的名字
        }
    }

	/// <summary>
	/// The gift request and the gift reply both serialize nothing.
	/// </summary>
	public class CTS_UpdateGift: IExtensible
    {

        public CTS_UpdateGift()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class STC_UpdateGift: IExtensible
    {

        public STC_UpdateGift()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

}
