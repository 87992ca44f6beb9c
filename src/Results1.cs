/*
 * Runs the game-over results screen. Total counts the displayed score up from 0 through iTween,
 * switches ScreenController into game over, and shows the stored best. It also saves and submits a
 * new high score, then after 2 seconds fades in the tap prompt and sets readyToTap. Show slides
 * the panel to a fixed local position.
 */
using System;
using System.Collections;
[Serializable]
public class Results1 : UnityEngine.MonoBehaviour
{
    public Score myScore;
    public StarCollect1 sc;
    private int fadeCounter;
    public UnityEngine.TextMesh starsGUI;
    public UnityEngine.TextMesh multiplier;
    public UnityEngine.TextMesh distanceGUI;
    public UnityEngine.TextMesh totalScore;
    public bool readyToTap = false;
    public UnityEngine.Transform[] objectsToHide;
    public UnityEngine.GameObject fadingTap;
    public virtual void Awake()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual IEnumerator Total()
    {
        int total = myScore.score;
        Boo.Lang.Hash @params = new Boo.Lang.Hash();
        @params.Add("from", 0);
        @params.Add("to", total);
        // iTween sends this method name as a message on every update, with the interpolated value,
        // over the 2-second tween.
        @params.Add("onupdate", "updateFromValue");
        @params.Add("time", 2);
        iTween.ValueTo(this.gameObject, @params);
        ScreenController.instance.ToggleGameOver(0);
        ScreenController.instance.isGameOver = true;
        // The best text is read before any save, so it shows the previous record even when this
        // run beats it.
        GameOver.instance.best.text = "BEST : " + CryptoPlayerPrefs.GetInt("highScore", 0);
        // Strictly greater: a score equal to the record is neither saved nor resubmitted.
        if (total > CryptoPlayerPrefs.GetInt("highScore", 0))
        {
            GameCenter.instance.SubmitScore(total);
            CryptoPlayerPrefs.SetInt("highScore", total);
            CryptoPlayerPrefs.Save();
        }
        yield return new UnityEngine.WaitForSeconds(2);
        fadingTap.animation.CrossFade("fade_Anim", 0);
        readyToTap = true;
    }
    public virtual void updateFromValue(int newValue)
    {
        GameOver.instance.score.text = newValue.ToString();
    }
    public virtual void Show()
    {
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        // With islocal set, the target is in the parent's space, reached over 0.6 s with quartic
        // easing.
        hash.Add("position", new UnityEngine.Vector3(532, 36, 0));
        hash.Add("easetype", "easeInOutQuart");
        hash.Add("time", 0.6f);
        hash.Add("islocal", true);
        iTween.MoveTo(this.gameObject, hash);
    }
    public virtual void Main()
    {
    }
}
