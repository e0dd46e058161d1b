/*
 * Main game-screen controller. On Awake it sets up the ad and audio singletons, loads the player's
 * team and the current chapter's story from storage, and starts a splash fade. Its message handler
 * updates the gold and food text, reloads or saves chapters, hides the exit button during battles,
 * and then forwards every message to the six child layouts. Button handlers broadcast messages or
 * open panels, and GetPlayerTeam gives other controllers access to the loaded team.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameController : BaseController {
    public float totalTime;
    public Text textGold;
    public Text textFood;
    public Text textTime;
    public ShopLayout shopLayout;
    public RewardLayout rewardLayout;
    public PackLayout packLayout;
    public TipLayout tipLayout;
    public SaveLayout saveLayout;
    public BattleSelectLayout battleSelectLayout;
    public UnitInfoLayout unitInfoLayout;
    public ChapterDialogView chapterView;
    public SmallMap smallMap;
    public AwardLayout awardLayout;
    public FreeTimer freeTimer;
    public ActionLayout actionLayout;
    public Button btnExit;
    public Transform redPoint;
    public Image bg;

    private Team mTeam;

    void Awake() {
        base.Awake();

        StartCoroutine(Wait());
        AdsManager.GetInstance();
        // The AudioSource is assigned here, before any AudioManager.Play call, because Play needs
        // it.
        AudioManager.GetInstance().audioMgr = transform.Find("Audio").GetComponent<AudioSource>();
        tipLayout.Show("数据读取中", true);
        // Ratio of the screen width to the canvas reference width; for example, 1080 / 720 = 1.5.
        Configs.scale = Screen.width / GameObject.Find("UI").GetComponent<CanvasScaler>().referenceResolution.x;

        mTeam = StorageManager.GetInstance().GetTeam();

        chapterView.SetStoryTask(NormalInfoManger.GetInstance().CreateByName(this, "MainStory_" + StorageManager.GetInstance().currentChapter));
        btnExit.onClick.AddListener(() => {
            AudioManager.GetInstance().Play("button");
            tipLayout.ShowSelect("是否退出游戏？", () => {
                Application.Quit();
                return false;
            }, null);
        });
    }

    void Start() {
        rewardLayout.Check();
    }

    /// <summary>
    /// The splash image stays for 2 s, fades out over 2 s and is then destroyed, about 4 s in all.
    /// </summary>
    IEnumerator Wait() {
        yield return new WaitForSeconds(2);
        bg.DOFade(0, 2).onComplete = () => {
            Destroy(bg.gameObject);
        };
    }

    void Update() {
    }
    void FixedUpdate() {
        // The reward panel's OnUpdate runs at the fixed timestep only while that panel is hidden.
        if (!rewardLayout.gameObject.activeSelf) {
            rewardLayout.OnUpdate();
        }
    }
    public void ReLoad(int chapter) {
        tipLayout.Show("数据读取中", true);
        // Replaces the team with the stored one for that chapter, flags the pack view for refresh,
        // and restarts that chapter's story.
        mTeam = StorageManager.GetInstance().ReGetTeam(chapter);
        packLayout.NeedUpdate();
        chapterView.SetStoryTask(NormalInfoManger.GetInstance().CreateByName(this, "MainStory_" + chapter));
    }

    protected override void OnMsgReceive(MessageManager.Type type, object obj) {
        switch (type) {
            case MessageManager.Type.Status_Food: {
                    // Appending string.Empty turns the payload into text, and a null payload shows
                    // as empty.
                    textFood.text = obj + string.Empty;
                }
                break;
            case MessageManager.Type.Status_Gold: {
                    textGold.text = obj + string.Empty;
                }
                break;
            case MessageManager.Type.Game_Over: {
                    ReLoad(StorageManager.GetInstance().currentChapter);
                }
                break;
            case MessageManager.Type.Game_Next: {
                    tipLayout.Show("游戏保存中", true);
                    // The game is saved first, and the story is then rebuilt from currentChapter,
                    // which is read after the save.
                    StorageManager.GetInstance().Save();
                    chapterView.SetStoryTask(NormalInfoManger.GetInstance().CreateByName(this, "MainStory_" + StorageManager.GetInstance().currentChapter));
                }
                break;
            case MessageManager.Type.Action_PreBattle:
            case MessageManager.Type.Action_PreSingleBattle: {
                    btnExit.gameObject.SetActive(false);
                }
                break;
            case MessageManager.Type.Action_EndBattle: {
                    btnExit.gameObject.SetActive(true);
                }
                break;
        }

        // These forwards run for every message type, after the cases above.
        actionLayout.OnMsgReciver(type, obj);
        shopLayout.OnMsgReciver(type, obj);
        packLayout.OnMsgReciver(type, obj);
        battleSelectLayout.OnMsgReciver(type, obj);
        unitInfoLayout.OnMsgReciver(type, obj);
        chapterView.OnMsgReceive(type, obj);
    }

    public Team GetPlayerTeam() {
        return mTeam;
    }

    public void OnPackClick() {
        AudioManager.GetInstance().Play("button");
        // Broadcasts to all listeners instead of calling packLayout directly; when the message
        // reaches this controller, OnMsgReceive forwards it to the layouts.
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Pack_Open, null);
    }

    public void OnEquipClick() {
        AudioManager.GetInstance().Play("button");
        MessageManager.GetInstance().SendMessage(MessageManager.Type.UnitInfo_Open, null);
    }

    public void OnTeamClick() {
        AudioManager.GetInstance().Play("button");
        saveLayout.Show();
    }

    public void OnRewardClick() {
        AudioManager.GetInstance().Play("button");
        rewardLayout.gameObject.SetActive(true);
    }
}
