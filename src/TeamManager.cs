/*
 * Lazy singleton that builds named teams from a fixed table. Each call creates a new Team whose
 * units come from UnitManager by name and are marked selected. Enemy teams may also get item
 * strings in name|count form, which Team.GenItemsFormNames later turns into battle items. An
 * unknown name returns null.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 队伍管理器
/// </summary>
public class TeamManager
{
    static Dictionary<string, int> dic;

    static private TeamManager mManager;

    private TeamManager() { }

    static public TeamManager GetInstance() {
        if (mManager == null) {
            mManager = new TeamManager();
        }
        return mManager;
    }

    public Team GetTeam(string name) {
        return GetStorage(name);
    }

    private Team GetStorage(string name) {
        switch (name) {
            case "尚武堂":
            // The starting team that StorageManager builds when no save exists for a chapter.
            return AddTeam("尚武堂", "---");
            case "狼1":
            return AddTeam("狼1", "狼");
            case "刺客1":
            // The number after '|' becomes the item count, so this team starts with 10 of its one
            // item.
            return AddTeam("刺客1", "刺客").SetItems("剑|10");
            case "小地主":
            return AddTeam("小地主", "小地主", "小混混", "小混混");
            case "三混混":
            return AddTeam("三混混", "小混混", "小混混", "小混混").SetItems("闪避镜|1");
            case "洪霸天":
            return AddTeam("洪霸天", "洪霸天", "小混混", "小混混").SetItems("刀|13", "手套|5", "闪避镜|1", "抗伤盾|1");
            case "刺客三":
            return AddTeam("刺客三", "刺客2", "刺客2", "刺客2").SetItems("剑|14", "闪避镜|1");
            case "山贼1":
            return AddTeam("山贼1", "山贼", "山贼", "山贼").SetItems("刀|10", "护腕|10");
            case "山贼2":
            return AddTeam("山贼2", "山贼", "山贼", "山贼").SetItems("刀|10", "手套|10");
            case "山贼头":
            return AddTeam("山贼头", "大当家", "二当家", "三当家").SetItems("刀|10", "护腕|10", "手套|10", "抗伤盾|1", "荆棘盾|2", "飞蝗石|2");
            case "单_杜洵":
            return AddTeam("单_杜洵", "杜洵").SetItems("飞蝗石|2", "手套|10", "毒袖针|2");
            case "野兽1":
            return AddTeam("野兽1", "野兽");

            case "煞血教弟子1":
            return AddTeam("煞血教弟子1", "煞血教弟子", "煞血教弟子", "煞血教弟子").SetItems("剑|12", "护腕|6", "闪避镜|2", "飞蝗石|3");
            case "赵东云1":
            return AddTeam("赵东云1", "赵东云", "煞血教弟子", "煞血教弟子").SetItems("枪|16", "护腕|6", "手套|6", "闪避镜|2", "荆棘盾|2", "飞蝗石|3");

        }
        return null;
    }


    /// <summary>
    /// The first argument becomes the team name and the rest are unit names. A unit name may
    /// repeat, and each repeat gives a separate Unit, as in the three-member teams that list one
    /// name three times.
    /// </summary>
    private Team AddTeam(string wgName, params string[] nams) {
        Team team = new Team();
        team.name = wgName;
        foreach (string nam in nams) {
            Unit unit = UnitManager.GetInstance().GetUnit(nam);
            team.units.Add(unit);
            unit.isSelect = true;
        }
        return team;
    }
}
