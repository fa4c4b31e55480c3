/*
 * Lobby panel that shows the current stage's number, preview image and clear mark, and forwards
 * button presses to GameManager and MenuManager.
 */
using UnityEngine;
using uTools;
using UnityEngine.UI;

public class LobbyPanel : MenuPanel                  // extends MenuPanel
{
    [SerializeField] Text _stageText;
    [SerializeField] Image _clearImage;
    [SerializeField] Image _PreviewImage;


    public override void Show()                      // Overriding of MenuPanel class Show() method
    {
        // base.Show activates ChildObject before the contents are filled in.
        base.Show();
        SettingPanel();
        // currentStage is 1-based: stage 1 uses _PreviewSpriteList[0].
        _PreviewImage.sprite = GameManager.s_Instance._PreviewSpriteList[GameManager.s_Instance.currentStage - 1];
    }
    public override bool Hide()
    {
        return true;
    }

    private void SettingPanel()
    {
        string currnetStage = GameManager.s_Instance.currentStage.ToString();
        _stageText.text = currnetStage;

        // Clear status is stored in PlayerPrefs with the stage number as the key; any value other
        // than "Clear" hides the mark.
        if (PlayerPrefs.GetString(currnetStage)== "Clear")
        {
            _clearImage.enabled = true;
        }
        else
        {
            _clearImage.enabled = false;
        }

    }

    public void GotoGame()
    {
        GameManager.s_Instance.GotoStage();
    }

    public void ShowStageList()
    {
        GameManager.s_Instance.ShowStageList();
    }
 

    public void ShowOption()
    {
        MenuManager.s_Instance.OnShowOptionPopup();
    }

    public void HideStageList()
    {
        GameManager.s_Instance.HideStageList();
    }
}
