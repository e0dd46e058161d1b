/*
 * Lazy singleton that builds units by name from a fixed stat table. Every call returns a new Unit
 * named after the request, so changes to one unit never reach the table or other units. Each case
 * sets the image name, and most set hp equal to maxHp along with attack, defense and speed. Some
 * cases also set a TJ type or an AI string naming a weapon. A name without a case still returns a
 * Unit with only its name set.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单位管理器
/// </summary>
public class UnitManager
{
    static Dictionary<string, int> dic;

    static private UnitManager mManager;

    private UnitManager() { }

    static public UnitManager GetInstance() {
        if (mManager == null) {
            mManager = new UnitManager();
        }
        return mManager;
    }

    public Unit GetUnit(string name) {
        return GetStorage(name);
    }

    private Unit GetStorage(string name) {
        Unit unit = new Unit();
        unit.name = name;
        switch (name) {
            // The player's lead unit, the only member of the starting team that TeamManager
            // builds.
            case "---":
            unit.imgName = "zhujue";
            unit.hp = 50;
            unit.maxHp = 50;
            unit.atk = 7;
            unit.def = 7;
            unit.spd = 40;
            break;
            case "贾道扬":
            unit.imgName = "jiadaoyang";
            unit.hp = 65;
            unit.maxHp = 65;
            unit.atk = 8;
            unit.def = 8;
            unit.spd = 35;
            // Player-side companions from here on each carry one TJ type through SetTjType.
            unit.SetTjType(TJEnum.YiShu1);
            break;
            case "陆辰风":
            unit.imgName = "luchenfeng";
            unit.hp = 70;
            unit.maxHp = 70;
            unit.atk = 11;
            unit.def = 9;
            unit.spd = 43;
            // JianFa1 is the same enum value that JianSkill reads for its repeat count.
            unit.SetTjType(TJEnum.JianFa1);
            break;
            case "杜洵":
            unit.imgName = "duxun";
            unit.hp = 90;
            unit.maxHp = 90;
            unit.atk = 6;
            unit.def = 6;
            unit.spd = 55;
            unit.SetTjType(TJEnum.ShenFa2);
            break;
            case "林如絮":
            unit.imgName = "linrushu";
            unit.hp = 65;
            unit.maxHp = 65;
            unit.atk = 10;
            unit.def = 9;
            unit.spd = 46;
            unit.SetTjType(TJEnum.ShenFa1);
            break;
            case "杨越":
            unit.imgName = "yangyue";
            unit.hp = 70;
            unit.maxHp = 70;
            unit.atk = 13;
            unit.def = 9;
            unit.spd = 40;
            unit.SetTjType(TJEnum.QiangFa1);
            break;

            // No spd is set here, so this unit keeps the Unit default speed.
            case "狼":
            unit.imgName = "lang";
            unit.hp = 60;
            unit.maxHp = 60;
            unit.atk = 10;
            unit.def = 0;
            break;

            case "小混混":
            unit.imgName = "hunhun";
            unit.hp = 35;
            unit.maxHp = 35;
            unit.atk = 5;
            unit.def = 3;
            // Reassigns the name already set from the request; the value is the same.
            unit.name = "小混混";
            break;
            case "小地主":
            unit.imgName = "dizhu";
            unit.hp = 25;
            unit.maxHp = 25;
            unit.atk = 3;
            unit.def = 0;
            break;
            case "洪霸天":
            unit.imgName = "eba";
            unit.hp = 200;
            unit.maxHp = 200;
            unit.atk = 20;
            unit.def = 10;
            unit.spd = 53;
            // The AI string names a weapon that also appears in this unit's team item strings in
            // TeamManager.
            unit.SetAIStr("刀");
            break;

            case "赵东云":
            unit.imgName = "zhaodongyun";
            unit.hp = 300;
            unit.maxHp = 300;
            unit.atk = 28;
            unit.def = 20;
            unit.spd = 53;
            unit.SetAIStr("枪");
            // Also carries QiangFa2, and its team in TeamManager lists the matching weapon item.
            unit.SetTjType(TJEnum.QiangFa2);
            break;


            // Only the image is set here; every stat stays at the Unit default.
            case "袁笙":
            unit.imgName = "yuansheng";
            break;
            case "秦浅":
            unit.imgName = "qinqian";
            break;
            case "刺客":
            unit.imgName = "cike";
            unit.hp = 55;
            unit.maxHp = 55;
            unit.atk = 7;
            unit.def = 5;
            unit.spd = 50;
            break;
            case "刺客2":
            // Shares its image with the case above but has lower hp, attack and defense.
            unit.imgName = "cike";
            unit.hp = 48;
            unit.maxHp = 48;
            unit.atk = 6;
            unit.def = 3;
            unit.spd = 50;
            break;

            case "煞血教弟子":
            unit.imgName = "sxjdizi";
            unit.hp = 100;
            unit.maxHp = 100;
            unit.atk = 15;
            unit.def = 15;
            unit.spd = 45;
            break;
            case "山贼":
            unit.imgName = "shanzei";
            unit.hp = 65;
            unit.maxHp = 65;
            unit.atk = 10;
            unit.def = 10;
            unit.spd = 40;
            break;
            case "大当家":
            // The three leader cases that follow use numbered variants of one image.
            unit.imgName = "shanzeiwang_1";
            unit.hp = 120;
            unit.maxHp = 120;
            unit.atk = 18;
            unit.def = 24;
            unit.spd = 45;
            break;
            case "二当家":
            unit.imgName = "shanzeiwang_2";
            unit.hp = 90;
            unit.maxHp = 90;
            unit.atk = 13;
            unit.def = 22;
            unit.spd = 40;
            break;
            case "三当家":
            unit.imgName = "shanzeiwang_3";
            unit.hp = 90;
            unit.maxHp = 90;
            unit.atk = 15;
            unit.def = 16;
            unit.spd = 40;
            break;
            case "野兽":
            unit.imgName = "yeshou";
            // The largest hp in the table, 800, paired with ShenFa3 and a low attack of 7.
            unit.hp = 800;
            unit.maxHp = 800;
            unit.atk = 7;
            unit.def = 7;
            unit.spd = 42;
            unit.SetTjType(TJEnum.ShenFa3);
            break;

        }
        // Names without a case fall through to here with only their name set.
        return unit;
    }
}
