/*
 * Lists one button per chapter under contentTr and reloads the game at the chapter the player
 * picks, then hides itself.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
public class SaveLayout : MonoBehaviour
{
    public Transform contentTr;
    public GameController gameCtl;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        // Buttons are only ever added: the loop tops contentTr up to allChapter children, and i
        // starts at the existing count so numbering carries on. Example: 2 children and allChapter
        // 5 adds buttons 3, 4 and 5.
        int i = contentTr.childCount;
        while (contentTr.childCount < StorageManager.GetInstance().allChapter)
        {
            GameObject go = ResourceManager.GetInstance().CreateUIByName("ItemSave");
            go.transform.SetParent(contentTr);
            go.transform.localScale = Vector3.one;

            i++;
            // Copied per iteration so each click listener keeps its own chapter number.
            int index = i;
            // Chapter 1 carries the restart label.
            if (i == 1)
            {
                go.transform.GetComponentInChildren<UnityEngine.UI.Text>().text = "第" + i + "回\n（重新开始）";
            }
            else
            {
                go.transform.GetComponentInChildren<UnityEngine.UI.Text>().text = "第" + index + "回";
            }

            go.transform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
             {
                 AudioManager.GetInstance().Play("button");
                 gameCtl.ReLoad(index);
                 this.gameObject.SetActive(false);
             });
        }
    }
    /// <summary>
    /// A tap on the panel closes it without loading anything.
    /// </summary>
    public void OnTap(Gesture ges)
    {
        gameObject.SetActive(false);
    }
}
