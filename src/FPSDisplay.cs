/*
 * Counts Update calls in windows of just over one second of level time and shows the last window's
 * count as an on-screen label.
 */
using UnityEngine;

/// <summary>
/// 게임의 FPS를 화면에 표시한다.
/// <para> UGUI를 이용하는 것을 추천하는 바람 </para>
/// </summary>
public class FPSDisplay : MonoBehaviour 
{
    private float windowStartTime;
    public int fps;
    public int lastFPS;



    void Start()
    {
        windowStartTime = Time.timeSinceLevelLoad;
    }


    void Update()
    {
        // For example, if 59 updates were counted before the frame that crosses the one-second
        // mark, that frame adds itself and lastFPS becomes 60.
        if(Time.timeSinceLevelLoad - windowStartTime <= 1)
        {
            fps++;
        }
        else
        {
            lastFPS = fps + 1;
            windowStartTime = Time.timeSinceLevelLoad;
            fps = 0;
        }
    }


    void OnGUI()
    {
        GUI.Label(new Rect(50, 5, 60, 30), "FPS : " + lastFPS);
    }
}
