/*
 * Adds a click cooldown to Entity buildings. StartAction blocks clicks and shows a progress label,
 * and FixedUpdate counts it up by fixedDeltaTime, one per second. Clicks are allowed again after
 * about 100 seconds, when the label hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildEntity : Entity {
    protected float mCDProgress;
    protected Text mTextProgress;
    protected bool mCanClick = true;

    protected new void Start() {
        base.Start();

        Transform tr = transform.Find("TextProgress");
        if (tr != null) {
            mTextProgress = tr.GetComponent<Text>();
        }
    }

    protected new void FixedUpdate() {
        base.FixedUpdate();
        if (mTextProgress != null && mTextProgress.gameObject.activeSelf) {
            if (mCDProgress < 100) {
                mCDProgress += Time.fixedDeltaTime;
                mTextProgress.text = (int)mCDProgress + "%";
            }
            else {
                mCDProgress = 0;
                mCanClick = true;
                mTextProgress.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides Entity.StartAction, so only a call through a BuildEntity-typed reference starts the
    /// cooldown. It needs the TextProgress child that Start found.
    /// </summary>
    public new void StartAction() {
        base.StartAction();
        mCanClick = false;
        mTextProgress.gameObject.SetActive(true);
    }

    void Update() { }
}
