/*
 * Walks the Renderer components under a Transform and rewrites each material they hold, either
 * swapping in a shader found by name or setting its "_Color" property.
 */
using UnityEngine;

public class ShaderUtility
{
    public static void ChangeShader(Transform kTransform, string szShader, bool bIncluseChilderen)
    {
        // With children, renderers on inactive objects and the Transform's own object are
        // included; otherwise only renderers on that one object change.
        Renderer[] akRenderer = bIncluseChilderen ? kTransform.GetComponentsInChildren<Renderer>(true) : kTransform.gameObject.GetComponents<Renderer>();
        if (akRenderer == null)
        {
            return;
        }
        Shader kShader = Shader.Find(szShader);
        // An unknown shader name leaves every material untouched instead of assigning null.
        if (kShader == null)
        {
            return;
        }
        for (int iRendererIdx = 0; iRendererIdx < akRenderer.Length; ++iRendererIdx)
        {
            int iMaterialCount = akRenderer[iRendererIdx].materials.Length;
            for (int iMaterialIdx = 0; iMaterialIdx < iMaterialCount; ++iMaterialIdx)
            {
                akRenderer[iRendererIdx].materials[iMaterialIdx].shader = kShader;
            }
        }
    }

    public static void ChangeShaderColor(Transform kTransform, Color kColor)
    {
        // Unlike ChangeShader, this always searches children, inactive ones included.
        Renderer[] akRenderer = kTransform.GetComponentsInChildren<Renderer>(true);

        if (akRenderer == null)
        {
            return;
        }

        for (int iRendererIdx = 0; iRendererIdx < akRenderer.Length; ++iRendererIdx)
        {
            int iMaterialCount = akRenderer[iRendererIdx].materials.Length;
            for (int iMaterialIdx = 0; iMaterialIdx < iMaterialCount; ++iMaterialIdx)
            {
                akRenderer[iRendererIdx].materials[iMaterialIdx].SetColor("_Color", kColor);
            }
        }
    }
}
