using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using uTools;

public class StagePanel : MenuPanel                  // extends MenuPanel
{
    public override void Show()                      // Overriding of MenuPanel class Show() method
    {
        base.Show();
    }
    public override bool Hide()
    {
        base.Hide();
        return true;
    }
}
