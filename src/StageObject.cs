/*
 * Drives one entry in the stage list: its number label, a lock mark, a cleared mark, and a button.
 * Clicking the button forwards this entry's StageIndex to the GameManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using Utilities;

public class StageObject : MonoBehaviour
{
    public GameObject button;
    public int StageIndex;
    
    public Text stageText;
    public Image stageLock;
    public Image stageClear;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The lock image and the button are mirror images: a locked stage shows the lock and hides the
    /// button, so it can't be clicked.
    /// </summary>
    public void SetLock(bool block)
    {
        stageLock.enabled = block;
        if (block == true)
        {
            button.SetActive(false);
        }
        else if (block == false)
        {
            button.SetActive(true);
        }
    }

    public void SetClear(bool clear)
    {
        stageClear.enabled = clear;
    }

    public void ClickStage()
    {
        // StageIndex must be set on each instance, or every entry selects stage 0.
        Singleton<GameManager>.s_Instance.SelectStage(StageIndex);
    }
    
    
}
