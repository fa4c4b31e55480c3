/*
 * Game-screen panel that shows the stage-clear overlay and leads back to the lobby. MenuManager
 * calls Show when switching to it, which only hides the clear object and effect. ShowClearObject
 * and ShowClearEffect reveal them, and NextStage hides them again and returns to the lobby through
 * MenuManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePanel :MenuPanel                  // extends MenuPanel
{
    [SerializeField] GameObject _clearObject;
    [SerializeField] GameObject _clearEffect;
    [SerializeField] Text _clearStage;

    [SerializeField] uTools.TweenScale _tweenScale;
    [SerializeField] uTools.TweenRotation _tweenRotate;

    /// <summary>
    /// Does not call base.Show, so ChildObject is not activated by this panel.
    /// </summary>
    public override void Show()                // Overriding of MenuPanel class Show() method
    {
        SettingPanel();
    }
    /// <summary>
    /// Always true, so MenuManager.ShowPanel can always leave this panel.
    /// </summary>
    public override bool Hide()
    {
        return true;
    }

    public void SettingPanel()
    {
        Debug.Log("SettingPanel");
        _clearObject.SetActive(false);
        _clearEffect.SetActive(false);
    }

    public void NextStage()
    {
        _clearObject.SetActive(false);
        _clearEffect.SetActive(false);        
        MenuManager.s_Instance.GameToLobbyPanel();
        GameManager.s_Instance.AddAdValue();
    }

    public void ShowClearObject()
    {
        // Displays GameManager's current stage number, then enables both tweens on the shown
        // object.
        _clearStage.text = GameManager.s_Instance.currentStage.ToString();
        _clearObject.SetActive(true);

        _tweenScale.enabled = true;
        _tweenRotate.enabled = true;

        SoundManager.PlaySound("StageClear");
    }

    public void ShowClearEffect()
    {
        _clearEffect.SetActive(true);
    }


    public void ShowOptionPopup()
    {
        MenuManager.s_Instance.OnShowOptionPopup();
    }
}
