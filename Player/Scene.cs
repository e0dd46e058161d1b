// The scene and the prefabs, built in code as Unity's scene file and prefab assets would hold them:
// the objects, names, components and public fields the game's scripts look up. Not Unity's scene:
// no art, no layout beyond the positions the battle moves need.
using System;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the references the Player needs beside what the game's scripts hold: captions, the
/// front-to-back panel list, the main screen and the tap objects.
/// </summary>
public class Scene {
    /// <summary>Display names of panels and groups, used as the prefix of what the Player prints.</summary>
    public readonly Dictionary<GameObject, string> captions = new Dictionary<GameObject, string>();
    /// <summary>Panels, front-most first, each with its tap handler (null: it takes no taps).</summary>
    public readonly List<(GameObject panel, Action<Gesture> onTap)> layers = new List<(GameObject, Action<Gesture>)>();
    /// <summary>The main screen, clicked when no panel is open.</summary>
    public readonly List<GameObject> mainScreen = new List<GameObject>();
    /// <summary>
    /// Both tap objects send taps to chapterView. map is clickable only while tapObjMap is switched
    /// off (see Program.ClickScope).
    /// </summary>
    public GameObject tapObj, tapObjMap, map;
    public ChapterDialogView chapterView;

    private GameObject Obj(string name, Transform parent, bool active = true) {
        GameObject go = new GameObject(name);
        if (parent != null) {
            // SetParent with false keeps the new object's local position and scale instead of
            // keeping its world ones.
            go.transform.SetParent(parent, false);
        }
        // A child built active under an inactive parent stays hidden until the parent is switched
        // on.
        go.SetActive(active);
        return go;
    }

    private Text Label(Transform parent, string name, string text, bool active = true) {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        // An empty text is not printed by the Player until game code fills it.
        t.text = text;
        return t;
    }

    private Button Btn(Transform parent, string name, string label) {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // With a null label the button gets no Text child at all. With string.Empty it gets an
        // empty Text that game code can fill later, which then becomes the button's label for
        // Click and Display.
        if (label != null) {
            Label(go.transform, "Text", label);
        }
        return b;
    }

    private GameObject Panel(Transform parent, string name, string caption, bool active = false) {
        // Unlike Obj, a panel starts inactive unless the caller asks otherwise, and its caption
        // prefixes every text under it.
        GameObject go = Obj(name, parent, active);
        captions[go] = caption;
        return go;
    }

    /// <summary>A layout on its panel, pointed at the game controller as the scene's field is.</summary>
    private static T Layout<T>(GameObject panel, GameController gc) where T : BaseLayout, new() {
        // SaveLayout and AwardLayout are added directly, with gameCtl set by hand, instead of
        // through this helper.
        T layout = panel.AddComponent<T>();
        layout.gameCtl = gc;
        return layout;
    }

    public static Scene Build() {
        // Engine.BeginBuild is called before any object or prefab exists, and prefabs are
        // registered before the scene objects.
        Engine.BeginBuild();
        Scene s = new Scene();
        s.BuildPrefabs();
        s.BuildScene();
        return s;
    }

    private void BuildScene() {
        Transform ui = Obj("UI", null).transform;
        // 1280×720 replaces the stub's default reference resolution.
        ui.gameObject.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);

        GameObject layer = Obj("GameLayer", ui);
        // The one GameController that every layout and the battle are pointed at through gameCtl.
        GameController gc = layer.AddComponent<GameController>();
        Obj("Audio", layer.transform).AddComponent<AudioSource>();

