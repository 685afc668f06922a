/*
 * Drives one photo slot in the memory gallery. SetImg checks the slot's id against the current
 * girl's unlock table, picks either the full resource or the locked icon, and waits until the
 * texture reaches _BQImg. StartTie slides the slot from z -700 to 0 and lowers the panel's shared
 * fly-in counter. A click on an unlocked slot loads the large image, from local storage or after a
 * download, and then starts the gallery's enlarge animation; a locked slot offers an unlock prompt
 * or a lock tip.
 */
using System.Collections;
using UnityEngine;
using Utility;

public class MemoryXieZhen : MonoBehaviour
{
	public GameObject _backObj;
	public UnityEngine.UI.RawImage _BQImg;
	public UnityEngine.UI.Text _orderText;
	public byte byIsUnLock;
	public string IconName;
	public UnityEngine.UI.Image _lockImg;
	public UnityEngine.UI.Image _unlcokImg;
	public Animation _animation;
	public GameObject NewTipObj;

	int id;
	float f_tieTimer;
	bool b_isTieging = false;

	void Start()
	{
	}

	void Update()
	{
	}

	public void Click()
	{
	}

	public IEnumerator SetImg(string order,int theid)
	{
		string path = string.Empty;
		_orderText.text = order;
		id = theid;
		// An id is unlocked only when dic_XZ holds it with value 1; arr_XieZhen is read at id - 1,
		// so ids must start at 1 and follow array order.
		if (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].dic_XZ.ContainsKey(id) && MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].dic_XZ[id] == 1)
		{
			byIsUnLock = 1;
			path = MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen[id - 1].strResource;
			NewTip();
			_lockImg.gameObject.SetActive(false);
		}
		else
		{
			byIsUnLock = 0;
			path = MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen[id - 1].strIcon;
			_lockImg.gameObject.SetActive(true);
		}
		yield return StartCoroutine(GetSprite(path));
	}
    IEnumerator GetSprite(string name)
    {
        IconName = name;
        bool isload = false;
        // The callback only sets isload; the loop polls once per frame, so a caller's yield return
        // resumes after the texture is applied.
        UIResourceLoadMgr.LoadAsset_Texture(Util.RemoveFileSuffix(IconName, "."), (o) => { isload = true; }, _BQImg);
        while (!isload)
        {
            yield return null;
        }
    }
    public void FuDaiSet()
	{
		StartCoroutine(IEFudaiSet());
	}

	/// <summary>
	/// Unlocks the slot without consulting dic_XZ and reuses the id from the last SetImg call, so
	/// SetImg must have run first.
	/// </summary>
	private IEnumerator IEFudaiSet()
	{
		string path = string.Empty;
		byIsUnLock = 1;
		path = MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen[id - 1].strResource;
		NewTip();
		_lockImg.gameObject.SetActive(false);
		yield return StartCoroutine(GetSprite(path));
	}

	IEnumerator GetShowSprite()
	{
		string path = string.Format("{0}Memory/Resource/XieZhen/{1}", ManagerScript.Instance.AssetsPath, IconName);
		path = Util.RemoveFileSuffix(path, "_");
		string tempIcon = Util.RemoveFileSuffix(IconName, "_");
		// If the image is missing locally, a path request is sent and a DownloadSuccess listener
		// waits; it reacts only when the event's first argument occurs in tempIcon, then loads the
		// .jpg and unregisters itself.
		if (MonoSingletion<DownLoadManager>.Instance.CheckLocalResExist(tempIcon, DownLoadTypeEm.Picture))
		{
			StartCoroutine(Commons.Instance.LoadAsset_Texture(path + ".jpg", MemoryPanel.Instance.MemoryXieZhensScript._bigImg, () =>
			{
				MemoryPanel.Instance.MemoryXieZhensScript.StartBig();
			}));
		}
		else
		{
			ProtoMain.CTS_DownLoadPath stcd = new ProtoMain.CTS_DownLoadPath();
			string[] temps = tempIcon.Split('_');
			stcd.type = 2;
			// Uses the first two '_'-separated parts, so tempIcon needs at least one '_' or
			// temps[1] throws.
			stcd.name = string.Format("{0}_{1}", temps[0], temps[1]);
			ManagerScript.Instance.m_ClientNetwork.Send(stcd, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_DownLoadPath, false);
			EventManager.OnEventCallBack callBack = null;
			callBack = (obj) =>
			{
				if (tempIcon.IndexOf(obj[0].ToString()) != -1)
				{
					StartCoroutine(Commons.Instance.LoadAsset_Texture(path + ".jpg", MemoryPanel.Instance.MemoryXieZhensScript._bigImg, () =>
					{
						MemoryPanel.Instance.MemoryXieZhensScript.StartBig();
					}));
					Singleton<EventManager>.Instance.RemoveEventListener(EventID.DownloadSuccess, callBack);
				}
			};
			Singleton<EventManager>.Instance.AddEventListener(EventID.DownloadSuccess, callBack);
		};
		yield return null;
	}

	public IEnumerator StartTie(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		f_tieTimer = 0;
		b_isTieging = true;
		// Tieing adds 0.05 every 0.02 s, so the slide from -700 to 0 takes 20 ticks, about 0.4 s
		// after the delay.
		InvokeRepeating("Tieing", 0, 0.02f);
	}

	void Tieing()
	{
		f_tieTimer += 0.05f;
		transform.localPosition = new Vector3(transform.localPosition.x, 0, Mathf.Lerp(-700, 0, f_tieTimer));
		if (f_tieTimer >= 1)
		{
			CancelInvoke("Tieing");
			b_isTieging = false;
			// The slot that brings the shared counter to 0 marks the whole fly-in as over.
			MemoryPanel.Instance.byHowManyTie--;
			if (MemoryPanel.Instance.byHowManyTie == 0)
			{
				MemoryPanel.Instance.bIsTieOver = true;
			}
		}
	}

	public bool IsTieing
	{
		get { return b_isTieging; }
	}

	public void RayClick()
	{
		// Clicks are ignored while the slot is sliding or a large image is open.
		if (b_isTieging || MemoryPanel.Instance.MemoryXieZhensScript.IsBig)
		{
			return;
		}
		MemoryPanel.Instance.MemoryXieZhensScript.iWitchXZ = id;
		MemoryPanel.Instance.MemoryXieZhensScript.m_ChoicePath = string.Format("Memory/Resource/XieZhen/{0}", IconName);
		if (byIsUnLock == 1)
		{
			StartCoroutine(GetShowSprite());
			MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
		}
		else
		{
			MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
		}
		MainAudioSources.Instance.PlayEffectSound(eButtons.post);
	}

	public void ShowTip()
	{
		if (b_isTieging || MemoryPanel.Instance.MemoryXieZhensScript.IsBig)
		{
			return;
		}
		if (UIActivityFiveHappPage.isWuFu())
		{
			SystemMessage.Instance.Set_SureButtonName("是");
			SystemMessage.Instance.Set_CancleButtonName("否");
			SystemMessage.Instance.SetMessage("提示", "是否用五福解开？", string.Empty, () =>
			{
				ProtoDate.CTS_Collect stcd = new ProtoDate.CTS_Collect();
				// girlid is 1001 plus the current order, so order 2 sends 1003.
				stcd.girlid = (ushort)(1001 + MemoryPanel.Instance.byNowGirlOrder);
				stcd.type = 3;
				stcd.id = (ushort)id;
				ManagerScript.Instance.m_ClientNetwork.Send(stcd, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_Collect, false);
			}, null, true);
		}
		else
		{
			MainAudioSources.Instance.PlayEffectSound(eButtons.tlock);
			// Lock tip ids are offset by 4000, so id 5 shows tip 4005.
			MemoryPanel.Instance.MemoryTipPanleSct.SetLockContent(4000 + id);
		}
	}

	void NewTip()
	{
		// The key joins "MXZ", girl order and id; a stored 1 shows the badge once and is reset to
		// 0, so later loads hide it.
		if (PlayerPrefs.HasKey("MXZ" + MemoryPanel.Instance.byNowGirlOrder + id))
		{
			if (PlayerPrefs.GetInt("MXZ" + MemoryPanel.Instance.byNowGirlOrder + id) == 1)
			{
				PlayerPrefs.SetInt("MXZ" + MemoryPanel.Instance.byNowGirlOrder + id, 0);
				NewTipObj.SetActive(true);
			}
			else if (NewTipObj.activeSelf)
			{
				NewTipObj.SetActive(false);
			}
		}
	}

	public void NotShowNewTip()
	{
		if (NewTipObj.activeSelf)
		{
			NewTipObj.SetActive(false);
		}
	}

	public void StartPlayUnLock()
	{
		_animation.Play("XieZhenShake");
	}
}
