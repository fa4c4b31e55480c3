/*
 * Replaces the three tutorial captions with Korean text when the device language is Korean.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialLocal : MonoBehaviour
{

    [SerializeField] private Text text01;
    [SerializeField] private Text text02;
    [SerializeField] private Text text03;


    // Start is called before the first frame update
    void Start()
    {
        // For any other language, the texts set in the scene stay unchanged.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            text01.text = "동물을 터치해서 집으로 보내주세요.";
            text02.text = "앞이 가로막히면 무조건 왼쪽으로 이동해요.";
            text03.text = "다른 동물의 발자국이 있어도 왼쪽으로 이동합니다.";
        }

    }

}
