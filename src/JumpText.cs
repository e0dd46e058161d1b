/*
 * Floating text that spawns above a target, follows the target's x position while rising and
 * fading, and destroys itself after two seconds or when disabled. Jump creates one, and when it
 * lands on top of the previous one, pushes the previous one upward.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class JumpText : MonoBehaviour {
    public Text num;
    private Transform mTarget;
    private float life = 2;
    private Vector3 offsetVec;
    private Color mCurrColor;

    public void Init(Transform tr,JumpTextColor jtype, string content)
    {
        mTarget = tr;
        transform.position = mTarget.position;
        num.text = content;
    }

    /// <summary>
    /// Font size scales by multiple and turns bold from 1.3 up; for example, size 30 at 1.5 becomes
    /// 45 and bold.
    /// </summary>
    public void Init(Transform tr, Color color,float multiple, string content)
    {
        mTarget = tr;
        offsetVec = new Vector3(0,60*Configs.scale,0);
        transform.position = mTarget.position+offsetVec;
        num.text = content;
        num.color = color;
        mCurrColor = color;
        num.fontSize =(int) (num.fontSize*multiple);
        if (multiple >= 1.3f)
        {
            num.fontStyle = FontStyle.Bold;
        }
    }

    void Update () {
        life -= Time.deltaTime;
        transform.position = new Vector3(mTarget.position.x, transform.position.y+50*Configs.scale * Time.deltaTime, 0);
        // Alpha falls by 1 per second, so text that starts fully opaque is invisible after one
        // second, well before its two-second life ends.
        mCurrColor.a -= Time.deltaTime;
        if (mCurrColor.a < 0)
        {
            mCurrColor.a = 0;
        }
        num.color = mCurrColor;
        if (life < 0)
        {
            if (preTr != null && preTr.gameObject == gameObject)
            {
                preTr = null;
            }
            Destroy(gameObject);
        }
    }

    void OnDisable()
    {
        if (preTr != null && preTr.gameObject == gameObject)
        {
            preTr = null;
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Most recent text made by Jump; it is cleared when that text goes away, so the overlap check
    /// does not look at a text that is gone.
    /// </summary>
    static Transform preTr;
	public static void Jump(Transform tr, Color color, float multiple, string content){
        GameObject jump = ResourceManager.GetInstance().CreateUIByName("JumpText");
        jump.transform.SetParent(tr.parent);
        jump.transform.localScale=Vector3.one;
        jump.GetComponent<JumpText>().Init(tr, color,multiple, content);
	    if (preTr != null)
	    {
            // Counts as overlapping within 2 units across and 10 up or down, both scaled by
            // Configs.scale; the older text then moves up 30 scaled units.
            if (Mathf.Abs(jump.transform.position.x - preTr.position.x) < 2*Configs.scale &&
                Mathf.Abs(jump.transform.position.y - preTr.position.y) < 10*Configs.scale)
	        {
	            preTr.position = new Vector2(preTr.position.x, preTr.position.y + 30 * Configs.scale);
	        }
	    }
	    preTr = jump.transform;
    }
}
