/*
 * Fades every renderer on this object, and on its children when IncludeChild is set, by animating
 * material alpha. LoadMaterials runs in Awake when CheckAtAwake is set, or must be called by hand;
 * it caches each renderer's material count and base colors. SetFadeIn and SetFadeOut do nothing
 * until that cache exists. When they do run, they swap every material to TransparentShader and
 * start a timer that Update turns into an alpha value. A finished fade-in restores the saved
 * shaders and colors; a finished fade-out leaves the transparent shaders at alpha 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fader : MonoBehaviour
{
    /// <summary>
    /// Fade In: 0
    /// Fade Out: 1
    /// </summary>
    private enum FadeType
    {
        FADE_IN,
        FADE_OUT,
        /// <summary>
        /// FADE_NONE makes Update return without touching alpha; it holds between fades and after
        /// either fade ends.
        /// </summary>
        FADE_NONE
    }

    /// <summary>
    /// Receives true when a fade-in completes and false when a fade-out completes.
    /// </summary>
    public delegate void OnCompleteFade(bool bFadeIn);
    public OnCompleteFade onCompleteFade = null;

    public bool CheckAtAwake = true;

    // 페이드 인/아웃 시간
    private float fadeTime = 0f;
    // 현재 페이드 진행 시간
    private float fadeStartTime = 0f;

    // 타입
    private FadeType fadeType = FadeType.FADE_NONE;

    // 현재 알파값
    private float alphaValue = 0f;

    // 트랜스페어런틀 쉐이더
    public Shader TransparentShader;

    // 색상 프로퍼티
    private string ColorProperty = "_Color";

    // 페이드 관련 구조체 정보
    private struct FadeInfo
    {
        public Renderer smr;
        /// <summary>
        /// Filled lazily by ChangeTransparentShader, one shader name per material slot, and read
        /// back when a fade-in completes.
        /// </summary>
        public string[] originShaderName;
        public int materialsLen;
        /// <summary>
        /// Captured once in LoadMaterials; a slot whose material has neither color property keeps
        /// the default Color.
        /// </summary>
        public Color[] colors;
    };

    // 페이드 판련 정보 배열
    FadeInfo[] fadeInfo = null;
    FadeInfo[] fadeInfoShadow = null;

    // 자식 오브젝ㅌ 포함 여부
    public bool IncludeChild = true;

    private void Awake()
    {
        if (CheckAtAwake)
        {
            LoadMaterials();
        }
    }

    public void LoadMaterials()
    {
        // 현재 오브젝트에서 렌더러 컴포넌트를 획득한다.
        List<Renderer> renlist = new List<Renderer>();
        if (IncludeChild)
        {
            // Passing true also collects renderers on inactive children.
            renlist.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
        }
        else
        {
            renlist.AddRange(gameObject.GetComponents<Renderer>());
        }

        // With no renderers, fadeInfo keeps its previous value, so on a fresh component both fade
        // methods return early.
        if (renlist.Count != 0)
        {
            fadeInfo = new FadeInfo[renlist.Count];
            for (int i = 0; i < renlist.Count; ++i)
            {
                fadeInfo[i].smr = renlist[i];
                fadeInfo[i].materialsLen = renlist[i].materials.Length;
                fadeInfo[i].colors = new Color[fadeInfo[i].materialsLen];
                for (int j = 0; j < fadeInfo[i].materialsLen; ++j)
                {
                    if (fadeInfo[i].smr.materials[j].HasProperty("_TintColor"))
                    {
                        fadeInfo[i].colors[j] = fadeInfo[i].smr.materials[j].GetColor("_TintColor");
                        // ColorProperty is one field for the whole object, so the last material
                        // checked decides which property every later read and write uses.
                        ColorProperty = "_TintColor";
                    }
                    else if (fadeInfo[i].smr.materials[j].HasProperty("_Color"))
                    {
                        fadeInfo[i].colors[j] = fadeInfo[i].smr.materials[j].GetColor("_Color");
                        ColorProperty = "_Color";
                    }
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        float elapsedTime = Time.time - fadeStartTime;
        if (fadeType == FadeType.FADE_NONE)
            return;

        // 페이드 연산
        if (fadeType == FadeType.FADE_IN)
        {
            // Mathf.Lerp clamps its factor, so alpha lands exactly on 1 once elapsed time reaches
            // fadeTime; with fadeTime 2 and 0.5 s elapsed, alpha is 0.25.
            alphaValue = Mathf.Lerp(0f, 1f, elapsedTime / fadeTime);
            if (alphaValue >= 1f)
            {
                fadeType = FadeType.FADE_NONE;
                alphaValue = 1f;
                // Restores the saved shaders and cached RGB at full alpha; SetAlpha below still
                // runs this frame and writes alpha 1 again.
                ChangeOriginShader(alphaValue);

                if (onCompleteFade != null)
                    onCompleteFade(true);
            }
        }
        else
        {
            alphaValue = Mathf.Lerp(1f, 0f, elapsedTime / fadeTime);
            if (alphaValue <= 0f)
            {
                // The callback below fires before SetAlpha applies the final alpha of 0 in this
                // frame.
                fadeType = FadeType.FADE_NONE;
                alphaValue = 0f;

                if (onCompleteFade != null)
                    onCompleteFade(false);
            }
        }

        // 알파값 설정
        SetAlpha();
    }

    // 렌더러 머티리얼 알파 설정
    private void SetAlpha()
    {
        if (fadeInfo != null)
        {
            for (int i = 0; i < fadeInfo.Length; ++i)
            {
                for (int j = 0; j < fadeInfo[i].materialsLen; ++j)
                {
                    // Skips renderers destroyed since LoadMaterials.
                    if (fadeInfo[i].smr != null)
                    {
                        // 컬러에 알파값을 적용한다.
                        Color tempColor = fadeInfo[i].smr.materials[j].GetColor(ColorProperty);
                        // Only alpha changes, so RGB set by other code between frames is kept.
                        tempColor.a = alphaValue;
                        fadeInfo[i].smr.materials[j].SetColor(ColorProperty, tempColor);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 외부 메소드 _fadeTime : 전체 진행 시간
    /// </summary>
    /// <param name="_fadeTime"></param>
    public void SetFadeOut(float _fadeTime)
    {
        if (fadeInfo == null)
            return;

        // 페이드 타입을 설정한다.
        fadeType = FadeType.FADE_OUT;
        fadeTime = _fadeTime;

        // 페이드 진행 시간을 획득한다.
        fadeStartTime = Time.time;

        // 트랜스페러런틀 쉐이더를 설정한다.
        ChangeTransparentShader();
    }

    public bool IsFading()
    {
        if (fadeType == FadeType.FADE_NONE)
            return false;

        return true;
    }

    public void SetFadeIn(float _fadeTime)
    {
        if (fadeInfo == null)
            return;

        fadeType = FadeType.FADE_IN;
        fadeTime = _fadeTime;

        fadeStartTime = Time.time;

        // The timer restarts from a fixed end value, so a fade-in begun during a fade-out jumps
        // alpha to 0 on the next frame.
        ChangeTransparentShader();
    }

    // 트랜스페어런 쉐이더로 변경
    private void ChangeTransparentShader()
    {
        if (fadeInfo == null)
            return;

        for (int i = 0; i < fadeInfo.Length; ++i)
        {
            // 원래 쉐이더 이름을 저장한다.
            if (fadeInfo[i].originShaderName == null)
                fadeInfo[i].originShaderName = new string[fadeInfo[i].materialsLen];
            for (int j = 0; j < fadeInfo[i].materialsLen; ++j)
            {
                if (fadeInfo[i].smr == null)
                    continue;

                // The name is saved only when the material is not already on TransparentShader or
                // nothing is stored yet. Restarting a fade therefore cannot overwrite the original
                // name with the transparent shader's.
                if (fadeInfo[i].smr.materials[j].shader != TransparentShader || fadeInfo[i].originShaderName[j] == null)
                    fadeInfo[i].originShaderName[j] = fadeInfo[i].smr.materials[j].shader.name;
                fadeInfo[i].smr.materials[j].shader = TransparentShader;
            }
        }
    }

    // 원래 쉐이더로 변경
    private void ChangeOriginShader(float inAlpha)
    {
        if (fadeInfo == null)
            return;

        for (int i = 0; i < fadeInfo.Length; ++i)
        {
            for (int j = 0; j < fadeInfo[i].materialsLen; ++j)
            {
                if (fadeInfo[i].smr == null)
                    continue;

                fadeInfo[i].smr.materials[j].SetColor(ColorProperty, new Color(fadeInfo[i].colors[j].r, fadeInfo[i].colors[j].g, fadeInfo[i].colors[j].b, inAlpha));
                // Depends on ChangeTransparentShader having stored the name first, which a fade-in
                // start guarantees.
                fadeInfo[i].smr.materials[j].shader = Shader.Find(fadeInfo[i].originShaderName[j]);
            }
        }
    }
}
