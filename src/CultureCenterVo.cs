/*
 * Plain data records: a culture-center entry with two praise counts and two DebrisVo lists, plus
 * the DebrisVo entry.
 */
using System.Collections.Generic;

public class CultureCenterVo
{
	public string img;
	public int npc_id;
	public int gem_praise;
	public int gold_praise;
	public List<DebrisVo> gem;
	public List<DebrisVo> gold;
}

public class DebrisVo
{
	public string debris_name;
	public string icon_name;
	public int level;
	public int id;
}
