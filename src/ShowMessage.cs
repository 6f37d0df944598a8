/*
 * Shows a text message on a panel that fades in and later fades out. Awake stores the instance in
 * the static msg field so other scripts can call showMsg on it.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour {

    public static ShowMessage msg;
    private bool bShow = false;
    float showTime = 4.0f;
    float startTime;
	
    public UILabel guiText;
    public GameObject msgPanel;
    public TweenAlpha[] ta;

	void Awake ()
	{
        msg = this;
	}
	
	void Update ()
	{
	}

    public void showMsg(string msg)
    {
        // Also written to the Unity console.
        Debug.Log(msg);
		
        guiText.text = msg;
        bShow = true;
        startTime = Time.time;
        msgPanel.SetActive(true);
        for (int i = 0; i < ta.Length; i++)
        {
            ta[i].duration = 0.5f;
            ta[i].Play();
        }
        // Fades in over 0.5 s, then after 2 s (showTime minus 2) fades out over 1 s; a new message
        // restarts that wait.
        CancelInvoke("PlayAlphaBack");
        Invoke("PlayAlphaBack", showTime - 2.0f);
    }

    public void HideMsg()
    {
        bShow = false;
        guiText.text = string.Empty;
        msgPanel.SetActive(false);
    }
	
    /// <summary>
    /// This does not deactivate the panel; HideMsg does that.
    /// </summary>
    public void PlayAlphaBack()
    {
        for (int i = 0; i < ta.Length; i++)
        {
            ta[i].duration = 1.0f;
            ta[i].PlayReverse();
        }
    }
}
