/*
 * Fills an item display from a PropVo: its icon, a marker shown only when Type is "1", and a type
 * label and name colored by the Level value. Each UI reference is optional and skipped when not
 * assigned.
 */
using System;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class ItemSetProvideData : UnityEngine.MonoBehaviour 
{
	public RawImage mIcon;
	public Text mTypeName;
	public Text mName;
	public UnityEngine.GameObject misTatter;


    public void SetProvideData(PropVo mPropVo)
	{
		//由于这里不区分装扮类型，统一根据PropVo来赋以下字段
		if(mIcon)
		{
			// The texture is loaded into mIcon by path, with no callback.
			UIResourceLoadMgr.LoadAsset_Texture(mPropVo.Icon,null,mIcon);
		}

        string type = mPropVo.Type;
		if(misTatter)
		{
			if(type.Equals("1"))
			{
				misTatter.SetActive(true);
			}
			else
			{
				misTatter.SetActive(false);
			}
		}

				ClothesType clotheType= ClothesType.putong;
		// An empty Level, or a number that is not an enum value, keeps putong; a Level that is not
		// a number makes int.Parse throw.
		if (!string.IsNullOrEmpty(mPropVo.Level)&&Enum.IsDefined(typeof(ClothesType), int.Parse(mPropVo.Level)))
		{
			clotheType= (ClothesType)int.Parse(mPropVo.Level);
		}
		// Grey is the default, so unknow and undefined values get a grey, empty label.
		var typeColor= new UnityEngine.Color(0.39f,0.39f,0.39f);
		string typeString = string.Empty;
		switch(clotheType)
		{
		case ClothesType.unknow:
			break;
		case ClothesType.putong:
			typeString = "普通";
			typeColor = new UnityEngine.Color(0.39f,0.39f,0.39f);
			break;
		case ClothesType.shishi:
			typeString = "史诗";
			typeColor = new UnityEngine.Color(0.61f,0.36f,0.97f);
			break;
		case ClothesType.chuanshuo:
			typeString = "传说";
			typeColor = new UnityEngine.Color(0.98f,0.67f,0.086f);
			break;
		case ClothesType.xianding:
			typeString = "限定";
			typeColor = new UnityEngine.Color(0.98f,0.3f,0.17f);
			break;
		default:
			break;
		}
		if(mTypeName)
		{
			mTypeName.text = typeString;
			mTypeName.color = typeColor;
		}
		if(mName)
		{
			mName.text = mPropVo.Name;
			mName.color = typeColor;
		}
	}
}