        // 顶栏
        GameObject top = Panel(ui, "TopBar", "顶栏", true);
        gc.textGold = Label(top.transform, "TextGold", "0");
        // Each top-bar value gets its own caption, so it prints under that caption instead of the
        // bar's.
        captions[gc.textGold.gameObject] = "银两";
        gc.textFood = Label(top.transform, "TextFood", "0");
        captions[gc.textFood.gameObject] = "食物";
        gc.textTime = Label(top.transform, "TextTime", "0天0时辰");
        captions[gc.textTime.gameObject] = "时间";
        Btn(top.transform, "BtnPack", "背包").onClick.AddListener(gc.OnPackClick);
        Btn(top.transform, "BtnEquip", "人物").onClick.AddListener(gc.OnEquipClick);
        Btn(top.transform, "BtnTeam", "章节").onClick.AddListener(gc.OnTeamClick);
        Button reward = Btn(top.transform, "BtnReward", "福利");
        reward.onClick.AddListener(gc.OnRewardClick);
        // The red point is an Image, not a Text, so the Player never prints it; only its transform
        // is handed to the controller.
        gc.redPoint = Obj("RedPoint", reward.transform).AddComponent<Image>().transform;
        // No listener is attached to the exit button here.
        gc.btnExit = Btn(top.transform, "BtnExit", "退出");
        // Main-screen parts are clickable only while no layer panel is active.
        mainScreen.Add(top);

        // 地图
        map = Panel(ui, "SmallMap", "地图", true);
        gc.smallMap = Layout<SmallMap>(map, gc);
        gc.smallMap.contenTr = Obj("Content", map.transform).transform;
        Place<ShuLin>(gc.smallMap.contenTr, "ShuLin", "树林");
        Place<JiShi>(gc.smallMap.contenTr, "JiShi", "集市");

        // 对话
        GameObject dialog = Panel(ui, "Dialog", "对话", true);
        // The same view goes to the controller and to the Scene, so the Player's taps reach the
        // object the game drives.
        chapterView = gc.chapterView = dialog.AddComponent<ChapterDialogView>();
        chapterView.svDialog = Obj("Scroll View", dialog.transform).transform;
        Obj("Content", Obj("Viewport", chapterView.svDialog).transform);
        Obj("Scrollbar Vertical", chapterView.svDialog).AddComponent<Scrollbar>();
        chapterView.imgBg = Obj("Bg", dialog.transform).AddComponent<Image>();
        tapObj = chapterView.tapObj = Obj("TapObj", dialog.transform);
        // tapObjMap sits directly under UI, outside the dialogue, so hiding the dialogue does not
        // hide it.
        tapObjMap = chapterView.tapObjMap = Obj("TapObjMap", ui);
        mainScreen.Add(dialog);

        gc.freeTimer = Obj("FreeTimer", ui).AddComponent<FreeTimer>();

        // 行动
        GameObject action = Panel(ui, "ActionLayout", "行动");
        ActionLayout al = gc.actionLayout = Layout<ActionLayout>(action, gc);
        al.sldActProgress = Obj("Progress", action.transform).AddComponent<Slider>();
        al.textTip = Label(action.transform, "TextTip", string.Empty);
        al.btnStop = Btn(action.transform, "BtnStop", "停止");

        BattelController btl = BuildBattle(ui, gc);
        al.btlCtl = btl;

        // 出战选择
        GameObject select = Panel(ui, "BattleSelectLayout", "出战选择");
        BattleSelectLayout bs = gc.battleSelectLayout = Layout<BattleSelectLayout>(select, gc);
        // Active sub-panels with their own captions. Their texts print under the sub-panel's
        // caption once the selection panel opens.
        bs.chuZhanTr = Panel(select.transform, "ChuZhan", "出战", true).transform;
        bs.teamTr = Panel(select.transform, "Team", "队伍", true).transform;
        bs.btnStart = Btn(select.transform, "BtnStart", "开始战斗");

        // 福利
        GameObject rewardPanel = Panel(ui, "RewardLayout", "福利");
        RewardLayout rl = gc.rewardLayout = Layout<RewardLayout>(rewardPanel, gc);
        rl.textContent = Label(rewardPanel.transform, "TextContent", string.Empty);
        rl.btnGold = Btn(rewardPanel.transform, "BtnGold", "银两");
        rl.btnProp = Btn(rewardPanel.transform, "BtnProp", "属性点");

        // 章节
        GameObject save = Panel(ui, "SaveLayout", "章节");
        SaveLayout sl = gc.saveLayout = save.AddComponent<SaveLayout>();
        sl.gameCtl = gc;
        sl.contentTr = Obj("Content", save.transform).transform;

