-- heartshore.sql: the game's config database as SQL text. The build runs
-- `sqlite3 heartshore.db < heartshore.sql`; SqLiteConnector opens heartshore.db.
-- Each table holds exactly the columns the code reads (declared types follow the reader calls:
-- INTEGER for GetInt32/GetInt16/GetByte, TEXT for GetString). Rows are invented sample data for
-- two heroines (1001, 1002) whose last day is 12 (Resources/GirlDays.json).

-- SetName.RandName: one random row from each.
CREATE TABLE firstname (name TEXT NOT NULL);
INSERT INTO firstname VALUES ('林'), ('周'), ('陈'), ('许'), ('叶');
CREATE TABLE secondname (name TEXT NOT NULL);
INSERT INTO secondname VALUES ('子墨'), ('一帆'), ('远航'), ('星野'), ('晨');

-- SetName and WordSendBtn: a name or comment containing any of these is refused.
CREATE TABLE shield_font (name TEXT NOT NULL);
INSERT INTO shield_font VALUES ('管理员'), ('客服'), ('系统'), ('admin'), ('GM');

-- Affection needed to leave each day (level = day): exp for girl 1001, exp2 for girl 1002.
CREATE TABLE role_grow_up (level INTEGER PRIMARY KEY, exp INTEGER NOT NULL, exp2 INTEGER NOT NULL);
INSERT INTO role_grow_up VALUES
 (1, 10, 10), (2, 160, 180), (3, 230, 250), (4, 310, 330), (5, 400, 420), (6, 500, 520),
 (7, 610, 630), (8, 730, 750), (9, 860, 880), (10, 1000, 1020), (11, 1150, 1170), (12, 1310, 1330);

-- SystemChangeDay and GameMain.Prestrain: the movie of day id (the day a girl enters).
-- movie/yes/no are JSON arrays, [0] is the video name (at least two '_' parts).
CREATE TABLE movie1001 (id INTEGER PRIMARY KEY, chapter TEXT NOT NULL, title TEXT NOT NULL, site TEXT NOT NULL,
 movie TEXT NOT NULL, choose INTEGER NOT NULL, yes TEXT NOT NULL, yes_char TEXT NOT NULL, no TEXT NOT NULL, no_char TEXT NOT NULL);
INSERT INTO movie1001 VALUES
 (1, '第一章', '初次相遇', '街角咖啡店', '["1001_m1_main"]', 1, '["1001_m1_yes"]', '帮她捡起书', '["1001_m1_no"]', '假装没看见'),
 (2, '第二章', '雨天的伞', '公交车站', '["1001_m2_main"]', 0, '', '', '', ''),
 (3, '第三章', '图书馆', '市图书馆', '["1001_m3_main"]', 1, '["1001_m3_yes"]', '一起复习', '["1001_m3_no"]', '各自看书'),
 (4, '第四章', '海边', '海滨步道', '["1001_m4_main"]', 0, '', '', '', ''),
 (5, '第五章', '海边的约定', '天台', '["1001_m5_main"]', 0, '', '', '', ''),
 (6, '第六章', '家长会', '学校礼堂', '["1001_m6_main"]', 0, '', '', '', ''),
 (7, '第七章', '误会', '林荫道', '["1001_m7_main"]', 0, '', '', '', ''),
 (8, '第八章', '生日', '她的宿舍', '["1001_m8_main"]', 1, '["1001_m8_yes"]', '答应她', '["1001_m8_no"]', '再想想'),
 (9, '第九章', '和好', '操场', '["1001_m9_main"]', 0, '', '', '', ''),
 (10, '第十章', '新的街区', '商业街', '["1001_m10_main"]', 0, '', '', '', ''),
 (11, '第十一章', '烟火大会', '河堤', '["1001_m11_main"]', 0, '', '', '', ''),
 (12, '第十二章', '约定', '天台', '["1001_m12_main"]', 0, '', '', '', '');
CREATE TABLE movie1002 (id INTEGER PRIMARY KEY, chapter TEXT NOT NULL, title TEXT NOT NULL, site TEXT NOT NULL,
 movie TEXT NOT NULL, choose INTEGER NOT NULL, yes TEXT NOT NULL, yes_char TEXT NOT NULL, no TEXT NOT NULL, no_char TEXT NOT NULL);
INSERT INTO movie1002 VALUES
 (1, '第一章', '新同事', '公司前台', '["1002_m1_main"]', 1, '["1002_m1_yes"]', '主动打招呼', '["1002_m1_no"]', '点头示意'),
 (2, '第二章', '加班夜', '办公室', '["1002_m2_main"]', 0, '', '', '', ''),
 (3, '第三章', '团建', '郊外营地', '["1002_m3_main"]', 0, '', '', '', ''),
 (4, '第四章', '生病', '她的公寓', '["1002_m4_main"]', 1, '["1002_m4_yes"]', '去探望她', '["1002_m4_no"]', '发消息问候'),
 (5, '第五章', '烟火', '河边', '["1002_m5_main"]', 0, '', '', '', ''),
 (6, '第六章', '出差', '机场', '["1002_m6_main"]', 0, '', '', '', ''),
 (7, '第七章', '雨夜', '便利店', '["1002_m7_main"]', 0, '', '', '', ''),
 (8, '第八章', '升职', '公司天台', '["1002_m8_main"]', 0, '', '', '', ''),
 (9, '第九章', '旧友', '酒吧', '["1002_m9_main"]', 0, '', '', '', ''),
 (10, '第十章', '新的街区', '商业街', '["1002_m10_main"]', 1, '["1002_m10_yes"]', '答应她', '["1002_m10_no"]', '再想想'),
 (11, '第十一章', '告白', '海边', '["1002_m11_main"]', 0, '', '', '', ''),
 (12, '第十二章', '未来', '她的公寓', '["1002_m12_main"]', 0, '', '', '', '');

