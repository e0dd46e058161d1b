/*
 * Lazy singleton that keeps game state in PlayerPrefs. The team is stored per chapter under "Save"
 * plus the chapter number, as LitJson text encoded through DES with a fixed key. When no save
 * exists, a fresh starting team is built instead. The class also stores simple settings such as
 * the sound switch, language, trophy and score values, a timestamp and a DES-encoded pay count.
 * GetTeam runs init on first use, which reads the current chapter and loads it.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// 存储管理器
/// </summary>
public class StorageManager
{
    static private StorageManager mManager;

    readonly string key = "dln$";
    public int currentChapter = 1;
    public int allChapter = 1;
    private Team mTeam;

    private StorageManager() { }

    static public StorageManager GetInstance() {
        if (mManager == null) {
            mManager = new StorageManager();
        }
        return mManager;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void init() {
        // Runs only while no team is loaded, so later calls keep the team in memory.
        if (mTeam == null) {
            currentChapter = PlayerPrefs.GetInt("CurrentChapter", 1);
            allChapter = PlayerPrefs.GetInt("allChapter", 1);
            Load(currentChapter);
        }
    }

    /// <summary>
    /// 加载
    /// </summary>
    public void Load(int chapter) {
        // A saved team gets its pack rebuilt from its strings. In both branches ChangeGold(0) and
        // ChangeFood(0) only broadcast the current values.
        currentChapter = chapter;
        string str = PlayerPrefs.GetString("Save" + chapter);
        if (str == null || str == string.Empty) {
            mTeam = TeamManager.GetInstance().GetTeam("尚武堂");
            mTeam.ChangeGold(0);
            mTeam.ChangeFood(0);
        } else {
            str = DES.Decode(str, key);
            mTeam = JsonMapper.ToObject<Team>(str);
            mTeam.pack.load();
            mTeam.ChangeGold(0);
            mTeam.ChangeFood(0);
        }
    }

    /// <summary>
    /// 存储队伍
    /// </summary>
    public void Save() {
        // Advances the chapter before writing, so the team lands under the new chapter's key. From
        // chapter 2 it saves to Save3, sets CurrentChapter to 3, and raises allChapter to 3 if it
        // was lower.
        mTeam.Save();
        SaveChapter(currentChapter += 1);
        if (currentChapter > allChapter) {
            allChapter = currentChapter;
            PlayerPrefs.SetInt("allChapter", allChapter);
        }
        PlayerPrefs.SetString("Save" + currentChapter, DES.Encode(JsonMapper.ToJson(mTeam), key));
    }

    /// <summary>
    /// 存储队伍
    /// </summary>
    public void Save2() {
        // Same write as Save but without advancing the chapter.
        mTeam.Save();
        SaveChapter(currentChapter);
        PlayerPrefs.SetString("Save" + currentChapter, DES.Encode(JsonMapper.ToJson(mTeam), key));
    }

    /// <summary>
    /// 存储时间戳
    /// </summary>
    public void SaveTimeStamp(DateTime date) {
        // Stored with DateTime.ToString and read back with DateTime.Parse, both in the current
        // culture.
        string str = date.ToString();
        PlayerPrefs.SetString("TimeStamp", str);
    }

    public DateTime GetTimeStamp() {
        // With no stored value, the current time is returned.
        string str = PlayerPrefs.GetString("TimeStamp");
        if (str == null || str == string.Empty) {
            return DateTime.Now;
        }
        return DateTime.Parse(str);
    }

    /// <summary>
    /// 存储声音
    /// </summary>
    public void SaveVoiceStatus(bool open) {
        PlayerPrefs.SetInt("VoiceStatus", open ? 1 : 0);
    }

    /// <summary>
    /// 获取声音开关
    /// </summary>
    public bool GetVoiceStatus() {
        // Defaults to on when never set.
        return PlayerPrefs.GetInt("VoiceStatus", 1) == 1;
    }

    /// <summary>
    /// 存储关卡
    /// </summary>
    public void SaveChapter(int chapter) {
        currentChapter = chapter;
        PlayerPrefs.SetInt("CurrentChapter", chapter);
    }

    /// <summary>
    /// 统计分数
    /// </summary>
    public int GetScore() {
        return PlayerPrefs.GetInt("Score", 0);
    }

    /// <summary>
    /// 存储支付次数
    /// </summary>
    public void SavePayCount(int count) {
        PlayerPrefs.SetString("PayCount", DES.Encode(count.ToString(), key));
    }

    /// <summary>
    /// 获取支付次数
    /// </summary>
    public int GetPayCount() {
        // An empty value means 0; otherwise the value is DES-decoded and parsed as an integer.
        string str = PlayerPrefs.GetString("PayCount");
        if (str == null || str.Length == 0) {
            return 0;
        }
        return int.Parse(DES.Decode(str, key));
    }

    /// <summary>
    /// 存储奖杯
    /// </summary>
    public void SaveTrophy(int count) {
        PlayerPrefs.SetInt("Trophy", count);
    }


    /// <summary>
    /// 读取奖杯
    /// </summary>
    public int GetTrophy() {
        return PlayerPrefs.GetInt("Trophy", 0);
    }

    public void SaveLan(string lan) {
        PlayerPrefs.SetString("Lan", lan);
    }

    public string GetLan() {
        // Defaults to "cn" when no language was saved.
        return PlayerPrefs.GetString("Lan", "cn");
    }

    public Team GetTeam() {
        if (mTeam == null) {
            init();
        }
        return mTeam;
    }

    /// <summary>
    /// Switches to the given chapter, stores it as current and reloads that chapter's save.
    /// </summary>
    public Team ReGetTeam(int chapter) {
        SaveChapter(chapter);
        Load(chapter);
        return mTeam;
    }
}