        // 商店
        GameObject shop = Panel(ui, "ShopLayout", "商店");
        ShopLayout sh = gc.shopLayout = Layout<ShopLayout>(shop, gc);
        sh.contentTr = Obj("Content", shop.transform).transform;

        // 奖励
        GameObject award = Panel(ui, "AwardLayout", "奖励");
        AwardLayout aw = gc.awardLayout = award.AddComponent<AwardLayout>();
        aw.gameCtl = gc;
        aw.textContent = Label(award.transform, "TextContent", string.Empty);
        aw.sltContent = Obj("Content", award.transform).transform;

        // 背包
        GameObject pack = Panel(ui, "PackLayout", "背包");
        PackLayout pl = gc.packLayout = Layout<PackLayout>(pack, gc);
        pl.textBtlCount = Label(pack.transform, "TextBtlCount", string.Empty);
        pl.contentTr = Panel(pack.transform, "BattlePack", "出战背包", true).transform;
        pl.pkCotentTr = Panel(pack.transform, "Store", "仓库", true).transform;
        pl.btnClose = Btn(pack.transform, "BtnClose", "关闭");

        // 人物
        GameObject info = Panel(ui, "UnitInfoLayout", "人物");
        UnitInfoLayout unitLayout = gc.unitInfoLayout = Layout<UnitInfoLayout>(info, gc);
        unitLayout.img = Obj("Image", info.transform).AddComponent<Image>();
        unitLayout.textName = Label(info.transform, "TextName", string.Empty);
        unitLayout.textHP = Label(info.transform, "TextHP", string.Empty);
        unitLayout.textATK = Label(info.transform, "TextATK", string.Empty);
        unitLayout.textDEF = Label(info.transform, "TextDEF", string.Empty);
        unitLayout.textSPD = Label(info.transform, "TextSPD", string.Empty);
        unitLayout.textTeJi = Label(info.transform, "TextTeJi", string.Empty);
        unitLayout.btnHP = Btn(info.transform, "BtnHP", "体力+");
        unitLayout.btnATK = Btn(info.transform, "BtnATK", "攻击+");
        unitLayout.btnDEF = Btn(info.transform, "BtnDEF", "防御+");
        unitLayout.btnSPD = Btn(info.transform, "BtnSPD", "速度+");
        unitLayout.sclv = Obj("List", info.transform);
        unitLayout.unitTr = Obj("Content", unitLayout.sclv.transform).transform;
        // Only this close button gets a listener here. The pack's close button and the tip's
        // yes/no buttons are handed to their layouts through fields.
        Btn(info.transform, "BtnClose", "关闭").onClick.AddListener(unitLayout.OnClose);

        // 提示
        GameObject tip = Panel(ui, "TipLayout", "提示");
        // One TipLayout serves both the controller and the battle.
        TipLayout tl = gc.tipLayout = btl.layoutTip = tip.AddComponent<TipLayout>();
        tl.imgBg = Obj("Bg", tip.transform).AddComponent<Image>();
        // The message and the choice groups start hidden, so their texts stay out of the output
        // until the tip shows one of them.
        tl.msgTipTr = Obj("MsgTip", tip.transform, false).transform;
        tl.textTitle = Label(tl.msgTipTr, "TextTitle", string.Empty);
        tl.textContent = Label(tl.msgTipTr, "TextContent", string.Empty);
        tl.msgSelectTr = Obj("MsgSelect", tip.transform, false).transform;
        // This choice text is not kept in a field.
        Label(tl.msgSelectTr, "TextContent", string.Empty);
        tl.selectTip = Label(tl.msgSelectTr, "SelectTip", string.Empty, false);
        tl.btnY = Btn(tl.msgSelectTr, "BtnY", "是");
        tl.btnN = Btn(tl.msgSelectTr, "BtnN", "否");

        gc.bg = Obj("Splash", ui).AddComponent<Image>();