-- Item names (Commons.AddBuyShowList/ArrayShowList, ShopMenuButton). The id is also the icon sprite name.
CREATE TABLE item (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO item VALUES
 (1, '金币'), (2, '宝石'), (3, '体力'),
 (1101, '玫瑰花'), (1102, '巧克力'), (1103, '香水'), (1104, '手链'),
 (1400, '友善福'), (1401, '平安福'), (1402, '敬业福'), (1403, '长寿福'), (1404, '富贵福');

-- VIP levels: money = total recharge needed in yuan (as RoleBinaryData.Money; VipPanel shows dollars at 0.1509), yh = dates per day (Mission job 8, VipPanel).
-- The same thresholds are in SyncFolder/viptimes.json.
CREATE TABLE vip (level INTEGER PRIMARY KEY, money INTEGER NOT NULL, yh INTEGER NOT NULL);
INSERT INTO vip VALUES
 (0, 0, 3), (1, 6, 4), (2, 30, 5), (3, 68, 6), (4, 128, 7), (5, 328, 8), (6, 648, 9), (7, 1000, 10), (8, 2000, 12);

-- Signs: one row per sign-in day, in order (prizeid is an item id).
CREATE TABLE sign ("double" INTEGER NOT NULL, prizeid INTEGER NOT NULL, count INTEGER NOT NULL);
INSERT INTO sign VALUES
 (0, 1, 500), (0, 2, 10), (1, 1, 800), (0, 3, 1), (0, 1, 1000), (1, 2, 20), (0, 1101, 1);

-- Jobs (Missions, MissionPanel, MIBtn, PhonePlace): time in seconds, heart = reward;
-- dayN = the day girl N unlocks the job. Row 8 is the date job (its heart sets the extra-date price).
CREATE TABLE task (id INTEGER PRIMARY KEY, name TEXT NOT NULL, time INTEGER NOT NULL, heart INTEGER NOT NULL,
 pic TEXT NOT NULL, day1 INTEGER NOT NULL, day2 INTEGER NOT NULL);
INSERT INTO task VALUES
 (1, '发传单', 300, 10, 'task_1', 1, 1),
 (2, '送外卖', 600, 18, 'task_2', 1, 1),
 (3, '咖啡店', 900, 25, 'task_3', 2, 2),
 (4, '便利店', 1200, 32, 'task_4', 2, 2),
 (5, '家教', 1800, 45, 'task_5', 3, 3),
 (6, '模特', 2400, 60, 'task_6', 4, 4),
 (7, '演出', 3600, 80, 'task_7', 5, 5),
 (8, '约会', 0, 50, 'task_8', 1, 1);

-- Study courses (StudyMissions): id 1..4 = wh, ys, tn, rz.
CREATE TABLE study (id INTEGER PRIMARY KEY, name TEXT NOT NULL, pic TEXT NOT NULL);
INSERT INTO study VALUES (1, '礼仪课', 'study_1'), (2, '绘画课', 'study_2'), (3, '健身课', 'study_3'), (4, '表演课', 'study_4');

-- Study cost by quality level 1..12 (StudyMission): pay in gold, time in seconds, prefect = gems for a perfect study.
CREATE TABLE studyValue (id INTEGER PRIMARY KEY, pay INTEGER NOT NULL, time INTEGER NOT NULL, prefect INTEGER NOT NULL);
INSERT INTO studyValue VALUES
 (1, 100, 300, 5), (2, 150, 450, 6), (3, 200, 600, 8), (4, 280, 900, 10), (5, 360, 1200, 12), (6, 450, 1500, 14),
 (7, 550, 1800, 16), (8, 660, 2400, 18), (9, 780, 3000, 20), (10, 900, 3600, 24), (11, 1050, 4800, 28), (12, 1200, 6000, 32);

-- Work (WorkMissions): time in seconds, reward in gold, zjf = the agent fee to unlock the job;
-- typeN/valueN = a required stat (1 wh, 2 ys, 3 tn, 4 rz; 0 none) and its minimum.
CREATE TABLE work (id INTEGER PRIMARY KEY, name TEXT NOT NULL, pic TEXT NOT NULL, time INTEGER NOT NULL, reward INTEGER NOT NULL,
 zjf INTEGER NOT NULL, type1 INTEGER NOT NULL, value1 INTEGER NOT NULL, type2 INTEGER NOT NULL, value2 INTEGER NOT NULL);
INSERT INTO work VALUES
 (1, '发传单', 'work_1', 600, 100, 50, 0, 0, 0, 0),
 (2, '餐厅服务员', 'work_2', 1800, 300, 150, 3, 20, 0, 0),
 (3, '书店店员', 'work_3', 3600, 600, 300, 1, 50, 0, 0),
 (4, '钢琴伴奏', 'work_4', 7200, 1200, 600, 2, 100, 1, 60),
 (5, '平面模特', 'work_5', 14400, 2400, 1200, 4, 200, 2, 120);

-- Outfits (ClothGirls, ClothGirlShow, ClothSelect): belong = girl id (BaseInfo.json id), level 1-4,
-- canget 1 unobtainable / 3 hidden unless owned / 4 and 5 limited; 0 = normal. 1100207 is the outfit ClothSelects
-- always shows second for girl 1002 (shown, never unlocked).
CREATE TABLE clothes (id INTEGER PRIMARY KEY, name TEXT NOT NULL, level INTEGER NOT NULL, how INTEGER NOT NULL,
 map TEXT NOT NULL, belong INTEGER NOT NULL, canget INTEGER NOT NULL, equipimg TEXT NOT NULL, description TEXT NOT NULL);
INSERT INTO clothes VALUES
 (101, '校园制服', 1, 0, 'cloth_101', 1001, 0, 'equip_101', '她第一天穿的衣服。'),
 (102, '白色连衣裙', 2, 1, 'cloth_102', 1001, 0, 'equip_102', '夏天的味道。'),
 (103, '晚礼服', 4, 2, 'cloth_103', 1001, 3, 'equip_103', 'null'),
 (201, '职业套装', 1, 0, 'cloth_201', 1002, 0, 'equip_201', '干练的上班装。'),
 (202, '运动服', 2, 1, 'cloth_202', 1002, 0, 'equip_202', '周末跑步时穿。'),
 (203, '和服', 3, 2, 'cloth_203', 1002, 5, 'equip_203', 'null'),
 (1100207, '星光礼服', 4, 2, 'cloth_1100207', 1002, 1, 'equip_1100207', 'null');

-- Date places (PhonePlacePanel1/2, PhonePlaceSPlaces, PhonePlace, DateTimeMain). type 0 rows are the
-- place groups (card n opens the places of type n); condition is {"wh":"30",...} or empty.
CREATE TABLE date_place (id INTEGER PRIMARY KEY, name TEXT NOT NULL, pic TEXT NOT NULL, money INTEGER NOT NULL,
 action TEXT NOT NULL, day INTEGER NOT NULL, type INTEGER NOT NULL, condition TEXT NOT NULL);
INSERT INTO date_place VALUES
 (1, '咖啡店', 'place_cafe', 100, '喝咖啡', 1, 1, ''),
 (2, '电影院', 'place_cinema', 200, '看电影', 2, 1, ''),
 (3, '游乐园', 'place_park', 300, '玩过山车', 3, 1, '{"wh":"30"}'),
 (21, '海边', 'place_beach', 400, '看日落', 2, 2, ''),
 (22, '餐厅', 'place_restaurant', 600, '吃晚餐', 4, 2, '{"ys":"40","tn":"20"}'),
 (201, '城市', 'place_city', 0, '', 1, 0, ''),
 (202, '郊外', 'place_suburb', 0, '', 2, 0, '');

-- Special calendar events (SpEventButton): a row for the day shows the event button.
CREATE TABLE calendar1001 (day INTEGER PRIMARY KEY, place TEXT NOT NULL);
INSERT INTO calendar1001 VALUES (2, '1'), (4, '21');
CREATE TABLE calendar1002 (day INTEGER PRIMARY KEY, place TEXT NOT NULL);
INSERT INTO calendar1002 VALUES (3, '2');

-- Memory unlock hints (MemoryTipPanel): 2000+id dates, 3000+id selfies, 4000+id photos; 2 characters or fewer hide
-- the tip. day: the day the server unlocks that selfie or photo (0: not by day).
CREATE TABLE scdescribe1001 (id INTEGER PRIMARY KEY, describe TEXT NOT NULL, day INTEGER NOT NULL);
INSERT INTO scdescribe1001 VALUES (2001, '和她去咖啡店约会后解锁', 0), (2002, '和她去电影院约会后解锁', 0), (3001, '第5天解锁', 5),
 (4001, '第2天解锁', 2), (4002, '无', 0);
CREATE TABLE scdescribe1002 (id INTEGER PRIMARY KEY, describe TEXT NOT NULL, day INTEGER NOT NULL);
INSERT INTO scdescribe1002 VALUES (2001, '和她去咖啡店约会后解锁', 0), (3001, '第5天解锁', 5), (4001, '第3天解锁', 3);

-- Player heads (SettingHeads): row order = head index, day = unlock day.
CREATE TABLE heads (des TEXT NOT NULL, day INTEGER NOT NULL);
INSERT INTO heads VALUES ('默认头像', 0), ('阳光少年', 1), ('文艺青年', 3), ('霸道总裁', 5), ('第10天解锁', 10);
