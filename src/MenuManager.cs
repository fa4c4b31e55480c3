using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using uTools;

//This class control the top level Menus such as Play, Options, Quit and the respective sub menus such as Level select
public class MenuManager : SingletonClassWithoutDontDestroy<MenuManager>
{
    public static MenuPage s_ReturnPage;

    [SerializeField] protected AutoFlip m_AutoFlip;
    [SerializeField] protected MenuPanel m_LobbyPanel;
    [SerializeField] protected MenuPanel m_StagePanel;
    [SerializeField] protected MenuPanel m_GamePanel;

    MenuPanel m_CurrentPanel;

    [SerializeField] protected GameObject m_OptionPopup;

    [SerializeField] protected TweenScale _tweenScale;

    [SerializeField] protected GameObject _ExitPopup;


    protected virtual void Start()
    {
        ShowDefaultPanel();
    }

    public void ShowPanel(MenuPanel newPanel)
    {
        //no need to ref check current panel is null since unity overrides the == operator such that MonoBehaviour is also == null if component destroyed
        if (m_CurrentPanel != null)
        {
            //hide the current panel first, if it returns false through the hide method cancel the switching panel is custom scenarios where panel does not want to be closed
            bool transition = m_CurrentPanel.Hide();

            if (!transition)
                return;
        }


        m_CurrentPanel = newPanel;


        if (m_CurrentPanel != null)
            m_CurrentPanel.Show();
    }

    public void FirstBook()
    {
        m_AutoFlip.FlipRightPage();
    }

    public LobbyPanel GetLobbyPanel()
    {
        return m_LobbyPanel as LobbyPanel;
    }

    public GamePanel GetGamePanel()
    {
        return m_GamePanel as GamePanel;
    }



    //********************************************************
    public bool CurrentPanelIsLobby()
    {
        if (m_CurrentPanel == m_LobbyPanel)
        {
            return true;
        }
        else
        return false;
    }

    public bool CurrentPanelIsStage()
    {
        if (m_CurrentPanel == m_StagePanel)
            return true;
        else 
        return false;
    }
    //************************************************



    //default show the first menu on first screen
    public void ShowDefaultPanel()
    {
        ShowPanel(m_LobbyPanel);
    }

    public void StageToLobbyPanel()
    {
        SoundManager.PlaySound("ButtonClick");
        ShowPanel(m_LobbyPanel);
    }
    public void GameToLobbyPanel()
    {
        ShowPanel(m_LobbyPanel);
        m_AutoFlip.FlipLeftPage();
        SoundManager.PlaySound("ButtonClick");


    }


    public void ShowGamePanel()
    {
        m_AutoFlip.FlipRightPage();
        SoundManager.PlaySound("ButtonClick");
        ShowPanel(m_GamePanel);
    }

    public void ShowStagePanel()
    {
        SoundManager.PlaySound("ButtonClick");
        ShowPanel(m_StagePanel);
    }



    public void OnQuitGameClicked()
    {
        Application.Quit();
    }

    //**************************************************
    //Show Option Popup
    public void OnShowOptionPopup()
    {
        _tweenScale.enabled = true;

        SoundManager.PlaySound("ButtonClick");
        m_OptionPopup.SetActive(true);
    }

    public void OnHideOptionPopup()
    {
        SoundManager.PlaySound("ButtonClick");
        m_OptionPopup.SetActive(false);
    }


    //**********************************
    //************Exit Popup 
    protected void LateUpdate()
    {
        //지속적으로 체크된다. Key Input이 되었을 경우에 추가적으로 처리한다.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ShowExitPopup();
        }

    }

    void ShowExitPopup()
    {
        if (_ExitPopup.activeInHierarchy)
        {
            _ExitPopup.SetActive(false);
        }
        else
        {
            _ExitPopup.SetActive(true);
        }
    }
    public void ExitYes()
    {
        Application.Quit();
    }
    public void ExitNo()
    {
        _ExitPopup.SetActive(false);
    }
}
