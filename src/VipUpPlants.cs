/*
 * Reveals the VIP planets one at a time on a repeating timer, eight ticks apart, unlocking those
 * below the player's VIP level. After the last one it highlights the current level's planet,
 * attaches its particle effect and starts the first content entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipUpPlants : MonoBehaviour {

    //星球组
    public VipUpPlant[] Arr_VipUpPlant;
    //动画计时
    float f_timer;
    //开启标记
    byte by_step;

	void Start () {
    }
	
	void Update () {
	}

    public void StartShow()
    {
        f_timer = 0;
        InvokeRepeating("ShowPlants", 0, 0.02f);
    }
    private void ShowPlants()
    {
        f_timer += 0.14f;
        if (f_timer >= 1)
        {
            //显示星球并开启星球动画
            Arr_VipUpPlant[by_step].gameObject.SetActive(true);
            Arr_VipUpPlant[by_step].StartAlpha();
            
            //已激活的设置颜色
            if (by_step < Commons.by_S_VIPLv)
            {
                // Indices below the level are unlocked: at VIP 3, planets 0, 1 and 2 get the open
                // look.
                Arr_VipUpPlant[by_step].SetPlanet();
            }
            
            //初始化继续动画
            f_timer = 0;
            by_step++;

            //判断是否已经显示所有
            if (by_step >= Arr_VipUpPlant.Length)
            {
                //显示当前VIP星球效果
                if (Commons.by_S_VIPLv > 0)
                {
                    // Level n maps to index n-1; at level 0 no planet is highlighted and no
                    // content starts.
                    Arr_VipUpPlant[Commons.by_S_VIPLv - 1].NowVipPlanet();
                    CreateVipEffect(Commons.by_S_VIPLv.ToString(), Arr_VipUpPlant[Commons.by_S_VIPLv-1].transform);
                    //内容显示
                    VipUpCanvas.Instance.Arr_VipUpCont[0].StartShow();
                }
                CancelInvoke("ShowPlants");
            }
        }
    }

    //加载星球特效
    private void CreateVipEffect(string lv, Transform parent)
    {
        // Prefab name ends with the level number, e.g. viplighting3 under Resources.
        string patn = "VipUp/Effect/viplighting" + lv;
        GameObject _obj = Instantiate(Resources.Load(patn)) as GameObject;
        _obj.transform.SetParent(parent);
        _obj.transform.localScale = Vector3.one;
        _obj.transform.localPosition = Vector3.zero;

        _obj.GetComponent<ParticleSystem>().Play();
    }
}