        // Order is front-most first: with both the tip and the pack active, FrontPanel returns the
        // tip. The unit info, pack, selection and battle panels take no taps. The dialogue and top
        // bar are not listed, so they never count as a front panel.
        layers.Add((tip, tl.OnTap));
        layers.Add((info, null));
        layers.Add((pack, null));
        layers.Add((award, aw.OnTap));
        layers.Add((shop, sh.OnTap));
        layers.Add((save, sl.OnTap));
        layers.Add((rewardPanel, rl.OnTap));
        layers.Add((select, null));
        layers.Add((btl.gameObject, null));
        layers.Add((action, al.OnTap));
    }

    /// <summary>A map place: a button with its label and a hidden TextProgress child.</summary>
    private void Place<T>(Transform parent, string name, string label) where T : BuildEntity, new() {
        Button b = Btn(parent, name, label);
        b.gameObject.AddComponent<T>();
        // The progress text starts inactive, so the place shows only its label.
        Label(b.transform, "TextProgress", string.Empty, false);
    }

    private BattelController BuildBattle(Transform ui, GameController gc) {
        GameObject battle = Panel(ui, "BattelController", "战斗");
        BattelController btl = battle.AddComponent<BattelController>();
        btl.gameCtl = gc;
        btl.groupL = Group(battle.transform, "GroupL", "我方", btl, false, 300);
        btl.groupR = Group(battle.transform, "GroupR", "敌方", btl, true, 980);
        // Each group's target is the other group.
        btl.groupL.target = btl.groupR;
        btl.groupR.target = btl.groupL;
        // Group always adds three units, so index 0 exists.
        btl.firstTrL = btl.groupL.battleUnits[0].transform;
        btl.firstTrR = btl.groupR.battleUnits[0].transform;
        btl.textAmL = Label(btl.groupL.transform, "TextAm", "防具：无");
        btl.textAmR = Label(btl.groupR.transform, "TextAm", "防具：无");
        btl.layoutItemsTr = Panel(battle.transform, "LayoutItems", "手牌", true).transform;
        btl.btnNolAtk = Btn(battle.transform, "BtnNolAtk", "普攻").transform;
        btl.layoutAtk = Obj("LayoutAtk", battle.transform).transform;
        // The three target buttons get no listeners here.
        for (int i = 1; i <= 3; i++) {
            Btn(btl.layoutAtk, "BtnAtk" + i, "目标" + i);
        }
        btl.textInfo = Label(battle.transform, "TextInfo", string.Empty);
        btl.msgTipTr = Obj("MsgTip", battle.transform, false).transform;
        // The message text under the battle's MsgTip is not kept in a field.
        Label(btl.msgTipTr, "Text", string.Empty);
        return btl;
    }

    private BattleGroupEntity Group(Transform battle, string name, string caption, BattelController btl, bool isEnemy, float x) {
        GameObject go = Panel(battle, name, caption, true);
        BattleGroupEntity g = go.AddComponent<BattleGroupEntity>();
        g.btlCtl = btl;
        g.isEnemy = isEnemy;
        g.sldHp = Obj("HP", go.transform).AddComponent<Slider>();
        g.textHp = Label(go.transform, "TextHp", string.Empty);
        g.textPack = Label(go.transform, "TextPack", string.Empty);
        // Unit i is placed at y = 200 + 160·i, so at 200, 360 and 520. Units start inactive.
        for (int i = 0; i < 3; i++) {
            GameObject u = Obj("Unit" + (i + 1), go.transform, false);
            u.transform.position = new Vector3(x, 200 + 160 * i, 0);
            // An x scale of -1 mirrors the enemy side, which sits at x 980 against the player's
            // 300.
            u.transform.localScale = new Vector3(isEnemy ? -1 : 1, 1, 1);
            u.AddComponent<Image>();
            // Each unit is a Button with no listener attached here.
            u.AddComponent<Button>();
            BattleUnit bu = u.AddComponent<BattleUnit>();
            bu.btlCtl = btl;
            bu.detailTr = Obj("Detail", u.transform).transform;
            bu.detailTr.gameObject.AddComponent<Image>();
            Label(bu.detailTr, "Text_Name", string.Empty);
            Label(bu.detailTr, "Text_ATK", string.Empty);
            Label(bu.detailTr, "Text_DEF", string.Empty);
            Label(bu.detailTr, "Text_SPD", string.Empty);
            Obj("Progress_SPD", bu.detailTr).AddComponent<Slider>();
            Obj("Panel_Buffer", u.transform);
            g.battleUnits.Add(bu);
        }
        return g;
    }

    private void Prefab(GameObject go) {
        // Every template is registered under the same path, "Prefab/UI".
        Engine.AddPrefab("Prefab/UI", go);
    }

    private void BuildPrefabs() {
        // The item button gets an empty Text child that game code can fill as its label.
        GameObject btnItems = Btn(null, "BtnItems", string.Empty).gameObject;
        Prefab(btnItems);

        // The two-choice dialogue gets BtnL and BtnR; the three-choice one gets BtnL, BtnM and
        // BtnR. Each button carries a ContentSizeFitter.
        foreach (string[] names in new[] { new[] { "DlgSelect2", "BtnL", "BtnR" }, new[] { "DlgSelect3", "BtnL", "BtnM", "BtnR" } }) {
            GameObject dlg = Obj(names[0], null);
            for (int i = 1; i < names.Length; i++) {
                Btn(dlg.transform, names[i], string.Empty).gameObject.AddComponent<ContentSizeFitter>();
            }
            Prefab(dlg);
        }

        foreach (string name in new[] { "Du", "Mang", "Yun", "TX_Jian", "TX_Dao", "TX_Qiang", "TX_Quan", "TX_Zhang" }) {
            GameObject icon = Obj(name, null);
            icon.AddComponent<Image>();
            Prefab(icon);
        }

        foreach (string name in new[] { "ItemDialogL", "ItemDialogR" }) {
            GameObject line = Obj(name, null);
            Obj("Image", line.transform).AddComponent<Image>();
            Label(line.transform, "Text", string.Empty);
            Prefab(line);
        }

        foreach (string name in new[] { "ItemPack", "ItemShop" }) {
            // The row button gets no Text of its own. Its label for Click, and its brackets in
            // Display, come from the Text children added below, TextContent first. Only ItemPack
            // gets TextCount.
            GameObject row = Btn(null, name, null).gameObject;
            Label(row.transform, "TextContent", string.Empty);
            if (name == "ItemPack") {
                Label(row.transform, "TextCount", string.Empty);
            }
            Btn(row.transform, "Button", string.Empty);
            Prefab(row);
        }

        Prefab(Btn(null, "ItemSave", string.Empty).gameObject);

        GameObject team = Obj("ItemTeam", null);
        Btn(team.transform, "Button", string.Empty);
        Obj("Image", team.transform).AddComponent<Image>();
        Label(team.transform, "TextName", string.Empty);
        Obj("HP", team.transform).AddComponent<Slider>();
        Btn(team.transform, "BtnRecover", "恢复");
        Prefab(team);

        // No Text anywhere under it, so Look shows it by name and Click can match it only as
        // "ItemUnitInfo".
        GameObject unitInfo = Btn(null, "ItemUnitInfo", null).gameObject;
        Obj("Image", unitInfo.transform).AddComponent<Image>();
        Prefab(unitInfo);

        GameObject awardRow = Obj("Item_Award", null);
        Btn(awardRow.transform, "Button", string.Empty);
        // The Toggle's parent row holds the Button. Program.Toggle therefore matches this toggle
        // by the text inside that Button.
        Obj("Toggle", awardRow.transform).AddComponent<Toggle>();
        Prefab(awardRow);

        GameObject jump = Obj("JumpText", null);
        Text num = jump.AddComponent<Text>();
        // The Text sits on the root, and JumpText points at it.
        jump.AddComponent<JumpText>().num = num;
        Prefab(jump);

        GameObject skill = Obj("SkillYellow", null);
        skill.AddComponent<Text>();
        Prefab(skill);
    }
}
