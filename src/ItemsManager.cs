/// <summary>
/// Builds item objects from a display name. GetItems passes the name to a switch that creates a new
/// RecoveryItems, WeaponItems, ArmorItems or plain Items and fills in the price, the obbs, percent,
/// value and round fields that item uses, and a description repeating those numbers. The name is
/// then set on the result. For example, 护腕 yields a weapon priced 130 with obbs 60 and value 1,
/// described as a 60% chance of a one-second stun. Each call returns a new object. A name with no
/// case leaves result null, and setting its name then throws a NullReferenceException.
/// </summary>
public class ItemsManager {

    private static ItemsManager mManager;

    public ItemsManager() {
    }

    public static ItemsManager GetInstance() {
        if (mManager == null) {
            mManager = new ItemsManager();
        }
        return mManager;
    }

    public Items GetItems(string name) {
        return GetStorage(name);
    }

    private Items GetStorage(string name) {
        Items result = null;
        WeaponItems wp =null;
        ArmorItems am = null;
        switch (name) {
            case "止血草": {
                    result = new RecoveryItems();
                    ((RecoveryItems)result).addHpPercent = 0.1f;
                    ((RecoveryItems)result).addHp = 15;
                    result.price = 10;
                    result.des = "战斗状态回复15点生命，非战斗状态回复10%生命";
                }
                break;
            case "手套": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 100;
                    wp.percent = 0.75f;
                    wp.des = "用掌攻击，并附加75%吸血";
                }
                break;
            case "护腕": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 130;
                    wp.obbs = 60;
                    wp.value = 1;
                    wp.des = "用拳攻击，60%几率造成1秒眩晕";
                }
                break;
            case "剑": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 130;
                    wp.obbs = 50;
                    wp.des = "用剑攻击，有50%几率暴击";
                }
                break;
            case "刀": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 200;
                    wp.percent = 0.7f;
                    wp.des = "用刀攻击，攻击敌方全体，非指定目标只受到70%伤害";
                }
                break;
            case "枪": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 150;
                    wp.obbs = 40;
                    result.des = "用枪攻击，40%几率造成真实伤害";
                }
                break;
            case "闪避镜": {
                    result = new ArmorItems();
                    am = (ArmorItems)result;
                    am.price = 300;
                    am.obbs = 35;
                    result.des = "有35%几率闪避近身攻击";
                }
                break;
            case "反伤盾": {
                    result = new ArmorItems();
                    am = (ArmorItems)result;
                    am.price = 500;
                    am.obbs = 40;
                    result.des = "有40%几率抵挡50%近身伤害并反弹给攻击者";
                }
                break;
            case "抗伤盾": {
                    result = new ArmorItems();
                    am = (ArmorItems)result;
                    am.price = 450;
                    am.percent = 0.3f;
                    result.des = "抵挡30%伤害";
                }
                break;
            case "荆棘盾": {
                    result = new ArmorItems();
                    am = (ArmorItems)result;
                    am.price = 400;
                    am.percent = 0.35f;
                    result.des = "受到近身伤害的35%反馈给攻击者";
                }
                break;
            case "飞蝗石": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 150;
                    wp.obbs = 65;
                    result.des = "65%几率击落敌人的防具";
                }
                break;
            case "霹雳弹": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 200;
                    wp.value = 25;
                    result.des = "直接造成25点真实伤害";
                }
                break;
            case "铁砂粉": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 250;
                    wp.obbs = 45;
                    wp.round = 4;
                    result.des = "致盲敌人，降低其45%命中率，持续4回合";
                }
                break;
            case "ShuZhi": {
                    result = new Items();
                    result.des = "树枝";
                }
                break;
            case "毒袖针": {
                    result = new WeaponItems();
                    wp = (WeaponItems)result;
                    wp.price = 400;
                    wp.percent = 0.08f;
                    wp.round = 4;
                    result.des = "使敌人中毒，每回合减少8%生命，持续4回合";
                }
                break;
        }
        result.name = name;
        return result;
    }
}
